// Stand-in for UnityEngine (not Unity): asset types, Resources, UnityEditor.AssetDatabase.
// Assets are files under Application.dataPath (see AssetLoader); missing art loads as a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(string className)
        {
            var t = AssetLoader.FindType(className);
            return t == null ? null : CreateInstance(t);
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = Create(type);
            if (so != null) so.Enable();
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        /// <summary>A new instance, fields not yet set, Awake/OnEnable not yet called.</summary>
        internal static ScriptableObject Create(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Host._scriptables.Add(so);
            return so;
        }

        internal void Enable() { CallMessage("Awake"); CallMessage("OnEnable"); }

        internal void CallMessage(string name)
        {
            for (var t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(this, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] _bytes;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
        internal TextAsset(byte[] bytes) { _bytes = bytes ?? new byte[0]; }
        public byte[] bytes { get { return (byte[])_bytes.Clone(); } }

        public string text
        {
            get
            {
                var b = _bytes;
                if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8.GetString(b, 3, b.Length - 3);
                return Encoding.UTF8.GetString(b);
            }
        }

        public override string ToString() { return text; }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, ETC_RGB4 = 34, PVRTC_RGB4 = 32 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] _pixels;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = Math.Max(1, width);
            this.height = Math.Max(1, height);
            this.format = format;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }

        private Color[] Pixels
        {
            get
            {
                if (_pixels == null || _pixels.Length != width * height) _pixels = new Color[width * height];
                return _pixels;
            }
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            Pixels[y * width + x] = color;
        }
        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
        public void SetPixels(Color[] colors) { if (colors != null && colors.Length == width * height) _pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// Apply uploads nothing here, since only the Color array exists; Unity copies the pixels
        /// to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int w, int h) { width = Math.Max(1, w); height = Math.Max(1, h); _pixels = null; return true; }
        public bool Resize(int w, int h, TextureFormat f, bool hasMipMap) { format = f; return Resize(w, h); }

        /// <summary>The screen is blank headless: reads black pixels.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { ReadPixels(source, destX, destY); }

        /// <summary>Takes the size from a PNG or JPEG header; the pixels stay blank.</summary>
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ImageSize(data, out w, out h)) return false;
            width = w; height = h; _pixels = null;
            return true;
        }

        public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }

        public byte[] EncodeToPNG() { return ImageFile.Png(width, height, Pixels); }
        /// <summary>
        /// Unlike Unity, which encodes JPEG, these return PNG bytes, and the quality argument is
        /// ignored.
        /// </summary>
        public byte[] EncodeToJPG() { return EncodeToPNG(); }
        public byte[] EncodeToJPG(int quality) { return EncodeToPNG(); }

        internal static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte m = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    // Minimal PNG writer (stored deflate blocks) so EncodeToPNG answers a real file.
    internal static class ImageFile
    {
        public static byte[] Png(int w, int h, Color[] px)
        {
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color32 c = px[y * w + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var z = new MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true))
                raw.WriteTo(zs);
            var o = new MemoryStream();
            o.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new MemoryStream();
            WriteBE(ihdr, w); WriteBE(ihdr, h);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(o, "IHDR", ihdr.ToArray());
            Chunk(o, "IDAT", z.ToArray());
            Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }

        private static void WriteBE(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            WriteBE(s, data.Length);
            var t = Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (var b in t.Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteBE(s, (int)~crc);
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
        /// <summary>
        /// Create and Release do nothing here, while Unity allocates and frees GPU memory.
        /// </summary>
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        /// <summary>
        /// The pivot is ignored here, while Unity keeps it as the sprite's pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class AudioClip : Object
    {
        /// <summary>Length of a blank clip, in seconds (the placeholder for a sound with no file).</summary>
        public const float BlankLength = 1f;
        private float _length = BlankLength;
        public float length { get { return _length; } }
        public int samples { get { return (int)(_length * frequency); } }
        /// <summary>
        /// Channels and frequency are fixed here, while Unity reads them from the audio data. So
        /// samples is always length times 44100, giving 44100 for a blank clip.
        /// </summary>
        public int channels { get { return 2; } }
        public int frequency { get { return 44100; } }

        internal static AudioClip Blank(string name) { return new AudioClip { name = name }; }

        internal static AudioClip FromFile(string name, string file)
        {
            var c = Blank(name);
            try
            {
                var ext = Path.GetExtension(file).ToLowerInvariant();
                var len = new FileInfo(file).Length;
                // Unity decodes the real length, but here it is estimated. A WAV file is assumed
                // to have a 44-byte header with the byte rate at offset 28, so a 176444-byte file
                // at 176400 bytes per second lasts 1 s. Any other file counts 16000 bytes per
                // second, so 160000 bytes last 10 s.
                if (ext == ".wav" && len > 44)
                {
                    var h = new byte[44];
                    using (var f = File.OpenRead(file)) f.Read(h, 0, 44);
                    int byteRate = BitConverter.ToInt32(h, 28);
                    if (byteRate > 0) c._length = (len - 44) / (float)byteRate;
                }
                else if (len > 0) c._length = len / 16000f; // ~128 kbit/s compressed audio
            }
            catch (IOException) { }
            return c;
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var c = Blank(name);
            // Channels and stream are ignored, and samples is later computed with 44100, not the
            // given frequency. Create("x", 22050, 1, 22050, false) gives length 1 and samples
            // 44100, where Unity gives 22050.
            c._length = frequency > 0 ? lengthSamples / (float)frequency : 0f;
            return c;
        }
    }

    public class Font : Object
    {
        public Material material { get; set; }
        /// <summary>
        /// These values are fixed here whatever the font, while Unity reads them from the font
        /// asset.
        /// </summary>
        public bool dynamic { get { return true; } }
        public int fontSize { get { return 16; } }
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        public int renderQueue { get { return 2000; } }

        /// <summary>
        /// This never gives null and builds a new Shader on each call, while Unity gives null for
        /// an unknown shader name. The render queue of every shader is 2000.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name)
        {
            lock (_ids)
            {
                int id;
                if (!_ids.TryGetValue(name, out id)) { id = _ids.Count + 1; _ids[name] = id; }
                return id;
            }
        }

        /// <summary>
        /// This does nothing here, while Unity compiles the shader variants.
        /// </summary>
        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        private readonly Dictionary<int, object> _props = new Dictionary<int, object>();
        private int _renderQueue = -1;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader;
            _renderQueue = source._renderQueue;
            foreach (var kv in source._props) _props[kv.Key] = kv.Value;
            foreach (var kv in source._tags) _tags[kv.Key] = kv.Value;
            shaderKeywords = source.shaderKeywords;
            name = source.name;
        }
        internal Material() { }

        public Shader shader { get; set; }
        public int renderQueue { get { return _renderQueue >= 0 ? _renderQueue : shader != null ? shader.renderQueue : 2000; } set { _renderQueue = value; } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public string[] shaderKeywords { get; set; } = new string[0];

        private static int Id(string n) { return Shader.PropertyToID(n ?? ""); }
        private T Get<T>(int id, T d) { object v; return _props.TryGetValue(id, out v) && v is T ? (T)v : d; }
        public bool HasProperty(string n) { return _props.ContainsKey(Id(n)); }
        public bool HasProperty(int id) { return _props.ContainsKey(id); }
        public void SetColor(string n, Color c) { _props[Id(n)] = c; }
        public void SetColor(int id, Color c) { _props[id] = c; }
        public Color GetColor(string n) { return Get(Id(n), Color.white); }
        public Color GetColor(int id) { return Get(id, Color.white); }
        public void SetFloat(string n, float f) { _props[Id(n)] = f; }
        public void SetFloat(int id, float f) { _props[id] = f; }
        public float GetFloat(string n) { return Get(Id(n), 0f); }
        public float GetFloat(int id) { return Get(id, 0f); }
        public void SetInt(string n, int v) { _props[Id(n)] = (float)v; }
        public void SetInt(int id, int v) { _props[id] = (float)v; }
        public int GetInt(string n) { return (int)Get(Id(n), 0f); }
        public int GetInt(int id) { return (int)Get(id, 0f); }
        public void SetTexture(string n, Texture t) { _props[Id(n)] = t; }
        public void SetTexture(int id, Texture t) { _props[id] = t; }
        public Texture GetTexture(string n) { return Get<Texture>(Id(n), null); }
        public Texture GetTexture(int id) { return Get<Texture>(id, null); }
        private readonly Dictionary<string, string> _tags = new Dictionary<string, string>();
        public string GetTag(string tag, bool searchFallbacks) { return GetTag(tag, searchFallbacks, ""); }
        /// <summary>
        /// Nothing here fills _tags except copying another Material, so the default value is always
        /// returned and searchFallbacks is ignored. Unity reads the tags from the shader.
        /// </summary>
        public string GetTag(string tag, bool searchFallbacks, string defaultValue) { string v; return _tags.TryGetValue(tag, out v) ? v : defaultValue; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; normals = new Vector3[0]; }
    }

    /// <summary>
    /// An animator controller: its states, each entered by name or by its trigger, with its clip's length and the
    /// clip's events (a function called on the animator's object at a time). Read from the controller file, JSON
    /// {"states": [{"name", "trigger", "length", "events": [{"time", "functionName"}]}]}; blank without one.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal sealed class ClipEvent { public float time; public string functionName = ""; }
        internal sealed class StateOf { public string name = ""; public string trigger; public float length = 1f; public List<ClipEvent> events = new List<ClipEvent>(); }

        private List<StateOf> _states = new List<StateOf>();

        internal static RuntimeAnimatorController FromFile(string name, string file)
        {
            var c = new RuntimeAnimatorController { name = name };
            if (file != null) c._states = JObject.Parse(File.ReadAllText(file))["states"].ToObject<List<StateOf>>();
            return c;
        }

        internal StateOf State(string name) { return _states.FirstOrDefault(s => s.name == name); }
        internal StateOf StateOfTrigger(string trigger) { return _states.FirstOrDefault(s => s.trigger == trigger); }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    public class AssetBundle : Object
    {
        private readonly Dictionary<string, string> _map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private readonly Dictionary<string, string> _inline = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>A bundle file is a JSON object: asset name -> "Assets/..." path, or -> the text of a TextAsset. Else null.</summary>
        internal static AssetBundle FromBytes(string name, byte[] data)
        {
            // Unity's AssetBundle files are a binary format, which this JSON parse rejects with
            // null.
            JObject o;
            try { o = JObject.Parse(Encoding.UTF8.GetString(data ?? new byte[0])); }
            catch (Exception) { return null; }
            var b = new AssetBundle { name = Path.GetFileName(name ?? "") };
            foreach (var p in o.Properties())
            {
                if (p.Value.Type != JTokenType.String) continue;
                var v = (string)p.Value;
                if (v.StartsWith("Assets/")) b._map[p.Name] = v;
                else { b._map[p.Name] = null; b._inline[p.Name] = v; }
            }
            return b;
        }

        private string KeyOf(string n)
        {
            if (n == null) return null;
            if (_map.ContainsKey(n)) return n;
            return _map.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), Path.GetFileNameWithoutExtension(n), StringComparison.OrdinalIgnoreCase));
        }
        public bool Contains(string n) { return KeyOf(n) != null; }
        public Object LoadAsset(string n) { return LoadAsset(n, typeof(Object)); }
        public T LoadAsset<T>(string n) where T : Object { return (T)LoadAsset(n, typeof(T)); }
        public Object LoadAsset(string n, Type type)
        {
            var k = KeyOf(n);
            if (k == null) return null;
            string text;
            if (_inline.TryGetValue(k, out text))
                return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(text) { name = Path.GetFileNameWithoutExtension(k) } : null;
            return AssetLoader.Load(_map[k], type);
        }

        /// <summary>
        /// The flag is ignored here, while Unity's Unload(true) also destroys the objects loaded
        /// from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { Host.DestroyNow(this); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance) { return AssetLoader.LoadResource(path, systemTypeInstance); }

        /// <summary>
        /// This only drops the asset from AssetLoader's cache, so the next load builds a new
        /// object; unlike Unity, no memory is freed.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { AssetLoader.Forget(assetToUnload); }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is done at once and unloads nothing, while Unity frees unreferenced
            // assets in the background.
            var op = new AsyncOperation();
            op.SetDone();
            return op;
        }
    }
}

namespace UnityEditor
{
    using UnityEngine;

    public static class AssetDatabase
    {
        public static Object LoadAssetAtPath(string assetPath, Type type) { return AssetLoader.Load(assetPath, type); }
        public static T LoadAssetAtPath<T>(string assetPath) where T : Object { return (T)AssetLoader.Load(assetPath, typeof(T)); }
        /// <summary>
        /// Unity's Refresh reimports changed files. Here it only empties the cache and the list of
        /// Resources folders, so later loads reread the files and return new objects.
        /// </summary>
        public static void Refresh() { AssetLoader.ClearCache(); }
    }
}
