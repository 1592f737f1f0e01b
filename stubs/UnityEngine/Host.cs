// Stand-in for UnityEngine (not Unity): Host, the player loop of the headless engine (not a Unity API).
// It keeps the scene roots, runs the lifecycle messages, coroutines, Invoke timers, deferred Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly List<GameObject> _roots = new List<GameObject>();
        private static readonly List<Component> _components = new List<Component>();
        private static readonly List<Animator> _animators = new List<Animator>();
        private static readonly List<MonoBehaviour> _needStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<InvokeTimer> _invokes = new List<InvokeTimer>();
        private static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<ScriptableObject> _scriptables = new List<ScriptableObject>();
        private static readonly List<KeyValuePair<string, Action>> _scenes = new List<KeyValuePair<string, Action>>();
        private static readonly Dictionary<Type, Messages> _messages = new Dictionary<Type, Messages>();
        private static string _pendingScene;
        private static AsyncOperation _pendingOp;
        private static int _deadComponents;
        private static float _fixedAccumulator;

        /// <summary>Speed of Run against the wall clock: 1 = real time (network replies can arrive), 0 = as fast as possible.</summary>
        public static float Pace = 1f;

        internal static string ActiveSceneName = "";
        internal static int ActiveSceneIndex = -1;

        // ================= the contract =================
        public static void RegisterScene(string name, Action build)
        {
            _scenes.RemoveAll(s => s.Key == name);
            _scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static IEnumerable<GameObject> Roots()
        {
            return _roots.Where(r => !r._destroyed).ToArray();
        }

        public static void Run(float seconds)
        {
            // Every frame advances by exactly 1/30 s. Pace only sleeps so the frames do not run
            // ahead of the wall clock. Unity derives each frame's delta from the real time that
            // passed, so a slow frame there yields a larger step, while here late frames simply
            // run back to back at the same fixed step.
            const float dt = 1f / 30f;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            float done = 0f;
            while (done < seconds - 1e-4f)
            {
                Step(dt);
                done += dt;
                if (Pace > 0)
                {
                    int ahead = (int)(done / Pace * 1000f - clock.ElapsedMilliseconds);
                    if (ahead > 0) System.Threading.Thread.Sleep(ahead);
                }
            }
        }

        private static int _mainThread;

        /// <summary>True on the thread that runs the frames (or before the first frame).</summary>
        internal static bool OnMainThread
        {
            get { return _mainThread == 0 || _mainThread == System.Threading.Thread.CurrentThread.ManagedThreadId; }
        }

        public static void Step(float deltaSeconds)
        {
            _mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            Time.Advance(deltaSeconds);
            Input.BeginFrame();
            if (_pendingScene != null) DoLoadScene();
            RunStarts();
            RunFixedUpdates(deltaSeconds);
            // Ready coroutines resume here, before any Update of the frame. In Unity, a coroutine
            // yielding null or a WaitForSeconds resumes after all Update calls and before
            // LateUpdate.
            RunCoroutines(false);
            RunInvokes();
            foreach (var mb in Behaviours(m => m.Update)) if (mb.isActiveAndEnabled) Call(mb, _messages[mb.GetType()].Update);
            foreach (var mb in Behaviours(m => m.LateUpdate)) if (mb.isActiveAndEnabled) Call(mb, _messages[mb.GetType()].LateUpdate);
            _animators.RemoveAll(a => a._destroyed);
            // Animators tick after LateUpdate here. In Unity, the internal animation update runs
            // between Update and LateUpdate, so LateUpdate sees that frame's animation result. In
            // this stub, LateUpdate runs before the frame's animation tick.
            foreach (var a in _animators.ToArray()) if (!IsTemplate(a._gameObject)) a.Tick(deltaSeconds);
            RunCoroutines(true);
            RunDestroys();
            Compact();
        }

        public static void Reset()
        {
            _pendingScene = null;
            for (int pass = 0; pass < 5 && _roots.Count > 0; pass++)
                foreach (var r in _roots.ToArray()) DestroyNow(r);   // OnDestroy may make new objects
            foreach (var c in _components) if (!c._destroyed) { c._destroyed = true; if (c._gameObject != null) c._gameObject._destroyed = true; }
            foreach (var so in _scriptables.ToArray()) so._destroyed = true;
            _roots.Clear();
            _components.Clear();
            _animators.Clear();
            _needStart.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroys.Clear();
            _scriptables.Clear();
            _scenes.Clear();
            _pendingScene = null;
            _pendingOp = null;
            ActiveSceneName = "";
            ActiveSceneIndex = -1;
            _fixedAccumulator = 0;
            Time.ResetClock();
            Input.Clear();
            Triggers.Clear();
            AssetLoader.ClearCache();
        }

        // ================= scenes =================
        internal static int SceneIndex(string name) { return _scenes.FindIndex(s => s.Key == name); }
        internal static int SceneCount { get { return _scenes.Count; } }
        internal static string SceneName(int index) { return index >= 0 && index < _scenes.Count ? _scenes[index].Key : null; }

        internal static AsyncOperation RequestScene(string name)
        {
            if (SceneIndex(name) < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            if (_pendingOp != null) { _pendingOp.SetDone(); }
            _pendingScene = name;
            _pendingOp = new AsyncOperation();
            _pendingOp.SetProgress(0.9f);
            return _pendingOp;
        }

        private static void DoLoadScene()
        {
            string name = _pendingScene;
            var op = _pendingOp;
            _pendingScene = null;
            _pendingOp = null;
            foreach (var r in _roots.ToArray())
                if (!r._dontDestroyOnLoad) DestroyNow(r);
            int index = SceneIndex(name);
            ActiveSceneName = name;
            ActiveSceneIndex = index;
            try { _scenes[index].Value(); }
            catch (Exception e) { Debug.LogException(e); }
            foreach (var mb in _components.OfType<MonoBehaviour>().Where(m => m._awoken && !m._destroyed && Msg(m).OnLevelWasLoaded != null).ToArray())
                if (mb.isActiveAndEnabled) CallArg(mb, Msg(mb).OnLevelWasLoaded, index);
            op.SetDone();
        }

        // ================= roots and walks =================
        internal static void AddRoot(GameObject go) { if (!go._destroyed && !_roots.Contains(go)) _roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { _roots.Remove(go); }
        internal static int RootIndex(GameObject go) { return _roots.IndexOf(go); }

        internal static IEnumerable<GameObject> WalkObjects(GameObject go, bool includeInactive)
        {
            if (go == null || go._destroyed || (!includeInactive && !go.ActiveChain)) yield break;
            yield return go;
            foreach (var c in go._transform._children.ToArray())
                foreach (var g in WalkObjects(c._gameObject, includeInactive))
                    yield return g;
        }

        internal static IEnumerable<Component> Walk(GameObject go, bool includeInactive)
        {
            foreach (var g in WalkObjects(go, includeInactive))
                foreach (var c in g._components.ToArray())
                    if (!c._destroyed) yield return c;
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject))
                return Roots().SelectMany(r => WalkObjects(r, includeInactive)).Cast<Object>().ToList();
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object))
            {
                var list = new List<Object>(_scriptables.Where(s => !s._destroyed && type.IsInstanceOfType(s)));
                if (type != typeof(Object)) return list;
            }
            return _components.Where(c => !c._destroyed && type.IsInstanceOfType(c) && !IsTemplate(c._gameObject)
                                          && (includeInactive || c._gameObject.activeInHierarchy)).Cast<Object>().ToList();
        }

        internal static bool IsTemplate(GameObject go)
        {
            return go.transform.root.gameObject._template;
        }

        // ================= components and the lifecycle =================
        internal static Component CreateComponent(Type type, GameObject go)
        {
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
                throw new ArgumentException("AddComponent: " + type + " is not a concrete Component type");
            var c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            c._gameObject = go;
            if (c is Behaviour) ((Behaviour)c)._enabled = true;
            go._components.Add(c);
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                if (ctor != null) ctor.Invoke(c, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            _components.Add(c);
            if (c is Animator) _animators.Add((Animator)c);
            return c;
        }

        /// <summary>After a component is fully set up: Awake/OnEnable if its object is active.</summary>
        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && c._gameObject.activeInHierarchy && c._gameObject._activeCache) Wake(mb);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (mb._destroyed) return;
            if (!mb._awoken)
            {
                mb._awoken = true;
                Call(mb, Msg(mb).Awake);
                if (!mb._startQueued) { mb._startQueued = true; _needStart.Add(mb); }
            }
            if (!mb._destroyed && mb._enabled && !mb._onEnableCalled && mb._gameObject.activeInHierarchy)
            {
                mb._onEnableCalled = true;
                Call(mb, Msg(mb).OnEnable);
            }
        }

        private static void Sleep(MonoBehaviour mb)
        {
            if (mb._onEnableCalled)
            {
                mb._onEnableCalled = false;
                Call(mb, Msg(mb).OnDisable);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var audio = b as AudioSource;
            if (audio != null && audio._gameObject._activeCache) { if (b._enabled) audio.AutoPlay(); else audio.Stop(); }
            var mb = b as MonoBehaviour;
            if (mb == null || mb._destroyed || !mb._gameObject._activeCache) return;
            if (b._enabled) Wake(mb);
            else Sleep(mb);
        }

        /// <summary>After SetActive or a parent change: Awake/OnEnable or OnDisable where activity changed.</summary>
        internal static void RefreshActivity(GameObject go)
        {
            if (go == null || go._destroyed) return;
            bool now = go.activeInHierarchy;
            if (now == go._activeCache) return;
            go._activeCache = now;
            foreach (var c in go._components.ToArray())
            {
                if (go._activeCache != now || go._destroyed) return;
                var audio = c as AudioSource;
                if (audio != null) { if (!now) audio.Stop(); else if (audio._enabled) audio.AutoPlay(); continue; }
                var mb = c as MonoBehaviour;
                if (mb == null || mb._destroyed) continue;
                if (now) Wake(mb);
                else
                {
                    Sleep(mb);
                    StopCoroutines(mb, co => true);
                }
            }
            foreach (var child in go._transform._children.ToArray())
            {
                if (go._activeCache != now || go._destroyed) return;
                RefreshActivity(child._gameObject);
            }
        }

        private static void RunStarts()
        {
            for (int pass = 0; pass < 8 && _needStart.Count > 0; pass++)
            {
                bool any = false;
                var queued = _needStart.ToArray();
                var waiting = new List<MonoBehaviour>();
                _needStart.Clear();
                foreach (var mb in queued)
                {
                    if (mb._destroyed || mb._started) continue;
                    if (!mb.isActiveAndEnabled) { waiting.Add(mb); continue; }
                    mb._started = true;
                    any = true;
                    Call(mb, Msg(mb).Start);
                }
                _needStart.InsertRange(0, waiting);   // one pass over the queue: a Remove for each would cost the queue's length
                if (!any) break;
            }
        }

        private static void RunFixedUpdates(float dt)
        {
            _fixedAccumulator += dt * Time.timeScale;
            int n = 0;
            while (_fixedAccumulator >= Time.fixedDeltaTime && n++ < 5)
            {
                _fixedAccumulator -= Time.fixedDeltaTime;
                foreach (var mb in Behaviours(m => m.FixedUpdate)) if (mb.isActiveAndEnabled) Call(mb, _messages[mb.GetType()].FixedUpdate);
                Triggers.Step();
            }
            if (n >= 5) _fixedAccumulator = 0;
        }

        private static List<MonoBehaviour> Behaviours(Func<Messages, MethodInfo> pick)
        {
            var list = new List<MonoBehaviour>();
            foreach (var c in _components)
            {
                var mb = c as MonoBehaviour;
                if (mb == null || !mb._started || mb._destroyed || pick(Msg(mb)) == null) continue;
                if (mb.isActiveAndEnabled) list.Add(mb);
            }
            return list;
        }

        /// <summary>OnApplicationPause(bool) / OnApplicationQuit on every live MonoBehaviour (the player calls these).</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (var mb in _components.OfType<MonoBehaviour>().Where(m => m._awoken && !m._destroyed).ToArray())
                CallArg(mb, Msg(mb).OnApplicationPause, paused);
        }

        public static void SendApplicationQuit()
        {
            foreach (var mb in _components.OfType<MonoBehaviour>().Where(m => m._awoken && !m._destroyed).ToArray())
                Call(mb, Msg(mb).OnApplicationQuit);
            PlayerPrefs.Save();
        }

        // ================= reflection of messages =================
        private sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy,
                OnApplicationPause, OnApplicationQuit, OnLevelWasLoaded;
        }

        private static Messages Msg(MonoBehaviour mb)
        {
            var t = mb.GetType();
            Messages m;
            if (_messages.TryGetValue(t, out m)) return m;
            m = new Messages
            {
                Awake = FindMessage(t, "Awake", 0), OnEnable = FindMessage(t, "OnEnable", 0), Start = FindMessage(t, "Start", 0),
                Update = FindMessage(t, "Update", 0), LateUpdate = FindMessage(t, "LateUpdate", 0),
                FixedUpdate = FindMessage(t, "FixedUpdate", 0), OnDisable = FindMessage(t, "OnDisable", 0),
                OnDestroy = FindMessage(t, "OnDestroy", 0), OnApplicationPause = FindMessage(t, "OnApplicationPause", 1),
                OnApplicationQuit = FindMessage(t, "OnApplicationQuit", 0), OnLevelWasLoaded = FindMessage(t, "OnLevelWasLoaded", 1),
            };
            _messages[t] = m;
            return m;
        }

        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static MethodInfo FindMessage(Type t, string name, int args)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(Declared))
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition) return m;
            return null;
        }

        /// <summary>A method callable by name with no argument or with one argument taking value.</summary>
        internal static MethodInfo FindMethod(Type t, string name, object value)
        {
            MethodInfo none = null, one = null;
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                        one = m;
                    if (ps.Length == 0 && none == null) none = m;
                }
            // with a value the one-argument form is preferred, without one the no-argument form
            return value != null ? one ?? none : none ?? one;
        }

        private static void Call(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null || mb._destroyed) return;
            try
            {
                var r = m.Invoke(mb, null);
                var e = r as IEnumerator;
                if (e != null && !mb._destroyed) StartCoroutine(mb, e, m.Name);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        private static void CallArg(MonoBehaviour mb, MethodInfo m, object arg)
        {
            if (m == null || mb._destroyed) return;
            try
            {
                var r = m.Invoke(mb, new[] { arg });
                var e = r as IEnumerator;
                if (e != null && !mb._destroyed) StartCoroutine(mb, e, m.Name);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>SendMessage: calls the named method on every MonoBehaviour of the object. True if one had it.</summary>
        internal static bool Message(GameObject go, string methodName, object value)
        {
            if (go == null || go._destroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (var c in go._components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb._destroyed) continue;
                var m = FindMethod(mb.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                if (m.GetParameters().Length == 0) Call(mb, m);
                else CallArg(mb, m, value);
            }
            return received;
        }

        // ================= coroutines =================
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner == null || owner._destroyed || !owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner == null ? "?" : owner.name) + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in _coroutines.ToArray())
                if (co.Owner == owner && !co.Done && which(co)) co.Finish();
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in _coroutines.ToArray())
            {
                if (co.Done) continue;
                if (co.Owner._destroyed) { co.Finish(); continue; }
                if (co.Ready(endOfFrame)) Advance(co);
            }
            _coroutines.RemoveAll(c => c.Done);
        }

        private static void Advance(Coroutine co)
        {
            while (!co.Done)
            {
                var top = co.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.Finish();
                    return;
                }
                if (co.Done) return;
                if (!moved)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0) { co.Finish(); return; }
                    continue;
                }
                if (co.Wait(top.Current)) return;
            }
        }

        // ================= invoke =================
        private sealed class InvokeTimer
        {
            public MonoBehaviour Owner;
            public string Name;
            public Action Act;
            public float Next, Rate;
            public bool Cancelled;
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            if (rate == 0f) rate = 0.0001f;
            _invokes.Add(new InvokeTimer { Owner = mb, Name = name, Next = Time.time + Math.Max(0f, time), Rate = rate });
        }

        /// <summary>Runs act once, time seconds from now (an engine-side timer such as an animation event).</summary>
        internal static void AddCall(float time, Action act)
        {
            _invokes.Add(new InvokeTimer { Act = act, Next = Time.time + Math.Max(0f, time), Rate = -1f });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (var t in _invokes)
                if (t.Owner == mb && (name == null || t.Name == name)) t.Cancelled = true;
            _invokes.RemoveAll(t => t.Cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            return _invokes.Any(t => !t.Cancelled && t.Owner == mb && (name == null || t.Name == name));
        }

        private static void RunInvokes()
        {
            foreach (var t in _invokes.OrderBy(i => i.Next).ToArray())
            {
                int guard = 0;
                while (!t.Cancelled && t.Next <= Time.time && guard++ < 100)
                {
                    if (t.Act != null) { t.Cancelled = true; t.Act(); break; }
                    if (t.Owner._destroyed) { t.Cancelled = true; break; }
                    if (t.Rate < 0) t.Cancelled = true;
                    else t.Next += t.Rate;
                    var m = FindMethod(t.Owner.GetType(), t.Name, null);
                    if (m == null || m.GetParameters().Length != 0)
                    {
                        Debug.LogError("Trying to Invoke method: " + t.Owner.GetType().Name + "." + t.Name + " couldn't be called.");
                        t.Cancelled = true;
                        break;
                    }
                    Call(t.Owner, m);
                }
                if (guard >= 100) t.Next = Time.time + t.Rate;
            }
            _invokes.RemoveAll(t => t.Cancelled);
        }

        // ================= destroy =================
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            obj._destroyPending = true;
            _destroys.Add(new KeyValuePair<Object, float>(obj, delay <= 0 ? float.MinValue : Time.time + delay));
        }

        private static void RunDestroys()
        {
            var due = _destroys.Where(d => d.Value == float.MinValue || d.Value <= Time.time).ToList();
            foreach (var d in due) _destroys.Remove(d);
            foreach (var d in due) DestroyNow(d.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed) return;
            var go = obj as GameObject;
            if (go != null) { DestroyTree(go); return; }
            var c = obj as Component;
            if (c != null)
            {
                if (c is Transform) { DestroyTree(c._gameObject); return; }
                DestroyComponent(c);
                return;
            }
            obj._destroyed = true;
            var so = obj as ScriptableObject;
            if (so != null) { so.CallMessage("OnDisable"); so.CallMessage("OnDestroy"); _scriptables.Remove(so); }
            obj.OnDestroyedInternal();
        }

        private static void DestroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                Sleep(mb);
                if (mb._awoken) Call(mb, Msg(mb).OnDestroy);
                StopCoroutines(mb, co => true);
                CancelInvoke(mb, null);
            }
            c._destroyed = true;
            if (c._gameObject != null) c._gameObject._components.Remove(c);
            _deadComponents++;
            c.OnDestroyedInternal();
        }

        private static void DestroyTree(GameObject go)
        {
            if (go._destroyed) return;
            // callbacks first, while the objects still answer
            var all = WalkObjects(go, true).ToList();
            foreach (var g in all)
                foreach (var c in g._components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb._destroyed) continue;
                    Sleep(mb);
                }
            foreach (var g in all)
                foreach (var c in g._components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb._destroyed) continue;
                    if (mb._awoken) Call(mb, Msg(mb).OnDestroy);
                    StopCoroutines(mb, co => true);
                    CancelInvoke(mb, null);
                }
            var t = go._transform;
            if (t._parent != null) { t._parent._children.Remove(t); t._parent = null; }
            _roots.Remove(go);
            foreach (var g in WalkObjects(go, true).ToList().Concat(all))
            {
                if (g._destroyed) continue;
                foreach (var c in g._components)
                {
                    if (!c._destroyed) { c._destroyed = true; _deadComponents++; c.OnDestroyedInternal(); }
                }
                g._destroyed = true;
                g._activeCache = false;
                _roots.Remove(g);
            }
        }

        private static void Compact()
        {
            if (_deadComponents > 256)
            {
                _components.RemoveAll(c => c._destroyed);
                _deadComponents = 0;
            }
        }
    }
}
