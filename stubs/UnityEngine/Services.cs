// Stand-in for the game engine's application services: scenes (Application), Screen, Random,
// PlayerPrefs kept in a file, Resources read from a Resources/ folder, and the device's activity
// indicator. Not the engine; see README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get { return EngineHost.loadedScene; } }
        public static void LoadLevel(string name) { EngineHost.RequestScene(name, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            EngineHost.RequestScene(name, op);
            return op;
        }

        public static void Quit() { EngineHost.quitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, unlike Unity, where Screen reports the actual window or display.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : min + generator.Next(max - min); }
        // Both bounds included, as the engine's float Range does.
        public static float Range(float min, float max) { return min + generator.Next((1 << 24) + 1) / (float)(1 << 24) * (max - min); }
    }

    // Kept in a file, one "type<TAB>key<TAB>value" line a key; `path` is the setting.
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> values;
        public static string path = "player.prefs";

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && file == path) return values;
                file = path;
                values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                        values[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllLines(path, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }

        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        /// <summary>
        /// Tabs and newlines in a stored string become spaces in this stub, unlike Unity, which
        /// keeps them.
        /// </summary>
        public static void SetString(string key, string value) { Set(key, value.Replace("\t", " ").Replace("\n", " ")); }
        public static void DeleteAll() { Values.Clear(); File.Delete(path); }
        public static IDictionary<string, object> All() { return new SortedDictionary<string, object>(Values); }
    }

    // Reads the Resources/ folder beside the build (`root` is the setting): .txt as TextAsset,
    // .png as Sprite, named by file.
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            string basePath = Path.Combine(root, path);
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(basePath + ".txt"))
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(basePath + ".txt") };
            if (type.IsAssignableFrom(typeof(Sprite)) && File.Exists(basePath + ".png"))
                return new Sprite { name = Path.GetFileName(path) };
            return null;
        }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        public static bool indicatorShown;
        /// <summary>
        /// The style is ignored in this stub, unlike Unity, which applies it to the next indicator.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { indicatorShown = true; }
        public static void StopActivityIndicator() { indicatorShown = false; }
    }
}
