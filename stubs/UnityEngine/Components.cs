// Stand-in for UnityEngine (not Unity): rendering, audio, animation, particles, physics shapes, camera:
// headless data holders that keep what is set and answer it back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        [SerializeField] private Material[] _shared; // the materials a prefab gives it (kept by Instantiate, as Unity's m_Materials)
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        /// <summary>
        /// Unlike Unity, where bounds is the world box of the rendered mesh, this stub always gives
        /// a zero-size box at the transform's position.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // as in Unity, reading material(s) gives this renderer its own copies
        public Material material
        {
            get { return materials.FirstOrDefault(); }
            set { materials = new[] { value }; }
        }

        public Material[] materials
        {
            get
            {
                if (_shared != null)
                {
                    _materials = _shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    _shared = null;
                }
                return _materials;
            }
            set { _materials = value ?? new Material[0]; _shared = null; }
        }
    }

    public class MeshFilter : Component
    {
        private Mesh _mesh;
        public Mesh sharedMesh { get; set; }
        public Mesh mesh
        {
            // Unity's mesh getter hands back a duplicate of a shared mesh. This stub returns the
            // sharedMesh object itself, so edits to it also change every filter that shares it.
            get { if (_mesh == null) _mesh = sharedMesh ?? new Mesh(); return _mesh; }
            set { _mesh = value; sharedMesh = value; }
        }
    }

    public class Camera : Behaviour
    {
        private static readonly List<Camera> _all = new List<Camera>();
        public static Camera main
        {
            // Unity returns null when no enabled camera is tagged MainCamera. This stub then falls
            // back to the first active and enabled camera of any tag.
            get { return _all.FirstOrDefault(c => c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera")) ?? _all.FirstOrDefault(c => c != null && c.isActiveAndEnabled); }
        }
        /// <summary>
        /// In Unity, current is the camera rendering right now and is null outside rendering. This
        /// stub always answers main.
        /// </summary>
        public static Camera current { get { return main; } }

        public Camera() { _all.Add(this); }
        internal override void OnDestroyedInternal() { _all.Remove(this); }

        /// <summary>
        /// A camera here starts orthographic with size 1. Unity's default camera is perspective
        /// with size 5.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        /// <summary>
        /// The aspect and pixelRect setters ignore their value, so aspect always follows the rect
        /// and Screen. Unity lets you set both.
        /// </summary>
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } set { } }
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } set { } }
        public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
        public int pixelHeight { get { return (int)(rect.height * Screen.height); } }

        // orthographic projection: the viewport is 2*size high, centred on the camera
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            // The projection here is always orthographic, even when orthographic is false. Unity
            // would use the perspective frustum in that case.
            float h = orthographicSize * 2f, w = h * aspect;
            return transform.TransformPoint(new Vector3((p.x - 0.5f) * w, (p.y - 0.5f) * h, p.z));
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        /// <summary>
        /// The ray here always points along the camera's forward. For a perspective camera, Unity
        /// aims it through the screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
    }

    public class Light : Behaviour { public Color color { get; set; } = Color.white; }

    // ---------------- audio ----------------
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        private float _startedAt = -1f;   // game time the clip started
        private float _pausedAt = -1f;
        private readonly List<float> _oneShotsEnd = new List<float>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;

        private float Length { get { return clip == null ? 0f : clip.length / Math.Max(0.01f, Math.Abs(pitch)); } }

        public bool isPlaying
        {
            get
            {
                if (_pausedAt >= 0) return false;
                if (_oneShotsEnd.Any(e => e > Time.time)) return true;
                if (_startedAt < 0 || clip == null) return false;
                if (loop) return true;
                if (Time.time - _startedAt >= Length) { _startedAt = -1f; return false; }
                return true;
            }
        }

        public float time
        {
            get
            {
                if (_startedAt < 0 || clip == null) return 0f;
                float t = (_pausedAt >= 0 ? _pausedAt : Time.time) - _startedAt;
                return loop && clip.length > 0 ? t % clip.length : Math.Min(t, clip.length);
            }
            set { if (_startedAt >= 0) _startedAt = Time.time - value; }
        }

        public void Play() { _pausedAt = -1f; _startedAt = Time.time; }
        /// <summary>
        /// The delay is ignored and the clip starts at once. Unity waits the given number of
        /// samples first.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { _startedAt = -1f; _pausedAt = -1f; _oneShotsEnd.Clear(); }
        public void Pause() { if (_startedAt >= 0 && _pausedAt < 0) _pausedAt = Time.time; }

        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }

        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            _oneShotsEnd.RemoveAll(e => e <= Time.time);
            _oneShotsEnd.Add(Time.time + c.length);
        }

        // Unity starts a playOnAwake source when it becomes enabled
        internal void AutoPlay() { if (playOnAwake && clip != null && _startedAt < 0) Play(); }
    }

    // ---------------- animation ----------------
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public sealed class ClipState
    {
        internal readonly Animation _owner;
        internal float _startedAt = -1f;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public float length { get { return clip == null ? 0f : clip.length; } }
        public float time
        {
            get { return _startedAt < 0 ? 0f : (Time.time - _startedAt) * speed; }
            set { _startedAt = Time.time - (speed == 0 ? 0 : value / speed); }
        }
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
        internal ClipState(Animation owner) { _owner = owner; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<ClipState> _states = new List<ClipState>();
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }

        private ClipState State(string name, bool create)
        {
            var s = _states.FirstOrDefault(x => x.name == name);
            if (s == null && create)
            {
                var c = clip != null && (name == null || clip.name == name) ? clip : new AnimationClip { name = name ?? "" };
                s = new ClipState(this) { name = name ?? c.name, clip = c, wrapMode = c.wrapMode };
                _states.Add(s);
            }
            return s;
        }

        public bool isPlaying
        {
            get { return _states.Any(Playing); }
        }

        private static bool Playing(ClipState s)
        {
            if (!s.enabled || s._startedAt < 0) return false;
            var w = s.wrapMode == WrapMode.Default ? s._owner.wrapMode : s.wrapMode;
            if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
            return s.time < s.length;
        }

        // the state of a clip by name (Unity's AnimationState); null for a name the component has no clip of
        public ClipState this[string name] { get { return State(name, clip != null && clip.name == name); } }
        public bool IsPlaying(string name) { var s = State(name, false); return s != null && Playing(s); }
        public bool Play() { return Play(clip == null ? null : clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        /// <summary>
        /// The mode is ignored and every state is stopped, whatever its layer. With StopSameLayer,
        /// Unity stops only the states on the same layer.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            if (animation == null && clip == null) return false;
            foreach (var o in _states) o.enabled = false;
            var s = State(animation, true);
            s.enabled = true;
            s._startedAt = Time.time;
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        /// <summary>
        /// No fade is done here: the new state starts at full weight immediately, as with Play.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
        public void Stop() { foreach (var s in _states) { s.enabled = false; s._startedAt = -1f; } }
        public void Stop(string name) { var s = State(name, false); if (s != null) { s.enabled = false; s._startedAt = -1f; } }
        /// <summary>
        /// Sample does nothing here. Unity applies the current state's pose to the object.
        /// </summary>
        public void Sample() { }
        public IEnumerator GetEnumerator() { return _states.ToArray().GetEnumerator(); }
    }

    public struct AnimatorStateInfo
    {
        internal string _name;
        internal float _normalizedTime, _length;
        public float normalizedTime { get { return _normalizedTime; } }
        public float length { get { return _length; } }
        /// <summary>
        /// Always false in this stub, even for a state marked loop.
        /// </summary>
        public bool loop { get { return false; } }
        public bool IsName(string name) { return _name != null && (_name == name || _name.EndsWith("." + name)); }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    /// <summary>A call an animation clip makes on its object's behaviours when its time is reached (sent as a message).</summary>
    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName = "";
        public string stringParameter = "";
        public float floatParameter;
        public int intParameter;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// The stand-in's form of the controller (in Unity an asset): its states, each one clip with its
        /// length and events. The first state plays when the animator comes on; a trigger starts the
        /// state of its name.
        /// </summary>
        [Serializable]
        public class State
        {
            public string name = "";
            public float length = 1f;
            public bool loop;
            public List<AnimationEvent> events = new List<AnimationEvent>();
        }

        [SerializeField] private List<State> _states = new List<State>();
        private readonly Dictionary<string, object> _params = new Dictionary<string, object>();
        private string _state = "";
        private float _stateStart;
        private State _playing;
        private float _clipTime;
        private bool _running;

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value) { _params[name] = value; }
        public void SetFloat(string name, float value) { _params[name] = value; }
        public float GetFloat(string name) { object v; return _params.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        /// <summary>An asset controller (Assets/Game/animations/*.controller) whose states the triggers enter and whose clip events fire at their times; the states above are those the prefab holds.</summary>
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetTrigger(string name)
        {
            _params[name] = true;
            var state = runtimeAnimatorController == null ? null : runtimeAnimatorController.StateOfTrigger(name);
            if (state != null) Play(state.name);
            State s = _states.Find(x => x.name == name);
            if (s != null) Enter(s);
        }

        private void Enter(State s)
        {
            _playing = s;
            _clipTime = -1f;
            _running = true;
            _state = s.name;
            _stateStart = Time.time;
        }

        /// <summary>One frame of the controller (Host.Step): the clip moves on and sends the events it passes.</summary>
        internal void Tick(float deltaTime)
        {
            if (!isActiveAndEnabled)
            {
                _running = false;
                return;
            }
            if (!_running)
            {
                if (_states.Count == 0) return;
                Enter(_states[0]);
            }
            State s = _playing;
            if (s == null) return;
            float from = _clipTime;
            float to = from < 0f ? 0f : from + deltaTime * speed;
            if (s.loop && s.length > 0f && to > s.length)
            {
                Fire(s, from, s.length);
                from = -1f;
                to -= s.length;
            }
            _clipTime = s.loop ? to : Mathf.Min(to, s.length + 1e-4f);
            if (_clipTime > from) Fire(s, from, _clipTime);
        }

        private void Fire(State s, float after, float upTo)
        {
            foreach (AnimationEvent e in s.events.ToArray())
            {
                if (e.time <= after || e.time > upTo) continue;
                if (_playing != s || !isActiveAndEnabled) return;
                object arg = !string.IsNullOrEmpty(e.stringParameter) ? (object)e.stringParameter : e.floatParameter != 0f ? (object)e.floatParameter : e.intParameter;
                gameObject.SendMessage(e.functionName, arg, SendMessageOptions.DontRequireReceiver);
            }
        }
        /// <summary>
        /// Unlike the string overloads, these only store a value under "#" plus the id. They never
        /// enter a state or fire events.
        /// </summary>
        public void SetBool(int id, bool value) { _params["#" + id] = value; }
        public void SetTrigger(int id) { _params["#" + id] = true; }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            _state = stateName ?? "";
            _stateStart = Time.time - normalizedTime;
            var state = runtimeAnimatorController == null ? null : runtimeAnimatorController.State(_state);
            if (state == null) return;
            // the clip's events call their functions on this object at their times, while the state still plays
            float start = _stateStart;
            foreach (var e in state.events)
            {
                var ev = e;
                Host.AddCall(ev.time - normalizedTime, () =>
                {
                    if (_state == state.name && _stateStart == start && !_destroyed && gameObject.activeInHierarchy)
                        gameObject.SendMessage(ev.functionName, SendMessageOptions.DontRequireReceiver);
                });
            }
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
        /// <summary>
        /// Empty here, so calling it moves nothing on. In Unity, Update evaluates the animator by
        /// the given time.
        /// </summary>
        public void Update(float deltaTime) { }

        // states of the (absent) controller last one second
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // The layer is ignored and length is fixed at 1. normalizedTime is the seconds since
            // the state started times speed, so for example 2.5 s at speed 1 gives 2.5.
            return new AnimatorStateInfo { _name = _state, _normalizedTime = (Time.time - _stateStart) * speed, _length = 1f };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = _state, length = 1f }, weight = 1f } };
        }
    }

    // ---------------- particles ----------------
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float lifetime { get; set; }
            public float startLifetime { get; set; }
            public Color32 startColor { get; set; }
            public float rotation { get; set; }
        }

        private Particle[] _particles = new Particle[0];
        private bool _playing;

        public bool isPlaying { get { return _playing; } }
        public bool isPaused { get; private set; }
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public float time { get; set; }
        public int particleCount { get { return _particles.Length; } }

        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, _particles.Length);
            Array.Copy(_particles, particles, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            _particles = particles.Take(Math.Max(0, Math.Min(size, particles.Length))).Where(p => p.lifetime > 0).ToArray();
        }

        public void Play() { Play(true); }
        /// <summary>
        /// No particles are ever emitted. The stub only flips its flags, so particleCount changes
        /// only through SetParticles and Clear.
        /// </summary>
        public void Play(bool withChildren) { _playing = true; isPaused = false; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { _playing = false; }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { isPaused = true; _playing = false; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { _particles = new Particle[0]; }
        public bool IsAlive() { return _playing || _particles.Length > 0; }
        public bool IsAlive(bool withChildren) { return IsAlive(); }
    }

    // ---------------- physics shapes and their triggers (no forces) ----------------
    public class Collider : Component
    {
        [SerializeField] private bool m_IsTrigger;

        public bool enabled { get; set; } = true;
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        /// <summary>The world box around the shape.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>The Rigidbody the collider moves with (on its object or a parent), or null.</summary>
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        public override Bounds bounds
        {
            get
            {
                Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                    Vector3 p = transform.TransformPoint(m_Center + Vector3.Scale(corner, m_Size));
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private float m_Radius = 0.5f;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(m_Center), Vector3.one * (2 * r));
            }
        }
    }

    /// <summary>
    /// A CharacterController keeps the base collider's zero-size bounds at its position. Unity
    /// gives the box around its capsule.
    /// </summary>
    public class CharacterController : Collider { public Vector3 velocity { get; set; } }

    /// <summary>A body the physics moves; here it only marks the colliders that raise trigger messages.</summary>
    public class Rigidbody : Component
    {
        [SerializeField] private bool m_IsKinematic;

        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
    }

    /// <summary>
    /// The trigger messages of the physics step: when two colliders' boxes come to overlap, one of them
    /// a trigger and one of them on a Rigidbody (or a CharacterController), each collider's object gets
    /// OnTriggerEnter(the other collider), once until they part again.
    /// </summary>
    internal static class Triggers
    {
        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        private static Object Body(Collider c)
        {
            return c is CharacterController ? (Object)c : c.attachedRigidbody;
        }

        internal static void Step()
        {
            var colliders = Host.FindObjects(typeof(Collider), false).Cast<Collider>().Where(c => c.enabled).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider a = colliders[i];
                Bounds ab = a.bounds;
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Object bodyA = Body(a), bodyB = Body(b);
                    if (ReferenceEquals(bodyA, null) && ReferenceEquals(bodyB, null) || ReferenceEquals(bodyA, bodyB)) continue;
                    if (!ab.Intersects(b.bounds)) continue;
                    var pair = (a, b);
                    touching.Add(pair);
                    if (!_touching.Contains(pair) && !_touching.Contains((b, a))) entered.Add(pair);
                }
            }
            _touching = touching;
            foreach (var (a, b) in entered)
            {
                if (a._destroyed || b._destroyed) continue;
                Host.Message(a.gameObject, "OnTriggerEnter", b);
                if (!b._destroyed && !a._destroyed) Host.Message(b.gameObject, "OnTriggerEnter", a);
            }
        }

        internal static void Clear()
        {
            _touching.Clear();
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    // ---------------- scene-wide settings ----------------
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public static class Graphics
    {
        /// <summary>
        /// Every DrawTexture overload draws nothing here.
        /// </summary>
        public static void DrawTexture(Rect screenRect, Texture texture) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
        public static void DrawTexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { }
    }

    public class GUIElement : Behaviour { }

    public class GUITexture : GUIElement
    {
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public Font font { get; set; }
    }

    // ---------------- devices ----------------
    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    public sealed class WebCamTexture : Texture
    {
        /// <summary>One camera: its feed stays blank, as the screen does headless.</summary>
        public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "Camera" } }; } }
        public bool isPlaying { get; private set; }
        public string deviceName { get; set; } = "";
        public int videoRotationAngle { get { return 0; } }
        public float requestedFPS { get; set; }

        public WebCamTexture() { width = 16; height = 16; }
        public WebCamTexture(string deviceName) : this() { this.deviceName = deviceName; }
        public WebCamTexture(int w, int h) { width = w; height = h; }
        public WebCamTexture(string deviceName, int w, int h) : this(w, h) { this.deviceName = deviceName; }
        public WebCamTexture(string deviceName, int w, int h, int fps) : this(w, h) { this.deviceName = deviceName; requestedFPS = fps; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Every pixel comes back as default Color, and the frame is never filled from a feed.
        /// </summary>
        public Color[] GetPixels() { return new Color[width * height]; }
    }

    /// <summary>No Java VM headless: constructing one works; a call answering an object answers one named after the
    /// member (an activity, an intent), any other call its type's default; a call of nothing back is printed.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public string className { get; private set; }
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) { Debug.Log("[Android] " + className + "." + methodName); }
        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
        /// <summary>
        /// Get always answers the type's default here, and Set stores nothing.
        /// </summary>
        public T Get<T>(string fieldName) { return default(T); }
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }
        static T Answer<T>(string name) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
