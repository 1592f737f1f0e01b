// Stand-in for UnityEngine (not Unity): GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool _activeCache;        // activeInHierarchy as last seen by the lifecycle
        internal bool _template;           // root of a loaded prefab asset: never in a scene, never active
        internal bool _dontDestroyOnLoad;
        private string _tag = "Untagged";
        private int _layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            _template = template;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            if (!template)
            {
                Host.AddRoot(this);
                _activeCache = true;
            }
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed) return false;
                var t = _transform;
                while (t != null)
                {
                    var g = t._gameObject;
                    if (!g._activeSelf || g._template) return false;
                    t = t._parent;
                }
                return true;
            }
        }

        /// <summary>Active with all its parents; unlike activeInHierarchy, true inside a prefab template (for look-ups).</summary>
        internal bool ActiveChain
        {
            get
            {
                if (_destroyed) return false;
                for (var t = _transform; t != null; t = t._parent)
                    if (!t._gameObject._activeSelf) return false;
                return true;
            }
        }

        public int layer { get { return _layer; } set { _layer = value; } }
        /// <summary>
        /// Any string is stored and null becomes "Untagged". Unity throws for a tag that is not
        /// defined in the tag manager. CompareTag below is also a plain string comparison with no
        /// such check.
        /// </summary>
        public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
        /// <summary>
        /// In this stub this is always the active scene. Unity gives the scene the object actually
        /// belongs to, so the two differ for an object kept with DontDestroyOnLoad, which Unity
        /// moves into a scene of its own.
        /// </summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

        public bool CompareTag(string tag) { return _tag == tag; }

        public void SetActive(bool value)
        {
            // A destroyed object returns here without any error. Unity throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (_destroyed || _activeSelf == value) return;
            _activeSelf = value;
            Host.RefreshActivity(this);
        }

        // ---- components ----
        public Component AddComponent(Type componentType)
        {
            if (componentType == null) return null;
            if (componentType == typeof(Transform)) return _transform;
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rt != null && !rt.IsAbstract && GetComponent(rt) == null) AddComponent(rt);
            }
            var c = Host.CreateComponent(componentType, this);
            Host.ComponentAdded(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (var c in _components)
                if (!c._destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            return _components.Where(c => !c._destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (var c in Host.Walk(this, includeInactive))
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return Host.Walk(this, includeInactive).Where(type.IsInstanceOfType).ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Host.Walk(this, includeInactive).OfType<T>().ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            result.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public void GetComponentsInChildren<T>(List<T> result) { GetComponentsInChildren(false, result); }

        public Component GetComponentInParent(Type type)
        {
            for (var t = _transform; t != null; t = t._parent)
            {
                if (!t._gameObject.ActiveChain) continue;
                var c = t._gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // A destroyed object is ignored here without any error. Unity throws a
            // MissingReferenceException when SendMessage is called on a destroyed GameObject.
            if (_destroyed) return;
            bool received = Host.Message(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var root in Host.Roots())
            {
                foreach (var go in Host.WalkObjects(root, false))
                {
                    if (go.name != parts[parts.Length - 1]) continue;
                    var t = go._transform;
                    bool ok = true;
                    for (int i = parts.Length - 2; i >= 0 && ok; i--)
                    {
                        t = t._parent;
                        ok = t != null && t.name == parts[i];
                    }
                    if (ok && rooted && t._parent != null) ok = false;
                    if (ok) return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject == null ? null : _gameObject._transform; } }

        public override string name
        {
            get { return _gameObject == null ? base.name : _gameObject.name; }
            set { if (_gameObject != null) _gameObject.name = value; else base.name = value; }
        }

        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
        public bool CompareTag(string tag) { return _gameObject.CompareTag(tag); }

        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
        public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public void GetComponents<T>(List<T> results) { _gameObject.GetComponents(results); }
        public Component GetComponentInChildren(Type t) { return _gameObject.GetComponentInChildren(t); }
        public Component GetComponentInChildren(Type t, bool includeInactive) { return _gameObject.GetComponentInChildren(t, includeInactive); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type t) { return _gameObject.GetComponentsInChildren(t); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return _gameObject.GetComponentsInChildren(t, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { _gameObject.GetComponentsInChildren(includeInactive, result); }
        public void GetComponentsInChildren<T>(List<T> result) { _gameObject.GetComponentsInChildren(result); }
        public Component GetComponentInParent(Type t) { return _gameObject.GetComponentInParent(t); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }

        // Unity 4-era shortcuts some code still uses
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Host.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return !_destroyed && _enabled && _gameObject != null && _gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started, _onEnableCalled, _startQueued;

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Host.FindMethod(GetType(), methodName, value);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var e = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            return e == null ? null : Host.StartCoroutine(this, e, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => c.Root == routine); }
        public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.MethodName == methodName); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

        // ---- invoke ----
        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Host.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Host.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
    }
}
