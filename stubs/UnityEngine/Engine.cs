// Engine stand-in (plain): the player loop that Unity runs. The host and the tests drive it: load a
// scene, run frames of 1/30 s, pass on taps. Each frame: Start, 2D triggers, Update, coroutines,
// tweens and other tickers, animation events, then destroys and scene loads at its end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds the registries that the other stub classes feed (objects, components, coroutines,
    /// pending destroys and touching collider pairs), and Frame walks them once per call.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        /// <summary>Where Debug.Log and the host write.</summary>
        public static TextWriter Log = Console.Out;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
        static string pendingScene;
        static AsyncOperation pendingOperation;

        /// <summary>The folder of the scene files (example/Scenes under the project's root).</summary>
        public static string ScenesFolder => Path.Combine(Resources.ProjectRoot, "example", "Scenes");

        /// <summary>Loads a scene at once, as the player does at start.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            DoSceneLoad();
        }

        internal static void RequestScene(string name, AsyncOperation op)
        {
            pendingScene = name;
            pendingOperation = op;
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>
        /// Unity also sends FixedUpdate and LateUpdate and may run physics several times a frame,
        /// but here neither message is sent and triggers are checked once per frame.
        /// </summary>
        public static void Frame()
        {
            Input.BeginFrame();
            foreach (var b in Behaviours().ToList())
                if (b.live && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            Physics2DStep();
            foreach (var b in Behaviours().ToList())
                if (b.live && b.started && !b.destroyed) Send(b, "Update", null);
            // A coroutine started earlier in this frame, for example from Start or Update, that
            // yields null is stepped again here in the same frame, whereas Unity resumes it in the
            // next frame.
            RunCoroutines();
            foreach (var t in tickers.ToList())
                if (!t()) tickers.Remove(t);
            foreach (var a in components.OfType<Animator>().ToList())
                if (a.live && !a.destroyed) a.Tick();
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene != null) DoSceneLoad();
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
            Time.Advance();
        }

        /// <summary>Ends the run as the player does on quit: scripts are told the app pauses, prefs are saved.</summary>
        public static void Quit()
        {
            // Unity sends OnApplicationQuit and then disables and destroys the objects, but here
            // only OnApplicationPause(true) is sent.
            foreach (var b in Behaviours().ToList())
                if (b.live) Send(b, "OnApplicationPause", true);
            PlayerPrefs.Save();
        }

        static IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>();

        static void DoSceneLoad()
        {
            string name = pendingScene;
            var op = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            string file = Path.Combine(ScenesFolder, name + ".json");
            if (!File.Exists(file))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: there is no " + file);
                return;
            }
            foreach (var go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
            var roots = Loader.LoadScene(File.ReadAllText(file));
            foreach (var root in roots)
                if (!root.destroyed && root.activeInHierarchy) Activate(root);
            if (op != null)
            {
                op.isDone = true;
                op.Complete();
            }
        }

        // ---------- registry and messages ----------

        /// <summary>Runs an action at the end of a later frame (answers of outside services).</summary>
        internal static void Later(Action action, int frames = 1)
        {
            int at = Time.frameCount + frames;
            tickers.Add(() => { if (Time.frameCount < at) return true; action(); return false; });
        }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static void Register(Component c) => components.Add(c);

        /// <summary>An asset object put under a scene object joins the scene.</summary>
        internal static void Adopt(GameObject go)
        {
            foreach (var g in go.transform.Subtree())
            {
                if (g.inScene) continue;
                g.inScene = true;
                Register(g);
                foreach (var c in g.components) Register(c);
            }
        }

        internal static void Activate(GameObject root)
        {
            foreach (var go in root.transform.Subtree().ToList())
                foreach (var c in go.components.ToList())
                    if (go.activeInHierarchy && !go.destroyed) Wake(c);
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (var go in root.transform.Subtree().ToList())
                foreach (var c in go.components.ToList()) Sleep(c);
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed || !b.gameObject.inScene) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake", null);
                if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            }
            if (b.enabled && !b.live)
            {
                b.live = true;
                b.OnLive();
                Send(b, "OnEnable", null);
            }
        }

        internal static void Sleep(Component c)
        {
            if (!(c is Behaviour b) || !b.live) return;
            b.live = false;
            Send(b, "OnDisable", null);
            if (!b.gameObject.activeInHierarchy || b.destroyed)
                foreach (var co in coroutines.Where(co => co.owner == b)) co.done = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = go.transform.Subtree().ToList();
                // Every component gets OnDestroy, even one that was never awoken, whereas Unity
                // sends it only to objects that were once active.
                foreach (var g in all)
                    foreach (var c in g.components.ToList()) { Sleep(c); Send(c, "OnDestroy", null); }
                go.transform.SetParentQuiet(null);
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
                StopDead();
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                Sleep(comp);
                Send(comp, "OnDestroy", null);
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                StopDead();
            }
            else obj.destroyed = true;
        }

        static void StopDead()
        {
            foreach (var co in coroutines.Where(co => co.owner.destroyed)) co.done = true;
        }

        internal static IEnumerable<Component> FindObjectsOfType(Type type)
        {
            return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy);
        }

        /// <summary>Finds an object by its path from the top of the scene, active or not.</summary>
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (var go in objects)
                if (!go.destroyed && go.transform.parent == null && go.name == parts[0])
                {
                    Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                    if (t != null) return t.gameObject;
                }
            return null;
        }

        public static IEnumerable<GameObject> Roots => objects.Where(o => !o.destroyed && o.transform.parent == null).ToList();

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message on a component as Unity does: a thrown exception is logged, not passed on.</summary>
        internal static void Send(Component c, string name, object arg)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return;
            try
            {
                var ps = m.GetParameters();
                object r = m.Invoke(c, ps.Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
        }

        internal static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
                if (!c.destroyed) Send(c, name, arg);
        }

        public static void LogException(Exception ex)
        {
            Log.WriteLine(ex.GetType().Name + ": " + ex.Message);
            foreach (var line in (ex.StackTrace ?? "").Split('\n').Where(l => !l.Contains("System.Reflection")).Take(6))
                Log.WriteLine("  " + line.Trim());
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            // Unity reports an error for an inactive object, but here the routine is silently
            // marked done and never runs.
            if (!owner.gameObject.activeInHierarchy) { co.done = true; return co; }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(co => co.owner == owner)) co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (!Ready(co)) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case WaitForSeconds _: return Time.time >= co.waitUntil;
                case Coroutine inner: return inner.done;
                case AsyncOperation op: return op.isDone;
                case WWW www: return www.isDone;
                default: return true;
            }
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0 && !co.done)
            {
                bool more;
                try { more = co.stack.Peek().MoveNext(); }
                catch (Exception ex) { LogException(ex); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                object y = co.stack.Peek().Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = y;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }

        // ---------- physics 2D ----------

        static void Physics2DStep()
        {
            // Every Collider2D acts as a trigger here, with no Rigidbody2D, isTrigger or
            // layer-matrix check as in Unity, and shapes are compared as axis-aligned boxes.
            var cols = components.OfType<Collider2D>().Where(c => c.live && !c.destroyed)
                .Select(c => (c, b: c.WorldBounds())).OrderBy(p => p.b.min.x).ToList();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count && cols[j].b.min.x <= cols[i].b.max.x; j++)
                {
                    Bounds a = cols[i].b, b = cols[j].b;
                    if (a.min.y > b.max.y || b.min.y > a.max.y) continue;
                    var pair = Order(cols[i].c, cols[j].c);
                    now.Add(pair);
                }
            var before = new HashSet<(Collider2D, Collider2D)>(touching);
            foreach (var pair in now)
            {
                string msg = before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Contact(pair, msg);
            }
            var nowSet = new HashSet<(Collider2D, Collider2D)>(now);
            foreach (var pair in touching.Where(p => !nowSet.Contains(p)).ToList())
                if (!pair.Item1.destroyed && !pair.Item2.destroyed) Contact(pair, "OnTriggerExit2D");
            touching.Clear();
            touching.AddRange(now);
        }

        static (Collider2D, Collider2D) Order(Collider2D a, Collider2D b) =>
            a.id < b.id ? (a, b) : (b, a);

        static void Contact((Collider2D a, Collider2D b) pair, string msg)
        {
            if (pair.a.live && pair.b.live) SendToObject(pair.a.gameObject, msg, pair.b);
            if (pair.a.live && pair.b.live) SendToObject(pair.b.gameObject, msg, pair.a);
        }
    }

    internal static class TransformExtensionsForEngine
    {
        internal static void SetParentQuiet(this Transform t, Transform p)
        {
            t._parent?.children.Remove(t);
            t._parent = p;
            p?.children.Add(t);
        }
    }
}
