// Stand-in for the Unity engine: the player loop. It keeps the loaded scene's objects, sends the
// script messages by name, runs frames on a fixed simulated step, and loads the scenes that the
// host program registers (Unity scenes are not rebuilt: the host lays each one out in code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the player loop by hand: each Frame advances a fixed 0.02 s step scaled by timeScale,
    /// then runs Start, one FixedUpdate and physics step, Update, due Invoke calls and coroutines,
    /// LateUpdate, and finally pending destroys, scene loads and a PlayerPrefs flush. Scripts get
    /// their messages by reflection on the method name, and only while their object is live, so
    /// objects laid out by a scene builder or copied by Instantiate are woken after the layout
    /// finishes. Unlike Unity, time never follows the wall clock, and at most one fixed step runs
    /// per frame.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Equals deltaTime, without the smoothing Unity applies.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// Read-only here and always the frame step, where Unity lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime { get { return Runtime.FrameTime; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Runtime.Log("" + message); }
        public static void LogError(object message) { Runtime.Error("" + message); }
        /// <summary>
        /// Draws nothing; in Unity these lines show in the scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>The host's side of the engine: registers scene layouts, loads them and runs frames.</summary>
    public static class Runtime
    {
        /// <summary>Simulated seconds per frame; one physics step runs each frame.</summary>
        public const float FrameTime = 0.02f;

        class InvokeEntry { public MonoBehaviour owner; public string name; public MethodInfo method; public float due, repeat; public bool cancelled; }
        class Pending { public Object target; public float due; }

        static readonly List<string> sceneNames = new List<string>();
        static readonly List<Action> sceneBuilders = new List<Action>();
        static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<InvokeEntry> invokes = new List<InvokeEntry>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Pending> destroys = new List<Pending>();
        static List<AsyncOperation> loads = new List<AsyncOperation>();
        static int suspend;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Script errors since the last Reset, as Unity's console would show them.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static int LoadedScene { get; private set; } = -1;
        public static string LoadedSceneName { get { return LoadedScene < 0 ? "" : sceneNames[LoadedScene]; } }

        /// <summary>Writes the log lines to standard error as they come, when set.</summary>
        public static bool Echo;

        internal static void Log(string line) { if (Echo) Console.Error.WriteLine(line); }
        internal static void Error(string line) { Errors.Add(line); Log("ERROR " + line); }

        /// <summary>Registers a scene's layout; the build index is the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            sceneNames.Add(name);
            sceneBuilders.Add(build);
        }

        /// <summary>Drops every object and timer, as a fresh start of the player does.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>(); behaviours = new List<MonoBehaviour>(); invokes = new List<InvokeEntry>();
            coroutines = new List<Coroutine>(); destroys = new List<Pending>(); loads = new List<AsyncOperation>();
            Errors.Clear(); QuitRequested = false; LoadedScene = -1; suspend = 0;
            Time.time = Time.deltaTime = 0f; Time.frameCount = 0; Time.timeScale = 1f;
            Input.Reset();
            Physics.Reset();
            RenderSettings.skybox = null;
        }

        public static int SceneIndex(string name) { return sceneNames.IndexOf(name); }

        /// <summary>The loaded scene's objects and those kept across loads, in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed); }

        /// <summary>Takes a laid out object out of the scene: it becomes an asset that only
        /// Instantiate copies, as a prefab is.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform) MakePrefab(child.gameObject);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (suspend == 0 && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        static bool Live(GameObject go) { return suspend == 0 && !go.isAsset && !go.destroyed; }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Enable(mb, true);
        }

        /// <summary>OnEnable and OnDisable alternate: each is sent only on a change.</summary>
        static void Enable(MonoBehaviour mb, bool on)
        {
            if (mb.live == on) return;
            mb.live = on;
            Send(mb, on ? "OnEnable" : "OnDisable");
        }

        static void Activate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy && !mb.destroyed) Wake(mb);
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                Enable(mb, false);
                StopCoroutines(mb, c => true);
            }
            // Every script that was live gets OnDisable, even under a child that an OnDisable above has just hidden.
            foreach (Transform child in go.transform) Deactivate(child.gameObject);
        }

        internal static void HierarchyActivityChanged(GameObject go, bool wasActive)
        {
            if (!Live(go)) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && Live(mb.gameObject) && mb.gameObject.activeInHierarchy)
                Enable(mb, mb.enabled);
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        static object Call(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Error(mb.GetType().Name + "." + m.Name + ": " + e.InnerException);
                return null;
            }
        }

        /// <summary>Sends a message if the script has a method of that name, as Unity does.</summary>
        internal static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            Call(mb, m, arg);
            return true;
        }

        internal static void SendMessage(GameObject go, string name, object arg, bool require)
        {
            bool received = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.isActiveAndEnabled) received |= Send(mb, name, arg);
            if (!received && require) Error("SendMessage " + name + " has no receiver!");
        }

        internal static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.isActiveAndEnabled && mb.awoken) Send(mb, name, arg);
        }

        internal static void Invoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null || m.GetParameters().Length > 0)
            {
                Error("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { owner = mb, name = name, method = m, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (var e in invokes.Where(e => e.owner == (object)mb && (name == null || e.name == name))) e.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour mb)
        {
            return invokes.Any(e => e.owner == (object)mb && !e.cancelled);
        }

        internal static IEnumerator CallForRoutine(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Error("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            return (IEnumerator)Call(mb, m, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Error("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(mb, routine, name);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)mb && which(c))) c.finished = true;
        }

        static void Step(Coroutine c)
        {
            c.waitingOn = null;
            try
            {
                if (!c.routine.MoveNext()) { c.finished = true; return; }
            }
            catch (Exception e)
            {
                c.finished = true;
                Error(c.owner.GetType().Name + " coroutine: " + e);
                return;
            }
            object y = c.routine.Current;
            c.waitingOn = y is WaitForSeconds w ? Time.time + w.seconds : y is Coroutine ? y : (object)Time.frameCount;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waitingOn)
            {
                case float due: return Time.time >= due;
                case Coroutine other: return other.finished;
                case int frame: return Time.frameCount > frame;
                default: return true;
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            destroys.Add(new Pending { target = obj, due = Time.time + t });
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && Live(go)) Deactivate(go);
                DestroyTree(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Enable(mb, false);
                    if (mb.awoken) Send(mb, "OnDestroy");
                    Forget(mb);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken) Send(mb, "OnDestroy");
                Forget(mb);
            }
            foreach (Transform child in go.transform) DestroyTree(child.gameObject);
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Forget(MonoBehaviour mb)
        {
            CancelInvoke(mb, null);
            StopCoroutines(mb, c => true);
            mb.destroyed = true;
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            suspend++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, null, map);
                foreach (var pair in map.Where(p => p.Key is MonoBehaviour).ToList()) CopyFields(pair.Key, pair.Value, map);
            }
            finally { suspend--; }
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (clone.activeInHierarchy) Activate(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfFlag = source.activeSelfFlag };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                Component copy;
                if (c is MonoBehaviour mb)
                {
                    var fresh = (MonoBehaviour)Activator.CreateInstance(c.GetType());
                    fresh.enabled = mb.enabled;
                    copy = fresh;
                }
                else copy = c.Copy();
                map[c] = copy;
                go.Attach(copy);
                ComponentAdded(copy);
            }
            foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>Copies the serialized fields (public or marked SerializeField), re-pointing
        /// references into the copied hierarchy at the copies.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>Ends the loaded scene (but for objects kept with DontDestroyOnLoad), lays out the
        /// new one, then wakes its active objects.</summary>
        public static void LoadScene(int index)
        {
            foreach (var go in objects.Where(g => g.transform.parent is null && !g.keepOnLoad).ToList()) DestroyNow(go);
            invokes.RemoveAll(e => e.owner.destroyed);
            coroutines.RemoveAll(c => c.finished || c.owner.destroyed);
            LoadedScene = index;
            int first = objects.Count;
            suspend++;
            try { sceneBuilders[index](); }
            finally { suspend--; }
            foreach (var go in objects.Skip(first).Where(g => g.transform.parent is null && g.activeSelf).ToList())
                if (!go.destroyed && go.activeSelf) Activate(go);
        }

        internal static AsyncOperation RequestLoad(int index, bool async)
        {
            if (index < 0 || index >= sceneBuilders.Count)
            {
                Error("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return new AsyncOperation(-1) { isDone = true };
            }
            var op = new AsyncOperation(index) { immediate = !async };
            loads.Add(op);
            return op;
        }

        static void RunBehaviours(string message, bool startFirst)
        {
            foreach (var mb in behaviours.ToList())
            {
                if (mb.destroyed || !mb.awoken || !mb.isActiveAndEnabled) continue;
                if (!mb.started)
                {
                    if (!startFirst) continue;
                    mb.started = true;
                    Send(mb, "Start");
                    if (mb.destroyed || !mb.isActiveAndEnabled) continue;
                }
                Send(mb, message);
            }
        }

        /// <summary>One frame: Start for new scripts, a physics step, Update, timers and coroutines,
        /// LateUpdate, then destroys and scene loads due at the end of the frame.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            behaviours.RemoveAll(mb => mb.destroyed);

            foreach (var mb in behaviours.ToList())
                if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
            if (Time.timeScale > 0f)
            {
                // Exactly one FixedUpdate per frame, and none while timeScale is 0, where Unity
                // runs as many fixed steps as the scaled elapsed time needs.
                RunBehaviours("FixedUpdate", false);
                Physics.Step();
            }
            RunBehaviours("Update", true);

            foreach (var e in invokes.ToList())
            {
                while (!e.cancelled && !e.owner.destroyed && e.due <= Time.time)
                {
                    if (e.repeat < 0f) e.cancelled = true;
                    else e.due = e.repeat > 0f ? e.due + e.repeat : Time.time + FrameTime;
                    Call(e.owner, e.method, null);
                }
            }
            invokes.RemoveAll(e => e.cancelled || e.owner.destroyed);

            foreach (var c in coroutines.ToList())
            {
                if (c.finished) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.finished = true; continue; }
                if (Ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.finished);

            RunBehaviours("LateUpdate", false);
            EndOfFrame();
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            foreach (var op in loads.ToList())
            {
                op.frames++;
                op.progress = Mathf.Min(0.9f, op.frames * 0.3f);
                if (op.immediate || op.frames > 3)
                {
                    loads.Remove(op);
                    LoadScene(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            PlayerPrefs.Flush();
        }

        /// <summary>Runs frames for the given seconds of frame time (paused or not).</summary>
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }
    }

    public class AsyncOperation
    {
        internal readonly int scene;
        internal int frames;
        internal bool immediate;
        internal AsyncOperation(int scene) { this.scene = scene; }
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Stored but never read: frames run only when the host calls Frame or Wait.
        /// </summary>
        public static int targetFrameRate = -1;
        public static int loadedLevel { get { return Runtime.LoadedScene; } }
        public static void LoadLevel(int index) { Runtime.RequestLoad(index, false); }
        public static void LoadLevel(string name) { Runtime.RequestLoad(Runtime.SceneIndex(name), false); }
        /// <summary>
        /// Finishes at the fourth end of frame after the request: progress goes 0.3, 0.6, 0.9, then
        /// 1 once the scene is loaded.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(int index) { return Runtime.RequestLoad(index, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return Runtime.RequestLoad(Runtime.SceneIndex(name), true); }
        /// <summary>
        /// Only sets a flag, which stops Wait; the host decides what quitting means.
        /// </summary>
        public static void Quit() { Runtime.QuitRequested = true; }
    }
}
