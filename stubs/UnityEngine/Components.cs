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
        private Material[] _shared;
        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool receiveShadows { get; set; }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Material sharedMaterial
        {
            get { return sharedMaterials.FirstOrDefault(); }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return _shared ?? _materials; }
            set { _shared = value ?? new Material[0]; _materials = _shared; }
        }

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

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
    public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } public Color color { get; set; } = Color.white; }
    public class LineRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time { get; set; } = 5f; public void Clear() { } }

    public class MeshFilter : Component
    {
        private Mesh _mesh;
        public Mesh sharedMesh { get; set; }
        public Mesh mesh
        {
            get { if (_mesh == null) _mesh = sharedMesh ?? new Mesh(); return _mesh; }
            set { _mesh = value; sharedMesh = value; }
        }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        private static readonly List<Camera> _all = new List<Camera>();
        public static Camera main
        {
            get { return _all.FirstOrDefault(c => c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera")) ?? _all.FirstOrDefault(c => c != null && c.isActiveAndEnabled); }
        }
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return _all.Where(c => c != null && c.isActiveAndEnabled).ToArray(); } }
        public static int allCamerasCount { get { return allCameras.Length; } }

        public Camera() { _all.Add(this); }
        internal override void OnDestroyedInternal() { _all.Remove(this); }

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = -10f;
        public float farClipPlane { get; set; } = 10f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Depth;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        public bool useOcclusionCulling { get; set; }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } set { } }
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } set { } }
        public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
        public int pixelHeight { get { return (int)(rect.height * Screen.height); } }
        public void Render() { }

        // orthographic projection: the viewport is 2*size high, centred on the camera
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = orthographicSize * 2f, w = h * aspect;
            return transform.TransformPoint(new Vector3((p.x - 0.5f) * w, (p.y - 0.5f) * h, p.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = transform.InverseTransformPoint(p);
            float h = orthographicSize * 2f, w = h * aspect;
            return new Vector3(l.x / w + 0.5f, l.y / h + 0.5f, l.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 p) { var r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
        public Ray ViewportPointToRay(Vector3 p) { return new Ray(ViewportToWorldPoint(p), transform.forward); }
    }

    public class Light : Behaviour { public Color color { get; set; } = Color.white; public float intensity { get; set; } = 1f; }

    // ---------------- audio ----------------
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public class AudioSource : Behaviour
    {
        private float _startedAt = -1f;   // game time the clip started
        private float _pausedAt = -1f;
        private readonly List<float> _oneShotsEnd = new List<float>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool bypassEffects { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float panStereo { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }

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

        public int timeSamples { get { return clip == null ? 0 : (int)(time * clip.frequency); } set { if (clip != null) time = value / (float)clip.frequency; } }

        public void Play() { _pausedAt = -1f; _startedAt = Time.time; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { _pausedAt = -1f; _startedAt = Time.time + delay; }
        public void PlayScheduled(double t) { Play(); }
        public void Stop() { _startedAt = -1f; _pausedAt = -1f; _oneShotsEnd.Clear(); }
        public void Pause() { if (_startedAt >= 0 && _pausedAt < 0) _pausedAt = Time.time; }

        public void UnPause()
        {
            if (_pausedAt < 0) return;
            _startedAt += Time.time - _pausedAt;
            _pausedAt = -1f;
        }

        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }

        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            _oneShotsEnd.RemoveAll(e => e <= Time.time);
            _oneShotsEnd.Add(Time.time + c.length);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

        // Unity starts a playOnAwake source when it becomes enabled
        internal void AutoPlay() { if (playOnAwake && clip != null && _startedAt < 0) Play(); }
    }

    // ---------------- animation ----------------
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    internal sealed class ClipState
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
        public AnimationBlendMode blendMode { get; set; }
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
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }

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

        public bool IsPlaying(string name) { var s = State(name, false); return s != null && Playing(s); }
        public bool Play() { return Play(clip == null ? null : clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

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
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
        public void PlayQueued(string animation) { Play(animation); }
        public void Stop() { foreach (var s in _states) { s.enabled = false; s._startedAt = -1f; } }
        public void Stop(string name) { var s = State(name, false); if (s != null) { s.enabled = false; s._startedAt = -1f; } }
        public void Rewind() { foreach (var s in _states) if (s._startedAt >= 0) s._startedAt = Time.time; }
        public void Rewind(string name) { var s = State(name, false); if (s != null && s._startedAt >= 0) s._startedAt = Time.time; }
        public void Sample() { }

        public void AddClip(AnimationClip c, string newName)
        {
            var s = State(newName, true);
            s.clip = c;
        }

        public void RemoveClip(string name) { _states.RemoveAll(s => s.name == name); }
        public int GetClipCount() { return _states.Count; }
        public IEnumerator GetEnumerator() { return _states.ToArray().GetEnumerator(); }
    }

    public struct AnimatorStateInfo
    {
        internal string _name;
        internal float _normalizedTime, _length;
        public float normalizedTime { get { return _normalizedTime; } }
        public float length { get { return _length; } }
        public int fullPathHash { get { return Animator.StringToHash(_name ?? ""); } }
        public int shortNameHash { get { return fullPathHash; } }
        public int nameHash { get { return fullPathHash; } }
        public bool loop { get { return false; } }
        public bool IsName(string name) { return _name != null && (_name == name || _name.EndsWith("." + name)); }
        public bool IsTag(string tag) { return false; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _params = new Dictionary<string, object>();
        private string _state = "";
        private float _stateStart;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public int layerCount { get { return 1; } }
        public bool isInitialized { get { return true; } }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void SetBool(string name, bool value) { _params[name] = value; }
        public bool GetBool(string name) { object v; return _params.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetFloat(string name, float value) { _params[name] = value; }
        public float GetFloat(string name) { object v; return _params.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetInteger(string name, int value) { _params[name] = value; }
        public int GetInteger(string name) { object v; return _params.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetTrigger(string name) { _params[name] = true; }
        public void ResetTrigger(string name) { _params.Remove(name); }
        public void SetBool(int id, bool value) { _params["#" + id] = value; }
        public void SetTrigger(int id) { _params["#" + id] = true; }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            _state = stateName ?? "";
            _stateStart = Time.time - normalizedTime;
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
        public void Rebind() { _params.Clear(); _state = ""; }
        public void Update(float deltaTime) { }

        // states of the (absent) controller last one second
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { _name = _state, _normalizedTime = (Time.time - _stateStart) * speed, _length = 1f };
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }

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
            public float remainingLifetime { get { return lifetime; } set { lifetime = value; } }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public Color32 startColor { get; set; }
            public float rotation { get; set; }
        }

        private Particle[] _particles = new Particle[0];
        private bool _playing;

        public bool isPlaying { get { return _playing; } }
        public bool isStopped { get { return !_playing; } }
        public bool isPaused { get; private set; }
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float playbackSpeed { get; set; } = 1f;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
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
        public void Play(bool withChildren) { _playing = true; isPaused = false; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { _playing = false; }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { isPaused = true; _playing = false; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { _particles = new Particle[0]; }
        public void Simulate(float t) { time += t; }
        public void Emit(int count)
        {
            var add = Enumerable.Range(0, Math.Max(0, count)).Select(i => new Particle
            {
                position = transform.position, velocity = Vector3.up * startSpeed, lifetime = startLifetime, startLifetime = startLifetime, startSize = startSize, startColor = startColor
            });
            _particles = _particles.Concat(add).Take(maxParticles).ToArray();
        }
        public bool IsAlive() { return _playing || _particles.Length > 0; }
        public bool IsAlive(bool withChildren) { return IsAlive(); }
    }

    // ---------------- physics shapes (no simulation) ----------------
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider { public Vector3 center { get; set; } public float radius { get; set; } = 0.5f; }
    public class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }
    public class CharacterController : Collider { public bool isGrounded { get { return true; } } public Vector3 velocity { get; set; } }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }
    public class Rigidbody2D : Component { public bool isKinematic { get; set; } public Vector2 velocity { get; set; } }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return new RaycastHit[0]; }
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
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
        public static Color ambientLight { get; set; } = Color.gray;
        public static Material skybox { get; set; }
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
        public Texture2D lightmapColor { get { return lightmapFar; } set { lightmapFar = value; } }
        public Texture2D lightmapDir { get { return lightmapNear; } set { lightmapNear = value; } }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static int GetQualityLevel() { return 0; }
        public static void SetQualityLevel(int index) { }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
        public static void DrawTexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest) { }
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
        public bool isFrontFacing { get; internal set; }
    }

    public sealed class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }
        public bool isPlaying { get; private set; }
        public string deviceName { get; set; } = "";
        public int videoRotationAngle { get { return 0; } }
        public bool videoVerticallyMirrored { get { return false; } }
        public float requestedFPS { get; set; }
        public int requestedWidth { get; set; }
        public int requestedHeight { get; set; }
        public bool didUpdateThisFrame { get { return false; } }

        public WebCamTexture() { width = 16; height = 16; }
        public WebCamTexture(string deviceName) : this() { this.deviceName = deviceName; }
        public WebCamTexture(int w, int h) { width = w; height = h; }
        public WebCamTexture(string deviceName, int w, int h) : this(w, h) { this.deviceName = deviceName; }
        public WebCamTexture(string deviceName, int w, int h, int fps) : this(w, h) { this.deviceName = deviceName; requestedFPS = fps; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public Color[] GetPixels() { return new Color[width * height]; }
        public Color32[] GetPixels32() { return new Color32[width * height]; }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
        public static void PlayFullScreenMovie(string path) { Console.WriteLine("[Handheld] movie " + path); }
    }

    public class AndroidJavaException : Exception { public AndroidJavaException(string m) : base(m) { } }

    /// <summary>No Java VM headless: constructing one works, every call answers its type's default.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public string className { get; private set; }
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void SetStatic<T>(string fieldName, T val) { }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
