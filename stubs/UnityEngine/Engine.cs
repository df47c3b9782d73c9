// Stand-in for the engine's player loop (not the engine): lifecycle messages, the frame loop,
// coroutines, Invoke, deferred destruction, scenes, time, input, prefs and logging.
// Engine, SceneManager.AddScene and the setters of Input are host calls: the host drives frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loadedOnce;
        internal static bool quit;

        internal static List<T> All<T>() where T : Object
        {
            return objects.OfType<T>().Concat(components.OfType<T>()).Where(o => !o.destroyed).ToList();
        }
        internal static List<T> Live<T>() where T : Component
        {
            return components.OfType<T>().Where(c => !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled)).ToList();
        }

        /// <summary>Host call: one frame of the engine's loop.</summary>
        public static void Step()
        {
            Time.frameCount++;
            // Each frame advances time by a fixed 0.02 s times timeScale, so deltaTime never
            // follows wall-clock time. In Unity, deltaTime is the measured length of the last
            // frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.unscaledDeltaTime;
            foreach (var b in Live<MonoBehaviour>())
                if (!b.started && b.enableSent && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            // FixedUpdate and the physics step run exactly once per frame while timeScale is above
            // zero. Unity runs as many fixed steps as the elapsed time needs, which can be none or
            // several in one frame.
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Broadcast("Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner) Send(i.owner, i.method);
            }
            RunRoutines(false);
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            RunRoutines(true);
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (SceneManager.pending >= 0) LoadScene();
        }

        /// <summary>Host call: runs frames until the count is done or the game quits.</summary>
        public static void Run(int frames)
        {
            quit = false;
            for (int i = 0; i < frames && !quit; i++) Step();
        }

        /// <summary>Host call: an empty world at time 0, with prefs and input cleared.</summary>
        public static void Reset()
        {
            foreach (var o in objects.Cast<Object>().Concat(components)) o.destroyed = true;
            objects.Clear(); components.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
            Time.time = Time.unscaledTime = 0; Time.frameCount = 0; Time.timeScale = 1; Time.deltaTime = Time.fixedDeltaTime;
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Screen.width = 1280; Screen.height = 720;
            Application.systemLanguage = SystemLanguage.English;
            SceneManager.scenes.Clear();
            SceneManager.active = SceneManager.pending = -1;
            loadedOnce = quit = false;
            Physics.Reset();
        }

        static void LoadScene()
        {
            int index = SceneManager.pending;
            SceneManager.pending = -1;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
            SceneManager.scenes[index].Value();
            SceneManager.active = index;
            if (loadedOnce)
                foreach (var b in Live<MonoBehaviour>()) Send(b, "OnLevelWasLoaded", index);
            loadedOnce = true;
        }

        static void Broadcast(string message)
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b.started && b.isActiveAndEnabled) Send(b, message);
        }

        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Wake(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.enableSent && b.isActiveAndEnabled) { b.enableSent = true; Send(b, "OnEnable"); }
        }

        internal static void Sleep(Behaviour b)
        {
            if (!b.enableSent) return;
            b.enableSent = false;
            routines.RemoveAll(r => r.owner == b);
            if (b is MonoBehaviour m) Send(m, "OnDisable");
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now) return;
            foreach (var t in Subtree(g.transform))
                if (!now || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components.ToList())
                        if (now) Wake(c); else if (c is Behaviour b) Sleep(b);
        }

        internal static IEnumerable<Transform> Subtree(Transform t)
        {
            yield return t;
            foreach (var c in t.children.ToList())
                foreach (var d in Subtree(c)) yield return d;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj || obj is Transform) return;
            var comps = obj is GameObject g ? Subtree(g.transform).SelectMany(t => t.gameObject.components).ToList() : new List<Component> { obj as Component };
            foreach (var b in comps.OfType<Behaviour>()) Sleep(b);
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                foreach (var t in Subtree(go.transform).ToList()) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
            }
            obj.destroyed = true;
            foreach (var c in comps.Where(c => c != null))
            {
                c.destroyed = true;
                components.Remove(c);
                if (!(obj is GameObject)) c.go.components.Remove(c);
                routines.RemoveAll(r => r.owner == c);
                invokes.RemoveAll(i => i.owner == c);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var c in routines.ToList())
            {
                if (c.done || !routines.Contains(c)) continue;
                bool due = c.wait is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && (c.wait is WaitForSeconds ? Time.time >= c.until
                    : c.wait is Coroutine inner ? inner.done : c.frame < Time.frameCount);
                if (due) Advance(c);
            }
        }

        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); break; }
                if (!more) { c.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = top.Current;
                c.frame = Time.frameCount;
                if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
            c.done = true;
            routines.Remove(c);
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get { return 0.02f; } }
        /// <summary>
        /// Fixed at 0.02 with no setter in this stub, whereas in Unity fixedDeltaTime can be
        /// assigned.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static Dictionary<KeyCode, bool> held = new Dictionary<KeyCode, bool>();
        static Dictionary<KeyCode, int> downAt = new Dictionary<KeyCode, int>(), upAt = new Dictionary<KeyCode, int>();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        /// <summary>Host call: presses or releases a key; its down or up event holds in the next frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (GetKey(key) == down) return;
            held[key] = down;
            (down ? downAt : upAt)[key] = Time.frameCount + 1;
        }
        /// <summary>Host call: presses or releases a mouse button.</summary>
        public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }
        internal static void Clear()
        {
            held.Clear(); downAt.Clear(); upAt.Clear();
            mousePosition = acceleration = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return held.TryGetValue(key, out var d) && d; }
        public static bool GetKeyDown(KeyCode key) { return downAt.TryGetValue(key, out var f) && f == Time.frameCount; }
        public static bool GetKeyUp(KeyCode key) { return upAt.TryGetValue(key, out var f) && f == Time.frameCount; }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static bool lockCursor { get; set; }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>
        /// Only stored, since nothing in this stub paces frames by it. In Unity it caps the
        /// player's frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Settable by the host: the language the device reports.</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        /// <summary>
        /// Always "Game" in this stub, whereas Unity returns the product name set in the project's
        /// player settings.
        /// </summary>
        public static string productName { get { return "Game"; } }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        /// <summary>
        /// Only writes the address to the console, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// Prints and makes Engine.Run stop after the current frame, whereas Unity closes the
        /// player application.
        /// </summary>
        public static void Quit() { Console.WriteLine("Quit"); Engine.quit = true; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this in-memory dictionary and Engine.Reset clears them, whereas Unity
        /// keeps them across runs.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T def) { return prefs.TryGetValue(key, out var v) && v is T t ? t : def; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
        /// <summary>
        /// Empty here, whereas in Unity it writes modified prefs to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Errors reach the console exactly like plain messages, whereas Unity's log marks them as
        /// errors.
        /// </summary>
        public static void LogError(object message) { Console.WriteLine(message); }
        public static void LogException(Exception e) { Console.WriteLine(e); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int active = -1, pending = -1;

        /// <summary>Host call: appends a scene, built by the given code, to the build list.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < scenes.Count) pending = sceneBuildIndex;
            else Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
        }
        public static void LoadScene(string sceneName) { LoadScene(scenes.FindIndex(s => s.Key == sceneName)); }
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active, name = active < 0 ? "" : scenes[active].Key };
        }
    }
}
