// Stand-in for the game's REST server (a DreamFactory service): tables kept in memory, the
// session login, the score views and the two stored procedures the SDK calls. It listens on
// 127.0.0.1 only. Start: dotnet run --project stubs/DreamFactory -- [port] [email] [password]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace DreamFactory
{
    public class Server
    {
        public readonly Dictionary<string, List<JObject>> tables = new Dictionary<string, List<JObject>>();
        readonly HashSet<string> sessions = new HashSet<string>();
        readonly HttpListener listener = new HttpListener();
        readonly string email, password;
        int nextId = 1;

        public int Port { get; private set; }

        public Server(string email, string password)
        {
            this.email = email;
            this.password = password;
            Table("runnum").Add(new JObject { ["id"] = "1", ["count"] = 0 });
        }

        public static void Main(string[] args)
        {
            Server server = new Server(args.Length > 1 ? args[1] : "game@localhost", args.Length > 2 ? args[2] : "game-session");
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 8085);
            Console.WriteLine("REST stand-in on http://127.0.0.1:" + server.Port + "/rest");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        // Port 0 takes a free port.
        public void Start(int port)
        {
            if (port == 0)
            {
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Handle(context));
                }
            });
        }

        public void Stop() { listener.Stop(); }

        public List<JObject> Table(string name)
        {
            lock (tables)
            {
                // A table name never seen before is created empty in this stub, so a GET on it
                // returns no records. DreamFactory answers with an error for a table that does not
                // exist.
                if (!tables.TryGetValue(name, out List<JObject> rows)) tables[name] = rows = new List<JObject>();
                return rows;
            }
        }

        void Handle(HttpListenerContext context)
        {
            int status = 200;
            JToken reply;
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                lock (tables) reply = Answer(context.Request, body, ref status);
            }
            catch (Exception e)
            {
                status = 400;
                reply = Error(e.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static JObject Error(string message) { return new JObject { ["error"] = new JArray(new JObject { ["message"] = message }) }; }

        JToken Answer(HttpListenerRequest request, string body, ref int status)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            // path[1], the service name, is not checked in this stub: any name after rest reaches
            // the same tables. DreamFactory answers only for the services it has configured.
            if (path.Length < 3 || path[0] != "rest") { status = 404; return Error("Not found"); }
            if (path[1] == "user" && path[2] == "session" && request.HttpMethod == "POST")
            {
                JObject login = JObject.Parse(body);
                // Only the single account given on the command line can log in here. DreamFactory
                // checks its own user accounts.
                if ((string)login["email"] != email || (string)login["password"] != password) { status = 401; return Error("Invalid credentials"); }
                string id = Guid.NewGuid().ToString("N");
                sessions.Add(id);
                return new JObject { ["session_id"] = id };
            }
            // Sessions are kept for as long as the process runs, and this stub never expires them.
            if (!sessions.Contains(request.Headers["X-DreamFactory-Session-Token"] ?? "")) { status = 401; return Error("No session"); }
            if (path.Length == 4 && path[2] == "_proc") return Procedure(path[3], JObject.Parse(body), ref status);
            string table = path[2];
            switch (request.HttpMethod)
            {
                case "GET":
                    IEnumerable<JObject> rows = Rows(table).Where(r => Matches(r, request.QueryString["filter"]));
                    if (request.QueryString["limit"] != null) rows = rows.Take(int.Parse(request.QueryString["limit"]));
                    return new JObject { ["record"] = new JArray(rows) };
                case "POST":
                    if (table == "member" && Records(body).Any(r => Table(table).Any(m => (string)m["aaid"] == (string)r["aaid"]))) { status = 400; return Error("Duplicate aaid"); }
                    List<JObject> added = Records(body).Select(r => { if (r["id"] == null && table != "member") r["id"] = (nextId++).ToString(); Table(table).Add(r); return r; }).ToList();
                    return added.Count == 1 && JToken.Parse(body) is JObject o && o["record"] == null ? (JToken)added[0] : new JObject { ["record"] = new JArray(added) };
                case "PUT":
                    string key = table == "member" ? "aaid" : "id";
                    foreach (JObject change in Records(body))
                    {
                        JObject row = Table(table).FirstOrDefault(r => (string)r[key] == (string)change[key]);
                        if (row == null) { status = 404; return Error("No " + table + " row " + change[key]); }
                        row.Merge(change);
                    }
                    return new JObject { ["record"] = new JArray(Records(body)) };
            }
            status = 405;
            return Error("Method not allowed");
        }

        static List<JObject> Records(string body)
        {
            JToken json = JToken.Parse(body);
            return json is JObject o && o["record"] is JArray many ? many.Cast<JObject>().ToList() : new List<JObject> { (JObject)json };
        }

        // The read-only views: score rows with their member's name, picture and country.
        IEnumerable<JObject> Rows(string table)
        {
            if (!table.StartsWith("aa_am_")) return Table(table).ToList();
            IEnumerable<JObject> rows = Table("am_score").Select(score =>
            {
                JObject row = (JObject)score.DeepClone();
                JObject member = Table("member").FirstOrDefault(m => (string)m["aaid"] == (string)score["aaid"]);
                foreach (string field in new[] { "displayName", "profilePicId", "country" }) row[field] = member?[field];
                return row;
            }).ToList();
            if (table == "aa_am_fortune100") return rows.OrderByDescending(r => Number(r["coins"]));
            if (table == "aa_am_iqchampion") return rows.OrderByDescending(r => Number(r["iqpoints"]));
            return rows;
        }

        static double Number(JToken value)
        {
            return double.TryParse((string)value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d) ? d : 0;
        }

        // Filters are field="value" terms joined by AND; a row must match every term.
        static bool Matches(JObject row, string filter)
        {
            if (string.IsNullOrEmpty(filter)) return true;
            // The stub treats every field="value" term as required, even when the terms are joined
            // by OR. Operators such as <, > or LIKE match nothing. DreamFactory evaluates the full
            // filter expression.
            return Regex.Matches(filter, "(\\w+)\\s*=\\s*\"([^\"]*)\"").Cast<Match>()
                .All(m => row[m.Groups[1].Value] != null && (string)row[m.Groups[1].Value] == m.Groups[2].Value);
        }

        JToken Procedure(string name, JObject body, ref int status)
        {
            Dictionary<string, JToken> args = body["params"].ToDictionary(p => (string)p["name"], p => p["value"]);
            if (name == "SP_AM_CreateOrUpdateScore")
            {
                JObject row = Table("am_score").FirstOrDefault(r => (string)r["appid"] == (string)args["appid"] && (string)r["aaid"] == (string)args["aaid"]);
                if (row == null) Table("am_score").Add(row = new JObject { ["id"] = (nextId++).ToString() });
                foreach (var arg in args.Where(a => a.Value != null && a.Value.Type != JTokenType.Null)) row[arg.Key] = (string)arg.Value;
                return new JObject { ["record"] = new JArray() };
            }
            if (name == "SP_AM_RetrieveRank")
            {
                string field = (string)args["rankType"];
                List<JObject> rows = Table("am_score").Where(r => (string)r["appid"] == (string)args["app"]).ToList();
                JObject own = rows.FirstOrDefault(r => (string)r["aaid"] == (string)args["memberaaid"]);
                if (own == null) return new JObject { ["record"] = new JArray() };
                int rank = 1 + rows.Count(r => Number(r[field]) > Number(own[field]));
                return new JObject { ["record"] = new JArray(new JObject { ["rank"] = rank.ToString() }) };
            }
            status = 404;
            return Error("No procedure " + name);
        }
    }
}
