// Stand-in for the Unity engine: the player loop that the host drives (frames, messages, coroutines, destroys, scenes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: one call a frame, and the mouse.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        static double now;
        static int frame;
        static Vector3? click;
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(GameObject go, double due)> doomed = new List<(GameObject, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>A left click at a screen point in the next frame.</summary>
        public static void Click(float x, float y) => click = new Vector3(x, y);

        /// <summary>Advances one frame by step seconds.</summary>
        public static void Frame(float step)
        {
            frame++;
            now += step;
            Time.time = (float)now;
            Time.deltaTime = step;
            Input.down = click.HasValue;
            if (click.HasValue) Input.mousePosition = click.Value;
            click = null;
            Starts();
            // Only Update is sent each frame; unlike Unity, nothing here sends FixedUpdate or
            // LateUpdate.
            foreach (var c in Behaviours()) if (c.started && c.on) Send(c, "Update");
            Resume(r => !r.endOfFrame && r.frame < frame && r.due <= now + 1e-6);
            Starts();
            Resume(r => r.endOfFrame);
            foreach (var d in doomed.FindAll(d => d.due <= now + 1e-6))
            {
                doomed.Remove(d);
                DestroyNow(d.go);
            }
            Input.down = false;
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.comps).OfType<MonoBehaviour>().ToList();

        static void Starts()
        {
            foreach (var c in Behaviours())
                if (c.on && !c.started)
                {
                    c.started = true;
                    // A Start declared as IEnumerator is invoked and the iterator it returns is
                    // dropped, so none of its body runs. Unity runs such a Start as a coroutine.
                    Send(c, "Start");
                }
        }

        /// <summary>Calls a message by name, as the engine does: public or private, declared or inherited.</summary>
        internal static void Send(Component c, string message)
        {
            if (c is not MonoBehaviour) return;
            var key = (c.GetType(), message);
            if (!messages.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                messages[key] = m;
            }
            try { m?.Invoke(c, null); }
            catch (TargetInvocationException e) { Log(e.InnerException); }
        }

        // An exception in a script is logged and the frame goes on, as in the engine.
        static void Log(Exception e) => Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.on && c.go.activeInHierarchy)
            {
                c.on = true;
                Send(c, "OnEnable");
            }
        }

        internal static void Off(Component c)
        {
            if (!c.on) return;
            c.on = false;
            Send(c, "OnDisable");
        }

        internal static void Enable(GameObject go)
        {
            foreach (var c in go.comps.ToArray()) Wake(c);
            foreach (var t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) Enable(t.gameObject);
        }

        // Deactivating stops the coroutines of every component below.
        internal static void Disable(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
            {
                Off(c);
                c.life++;
            }
            foreach (var t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) Disable(t.gameObject);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, life = owner.life, routine = routine };
            Run(r);
            return r;
        }

        static void Resume(Predicate<Coroutine> due)
        {
            var ready = routines.FindAll(due);
            routines.RemoveAll(due);
            foreach (var r in ready) Run(r);
        }

        static void Run(Coroutine r)
        {
            if (r.owner.life != r.life) return;
            var e = r.routine;
            try
            {
                if (!e.MoveNext()) return;
            }
            catch (Exception x)
            {
                Log(x);
                return;
            }
            r.frame = frame;
            r.endOfFrame = e.Current is WaitForEndOfFrame;
            r.due = now + (e.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        internal static void Destroy(GameObject go, float t) => doomed.Add((go, now + t));

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Disable(go);
            go.transform.SetParent(null);
            // No OnDestroy message is sent to the destroyed components, unlike Unity.
            Erase(go);
        }

        static void Erase(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.comps)
            {
                c.destroyed = true;
                c.life++;
            }
            foreach (var t in go.transform.children) Erase(t.gameObject);
        }

        /// <summary>Destroys the scene's objects and builds the next; Awake and OnEnable wait until it all stands.</summary>
        internal static void Load(Action build)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            doomed.Clear();
            routines.Clear();
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.comps.ToArray()) Wake(c);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builds = new Dictionary<string, Action>();
        static string active;

        /// <summary>The host's build settings: what builds the scene of that name.</summary>
        public static void AddScene(string sceneName, Action build) => builds[sceneName] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            if (!builds.TryGetValue(sceneName, out var build))
            {
                Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded: it is not in the build settings");
                return;
            }
            // The old scene is torn down and the new one built inside this call; Unity loads a
            // scene from LoadScene in the next frame.
            active = sceneName;
            Engine.Load(build);
        }
    }
}
