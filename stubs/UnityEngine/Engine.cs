// A stand-in for the Unity engine: the frame loop, object lifecycle, messages, invokes, coroutines and scenes, driven by a host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
#pragma warning disable SYSLIB0050 // Unity's serialization rules use the [Serializable] / [NonSerialized] markers

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal double resumeAt;
        internal long yieldFrame;
        internal bool done;
    }

    /// <summary>The host side of the engine: scenes, the frame loop and the pointer.</summary>
    public static class Engine
    {
        /// <summary>Game time of one frame in seconds (also the fixed step).</summary>
        public static float FrameTime = 0.02f;
        /// <summary>True once the game quit (Application.Quit not cancelled).</summary>
        public static bool HasQuit { get; internal set; }
        /// <summary>The object under the mouse pointer, set by the host; OnMouse* messages follow it.</summary>
        public static GameObject Hover { get; set; }
        /// <summary>The live objects (loaded scenes and DontDestroyOnLoad ones) in creation order.</summary>
        public static IEnumerable<GameObject> Live => objects.Where(g => !g.destroyed && g.registered).ToList();

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<GameObject> objects = new List<GameObject>();
        static long nextOrder;
        static string building;
        static List<GameObject> built;
        internal static List<string> loadedScenes = new List<string>();
        internal static string activeScene = "";
        static List<(string name, LoadSceneMode mode, AsyncOperation op)> loads = new List<(string, LoadSceneMode, AsyncOperation)>();
        static List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static List<Invocation> invokes = new List<Invocation>();
        static long invokeSeq;
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        internal static double time;
        internal static long frame;
        static double fixedAccumulator;
        static GameObject lastHover, pressed;
        internal static bool quitCancelled;
        const double Eps = 1e-6;

        class Invocation { public MonoBehaviour mb; public string name; public double due; public float repeat; public long seq; }

        /// <summary>Registers a scene's builder, which creates the scene's objects as loading the scene file would.</summary>
        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>A template object (a prefab): never live and gets no messages; Instantiate of it yields a live copy.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        /// <summary>The name of the scene an object belongs to ("DontDestroyOnLoad" for kept ones, null for templates).</summary>
        public static string SceneOf(GameObject go)
        {
            var root = go.Root;
            if (root.isTemplateRoot) return null;
            return root.keep ? "DontDestroyOnLoad" : root.sceneName;
        }

        /// <summary>Resets all engine state (objects, scenes, time, input, Random seed, invokes) and loads the first scene.</summary>
        public static void Start(string firstScene)
        {
            objects = new List<GameObject>(); nextOrder = 0; building = null; built = null;
            loadedScenes = new List<string>(); activeScene = "";
            loads.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear(); startQueue.Clear();
            time = 0; frame = 0; fixedAccumulator = 0; lastHover = pressed = null; Hover = null;
            HasQuit = false; quitCancelled = false;
            Time.deltaTime = FrameTime;
            // Seeds Random with 0 on every start, so each run draws the same numbers, unlike
            // Unity, which seeds it differently on each launch.
            Input.Reset(); Random.InitState(0);
            Screen.width = 1366; Screen.height = 768; Screen.fullScreen = true;
            SceneManager.Reset();
            LoadNow(firstScene, LoadSceneMode.Single, null);
        }

        /// <summary>Runs one frame of the game loop.</summary>
        public static void Frame()
        {
            // Every frame advances game time by exactly FrameTime, however long it really took,
            // while Unity measures each frame's real duration.
            Time.deltaTime = FrameTime;
            ProcessLoads();
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - Eps)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                ForEachBehaviour("FixedUpdate");
                ResumeCoroutines(c => c.waitFor is WaitForFixedUpdate);
            }
            MouseMessages();
            ForEachBehaviour("Update");
            ResumeCoroutines(c => !(c.waitFor is WaitForFixedUpdate));
            RunInvokes();
            // No LateUpdate pass comes before this, while Unity sends LateUpdate after Update and
            // the resumed coroutines. OnGUI also runs only once per frame here. Unity calls it
            // once per GUI event, so several times in a frame (layout, repaint, input).
            ForEachBehaviour("OnGUI");
            RunDestroys();
            ProcessLoads();
            Input.EndFrame();
            time += Time.deltaTime;
            frame++;
        }

        /// <summary>Runs frames until that much game time has passed (stops early once the game quit).</summary>
        public static void Run(float seconds)
        {
            double end = time + seconds - Eps;
            while (time < end && !HasQuit) Frame();
        }

        /// <summary>Sets whether the game window has the focus and sends OnApplicationFocus to every live behaviour.</summary>
        public static void Focus(bool focused)
        {
            foreach (var mb in LiveBehaviours()) Call(mb, "OnApplicationFocus", focused);
        }

        // ---------- objects ----------

        internal static void CreateGameObject(GameObject go, bool template)
        {
            // Every object gets a RectTransform here, even outside a canvas, while a Unity
            // GameObject created in code gets a plain Transform.
            go.tr = new RectTransform { go = go };
            go.components.Add(go.tr);
            go.order = nextOrder++;
            go.isTemplateRoot = template;
            if (template) return;
            go.sceneName = building ?? activeScene;
            Register(go);
        }

        static void Register(GameObject go)
        {
            go.registered = true;
            objects.Add(go);
            if (building != null) { go.pending = true; built.Add(go); }
        }

        internal static Component AddComponent(GameObject go, Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t)) return go.tr;
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb && go.registered && !go.pending && go.activeInHierarchy) Wake(mb);
            return c;
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && g.registered).ToList();

        static IEnumerable<MonoBehaviour> LiveBehaviours() =>
            LiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>().Where(m => !m.destroyed && m.awoken).ToList()).ToList();

        internal static List<Object> FindAll(Type t)
        {
            var l = new List<Object>();
            foreach (var g in LiveObjects())
            {
                if (!g.activeInHierarchy || g.pending) continue;
                if (t.IsInstanceOfType(g)) l.Add(g);
                foreach (var c in g.components) if (!c.destroyed && t.IsInstanceOfType(c)) l.Add(c);
            }
            return l;
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfField == value) return;
            bool was = go.activeInHierarchy;
            go.activeSelfField = value;
            if (!go.registered || go.pending || go.destroyed) return;
            if (!was && go.activeInHierarchy) Activate(go);
            else if (was && !go.activeInHierarchy) Deactivate(go);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledField == value) return;
            b.enabledField = value;
            if (!(b is MonoBehaviour mb) || b.go == null || !b.go.registered || b.go.pending || b.destroyed || !b.go.activeInHierarchy) return;
            if (value) Wake(mb);
            else if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
        }

        // Awake (once) and OnEnable for a behaviour whose object is live and active.
        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.go.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabledField && !mb.onEnableCalled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
                if (!mb.started && !startQueue.Contains(mb)) startQueue.Add(mb);
            }
        }

        static void WakeObject(GameObject go)
        {
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && go.activeInHierarchy) Wake(mb);
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            WakeObject(go);
            foreach (var ch in go.tr.children.ToList()) Activate(ch.go);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.onEnableCalled)
                {
                    mb.onEnableCalled = false;
                    Call(mb, "OnDisable");
                    StopCoroutines(mb, _ => true);
                }
            foreach (var ch in go.tr.children.ToList()) if (ch.go.activeSelfField) Deactivate(ch.go);
        }

        internal static void Reparent(Transform t, Transform p, bool worldStays)
        {
            if (ReferenceEquals(t.parentField, p)) return;
            var go = t.go;
            Vector3 pos = t.position, scale = t.lossyScale; Quaternion rot = t.rotation;
            bool wasActive = go.activeInHierarchy, wasLive = go.registered && !go.IsTemplate;
            string oldScene = SceneOf(go);
            if (!(t.parentField is null)) t.parentField.children.Remove(t);
            t.parentField = p;
            if (!(p is null)) p.children.Add(t);
            else { go.isTemplateRoot = oldScene == null && !wasLive; go.sceneName = oldScene; }
            if (worldStays)
            {
                t.position = pos; t.rotation = rot;
                var ps = p is null ? Vector3.one : p.lossyScale;
                t.localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            bool nowTemplate = go.IsTemplate;
            if (wasLive && nowTemplate) { ForTree(go, g => { g.registered = false; objects.Remove(g); }); return; }
            if (!wasLive && !nowTemplate)
            {
                var tree = new List<GameObject>(); ForTree(go, tree.Add);
                foreach (var g in tree.OrderBy(g => g.order)) if (!g.registered) Register(g);
                if (building == null) Activate(go);
                return;
            }
            if (!wasLive || go.pending) return;
            if (!wasActive && go.activeInHierarchy) Activate(go);
            else if (wasActive && !go.activeInHierarchy) Deactivate(go);
        }

        static void ForTree(GameObject go, Action<GameObject> f) { f(go); foreach (var ch in go.tr.children.ToList()) ForTree(ch.go, f); }

        internal static void KeepOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.go;
            if (go == null) return;
            // A child object makes its whole root kept here, while Unity's DontDestroyOnLoad
            // applies only to root objects and warns when given a child.
            go = go.Root;
            go.keep = true;
        }

        // ---------- destroy ----------

        internal static void ScheduleDestroy(Object o, float delay)
        {
            if (o is null || o.destroyed) return;
            destroys.Add((o, time + delay));
        }

        static void RunDestroys()
        {
            var due = destroys.Where(d => d.due <= time + Eps).ToList();
            destroys.RemoveAll(d => d.due <= time + Eps);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                var tree = new List<GameObject>(); ForTree(go, tree.Add);
                bool live = go.registered && !go.pending;
                foreach (var g in tree)
                    foreach (var c in g.components.ToList())
                        if (c is MonoBehaviour mb && mb.onEnableCalled && live) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
                foreach (var g in tree)
                    foreach (var c in g.components.ToList())
                    {
                        if (c is MonoBehaviour mb) { if (mb.awoken && live) Call(mb, "OnDestroy"); Forget(mb); }
                        c.destroyed = true;
                    }
                if (!(go.tr.parentField is null)) { go.tr.parentField.children.Remove(go.tr); go.tr.parentField = null; }
                foreach (var g in tree) { g.destroyed = true; g.registered = false; }
                objects.RemoveAll(g => g.destroyed);
                if (ReferenceEquals(Hover, go) || tree.Contains(Hover)) Hover = null;
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                    Forget(mb);
                }
                c.destroyed = true;
                c.go?.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Forget(MonoBehaviour mb)
        {
            CancelInvokes(mb, null);
            StopCoroutines(mb, _ => true);
            startQueue.Remove(mb);
        }

        // ---------- instantiate ----------

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.go;
            // An object that is neither a GameObject nor a component is copied field by field,
            // shallowly, so lists and arrays stay shared with the original, while Unity's
            // Instantiate copies the serialized data.
            if (srcRoot == null) { var copy = original.ShallowCopy(); copy.name = original.name + "(Clone)"; return copy; }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var tree = new List<GameObject>(); ForTree(srcRoot, tree.Add);
            var created = new List<GameObject>();
            foreach (var src in tree)
            {
                var g = new GameObject(src.name, true) { activeSelfField = src.activeSelfField, tag = src.tag };
                g.isTemplateRoot = false;
                map[src] = g;
                created.Add(g);
                foreach (var c in src.components)
                {
                    if (c is Transform t0) { map[t0] = g.tr; continue; }
                    if (!c.destroyed) g.components.Add(CopyComponent(c, g, map, copies));
                }
            }
            foreach (var src in tree)
            {
                var g = (GameObject)map[src];
                g.tr.localPosition = src.tr.localPosition; g.tr.localRotation = src.tr.localRotation; g.tr.localScale = src.tr.localScale;
                g.tr.sizeDelta = src.tr.sizeDelta;
                if (!ReferenceEquals(src, srcRoot)) { var p = (RectTransform)map[src.tr.parentField]; g.tr.parentField = p; p.children.Add(g.tr); }
            }
            foreach (var src in tree)
                foreach (var c in src.components)
                    if (!(c is Transform) && map.TryGetValue(c, out var cc)) CopyFields(c, cc, map, copies);

            var root = (GameObject)map[srcRoot];
            root.name = srcRoot.name + "(Clone)";
            if (!(parent is null)) { root.tr.parentField = parent; parent.children.Add(root.tr); }
            if (position.HasValue) { root.tr.position = position.Value; root.tr.rotation = rotation.Value; }
            else if (worldStays && !(parent is null))
            {
                Vector3 pos = srcRoot.tr.position, s = srcRoot.tr.lossyScale; Quaternion r = srcRoot.tr.rotation;
                root.tr.position = pos; root.tr.rotation = r;
                var ps = parent.lossyScale; root.tr.localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
            if (!root.IsTemplate)
            {
                root.sceneName = parent is null ? (building ?? activeScene) : SceneOf(parent.go);
                foreach (var g in created) Register(g);
                if (building == null) foreach (var g in created) if (g.activeInHierarchy) WakeObject(g);
            }
            return map[original] as Object;
        }

        static readonly BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Engine holders keep all their state; a game component is a fresh instance (its field initializers run)
        // that receives the fields Unity serializes, deep-copied, with references into the copied tree remapped.
        static Component CopyComponent(Component c, GameObject g, Dictionary<object, object> map, Dictionary<object, object> copies)
        {
            var t = c.GetType();
            Component cc;
            if (t.Assembly == typeof(Engine).Assembly) cc = (Component)c.ShallowCopy();
            else { cc = (Component)Activator.CreateInstance(t, true); if (cc is Behaviour b) b.enabledField = ((Behaviour)c).enabledField; }
            cc.go = g; cc.destroyed = false;
            if (cc is MonoBehaviour m) { m.awoken = m.started = m.onEnableCalled = false; }
            map[c] = cc;
            return cc;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, Dictionary<object, object> copies)
        {
            bool engine = src.GetType().Assembly == typeof(Engine).Assembly;
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
                foreach (var f in t.GetFields(AllInstance))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (!engine && !Serialized(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, copies));
                }
            }
        }

        static bool Serialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && SerializableType(f.FieldType, true);

        static bool SerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && SerializableType(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowCollection && SerializableType(t.GetGenericArguments()[0], false);
            return UserSerializable(t);
        }

        static bool UserSerializable(Type t) =>
            (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
            && (t.Namespace == null || !t.Namespace.StartsWith("System"));

        static object CopyValue(object v, Dictionary<object, object> map, Dictionary<object, object> copies)
        {
            // A null field stays null in the copy, while Unity's serializer turns a null list,
            // array or plain serializable class field into an empty or newly built one.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Namespace == "UnityEngine")) return v;
            // Values met twice keep their sharing in the copy, cycles included, while Unity's
            // serializer, without SerializeReference, gives each field its own separate copy of a
            // plain class object.
            if (!t.IsValueType && copies.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                copies[v] = na;
                if (!t.GetElementType().IsPrimitive)
                    for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map, copies), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t, v);
                copies[v] = nl;
                for (int i = 0; i < nl.Count; i++) nl[i] = CopyValue(nl[i], map, copies);
                return nl;
            }
            if (UserSerializable(t) || (t.IsClass && t.Assembly == typeof(Engine).Assembly))
            {
                var copy = t.IsValueType || t.GetConstructor(Type.EmptyTypes) == null
                    ? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t);
                if (!t.IsValueType) copies[v] = copy;
                CopyFields(v, copy, map, copies);
                return copy;
            }
            return v;
        }

        // ---------- messages ----------

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methodCache.TryGetValue(key, out var mi)) return mi;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && mi == null; t = t.BaseType)
            {
                var ms = t.GetMethods(AllInstance).Where(m => m.Name == name).ToList();
                mi = ms.FirstOrDefault(m => m.GetParameters().Length == argc) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            methodCache[key] = mi;
            return mi;
        }

        /// Calls a message on a behaviour if it has it; exceptions are logged.
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var mi = FindMethod(mb.GetType(), name, args.Length);
            return mi == null ? null : Invoke(mb, mi, args);
        }

        static object Invoke(object target, MethodInfo mi, object[] args)
        {
            try { return mi.Invoke(target, mi.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static void SendMessage(GameObject go, string method, object value, SendMessageOptions options, bool broadcast)
        {
            bool found = false;
            var args = value == null ? new object[0] : new[] { value };
            void To(GameObject g)
            {
                if (!g.activeInHierarchy) return;
                foreach (var c in g.components.ToList())
                {
                    if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                    var mi = FindMethod(mb.GetType(), method, args.Length);
                    if (mi == null) continue;
                    found = true;
                    Invoke(mb, mi, mi.GetParameters().Length == args.Length ? args : new object[0]);
                }
                if (broadcast) foreach (var ch in g.tr.children.ToList()) To(ch.go);
            }
            To(go);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabledField && mb.started && mb.onEnableCalled;

        static void ForEachBehaviour(string message)
        {
            foreach (var g in objects.ToList())
            {
                if (g.destroyed || !g.registered || g.pending || !g.activeInHierarchy) continue;
                foreach (var c in g.components.ToList())
                    if (c is MonoBehaviour mb && Runs(mb) && g.activeInHierarchy)
                    {
                        var mi = FindMethod(mb.GetType(), message, 0);
                        if (mi != null) Invoke(mb, mi, null);
                    }
            }
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                var batch = startQueue.ToList();
                startQueue.Clear();
                foreach (var mb in batch)
                {
                    if (mb.destroyed || mb.started || !mb.onEnableCalled || !mb.enabledField || !mb.go.activeInHierarchy) continue;
                    mb.started = true;
                    var r = Call(mb, "Start");
                    if (r is IEnumerator e) StartCoroutine(mb, e);
                }
            }
        }

        internal static void SendQuit()
        {
            foreach (var mb in LiveBehaviours()) Call(mb, "OnApplicationQuit");
        }

        internal static void Quit()
        {
            quitCancelled = false;
            SendQuit();
            if (quitCancelled) return;
            HasQuit = true;
            foreach (var g in LiveObjects().Where(g => g.tr.parent is null).ToList()) DestroyNow(g);
        }

        static void MouseMessages()
        {
            GameObject h = Hover;
            if (!(h is null) && (h.destroyed || !h.registered || !h.activeInHierarchy || !HasCollider(h))) h = null;
            if (!ReferenceEquals(h, lastHover))
            {
                if (!(lastHover is null) && !lastHover.destroyed) MouseMessage(lastHover, "OnMouseExit");
                lastHover = h;
                if (!(h is null)) MouseMessage(h, "OnMouseEnter");
            }
            if (!(h is null)) MouseMessage(h, "OnMouseOver");
            if (Input.GetMouseButtonDown(0) && !(h is null)) { pressed = h; MouseMessage(h, "OnMouseDown"); }
            if (!(pressed is null) && !pressed.destroyed && Input.GetMouseButton(0)) MouseMessage(pressed, "OnMouseDrag");
            if (Input.GetMouseButtonUp(0) && !(pressed is null))
            {
                var p = pressed; pressed = null;
                // No OnMouseUpAsButton follows, while Unity also sends that message when the
                // button is released over the same collider it was pressed on.
                if (!p.destroyed) MouseMessage(p, "OnMouseUp");
            }
        }

        static bool HasCollider(GameObject g) =>
            g.components.Any(c => !c.destroyed && ((c is Collider2D c2 && c2.enabled) || (c is BoxCollider b && b.enabled)));

        static void MouseMessage(GameObject g, string name)
        {
            foreach (var c in g.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Call(mb, name);
        }

        // ---------- invokes ----------

        internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float repeat)
        {
            if (FindMethod(mb.GetType(), name, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { mb = mb, name = name, due = time + delay, repeat = repeat, seq = invokeSeq++ });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string name) => invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (name == null || i.name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => invokes.Exists(i => ReferenceEquals(i.mb, mb) && i.name == name);

        static void RunInvokes()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                var due = invokes.Where(i => i.due <= time + Eps).OrderBy(i => i.due).ThenBy(i => i.seq).ToList();
                if (due.Count == 0) return;
                foreach (var i in due)
                {
                    if (!invokes.Contains(i)) continue;
                    if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                    if (i.repeat > 0 && i.due <= time + Eps) i.due = time + i.repeat;
                    if (i.mb.destroyed) { invokes.Remove(i); continue; }
                    Call(i.mb, i.name);
                }
            }
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => ReferenceEquals(c.owner, mb) && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                co.yieldFrame = frame;
                co.resumeAt = y is WaitForSeconds w ? time + w.seconds : time;
                return;
            }
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static bool Ready(Coroutine c)
        {
            if (c.yieldFrame >= frame) return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _: return c.resumeAt <= time + Eps;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void ResumeCoroutines(Func<Coroutine, bool> kind)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || !kind(c) || c.owner.destroyed || !c.owner.go.activeInHierarchy) continue;
                if (!Ready(c)) continue;
                Step(c);
            }
        }

        // ---------- scenes ----------

        internal static void RequestLoad(string name, LoadSceneMode mode, AsyncOperation op) => loads.Add((name, mode, op));

        static void ProcessLoads()
        {
            while (loads.Count > 0)
            {
                var l = loads[0];
                loads.RemoveAt(0);
                LoadNow(l.name, l.mode, l.op);
            }
        }

        static void LoadNow(string name, LoadSceneMode mode, AsyncOperation op)
        {
            if (!builders.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                if (op != null) { op.progress = 1; op.isDone = true; }
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var g in LiveObjects().Where(g => g.tr.parent is null && !g.keep).ToList()) DestroyNow(g);
                destroys.RemoveAll(d => d.obj.destroyed);
                loadedScenes.Clear();
            }
            loadedScenes.Add(name);
            if (mode == LoadSceneMode.Single || activeScene == "") activeScene = name;
            building = name;
            built = new List<GameObject>();
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            var list = built;
            building = null; built = null;
            foreach (var g in list) g.pending = false;
            foreach (var g in list) if (!g.destroyed && g.registered && g.activeInHierarchy) WakeObject(g);
            if (op != null) { op.progress = 1; op.isDone = true; }
            try { SceneManager.RaiseLoaded(new Scene(name), mode); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Unload(string name)
        {
            // This unloads even the only loaded scene, leaving no active scene, while Unity
            // refuses to unload the last loaded scene and logs an error.
            if (!loadedScenes.Contains(name)) return;
            foreach (var g in LiveObjects().Where(g => g.tr.parent is null && !g.keep && g.sceneName == name).ToList()) DestroyNow(g);
            loadedScenes.Remove(name);
            if (activeScene == name) activeScene = loadedScenes.Count > 0 ? loadedScenes[0] : "";
        }
    }
}
