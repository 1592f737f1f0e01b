// Stand-in for UnityEngine (not Unity): reads asset files (prefab JSON, ScriptableObject JSON, text) under Application.dataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class AssetLoader
    {
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>(StringComparer.Ordinal);
        private static readonly Dictionary<Object, string> _paths = new Dictionary<Object, string>(ReferenceEqualityComparer.Instance);
        private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
        private static List<string> _resourceDirs;

        private static readonly string[] TextExt = { ".txt", ".json", ".bytes", ".lua", ".csv", ".xml", ".html", ".htm", ".yaml", ".md", ".tsv" };
        private static readonly string[] ResourceExt = { ".prefab", ".asset", ".json", ".txt", ".bytes", ".lua", ".csv", ".xml", ".png", ".jpg", ".mp3", ".ogg", ".wav", ".ttf", ".mat", ".shader" };

        internal static void ClearCache()
        {
            lock (_cache) { _cache.Clear(); _paths.Clear(); _resourceDirs = null; }
        }

        internal static void Forget(Object asset)
        {
            lock (_cache)
            {
                string p;
                if (ReferenceEquals(asset, null) || !_paths.TryGetValue(asset, out p)) return;
                foreach (var k in _cache.Where(kv => ReferenceEquals(kv.Value, asset)).Select(kv => kv.Key).ToList()) _cache.Remove(k);
                _paths.Remove(asset);
            }
        }

        internal static string PathOf(Object o)
        {
            lock (_cache) { string p; return !ReferenceEquals(o, null) && _paths.TryGetValue(o, out p) ? p : ""; }
        }

        internal static string FullPath(string assetPath)
        {
            var p = assetPath.Replace('\\', '/');
            if (p == "Assets") return Application.dataPath;
            if (p.StartsWith("Assets/")) return Application.dataPath + p.Substring(6);
            if (Path.IsPathRooted(p)) return p;
            return Application.dataPath + "/" + p;
        }

        /// <summary>The file at that path with each part matched ignoring case (the editor's file system ignores case).</summary>
        private static string FindIgnoringCase(string file)
        {
            var full = file.Replace('\\', '/');
            var root = Application.dataPath;
            if (!full.StartsWith(root + "/", StringComparison.OrdinalIgnoreCase)) return null;
            var cur = root;
            foreach (var part in full.Substring(root.Length + 1).Split('/'))
            {
                if (!Directory.Exists(cur)) return null;
                string next = null;
                foreach (var e in Directory.EnumerateFileSystemEntries(cur))
                    if (string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) { next = e.Replace('\\', '/'); break; }
                if (next == null) return null;
                cur = next;
            }
            return File.Exists(cur) ? cur : null;
        }

        internal static bool IsArt(Type t)
        {
            return typeof(Texture).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t) || typeof(Font).IsAssignableFrom(t)
                || typeof(Material).IsAssignableFrom(t) || typeof(Shader).IsAssignableFrom(t) || typeof(Sprite).IsAssignableFrom(t)
                || typeof(Mesh).IsAssignableFrom(t) || typeof(AnimationClip).IsAssignableFrom(t) || typeof(RuntimeAnimatorController).IsAssignableFrom(t)
                || (typeof(Component).IsAssignableFrom(t) && (t.Name.EndsWith("Atlas") || t.Name.EndsWith("Font")));
        }

        private static Type ArtComponentOfFolder(string assetPath)
        {
            var parts = assetPath.Replace('\\', '/').ToLowerInvariant().Split('/');
            if (parts.Contains("atlases") || parts.Contains("atlas")) return FindType("UIAtlas");
            if (parts.Contains("fonts") || parts.Contains("font")) return FindType("UIFont");
            return null;
        }

        private static Type ArtTypeOfExtension(string ext)
        {
            switch (ext)
            {
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": case ".bmp": return typeof(Texture2D);
                case ".mp3": case ".ogg": case ".wav": case ".aif": return typeof(AudioClip);
                case ".ttf": case ".otf": case ".fontsettings": return typeof(Font);
                case ".mat": return typeof(Material);
                case ".shader": return typeof(Shader);
                case ".anim": return typeof(AnimationClip);
                case ".controller": return typeof(RuntimeAnimatorController);
                default: return null;
            }
        }

        /// <summary>LoadAssetAtPath: path "Assets/..." (extension included) and the requested type.</summary>
        internal static Object Load(string assetPath, Type type)
        {
            // Unlike Unity's AssetDatabase.LoadAssetAtPath, which gives null when no asset is at
            // the path, this finds a file whose path differs only in letter case. When no file
            // exists and the type is art, it also gives a blank placeholder from LoadUncached.
            if (string.IsNullOrEmpty(assetPath)) return null;
            if (type == null) type = typeof(Object);
            var file = FullPath(assetPath);
            bool exists = File.Exists(file);
            if (!exists)
            {
                var found = FindIgnoringCase(file);
                if (found != null) { file = found; exists = true; }
            }
            var ext = Path.GetExtension(file).ToLowerInvariant();
            string key = file + "|" + type.FullName;
            lock (_cache)
            {
                Object hit;
                if (_cache.TryGetValue(key, out hit) && hit != null) return hit;
                // the file's main object (prefab root, ScriptableObject, TextAsset) is loaded once
                if (_cache.TryGetValue(file + "|main", out hit) && hit != null)
                {
                    if (type.IsInstanceOfType(hit)) return hit;
                    var g = hit as GameObject;
                    if (g != null && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
                }
            }
            Object result = null;
            try { result = LoadUncached(assetPath, file, ext, exists, type); }
            catch (Exception e) { Debug.LogError("Loading asset " + assetPath + " failed: " + e.Message); }
            if (result != null)
                lock (_cache)
                {
                    _cache[key] = result;
                    var main = result is Component && ((Component)result).gameObject._template && !IsArt(type) ? ((Component)result).gameObject : result;
                    if (main is GameObject || main is ScriptableObject || main is TextAsset) _cache[file + "|main"] = main;
                    if (!_paths.ContainsKey(result)) _paths[result] = assetPath;
                }
            return result;
        }

        private static Object LoadUncached(string assetPath, string file, string ext, bool exists, Type type)
        {
            string baseName = Path.GetFileNameWithoutExtension(file);
            bool wantsObjectTree = type == typeof(GameObject) || type == typeof(Transform) || typeof(Component).IsAssignableFrom(type);
            if (ext == ".prefab" || (wantsObjectTree && exists && ext != ".asset"))
            {
                if (exists)
                {
                    var root = LoadPrefab(assetPath, file);
                    if (root == null) return null;
                    if (type.IsAssignableFrom(typeof(GameObject))) return root;
                    return root.GetComponent(type);
                }
                if (IsArt(type)) return Placeholder(type, baseName);
                // an atlas or a bitmap font is art too: a blank template holding the NGUI component
                var artComponent = ArtComponentOfFolder(assetPath);
                if (artComponent != null)
                {
                    var c = (Component)Placeholder(artComponent, baseName);
                    if (c == null) return null;
                    return type.IsAssignableFrom(typeof(GameObject)) ? (Object)c.gameObject : c.gameObject.GetComponent(type);
                }
                return null;
            }
            if (ext == ".asset" || typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (exists) return LoadScriptable(file, type, baseName);
                if (IsArt(type)) return Placeholder(type, baseName);
                return null;
            }
            if (typeof(TextAsset).IsAssignableFrom(type) || (type == typeof(Object) && TextExt.Contains(ext)))
                return exists ? new TextAsset(File.ReadAllBytes(file)) { name = baseName } : null;
            var art = IsArt(type) ? type : type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Object) ? ArtTypeOfExtension(ext) : null;
            if (art != null)
            {
                if (!type.IsAssignableFrom(art)) art = type;
                return Placeholder(art, baseName, exists ? file : null);
            }
            if (exists && type == typeof(Object)) return new TextAsset(File.ReadAllBytes(file)) { name = baseName };
            return null;
        }

        /// <summary>A blank asset of the given art type (or a template object holding that component).</summary>
        internal static Object Placeholder(Type type, string name, string file = null)
        {
            // Unlike an imported Unity texture, this is a 2x2 texture that takes its size from the
            // file's PNG or JPEG header when one is given, and its pixels stay blank.
            if (type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(Object))
            {
                var tex = new Texture2D(2, 2) { name = name };
                if (file != null) { try { tex.LoadImage(File.ReadAllBytes(file)); } catch (IOException) { } }
                return tex;
            }
            if (type == typeof(AudioClip)) return file != null ? AudioClip.FromFile(name, file) : AudioClip.Blank(name);
            if (type == typeof(Font)) return new Font(name) { material = new Material(Shader.Find("Font")) { name = name } };
            if (type == typeof(Material)) return new Material(Shader.Find("Unlit/Transparent Colored")) { name = name };
            if (type == typeof(Shader)) return Shader.Find(name);
            if (type == typeof(RuntimeAnimatorController)) return RuntimeAnimatorController.FromFile(name, file);
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                var go = new GameObject(name, true);
                var c = go.AddComponent(type);
                c.name = name;
                Cloner.FillBlanks(c, 0);
                return c;
            }
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // ---------------- Resources ----------------
        private static List<string> ResourceDirs
        {
            get
            {
                lock (_cache)
                {
                    if (_resourceDirs == null)
                    {
                        _resourceDirs = new List<string>();
                        if (Directory.Exists(Application.dataPath))
                            _resourceDirs.AddRange(Directory.EnumerateDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories)
                                .Select(d => d.Replace('\\', '/')).OrderBy(d => d, StringComparer.Ordinal));
                    }
                    return _resourceDirs;
                }
            }
        }

        private static string AssetPathOf(string full)
        {
            return "Assets" + full.Replace('\\', '/').Substring(Application.dataPath.Length);
        }

        /// <summary>
        /// Unlike Unity's Resources.Load, which takes a path without extension and gives null when
        /// nothing matches, this also loads a name given with its extension and matches file names
        /// ignoring case. An art type with no file gives a blank placeholder.
        /// </summary>
        internal static Object LoadResource(string name, Type type)
        {
            if (string.IsNullOrEmpty(name)) return null;
            name = name.Replace('\\', '/').TrimStart('/');
            foreach (var dir in ResourceDirs)
            {
                string bare = dir + "/" + name;
                if (File.Exists(bare) && Path.HasExtension(name))
                {
                    var r = Load(AssetPathOf(bare), type);
                    if (r != null) return r;
                }
                foreach (var ext in ResourceExt)
                {
                    var f = bare + ext;
                    if (!File.Exists(f)) f = FindIgnoringCase(f);
                    if (f == null) continue;
                    var r = Load(AssetPathOf(f), type);
                    if (r != null) return r;
                }
            }
            if (IsArt(type)) return Placeholder(type, Path.GetFileName(name));
            return null;
        }

        internal static Object[] LoadAllResources(string folder, Type type)
        {
            var list = new List<Object>();
            foreach (var dir in ResourceDirs)
            {
                var d = (dir + "/" + (folder ?? "").Trim('/')).TrimEnd('/');
                if (!Directory.Exists(d)) continue;
                foreach (var f in Directory.EnumerateFiles(d).OrderBy(x => x, StringComparer.Ordinal))
                {
                    if (f.EndsWith(".meta")) continue;
                    var o = Load(AssetPathOf(f), type);
                    if (o != null && type.IsInstanceOfType(o)) list.Add(o);
                }
            }
            return list.ToArray();
        }

        // ---------------- types ----------------
        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (_types)
            {
                Type t;
                if (_types.TryGetValue(name, out t)) return t;
                t = Search(name);
                if (t == null)
                {
                    LoadReferencedAssemblies();
                    t = Search(name);
                }
                _types[name] = t;
                return t;
            }
        }

        private static Type Search(string name)
        {
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var a in asms)
            {
                var t = a.GetType(name, false);
                if (t != null) return t;
            }
            if (name.Contains(".")) return null;
            foreach (var a in asms)
            {
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                var t = ts.FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x));
                if (t != null) return t;
            }
            return null;
        }

        private static void LoadReferencedAssemblies()
        {
            var seen = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                foreach (var r in queue.Dequeue().GetReferencedAssemblies())
                {
                    if (!seen.Add(r.Name)) continue;
                    try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
                }
            }
        }

        // ---------------- ScriptableObject JSON ----------------
        private static Object LoadScriptable(string file, Type type, string name)
        {
            // A .asset file here is JSON whose optional "$type" names the class, not Unity's YAML
            // asset format. Its fields are populated before Awake and OnEnable run.
            var json = JObject.Parse(File.ReadAllText(file));
            var t = type;
            var tn = (string)json["$type"];
            if (tn != null)
            {
                var named = FindType(tn);
                if (named == null) { Debug.LogError("Asset " + file + ": type " + tn + " not found"); return null; }
                t = named;
            }
            if (!typeof(ScriptableObject).IsAssignableFrom(t) || t.IsAbstract)
            {
                Debug.LogError("Asset " + file + ": no ScriptableObject type to load as (" + t + ")");
                return null;
            }
            if (!type.IsAssignableFrom(t)) return null;
            var so = ScriptableObject.Create(t);
            so.name = name;
            Serialization.Populate(so, json, null);
            Serialization.Normalize(so, 0);
            so.Enable();
            return so;
        }

        // ---------------- prefab JSON ----------------
        private static GameObject LoadPrefab(string assetPath, string file)
        {
            // A prefab file here is a JSON tree of nodes (name, active, layer, tag, position,
            // rotation, scale, components with fields, children), not Unity's YAML prefab format.
            // All component fields are set only after the whole tree exists.
            var json = JObject.Parse(File.ReadAllText(file));
            var pending = new List<KeyValuePair<Object, JObject>>();
            var root = BuildNode(json, null, pending, Path.GetFileNameWithoutExtension(file));
            foreach (var p in pending) Serialization.Populate(p.Key, p.Value, root, ((Component)p.Key).gameObject);
            return root;
        }

        private static GameObject BuildNode(JObject node, Transform parent, List<KeyValuePair<Object, JObject>> pending, string defaultName)
        {
            var go = new GameObject((string)node["name"] ?? defaultName, true);
            var active = node["active"];
            if (active != null) go._activeSelf = (bool)active;
            if (node["layer"] != null) go.layer = node["layer"].Type == JTokenType.String ? LayerMask.NameToLayer((string)node["layer"]) : (int)node["layer"];
            if (node["tag"] != null) go.tag = (string)node["tag"];
            var t = go.transform;
            if (node["position"] != null) t.localPosition = (Vector3)Serialization.Convert(node["position"], typeof(Vector3), null);
            if (node["localPosition"] != null) t.localPosition = (Vector3)Serialization.Convert(node["localPosition"], typeof(Vector3), null);
            if (node["rotation"] != null) t.localEulerAngles = (Vector3)Serialization.Convert(node["rotation"], typeof(Vector3), null);
            if (node["scale"] != null) t.localScale = (Vector3)Serialization.Convert(node["scale"], typeof(Vector3), null);
            if (node["localScale"] != null) t.localScale = (Vector3)Serialization.Convert(node["localScale"], typeof(Vector3), null);
            if (parent != null)
            {
                t._parent = parent;
                parent._children.Add(t);
            }
            var comps = node["components"] as JArray;
            if (comps != null)
                foreach (var cj in comps.OfType<JObject>())
                {
                    var tn = (string)cj["type"];
                    var ct = FindType(tn);
                    if (ct == null || !typeof(Component).IsAssignableFrom(ct))
                    {
                        Debug.LogWarning("Prefab " + go.name + ": component type " + tn + " not found");
                        continue;
                    }
                    Component c = ct == typeof(Transform) ? t : Host.CreateComponent(ct, go);
                    if (cj["enabled"] != null && c is Behaviour) ((Behaviour)c)._enabled = (bool)cj["enabled"];
                    var fields = cj["fields"] as JObject;
                    if (fields != null) pending.Add(new KeyValuePair<Object, JObject>(c, fields));
                }
            var children = node["children"] as JArray;
            if (children != null)
                foreach (var ch in children.OfType<JObject>()) BuildNode(ch, t, pending, "GameObject");
            return go;
        }
    }
}
