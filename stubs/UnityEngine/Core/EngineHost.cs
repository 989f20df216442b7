// Stand-in only (no Unity API): what the host program uses to play Unity's part. It holds the world (live
// GameObjects, behaviours, coroutines, Invokes), steps frames on the simulated clock, loads the scenes the host
// registered and sends the MonoBehaviour messages. While the application is paused (in the background) no frame
// runs: a step only moves the real time on (Time.realtimeSinceStartup). Exceptions from game scripts are caught
// per call, written to Console.Error and kept in Errors, as Unity's console does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine
{
    public static class EngineHost
    {
        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public float rate;
            public bool cancelled;
        }

        public static float FrameTime = 1f / 30f;
        public static readonly List<string> Errors = new List<string>();
        public static string DeviceId = "device-0001";
        public static event Action FrameUpdate;

        internal static int epoch;
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Action> posted = new List<Action>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Stack<List<MonoBehaviour>> scopes = new Stack<List<MonoBehaviour>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene, asyncScene;
        static AsyncOperation asyncLoad;
        static bool paused;

        public static bool HasQuit { get; private set; }

        public static string PrefsPath { get; set; }

        public static List<string> OpenedURLs { get; } = new List<string>();

        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.FindAll(go => !go.IsDead && !go.isAsset); }
        }

        public static void Reset()
        {
            epoch++;
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            posted.Clear();
            toDestroy.Clear();
            scopes.Clear();
            scenes.Clear();
            resources.Clear();
            Resources.cache.Clear();
            keysNext.Clear();
            keysDown.Clear();
            PlayerPrefs.prefs.Clear();
            PrefsPath = null;
            UnityEngine.Time.Reset();
            HasQuit = false;
            OpenedURLs.Clear();
            GUITexts.Clear();
            guiClick = null;
            Errors.Clear();
            DeviceId = "device-0001";
            pendingScene = asyncScene = null;
            asyncLoad = null;
            paused = false;
        }

        public static void RegisterScene(string name, Action setup) { scenes[name] = setup; }

        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        public static void Post(Action action) { posted.Add(action); }

        // Immediate-mode GUI (OnGUI): the texts of the buttons and boxes drawn in the last frame, and a click
        // on the button with the given text, delivered during the next frame's OnGUI pass.
        public static List<string> GUITexts { get; } = new List<string>();

        static string guiClick;

        public static void ClickGUI(string text) { guiClick = text; }

        internal static bool GUIButton(string text)
        {
            GUITexts.Add(text);
            if (guiClick == null || guiClick != text) return false;
            guiClick = null;
            return true;
        }

        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        public static void LoadPrefs() { PlayerPrefs.Load(PrefsPath); }

        public static void RunSeconds(float seconds) { Step((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                if (paused) UnityEngine.Time.s_realtime += FrameTime;
                else Frame();
        }

        static void Frame()
        {
            // The clock moves by the fixed FrameTime each frame, unlike Unity, whose frame time
            // follows real elapsed time.
            UnityEngine.Time.Advance(FrameTime);
            keysDown.Clear();
            keysDown.UnionWith(keysNext);
            keysNext.Clear();
            Action[] posts = posted.ToArray();
            posted.Clear();
            foreach (Action a in posts) Safe(a, "posted action");
            objects.RemoveAll(go => go.IsDead);
            behaviours.RemoveAll(mb => mb.IsDead);
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
                if (mb.running && !mb.started && !mb.IsDead)
                {
                    mb.started = true;
                    IEnumerator routine = Send(mb, "Start") as IEnumerator;
                    if (routine != null) StartCoroutine(mb, routine, null);
                }
            // Per frame only Start, Update, LateUpdate and OnGUI go out; unlike Unity there is no
            // FixedUpdate and no physics step.
            foreach (MonoBehaviour mb in all)
                if (mb.running && mb.started && !mb.IsDead) Send(mb, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.IsDead || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.lastFrame != UnityEngine.Time.s_frameCount && c.Ready) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.cancelled || inv.owner.IsDead || UnityEngine.Time.s_time < inv.due - 1e-6) continue;
                if (inv.rate > 0f) inv.due += inv.rate;
                else inv.cancelled = true;
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.name, 0);
                if (m == null) LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
                else Call(inv.owner, m, null);
            }
            invokes.RemoveAll(inv => inv.cancelled || inv.owner.IsDead);
            if (FrameUpdate != null) Safe(FrameUpdate, "FrameUpdate");
            foreach (MonoBehaviour mb in all)
                if (mb.running && mb.started && !mb.IsDead) Send(mb, "LateUpdate");
            GUITexts.Clear();
            // OnGUI is sent once per frame here, whereas Unity calls it several times per frame,
            // once for each GUI event such as layout and repaint.
            foreach (MonoBehaviour mb in all)
                if (mb.running && mb.started && !mb.IsDead) Send(mb, "OnGUI");
            guiClick = null;
            while (toDestroy.Count > 0)
            {
                Object[] list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            if (asyncLoad != null)
            {
                // Progress climbs by a fixed 0.3 per frame instead of following real loading: 0,
                // 0.3, 0.6, 0.9. As in Unity, it holds at 0.9 while allowSceneActivation is false.
                // The scene then loads on the next frame that allows activation.
                if (asyncLoad.progress < 0.9f) asyncLoad.progress = Math.Min(0.9f, asyncLoad.progress + 0.3f);
                else if (asyncLoad.allowSceneActivation)
                {
                    AsyncOperation op = asyncLoad;
                    asyncLoad = null;
                    LoadNow(asyncScene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
            keysDown.Clear();
        }

        public static void Pause(bool paused)
        {
            EngineHost.paused = paused;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && !mb.IsDead && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationPause", paused);
        }

        /// <summary>
        /// Unity ignores Quit in the editor and otherwise tears the scene down with OnDisable and
        /// OnDestroy. This stub only sends OnApplicationQuit, saves PlayerPrefs and sets HasQuit,
        /// and Step keeps running frames afterwards.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && !mb.IsDead && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            HasQuit = true;
        }

        internal static void LogError(string message)
        {
            Console.Error.WriteLine(message);
            Errors.Add(message);
        }

        static void Safe(Action a, string what)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                LogError(what + ": " + e);
            }
        }

        // ---- scenes

        internal static AsyncOperation RequestLoad(string name, bool async)
        {
            // An unregistered scene throws here, while Unity logs an error and leaves the current
            // scene loaded.
            if (!scenes.ContainsKey(name))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            if (!async)
            {
                pendingScene = name;
                return null;
            }
            asyncScene = name;
            return asyncLoad = new AsyncOperation();
        }

        static void LoadNow(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.IsDead && !go.isAsset && !go.dontDestroy && go.m_transform.m_parent == null) DestroyNow(go);
            BeginScope();
            try
            {
                scenes[name]();
            }
            catch (Exception e)
            {
                LogError("scene " + name + " set-up: " + e);
            }
            finally
            {
                EndScope();
            }
        }

        // ---- objects and life cycle

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static bool InScope { get { return scopes.Count > 0; } }

        // Awake/OnEnable of behaviours added until EndScope wait for it (scene set-up, Instantiate)
        internal static void BeginScope() { scopes.Push(new List<MonoBehaviour>()); }

        internal static void EndScope()
        {
            foreach (MonoBehaviour mb in scopes.Pop())
            {
                mb.deferred = false;
                Wake(mb);
            }
        }

        internal static void Added(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            if (mb.gameObject.isAsset) return;
            if (scopes.Count > 0)
            {
                mb.deferred = true;
                scopes.Peek().Add(mb);
            }
            else Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.IsDead || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.running && !mb.IsDead && mb.gameObject.activeInHierarchy)
            {
                mb.running = true;
                Send(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.running) return;
            mb.running = false;
            Send(mb, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (go.isAsset) return;
            foreach (GameObject g in new List<GameObject>(go.m_transform.Hierarchy()))
            {
                if (g.activeInHierarchy != active) continue;
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.IsDead || mb.deferred) continue;
                    if (active) Wake(mb);
                    else
                    {
                        StopCoroutines(mb, co => true);
                        Sleep(mb);
                    }
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.IsDead || mb.deferred || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else Sleep(mb);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj) toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> all = new List<GameObject>(go.m_transform.Hierarchy());
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour) Sleep((MonoBehaviour)c);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Send((MonoBehaviour)c, "OnDestroy");
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                }
                if (go.m_transform.m_parent != null) go.m_transform.m_parent.children.Remove(go.m_transform);
            }
            else if (comp != null)
            {
                // Destroying a Transform is ignored without a message here; Unity also refuses but
                // logs an error.
                if (comp is Transform) return;
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    Sleep(mb);
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        // ---- messages

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
            methods[key] = found;
            return found;
        }

        static object Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
            return m == null ? null : Call(mb, m, args.Length == 0 ? null : args);
        }

        static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                LogError(mb.GetType().Name + "." + m.Name + ": " + e.InnerException);
            }
            catch (Exception e)
            {
                LogError(mb.GetType().Name + "." + m.Name + ": " + e);
            }
            return null;
        }

        // ---- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.IsDead || owner.gameObject.isAsset || !owner.gameObject.activeInHierarchy)
            {
                LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            c.methodName = methodName;
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.owner, owner) && which(c)) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, name = name, due = UnityEngine.Time.s_time + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            foreach (Invocation inv in invokes)
                if (ReferenceEquals(inv.owner, owner) && (name == null || inv.name == name)) inv.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return invokes.Exists(inv => ReferenceEquals(inv.owner, owner) && inv.name == name && !inv.cancelled);
        }
    }
}
