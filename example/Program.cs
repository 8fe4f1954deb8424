// The start: stands where the engine's player would. It registers the six scenes, loads the main
// menu, runs frames in real time, and reads commands, one a line, from standard input:
//   click NAME | call NAME METHOD [ARG] | type NAME TEXT | key Escape | wait SECONDS | seed N
//   answer RATED|REMIND|DECLINED | pause on|off | callstatus N | show | prefs | quit
//   signup EMAIL PASSWORD | login EMAIL PASSWORD (the SDK's calls, as a caller makes them)
// Arguments: --rest URL (the game's server, default SelviNia.Config's) --prefs FILE
// Environment: MALAY=1 builds the scenes with the Malay language flag set.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    // The app id of the game's own SDK calls (mainmenu, Load), for the SDK's signup and login.
    const string AppId = "com.drabera.theamazingwheeluk";

    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--rest") SelviNia.Config.DF_REST_URL = args[i + 1];
            if (args[i] == "--prefs") PlayerPrefs.path = args[i + 1];
        }
        Scenes.serverUrl = new Uri(new Uri(SelviNia.Config.DF_REST_URL), "/").ToString();
        Scenes.malay = Environment.GetEnvironmentVariable("MALAY") == "1";
        Scenes.Register();
        EngineHost.LoadScene("mainmenu");
        EngineHost.Frame();
        Console.WriteLine("scene: mainmenu (type commands; 'show' prints the scene)");
        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
        {
            try { Run(line.Trim()); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            Wait(EngineHost.step);
        }
        Console.WriteLine(EngineHost.quitRequested ? "quit" : "end of input");
        return 0;
    }

    // Frames at the engine's pace, so that the server's answers arrive as they would.
    static void Wait(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int frame = 1; frame * EngineHost.step <= seconds + 1e-4 && !EngineHost.quitRequested; frame++)
        {
            EngineHost.Frame();
            int ahead = (int)(frame * EngineHost.step * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    public static void Run(string line)
    {
        string[] parts = line.Split(' ', 2);
        string rest = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "": break;
            case "click":
                if (!EngineHost.Click(rest)) Console.WriteLine("not clickable: " + rest);
                break;
            case "call":
                string[] call = rest.Split(' ', 3);
                object arg = call.Length > 2 ? (int.TryParse(call[2], out int n) ? n : (object)call[2]) : null;
                if (call.Length < 2 || !EngineHost.Send(call[0], call[1], arg)) Console.WriteLine("no active object: " + call[0]);
                break;
            case "type":
                string[] typed = rest.Split(' ', 2);
                InputField field = GameObject.Find(typed[0]) == null ? null : GameObject.Find(typed[0]).GetComponent<InputField>();
                if (field == null) Console.WriteLine("no input field: " + typed[0]);
                else field.text = typed.Length > 1 ? typed[1] : "";
                break;
            case "key": EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
            case "wait": Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "seed": UnityEngine.Random.InitState(int.Parse(rest)); break;
            case "answer": AndroidRateUsPopUp.Answer((AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), rest, true)); break;
            case "pause": EngineHost.Pause(rest == "on"); break;
            case "callstatus": Device.CallStatus(int.Parse(rest)); break;
            case "show": Show(); break;
            case "prefs":
                foreach (var kv in PlayerPrefs.All()) Console.WriteLine(kv.Key + " = " + kv.Value);
                break;
            case "signup":
            case "login":
                string[] account = rest.Split(' ', 2);
                if (account.Length < 2) { Console.WriteLine("usage: " + parts[0] + " EMAIL PASSWORD"); break; }
                string command = parts[0];
                SelviNia.DrabeRaDelegate print = r => Console.WriteLine(command + ": " + string.Join(" ", r.value.Select(kv => kv.Key + "=" + kv.Value)));
                if (command == "signup") new SelviNia.MemberSignUp { parent = SelviNia.DrabeRa.Instance, appid = AppId }.signup(account[0], account[1], print);
                else new SelviNia.MemberLogin { parent = SelviNia.DrabeRa.Instance, appid = AppId }.login(account[0], account[1], print);
                break;
            case "quit": EngineHost.quitRequested = true; break;
            default: Console.WriteLine("unknown command: " + parts[0]); break;
        }
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName);
        if (CreateTiles.spawnedBlock.Count > 0 && CreateTiles.spawnedBlock[0])
            Console.WriteLine("puzzle: " + string.Concat(CreateTiles.spawnedBlock.Select(t => t.transform.rotation.y == 1 ? "_" : t.name)));
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            string text = g.GetComponent<TextMesh>()?.text ?? g.GetComponent<Text>()?.text ?? g.GetComponent<InputField>()?.text;
            if (!string.IsNullOrEmpty(text)) Console.WriteLine("  " + g.name + ": " + text);
        }
    }
}
