using System;
using System.IO;
using System.Linq;
using SelviNia;
using UnityEngine;
using Xunit;

// Starts the game as the example host does: REST stand-in on a free port, fresh PlayerPrefs,
// the six scenes registered and the main menu loaded.
public class Host : IDisposable
{
    static readonly string original = Resources.root;
    public readonly DreamFactory.Server server = new DreamFactory.Server(Config.SESSION_EMAIL, Config.SESSION_PASSWORD);

    public Host()
    {
        Resources.root = original;
        Host.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "wheel-" + Guid.NewGuid() + ".prefs");
        server.Start(0);
        Config.DF_REST_URL = "http://127.0.0.1:" + server.Port + "/rest";
        Scenes.serverUrl = "http://127.0.0.1:" + server.Port + "/";
        ServiceInit.session = null;
        ServiceInit.member = null;
        SPFacebook.instance.Logout();
        Back.Reset();
        nameselect.player1_name = nameselect.player2_name = nameselect.player3_name = string.Empty;
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        EngineHost.LoadScene("mainmenu");
        EngineHost.Frame();
    }

    public void Dispose()
    {
        server.Stop();
        Host.Reset();
        File.Delete(PlayerPrefs.path);
        if (Resources.root != original) Directory.Delete(Resources.root, true);
        Resources.root = original;
    }

    public static string Scene { get { return Application.loadedLevelName; } }

    // Destroys every object and forgets scene changes, timers and the clock: a new run of the player.
    public static void Reset()
    {
        foreach (GameObject g in EngineHost.objects.Where(g => g.transform.parent == null).ToList()) EngineHost.DestroyNow(g);
        EngineHost.objects.Clear(); EngineHost.destroyQueue.Clear(); EngineHost.timers.Clear();
        EngineHost.pendingScene = null; EngineHost.pendingOperation = null; EngineHost.quitRequested = false; EngineHost.loadedScene = "";
        Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
        Input.keysDown.Clear();
        AudioListener.pause = false;
    }

    public static void RunFrames(int n) { for (int i = 0; i < n && !EngineHost.quitRequested; i++) EngineHost.Frame(); }
    public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / EngineHost.step)); }

    // Runs frames until the condition holds or the given real seconds pass (a frame each
    // millisecond or so, so that answers from other threads can arrive); true if it held.
    public static bool RunUntil(Func<bool> condition, float seconds = 10f)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds && !EngineHost.quitRequested)
        {
            if (condition()) return true;
            EngineHost.Frame();
            System.Threading.Thread.Sleep(1);
        }
        return condition();
    }

    public static void Call(string name, string method, object arg = null)
    {
        Assert.True(EngineHost.Send(name, method, arg), "no active " + name);
        EngineHost.Frame();
    }

    public static void Until(Func<bool> condition, string what)
    {
        Assert.True(Host.RunUntil(condition), "never: " + what);
        EngineHost.Frame();
    }

    // One of the start's commands (example/Program.cs); the line it printed once its answer came.
    public static string Command(string line)
    {
        string name = line.Split(' ')[0] + ":";
        TextWriter output = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Program.Run(line);
            Until(() => printed.ToString().Contains(name), line);
        }
        finally { Console.SetOut(output); }
        return printed.ToString().Split('\n').First(l => l.StartsWith(name)).Trim();
    }

    // What the scripts logged (standard error) while the action ran.
    public static string Logged(Action action)
    {
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try { action(); }
        finally { Console.SetError(error); }
        return log.ToString();
    }

    public static string Text(string name)
    {
        GameObject g = GameObject.Find(name);
        Assert.True(g != null, "no active " + name);
        return g.GetComponent<TextMesh>()?.text ?? g.GetComponent<UnityEngine.UI.Text>()?.text ?? g.GetComponent<UnityEngine.UI.InputField>().text;
    }

    // Rounds of the category play this phrase, from a copy of Resources/.
    public static void Phrase(string category, string phrase)
    {
        string copy = Path.Combine(Path.GetTempPath(), "wheel-resources-" + Guid.NewGuid());
        foreach (string file in Directory.GetFiles(Resources.root, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(copy, Path.GetRelativePath(Resources.root, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        File.WriteAllText(Path.Combine(copy, "Phrases", category + ".txt"), phrase);
        Resources.root = copy;
    }

    // The wheel comes to rest with the named segment under the pointer, which then reads it.
    public static void Land(string segment)
    {
        Transform wheel = GameObject.Find("Main Wheel").transform;
        int index = Enumerable.Range(0, wheel.childCount).First(i => wheel.GetChild(i).name == segment);
        wheel.localRotation = Quaternion.Euler(0, 0, 360f * index / wheel.childCount);
        wheel.GetComponent<Rigidbody2D>().angularVelocity = 0;
        Pointer.firstSpin = Pointer.spinning = Pointer.hasRead = false;
        EngineHost.Frame();
    }

    // A returning player: avatar and name saved, today's bonus spun.
    public static void Returning(float gold = 0)
    {
        PlayerPrefs.SetString("playerAvatar", "M01");
        PlayerPrefs.SetString("name", "Ann");
        PlayerPrefs.SetString("sysTime", DateTime.Now.ToString());
        PlayerPrefs.SetInt("DailyBonusSpinned", 1);
        PlayerPrefs.SetFloat("gold", gold);
    }

    // From the main menu into a round of the given category, as the menus lead there.
    public static void ToRound(int category = 0, float gold = 0)
    {
        Returning(gold);
        PlayerPrefs.SetInt(category + "Unlock", 1);
        Load.Instance().CheckLoadScene("CheckScene");
        Until(() => Scene == "CategoryScene", "category scene");
        Call("Navigation", "Clicked", category);
        Until(() => Scene == "wheeloffortune", "round");
        EngineHost.Frame();
    }
}
