// Stand-in for the Unity engine's player loop, scene loading and script messages. The host calls
// Engine.Frame() for each fixed 0.02 s frame and builds scenes through Engine.Build.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> fresh = new List<Component>();
        static List<(MonoBehaviour owner, IEnumerator routine, object wait)> coroutines = new List<(MonoBehaviour, IEnumerator, object)>();
        static List<(Object target, float at)> doomed = new List<(Object, float)>();
        static string pendingLevel;
        /// <summary>What outside services answer at the next frame.</summary>
        internal static Action later;
        static AsyncOperation pendingOperation;

        /// <summary>The host's scene names, level 0 first, and the builder that fills a named scene.</summary>
        public static List<string> Levels = new List<string>();
        public static Action<string> Build;
        public static Action<string> Output = Console.WriteLine;
        public static Dictionary<string, Object> Resources = new Dictionary<string, Object>();

        public static void Log(string text) => Output(text);
        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

        /// <summary>Takes an object (and its children) out of the scene: a prefab or resource.</summary>
        public static T Prefab<T>(T obj) where T : Object
        {
            var root = obj as GameObject ?? ((Component)(Object)obj).gameObject;
            foreach (var g in Tree(root)) { g.live = false; objects.Remove(g); fresh.RemoveAll(c => c.gameObject == g); }
            return obj;
        }

        internal static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));

        public static void LoadLevel(string name)
        {
            string level = Levels.FirstOrDefault(l => string.Equals(l, name, StringComparison.OrdinalIgnoreCase));
            if (level == null) { Log("unknown level: " + name); return; }
            pendingLevel = level;
        }

        internal static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return pendingOperation = new AsyncOperation();
        }

        public static void Frame()
        {
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (var g in Live().Where(g => g.transform.parent == null && !g.dontDestroy)) DestroyNow(g);
                Application.loadedLevelName = level;
                Log("load " + level);
                Build(level);
                if (pendingOperation != null) pendingOperation.isDone = true;
                pendingOperation = null;
            }
            // deltaTime is fixed at 0.02 scaled by timeScale, where Unity measures it from real
            // frame time.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            StartFresh();
            var answers = later;
            later = null;
            answers?.Invoke();
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame here, where Unity may run it zero or
                // several times per frame to keep its own fixed step.
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            foreach (var c in Live().SelectMany(g => g.components).ToList())
            {
                if (c is Animation a && a.enabled) a.Advance(Time.deltaTime);
                if (c is AudioSource s) s.Advance(0.02f);
            }
            GUI.Pass(() => Broadcast("OnGUI"));
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
            Input.EndFrame();
        }

        static void StartFresh()
        {
            var batch = fresh.Where(c => c.gameObject.live && !c.destroyed).ToList();
            fresh.Clear();
            foreach (var c in batch) { c.awoken = true; if (c.gameObject.active) Call(c, "Awake"); }
            foreach (var c in batch) if (c is AudioSource s && s.playOnAwake && s.clip && s.enabled && s.gameObject.active) s.Play();
            foreach (var c in batch) if (Enabled(c)) Call(c, "OnEnable");
            foreach (var g in objects.ToList())
                foreach (var c in g.components.ToList())
                    if (c.awoken && !c.started && Enabled(c) && !c.destroyed && g.active && !g.destroyed)
                    {
                        c.started = true;
                        Call(c, "Start");
                        Call(c, "Main");
                    }
        }

        static bool Enabled(Component c) => !(c is Behaviour b) || b.enabled;

        static void Broadcast(string message)
        {
            foreach (var g in Live())
                foreach (var c in g.components.ToList())
                    if (c.started && Enabled(c) && !c.destroyed && g.active && !g.destroyed)
                    {
                        if (message == "OnGUI") GUI.BeginScript();
                        Call(c, message);
                    }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script message on one component; exceptions are logged as Unity does.</summary>
        public static void Call(Component c, string message, object arg = null)
        {
            var m = Method(c.GetType(), message);
            if (m == null) return;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Log("error in " + c.GetType().Name + "." + message + ": " + e.InnerException); }
        }

        internal static void Send(GameObject g, string message, object arg)
        {
            foreach (var c in g.components.ToList()) if (!c.destroyed) Call(c, message, arg);
        }

        /// <summary>Sends a message to every live object, as the legacy network messages go.</summary>
        internal static void SendAll(string message, object arg = null)
        {
            foreach (var g in Live()) Send(g, message, arg);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(owner, routine)) coroutines.Add((owner, routine, Wait(routine.Current)));
            return new Coroutine();
        }

        /// <summary>Runs a coroutine to its next yield; an exception is logged and ends that coroutine alone.</summary>
        static bool Step(MonoBehaviour owner, IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Log("error in " + owner.GetType().Name + " coroutine: " + e); return false; }
        }

        static object Wait(object yielded) => yielded is WaitForSeconds w ? (object)(Time.time + w.seconds) : yielded;

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                int i = coroutines.IndexOf(co);
                // A coroutine stops here only when its owner or object is destroyed; Unity also
                // stops it when the object is deactivated.
                if (!co.owner || !co.owner.gameObject) { coroutines.RemoveAt(i); continue; }
                // Only WaitForSeconds and AsyncOperation hold a coroutine here. Anything else, a
                // yielded Coroutine included, resumes next frame, whereas Unity waits for a
                // yielded coroutine to finish.
                if (co.wait is float until && until > Time.time) continue;
                if (co.wait is AsyncOperation op && !op.isDone) continue;
                if (Step(co.owner, co.routine)) coroutines[i] = (co.owner, co.routine, Wait(co.routine.Current));
                else coroutines.RemoveAt(i);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component c && !(c is Transform))
            {
                if (c.awoken && Enabled(c)) Call(c, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var root = obj as GameObject ?? ((Component)obj).gameObject;
            Log("destroy " + root.name);
            foreach (var g in Tree(root).ToList())
            {
                foreach (var comp in g.components) if (comp.awoken && Enabled(comp) && g.live) Call(comp, "OnDisable");
                foreach (var comp in g.components) comp.destroyed = true;
                g.destroyed = true;
                objects.Remove(g);
            }
            root.transform.parent = null;
        }

        /// <summary>Instantiate: copies the object with its children and components and points the
        /// copy's references into its own hierarchy, as Unity does.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(root, map);
            copy.name = root.name + "(Clone)";
            // Only fields declared on script types and plain Object arrays are pointed into the
            // copy. Unity also remaps references held in lists and by built-in components.
            foreach (var c in map.Values.OfType<MonoBehaviour>()) Remap(c, map);
            if (position != null) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            Log("instantiate " + copy.name);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<object, object> map)
        {
            var n = (GameObject)g.Shallow();
            map[g] = n;
            n.components = new List<Component>();
            n.live = true;
            n.dontDestroy = false;
            objects.Add(n);
            foreach (var c in g.components)
            {
                var k = c.Copy();
                k.awoken = k.started = false;
                map[c] = k;
                n.Attach(k);
            }
            n.transform = (Transform)map[g.transform];
            foreach (var child in g.transform.children) CopyTree(child.gameObject, map).transform.parent = n.transform;
            return n;
        }

        static void Remap(MonoBehaviour c, Dictionary<object, object> map)
        {
            for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(c);
                    if (value != null && map.TryGetValue(value, out var mapped)) f.SetValue(c, mapped);
                    else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++) if (copy[i] != null && map.TryGetValue(copy[i], out var m)) copy[i] = (Object)m;
                        f.SetValue(c, copy);
                    }
                }
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float maximumDeltaTime = 1 / 3f;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 480 screen, where Unity reports the real one.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public enum SystemLanguage { English, Portuguese, Spanish, French, German, Italian, Japanese, Chinese }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => Engine.LoadLevel(name);
        public static void LoadLevel(int index) => Engine.LoadLevel(Engine.Levels[index]);
        public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadLevelAsync(name);
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.Resources.TryGetValue(path, out var o) ? o : null;
    }

    public static class PlayerPrefs
    {
        /// <summary>The file the prefs are kept in; null keeps them in memory (tests).</summary>
        public static string File;
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File != null && System.IO.File.Exists(File))
                foreach (var line in System.IO.File.ReadAllLines(File))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            return values;
        }

        public static bool HasKey(string key) => key != null && Values().ContainsKey(key);
        public static string GetString(string key) => Values().TryGetValue(key, out var v) ? v : "";
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            Engine.Log("prefs: " + key + " = " + value);
            // Every SetString rewrites the whole tab-separated file at once, where Unity keeps
            // prefs in its own store.
            if (File != null) System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public enum iPhoneGeneration { Unknown, iPhone3G, iPhone3GS, iPhone4, iPad1Gen }

    public static class iPhoneSettings
    {
        public static iPhoneGeneration generation = iPhoneGeneration.Unknown;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityScript.Lang
{
    // Stand-in for the UnityScript runtime's builtins.
    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value);
    }
}
