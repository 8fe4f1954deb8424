// Stand-in for the game engine's player loop: it keeps the objects, builds registered scenes, and
// runs frames (Start, physics, Update, coroutines, Invoke, destroy, scene change) at a fixed step.
// The host program (example/) and the tests drive the game through it. Not the engine; see README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Timer { public float at; public Action action; public MonoBehaviour owner; public string method; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<MonoBehaviour> building;
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;

        public static float step = 0.02f;
        public static bool quitRequested;
        public static string loadedScene = "";

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) DestroyNow(g);
            loadedScene = name;
            building = new List<MonoBehaviour>();
            try { scenes[name](); }
            finally
            {
                List<MonoBehaviour> built = building;
                building = null;
                foreach (MonoBehaviour b in built) Wake(b);
            }
        }

        internal static void RequestScene(string name, AsyncOperation op)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
            pendingScene = name;
            pendingOperation = op;
        }

        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToList(); }

        // A component added while a scene is built wakes when the whole scene stands, as the
        // engine's scene loading does; one added later wakes at once.
        internal static void Attached(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (building != null) building.Add(b);
            else Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake", null, false);
            if (b.enabled && !b.destroyed) Call(b, "OnEnable", null, false);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>())
            {
                if (nowActive && !b.awoken) { if (building == null) Wake(b); }
                else if (b.enabled && b.awoken)
                {
                    if (!nowActive) b.StopAllCoroutines();
                    Call(b, nowActive ? "OnEnable" : "OnDisable", null, false);
                }
            }
        }

        static MethodInfo Method(Type t, string name, int args)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                if (m != null) return m;
            }
            return null;
        }

        internal static object Invoke(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Method(b.GetType(), name, 1) ?? Method(b.GetType(), name, 0);
            if (m == null) throw new MissingMethodException(b.GetType().Name, name);
            try { return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        // Calls a message method by name, as the engine does; exceptions are logged, not thrown,
        // so one broken script does not stop the frame.
        internal static bool Call(MonoBehaviour b, string name, object value, bool withArgument)
        {
            MethodInfo m = (withArgument && value != null ? Method(b.GetType(), name, 1) : null) ?? Method(b.GetType(), name, 0) ?? Method(b.GetType(), name, 1);
            if (m == null) return false;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
                    value = ps[0].ParameterType.IsEnum ? Enum.Parse(ps[0].ParameterType, value.ToString()) : Convert.ChangeType(value, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                object r = m.Invoke(b, ps.Length == 1 ? new[] { value } : null);
                if (r is System.Collections.IEnumerator routine) b.Begin(routine, name);
            }
            catch (TargetInvocationException e) { Debug.LogError(b.GetType().Name + "." + name + ": " + e.InnerException); }
            return true;
        }

        internal static void Later(float delay, Action action, MonoBehaviour owner = null, string method = null)
        {
            timers.Add(new Timer { at = Time.time + delay, action = action, owner = owner, method = method });
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled && b.awoken);
        }

        public static void Frame()
        {
            // Each frame advances by the fixed step times timeScale, unlike the engine, which
            // measures the real time each frame took.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Running().Where(b => !b.started).ToList())
            {
                b.started = true;
                if (b.isActiveAndEnabled) Call(b, "Start", null, false);
            }
            // Physics runs exactly once per frame, before Update, unlike the engine, which runs it
            // on its own fixed timestep, zero or more times in a frame.
            Physics2D.Simulate();
            foreach (MonoBehaviour b in Running().ToList())
                if (b.isActiveAndEnabled) Call(b, "Update", null, false);
            foreach (MonoBehaviour b in Running().ToList())
                foreach (Coroutine c in b.coroutines.ToList())
                {
                    // A coroutine of a disabled script is held here, not run, unlike the engine,
                    // which keeps running it until the object is deactivated or the script is
                    // destroyed.
                    if (c.done || !b.isActiveAndEnabled) continue;
                    try { if (!c.Step()) b.coroutines.Remove(c); }
                    catch (Exception e) { b.coroutines.Remove(c); c.done = true; Debug.LogError(b.GetType().Name + " coroutine: " + e); }
                }
            foreach (Timer t in timers.Where(t => t.at <= Time.time).ToList())
            {
                timers.Remove(t);
                t.action();
            }
            Input.keysDown.Clear();
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                LoadScene(name);
                if (op != null) op.isDone = true;
                foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
                destroyQueue.Clear();
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                if (g.activeInHierarchy) foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) if (b.enabled && b.awoken) Call(b, "OnDisable", null, false);
                // OnDestroy goes to every script on the object, even one never woken because the
                // object was never active, unlike the engine, which calls it only on objects that
                // were once active.
                foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) { Call(b, "OnDestroy", null, false); b.StopAllCoroutines(); }
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                objects.Remove(g);
                timers.RemoveAll(t => t.owner != null && t.owner.gameObject == g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) { if (b.isActiveAndEnabled) Call(b, "OnDisable", null, false); Call(b, "OnDestroy", null, false); b.StopAllCoroutines(); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // A click (press and release) on the named active object, if its Collider2D is enabled.
        public static bool Click(string name)
        {
            GameObject g = GameObject.Find(name);
            Collider2D col = g == null ? null : g.GetComponent<Collider2D>();
            if (col == null || !col.enabled) return false;
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>().Where(b => b.isActiveAndEnabled)) Call(b, "OnMouseDown", null, false);
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>().Where(b => b.isActiveAndEnabled)) Call(b, "OnMouseUp", null, false);
            return true;
        }

        public static void Key(KeyCode key) { Input.keysDown.Add(key); }

        // A SendMessage to the named active object (how the engine's UI buttons reach scripts).
        public static bool Send(string name, string method, object value = null)
        {
            GameObject g = GameObject.Find(name);
            if (g == null) return false;
            g.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
            return true;
        }

        // The device pausing or resuming the app.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Running().ToList()) Call(b, "OnApplicationPause", paused, true);
        }
    }
}
