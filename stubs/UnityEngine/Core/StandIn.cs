// The stand-in engine's own handle (not a Unity type): the host and tests drive the frame loop, scenes, resources and input
// through it. Also holds the engine internals the other stand-ins of UnityEngine use (lifecycle by name, coroutines, invokes,
// deferred Destroy, Instantiate's clone). The UI part (Click) is in UI/StandIn.UI.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class StandIn
    {
        /// <summary>Seconds per frame (unscaled).</summary>
        public static float FrameStep = 1f / 30f;

        /// <summary>Builds scene i; called by SceneManager.LoadScene(i)/LoadSceneAsync(i) at the end of the frame, after the
        /// current scene's objects (not DontDestroyOnLoad) are destroyed. Awake/OnEnable of what it builds run when it returns
        /// (prefabs registered meanwhile never wake).</summary>
        public static Action<int> SceneBuilder;

        /// <summary>Other stand-ins clear their static state here.</summary>
        public static event Action ResetHook;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> s_Blanks = new Dictionary<string, Object>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static int s_PendingScene = -1;
        static AsyncOperation s_PendingOp;
        static bool s_Building;

        internal static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime, s_TimeScale = 1f;
        internal static int s_FrameCount;
        internal static int s_ActiveScene;

        static Touch[] s_NextTouches = new Touch[0];
        internal static Touch[] s_Touches = new Touch[0];
        static readonly HashSet<KeyCode> s_NextKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        internal static Vector3 s_MousePosition;

        /// <summary>
        /// The screen size is a fixed default (1280 by 800, restored by Reset) and changes only
        /// when set, unlike Unity, which reports the real display or window.
        /// </summary>
        internal static int s_ScreenWidth = 1280, s_ScreenHeight = 800;
        internal static string s_PersistentPath;

        class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Name;
            public float Due;
            public float Repeat;   // < 0: once
            public bool Cancelled;
        }

        // ================= public handle =================

        /// <summary>A fresh engine: every object is dropped without calling scripts; resources, input, invokes, time,
        /// screen and quit flag back to the start; persistent folder re-read, PlayerPrefs reloaded; ResetHook raised.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray()) MarkDestroyed(go);
            foreach (Object o in s_Resources.Values)
                if (o is GameObject) MarkDestroyed((GameObject)o);
                else if ((object)o != null) o.m_Destroyed = true;
            s_Roots.Clear();
            s_Resources.Clear();
            s_Blanks.Clear();
            s_DestroyQueue.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingScene = -1;
            s_PendingOp = null;
            s_Building = false;
            s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = 0f;
            s_TimeScale = 1f;
            s_FrameCount = 0;
            s_ActiveScene = 0;
            s_NextTouches = new Touch[0];
            s_Touches = new Touch[0];
            s_NextKeys.Clear();
            s_Keys.Clear();
            s_MousePosition = Vector3.zero;
            s_ScreenWidth = 1280;
            s_ScreenHeight = 800;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Application.targetFrameRate = -1;
            QuitRequested = false;
            s_PersistentPath = null;
            PlayerPrefs.s_Values = null;
            if (ResetHook != null) ResetHook();
        }

        /// <summary>Runs one frame: time advances; Start; Update; coroutines; Invoke timers; LateUpdate;
        /// WaitForEndOfFrame; deferred Destroys; a pending scene load.</summary>
        public static void Step()
        {
            s_FrameCount++;
            // Every frame advances by exactly FrameStep, whatever wall-clock time passes, unlike
            // Unity, where deltaTime measures the real frame. For example, Run(1) with the default
            // 1/30 step runs exactly 30 frames.
            s_UnscaledDeltaTime = FrameStep;
            s_UnscaledTime += FrameStep;
            s_DeltaTime = FrameStep * s_TimeScale;
            s_Time += s_DeltaTime;
            s_Touches = s_NextTouches;
            s_NextTouches = new Touch[0];
            s_Keys.Clear();
            s_Keys.UnionWith(s_NextKeys);
            s_NextKeys.Clear();
            if (s_Touches.Length > 0) s_MousePosition = s_Touches[s_Touches.Length - 1].position;

            // A frame here calls only Start, Update and LateUpdate on behaviours, plus coroutines
            // and invokes. Unlike Unity, no FixedUpdate, physics step or OnGUI runs.
            List<Behaviour> all = ActiveBehaviours();
            foreach (Behaviour b in all)
            {
                if (b.m_Started || !b.m_Awoken || !b.isActiveAndEnabled || b.m_Destroyed) continue;
                b.m_Started = true;
                IEnumerator routine = Call(b, "Start") as IEnumerator;
                if (routine != null && b is MonoBehaviour) StartRoutine((MonoBehaviour)b, routine, null);
            }
            foreach (Behaviour b in all)
                if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled) Call(b, "Update");

            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && IsReady(c)) Advance(c);
            RunInvokes();

            foreach (Behaviour b in ActiveBehaviours())
                if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled) Call(b, "LateUpdate");

            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && c.m_Wait == Coroutine.Wait.EndOfFrame && c.m_Frame <= s_FrameCount) Advance(c);
            s_Coroutines.RemoveAll(c => c.m_Done);

            FlushDestroys();
            if (s_PendingScene >= 0) LoadPendingScene();
            s_Touches = new Touch[0];
            s_Keys.Clear();
        }

        /// <summary>Runs frames until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Resources.Load(path) returns it. A GameObject is taken out of the scene (a prefab: no Awake, no Update).</summary>
        public static void RegisterResource(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                Transform t = go.m_Transform;
                if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                else s_Roots.Remove(go);
                t.m_Parent = null;
                go.m_InLimbo = true;
            }
            s_Resources[path] = asset;
        }

        /// <summary>All root objects of the scene, active or not, DontDestroyOnLoad ones included (not prefabs).</summary>
        public static GameObject[] RootObjects() { return s_Roots.ToArray(); }

        /// <summary>What Input.touches / touchCount report during the next frame only.</summary>
        public static void SetTouches(params Touch[] touches) { s_NextTouches = touches ?? new Touch[0]; }

        /// <summary>Input.GetKeyDown / GetKeyUp / GetKey report it during the next frame only.</summary>
        public static void PressKey(KeyCode key) { s_NextKeys.Add(key); }

        /// <summary>Sends OnApplicationPause(paused) to every active, enabled behaviour.</summary>
        public static void SetApplicationPause(bool paused)
        {
            foreach (Behaviour b in ActiveBehaviours())
                if (!b.m_Destroyed && b.isActiveAndEnabled) Call(b, "OnApplicationPause", paused);
        }

        // ================= scene lists =================

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go)) s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        internal static List<Transform> RootTransforms()
        {
            List<Transform> list = new List<Transform>();
            foreach (GameObject go in s_Roots) list.Add(go.m_Transform);
            return list;
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            if (!s_Roots.Remove(go)) return;
            if (index < 0) index = 0;
            if (index > s_Roots.Count) index = s_Roots.Count;
            s_Roots.Insert(index, go);
        }

        /// <summary>Every scene object (active or not), depth first in sibling order.</summary>
        internal static List<GameObject> AllSceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_Roots.ToArray()) CollectObjects(go, list);
            return list;
        }

        static void CollectObjects(GameObject go, List<GameObject> list)
        {
            if (go.m_Destroyed) return;
            list.Add(go);
            foreach (Transform t in go.m_Transform.m_Children.ToArray()) CollectObjects(t.gameObject, list);
        }

        static List<Behaviour> ActiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in s_Roots.ToArray())
                if (go.activeInHierarchy) CollectBehaviours(go, list);
            return list;
        }

        static void CollectBehaviours(GameObject go, List<Behaviour> list)
        {
            foreach (Component c in go.m_Components)
            {
                Behaviour b = c as Behaviour;
                if (b != null && !b.m_Destroyed) list.Add(b);
            }
            foreach (Transform t in go.m_Transform.m_Children)
                if (t.gameObject.m_ActiveSelf && !t.m_Destroyed) CollectBehaviours(t.gameObject, list);
        }

        // ================= lifecycle =================

        internal static void AwakeAndEnable(Component c)
        {
            Behaviour b = c as Behaviour;
            if (s_Building || b == null || b.m_Destroyed) return;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            if (b.m_Enabled && !b.m_EnabledNotified && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
            {
                b.m_EnabledNotified = true;
                Call(b, "OnEnable");
            }
        }

        internal static void EnableIfActive(Behaviour b)
        {
            if ((object)b.m_GameObject != null && b.m_GameObject.activeInHierarchy) AwakeAndEnable(b);
        }

        internal static void DisableIfNotified(Behaviour b)
        {
            if (!b.m_EnabledNotified) return;
            b.m_EnabledNotified = false;
            Call(b, "OnDisable");
        }

        /// <summary>The object became active in the hierarchy: Awake (first time) and OnEnable, object by object.</summary>
        internal static void Activated(GameObject go)
        {
            if (s_Building || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                AwakeAndEnable(c);
            }
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
                if (t.gameObject.m_ActiveSelf) Activated(t.gameObject);
        }

        /// <summary>The object stopped being active in the hierarchy: OnDisable, and its coroutines stop.</summary>
        internal static void Deactivated(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null) DisableIfNotified(b);
            }
            StopCoroutinesOf(go, null);
            foreach (Transform t in go.m_Transform.m_Children.ToArray()) Deactivated(t.gameObject);
        }

        // After the scene builder: every Awake first, then every OnEnable.
        static void AwakenScene()
        {
            List<Behaviour> all = ActiveBehaviours();
            foreach (Behaviour b in all)
            {
                if (b.m_Awoken || b.m_Destroyed || !b.m_GameObject.activeInHierarchy) continue;
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            foreach (Behaviour b in all)
            {
                if (!b.m_Awoken || !b.m_Enabled || b.m_EnabledNotified || b.m_Destroyed || !b.m_GameObject.activeInHierarchy) continue;
                b.m_EnabledNotified = true;
                Call(b, "OnEnable");
            }
        }

        // ================= Destroy =================

        internal static void QueueDestroy(Object obj) { s_DestroyQueue.Add(obj); }

        static void FlushDestroys()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object[] list = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivated(go);
                CallOnDestroy(go);
                Transform t = go.m_Transform;
                if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                else s_Roots.Remove(go);
                MarkDestroyed(go);
                return;
            }
            // Destroying a Transform only clears its queued flag here and leaves the object alone.
            // Unity instead refuses to destroy a Transform and logs an error.
            if (o is Transform) { o.m_DestroyQueued = false; return; }
            Component c = o as Component;
            if (c != null)
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    DisableIfNotified(b);
                    if (b.m_Awoken) Call(b, "OnDestroy");
                }
                StopCoroutinesOf(null, c);
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                return;
            }
            o.m_Destroyed = true;
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.m_Awoken && !b.m_Destroyed) Call(b, "OnDestroy");
            }
            foreach (Transform t in go.m_Transform.m_Children.ToArray()) CallOnDestroy(t.gameObject);
        }

        // Marks the tree destroyed (== null from now on) and drops its coroutines and invokes; calls no script.
        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            StopCoroutinesOf(go, null);
            foreach (Transform t in go.m_Transform.m_Children) MarkDestroyed(t.gameObject);
        }

        static void StopCoroutinesOf(GameObject go, Component owner)
        {
            foreach (Coroutine c in s_Coroutines)
                if ((object)go != null ? ReferenceEquals(c.m_Owner.m_GameObject, go) : ReferenceEquals(c.m_Owner, owner))
                    c.m_Done = true;
            foreach (InvokeEntry e in s_Invokes)
                if ((object)go == null && ReferenceEquals(e.Owner, owner)) e.Cancelled = true;
        }

        // ================= scenes =================

        internal static AsyncOperation RequestScene(int index)
        {
            s_PendingScene = index;
            s_PendingOp = new AsyncOperation();
            return s_PendingOp;
        }

        static void LoadPendingScene()
        {
            int index = s_PendingScene;
            AsyncOperation op = s_PendingOp;
            s_PendingScene = -1;
            s_PendingOp = null;
            foreach (GameObject go in s_Roots.ToArray())
                if (!go.m_DontDestroy) DestroyNow(go);
            FlushDestroys();
            s_ActiveScene = index;
            s_Building = true;
            try
            {
                if (SceneBuilder != null) SceneBuilder(index);
            }
            finally
            {
                s_Building = false;
            }
            AwakenScene();
            op.m_Done = true;
        }

        // ================= coroutines =================

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_Routine = routine;
            c.m_MethodName = methodName;
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        static bool IsReady(Coroutine c)
        {
            if (s_FrameCount <= c.m_Frame) return false;
            switch (c.m_Wait)
            {
                case Coroutine.Wait.NextFrame: return true;
                case Coroutine.Wait.Seconds: return s_Time + 1e-5f >= c.m_Until;
                case Coroutine.Wait.Async: return c.m_Op.isDone;
                default: return false;
            }
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.m_Routine.MoveNext();
            }
            catch (Exception ex)
            {
                LogException(ex);
                more = false;
            }
            if (c.m_Done) return;
            if (!more)
            {
                c.m_Done = true;
                foreach (Coroutine w in c.m_Waiters.ToArray())
                    if (!w.m_Done && w.m_Wait == Coroutine.Wait.Nested) Advance(w);
                return;
            }
            object y = c.m_Routine.Current;
            c.m_Frame = s_FrameCount;
            c.m_Wait = Coroutine.Wait.NextFrame;
            if (y is WaitForSeconds)
            {
                c.m_Wait = Coroutine.Wait.Seconds;
                c.m_Until = s_Time + ((WaitForSeconds)y).m_Seconds;
            }
            else if (y is WaitForEndOfFrame) c.m_Wait = Coroutine.Wait.EndOfFrame;
            else if (y is AsyncOperation)
            {
                c.m_Wait = Coroutine.Wait.Async;
                c.m_Op = (AsyncOperation)y;
            }
            else if (y is Coroutine || y is IEnumerator)
            {
                Coroutine inner = y as Coroutine ?? StartRoutine(c.m_Owner, (IEnumerator)y, null);
                if (!inner.m_Done)
                {
                    c.m_Wait = Coroutine.Wait.Nested;
                    inner.m_Waiters.Add(c);
                }
            }
        }

        // ================= invokes =================

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            InvokeEntry e = new InvokeEntry();
            e.Owner = owner;
            e.Name = name;
            e.Due = s_Time + time;
            e.Repeat = repeat;
            s_Invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (ReferenceEquals(e.Owner, owner) && (name == null || e.Name == name)) e.Cancelled = true;
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (!e.Cancelled && ReferenceEquals(e.Owner, owner) && (name == null || e.Name == name)) return true;
            return false;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Cancelled) continue;
                if (e.Owner.m_Destroyed) { e.Cancelled = true; continue; }
                if (e.Repeat >= 0f && s_TimeScale == 0f) continue;
                if (s_Time + 1e-5f < e.Due) continue;
                if (e.Repeat > 0f) e.Due += e.Repeat;
                else e.Cancelled = true;
                MethodInfo m = FindCallable(e.Owner.GetType(), e.Name, false, null);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Name + " couldn't be called.");
                else
                    Invoke(e.Owner, m, false, null);
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        // ================= calls by name =================

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        /// <summary>Instance methods of that name on the type and its bases, any access, most derived first.</summary>
        static MethodInfo[] MethodsNamed(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_Methods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_Methods[type] = byName;
            }
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
                found = list.ToArray();
                byName[name] = found;
            }
            return found;
        }

        /// <summary>The method to call by name with no argument or with one (value); null when none fits.</summary>
        internal static MethodInfo FindCallable(Type type, string name, bool hasArg, object value)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in MethodsNamed(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0 && none == null) none = m;
                else if (ps.Length == 1 && one == null && Accepts(ps[0].ParameterType, value)) one = m;
            }
            if (hasArg) return one ?? none;
            return none ?? one;
        }

        static bool Accepts(Type p, object value)
        {
            if (value == null) return !p.IsValueType || Nullable.GetUnderlyingType(p) != null;
            if (p.IsInstanceOfType(value)) return true;
            return p.IsPrimitive && value is IConvertible && value.GetType().IsPrimitive;
        }

        /// <summary>Calls m on target (with value when it takes a parameter); a script exception is logged, not thrown.</summary>
        internal static object Invoke(object target, MethodInfo m, bool hasArg, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            if (ps.Length == 1)
            {
                Type p = ps[0].ParameterType;
                if (value != null && !p.IsInstanceOfType(value)) value = Convert.ChangeType(value, p);
                args[0] = value;
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                LogException(ex.InnerException ?? ex);
                return null;
            }
        }

        /// <summary>Calls a message method (exactly that many arguments) if the object has one; returns its result.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            foreach (MethodInfo m in MethodsNamed(target.GetType(), name))
            {
                if (m.GetParameters().Length != args.Length) continue;
                try
                {
                    return m.Invoke(target, args);
                }
                catch (TargetInvocationException ex)
                {
                    LogException(ex.InnerException ?? ex);
                    return null;
                }
            }
            return null;
        }

        internal static void CallMessage(object target, string name) { Call(target, name); }

        /// <summary>SendMessage to one behaviour: true if it has a receiver; an IEnumerator receiver starts as a coroutine.</summary>
        internal static bool SendTo(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindCallable(mb.GetType(), name, value != null, value);
            if (m == null) return false;
            IEnumerator routine = Invoke(mb, m, value != null, value) as IEnumerator;
            if (routine != null && mb.m_GameObject.activeInHierarchy) StartRoutine(mb, routine, null);
            return true;
        }

        // Logged like Unity does (the frame goes on); the reflection frames of the call are left out.
        static void LogException(Exception ex)
        {
            List<string> lines = new List<string>();
            foreach (string line in ex.ToString().Split('\n'))
                if (!line.Contains("System.Reflection.") && !line.Contains("InvokeStub_")) lines.Add(line.TrimEnd('\r'));
            Debug.LogError(string.Join("\n", lines));
        }

        // ================= Instantiate =================

        internal static Component CreateComponent(Type type)
        {
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return (Component)RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        internal static Object CloneObject(Object original)
        {
            GameObject srcRoot = original as GameObject;
            if (srcRoot == null && original is Component) srcRoot = ((Component)original).m_GameObject;
            if (srcRoot == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject root = CloneTree(srcRoot, null, map, pairs);
            Func<Object, Object> remap = delegate (Object o)
            {
                Object c;
                return (object)o != null && map.TryGetValue(o, out c) ? c : o;
            };
            for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], remap);
            root.name = srcRoot.name + "(Clone)";
            Transform rt = root.m_Transform, st = srcRoot.m_Transform;
            rt.m_LocalPosition = st.position;
            rt.m_LocalRotation = st.rotation;
            rt.m_LocalScale = st.m_LocalScale;
            s_Roots.Add(root);
            Activated(root);
            return remap(original);
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject dst = new GameObject(src.name, src.m_Transform.GetType(), true);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.tag = src.tag;
            map[src] = dst;
            map[src.m_Transform] = dst.m_Transform;
            dst.m_Transform.CopyLocalFrom(src.m_Transform);
            if ((object)parent != null)
            {
                dst.m_Transform.m_Parent = parent;
                parent.m_Children.Add(dst.m_Transform);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = CreateComponent(c.GetType());
                n.m_GameObject = dst;
                dst.m_Components.Add(n);
                map[c] = n;
                pairs.Add(c);
                pairs.Add(n);
            }
            foreach (Transform t in src.m_Transform.m_Children)
                if (!t.m_Destroyed) CloneTree(t.gameObject, dst.m_Transform, map, pairs);
            return dst;
        }

        static readonly Assembly s_StubAssembly = typeof(Object).Assembly;

        // Stand-ins' own components: every field declared below Component/Behaviour/MonoBehaviour. Scripts' components:
        // public and [SerializeField] fields (not [NonSerialized], static, const or readonly). Plus enabled.
        static void CopyFields(Component src, Component dst, Func<Object, Object> remap)
        {
            if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool stub = t.Assembly == s_StubAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (!stub && (f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), remap));
                }
            }
        }

        static object CopyValue(object v, Func<Object, Object> remap)
        {
            if (v == null) return null;
            Object o = v as Object;
            if ((object)o != null) return remap(o);
            IStandInClone ic = v as IStandInClone;
            if (ic != null) return ic.CloneRemapped(remap);
            Array a = v as Array;
            if (a != null)
            {
                Array copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), remap), i);
                return copy;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object e in src) copy.Add(CopyValue(e, remap));
                return copy;
            }
            // Any other reference value is copied as the same instance, so original and clone
            // share it. This includes plain serializable classes and dictionaries that don't
            // implement IStandInClone. Unity's Instantiate differs: it copies serialized plain
            // classes by value, and a field of a type it doesn't serialize (such as Dictionary)
            // keeps the clone's own initializer value.
            return v;
        }
    }
}
