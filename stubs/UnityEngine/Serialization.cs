// Stand-in for UnityEngine (not Unity): serialized fields (JSON values in, clone with re-pointed references, blanks for unset refs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class Serialization
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields Unity would serialize: public or [SerializeField], not static/readonly/const/[NonSerialized].</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (_fields)
            {
                FieldInfo[] r;
                if (_fields.TryGetValue(type, out r)) return r;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                                    && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                    foreach (var f in t.GetFields(Declared))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        if (f.GetCustomAttribute<CompilerGeneratedAttribute>() != null) continue;
                        if (!IsSerializableType(f.FieldType, 0)) continue;
                        list.Add(f);
                    }
                r = list.ToArray();
                _fields[type] = r;
                return r;
            }
        }

        internal static bool IsSerializableType(Type t, int depth)
        {
            if (depth > 3) return false;
            // decimal counts as serializable here, although Unity's serializer does not store
            // decimal fields.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer || t == typeof(object)) return false;
            // An array or List<T> whose element is itself an array or list, such as int[][] or
            // List<List<int>>, passes here for up to three levels. Unity serializes no field whose
            // collection directly holds another collection.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
            if (t.IsGenericType) return false; // Unity 5 keeps no generic type but List<T> (a Dictionary is left as built)
            if (t.Namespace == "UnityEngine" && (t.IsValueType || t == typeof(AnimationCurve) || t == typeof(RectOffset))) return true;
            if (t.IsAbstract) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static MemberInfo Member(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var f = t.GetField(name, Declared);
                if (f != null && !f.IsStatic && !f.IsLiteral) return f;
            }
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var p = t.GetProperty(name, Declared);
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) return p;
            }
            return null;
        }

        /// <summary>Sets the JSON object's values on the target's fields (or settable properties) by name.</summary>
        internal static void Populate(object target, JObject values, GameObject root, GameObject self = null)
        {
            var type = target.GetType();
            foreach (var p in values.Properties())
            {
                if (p.Name.StartsWith("$")) continue;
                var m = Member(type, p.Name);
                if (m == null)
                {
                    Debug.LogWarning(type.Name + ": no field '" + p.Name + "' to set");
                    continue;
                }
                var f = m as FieldInfo;
                var pi = m as PropertyInfo;
                var ft = f != null ? f.FieldType : pi.PropertyType;
                try
                {
                    var v = Convert(p.Value, ft, root, self);
                    if (f != null) f.SetValue(target, v);
                    else pi.SetValue(target, v);
                }
                catch (Exception e)
                {
                    Debug.LogWarning(type.Name + "." + p.Name + ": cannot set " + p.Value.ToString(Newtonsoft.Json.Formatting.None) + " (" + e.GetBaseException().Message + ")");
                }
            }
        }

        /// <summary>A JSON value as the given type: references by path from root or "asset:Assets/...".</summary>
        internal static object Convert(JToken tok, Type t, GameObject root, GameObject self = null)
        {
            if (tok == null || tok.Type == JTokenType.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            var nullable = Nullable.GetUnderlyingType(t);
            if (nullable != null) return Convert(tok, nullable, root, self);
            if (typeof(Object).IsAssignableFrom(t))
            {
                var s = tok.Type == JTokenType.String ? (string)tok : null;
                if (s == null) return null;
                if (s.StartsWith("asset:")) return AssetLoader.Load(s.Substring(6), t);
                if (root == null) return null;
                // relative to the prefab root; failing that, relative to the object holding the field
                var r = Resolve(root, s, t);
                if (r == null && self != null && self != root) r = Resolve(self, s, t);
                if (r == null) Debug.LogWarning("Prefab " + root.name + ": no " + t.Name + " at path '" + s + "'");
                return r;
            }
            if (t.IsEnum)
            {
                if (tok.Type == JTokenType.String) return Enum.Parse(t, (string)tok, true);
                return Enum.ToObject(t, tok.ToObject(Enum.GetUnderlyingType(t)));
            }
            if (t == typeof(string)) return tok.Type == JTokenType.String ? (string)tok : tok.ToString(Newtonsoft.Json.Formatting.None);
            if (t.IsPrimitive || t == typeof(decimal)) return tok.ToObject(t);
            if (t.IsArray)
            {
                var et = t.GetElementType();
                var items = tok as JArray ?? new JArray(tok);
                var arr = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(Convert(items[i], et, root, self), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                foreach (var it in tok as JArray ?? new JArray(tok)) list.Add(Convert(it, et, root, self));
                return list;
            }
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect))
                return UnityValue(tok, t);
            if (t == typeof(Color32)) return (Color32)(Color)UnityValue(tok, typeof(Color));
            if (t == typeof(AnimationCurve)) return Curve(tok);
            if (tok.Type == JTokenType.Object && IsSerializableType(t, 0) && !t.IsPrimitive)
            {
                var o = New(t);
                if (o != null)
                {
                    Populate(o, (JObject)tok, root, self);
                    return o;
                }
            }
            return tok.ToObject(t);
        }

        private static Object Resolve(GameObject from, string path, Type t)
        {
            var tr = path.Length == 0 ? from.transform : from.transform.Find(path);
            if (tr == null) return null;
            if (t.IsAssignableFrom(typeof(GameObject))) return tr.gameObject;
            return tr.gameObject.GetComponent(t);
        }

        private static float F(JToken o, string name, int index, float dflt)
        {
            var a = o as JArray;
            if (a != null) return index < a.Count ? (float)a[index] : dflt;
            var v = o[name];
            return v == null ? dflt : (float)v;
        }

        private static object UnityValue(JToken tok, Type t)
        {
            if (t == typeof(Color) && tok.Type == JTokenType.String)
            {
                var s = ((string)tok).TrimStart('#');
                uint v = System.Convert.ToUInt32(s, 16);
                if (s.Length <= 6) v = (v << 8) | 0xFF;
                return new Color(((v >> 24) & 255) / 255f, ((v >> 16) & 255) / 255f, ((v >> 8) & 255) / 255f, (v & 255) / 255f);
            }
            if (t == typeof(Vector2)) return new Vector2(F(tok, "x", 0, 0), F(tok, "y", 1, 0));
            if (t == typeof(Vector3)) return new Vector3(F(tok, "x", 0, 0), F(tok, "y", 1, 0), F(tok, "z", 2, 0));
            if (t == typeof(Vector4)) return new Vector4(F(tok, "x", 0, 0), F(tok, "y", 1, 0), F(tok, "z", 2, 0), F(tok, "w", 3, 0));
            if (t == typeof(Quaternion))
            {
                if (tok is JArray && ((JArray)tok).Count == 3 || tok["w"] == null) return Quaternion.Euler(F(tok, "x", 0, 0), F(tok, "y", 1, 0), F(tok, "z", 2, 0));
                return new Quaternion(F(tok, "x", 0, 0), F(tok, "y", 1, 0), F(tok, "z", 2, 0), F(tok, "w", 3, 1));
            }
            if (t == typeof(Color)) return new Color(F(tok, "r", 0, 0), F(tok, "g", 1, 0), F(tok, "b", 2, 0), F(tok, "a", 3, 1));
            return new Rect(F(tok, "x", 0, 0), F(tok, "y", 1, 0), F(tok, "width", 2, 0), F(tok, "height", 3, 0));
        }

        private static AnimationCurve Curve(JToken tok)
        {
            var keys = tok is JArray ? (JArray)tok : tok["keys"] as JArray ?? new JArray();
            var list = new List<Keyframe>();
            foreach (var k in keys)
                list.Add(new Keyframe(F(k, "time", 0, 0), F(k, "value", 1, 0), F(k, "inTangent", 2, 0), F(k, "outTangent", 3, 0)));
            return new AnimationCurve(list.ToArray());
        }

        internal static object New(Type t)
        {
            if (t.IsAbstract || t.IsInterface) return null;
            if (t.IsValueType) return Activator.CreateInstance(t);
            var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null) return ctor.Invoke(null);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>As Unity leaves no serialized string, array, list or serializable class null.</summary>
        internal static void Normalize(object target, int depth)
        {
            if (target == null || depth > 6) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                var ft = f.FieldType;
                if (typeof(Object).IsAssignableFrom(ft)) continue;
                var v = f.GetValue(target);
                if (v == null)
                {
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsClass && depth < 6) v = New(ft);
                    if (v != null) f.SetValue(target, v);
                }
                if (v != null && !ft.IsValueType && !ft.IsArray && ft != typeof(string) && !(v is IList) && ft.Namespace != "UnityEngine")
                    Normalize(v, depth + 1);
            }
        }
    }

    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original._destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (go == null) return CloneAsset(original);

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneNode(go, map);
            clone.name = go.name + "(Clone)";
            foreach (var kv in map.ToArray())
            {
                var src = kv.Key as Component;
                if (src != null && !(src is Transform)) CopyFields(src, kv.Value, map);
            }
            var nodes = Host.WalkObjects(clone, true).ToList();
            foreach (var n in nodes) { n._template = false; n._activeCache = false; }

            // placement
            var t = clone.transform;
            var srcT = go.transform;
            if (parent != null)
            {
                t._parent = parent;
                parent._children.Add(t);
                if (position.HasValue) { t.position = position.Value; t.rotation = rotation ?? Quaternion.identity; }
                else if (worldSpace && !Host.IsTemplate(go)) { t.position = srcT.position; t.rotation = srcT.rotation; }
            }
            else
            {
                Host.AddRoot(clone);
                if (position.HasValue) { t.localPosition = position.Value; t.localRotation = rotation ?? Quaternion.identity; }
                else if (srcT._parent != null) { t.localPosition = srcT.position; t.localRotation = srcT.rotation; }
            }

            foreach (var n in nodes)
                foreach (var c in n._components.ToArray())
                    if (!(c is Transform)) FillBlanks(c, 0);
            Host.RefreshActivity(clone);
            if (original is GameObject) return clone;
            Object mapped;
            return map.TryGetValue(original, out mapped) ? mapped : clone.GetComponent(original.GetType());
        }

        private static GameObject CloneNode(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { layer = src.layer, tag = src.tag, hideFlags = src.hideFlags };
            go._activeSelf = src._activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            var t = go.transform;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            foreach (var c in src._components.ToArray())
            {
                if (c is Transform || c._destroyed) continue;
                var nc = Host.CreateComponent(c.GetType(), go);
                if (c is Behaviour) ((Behaviour)nc)._enabled = ((Behaviour)c)._enabled;
                map[c] = nc;
            }
            foreach (var child in src.transform._children.ToArray())
            {
                var cc = CloneNode(child.gameObject, map);
                cc.transform._parent = t;
                t._children.Add(cc.transform);
            }
            return go;
        }

        private static Object CloneAsset(Object original)
        {
            var so = original as ScriptableObject;
            if (so != null)
            {
                var copy = ScriptableObject.Create(so.GetType());
                CopyFields(so, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
                copy.name = so.name + "(Clone)";
                copy.Enable();
                return copy;
            }
            var mat = original as Material;
            if (mat != null) return new Material(mat) { name = mat.name + "(Clone)" };
            var o = (Object)Serialization.New(original.GetType());
            if (o == null) return null;
            // Only serialized fields are copied, by plain assignment. An array, list or class
            // object held in one of them is therefore the same instance in the original and the
            // copy, whereas Unity's Instantiate gives the copy its own data.
            foreach (var f in Serialization.SerializedFields(original.GetType())) f.SetValue(o, f.GetValue(original));
            o.name = original.name + "(Clone)";
            return o;
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Serialization.SerializedFields(src.GetType()))
            {
                try { f.SetValue(dst, CloneValue(f.GetValue(src), f.FieldType, map, 0)); }
                catch (Exception e) { Debug.LogWarning("Instantiate: field " + f.Name + " not copied: " + e.Message); }
            }
        }

        private static object CloneValue(object v, Type t, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            var o = v as Object;
            if (o != null)
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            var vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return v;
            if (depth > 8) return null;
            var arr = v as Array;
            if (arr != null)
            {
                var et = vt.GetElementType();
                var na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CloneValue(arr.GetValue(i), et, map, depth + 1), i);
                return na;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = vt.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var it in (IList)v) nl.Add(CloneValue(it, et, map, depth + 1));
                return nl;
            }
            var curve = v as AnimationCurve;
            if (curve != null) return new AnimationCurve(curve.keys) { preWrapMode = curve.preWrapMode, postWrapMode = curve.postWrapMode };
            if (!Serialization.IsSerializableType(vt, 0)) return v;
            var copy = Serialization.New(vt);
            if (copy == null) return v;
            foreach (var f in Serialization.SerializedFields(vt)) f.SetValue(copy, CloneValue(f.GetValue(v), f.FieldType, map, depth + 1));
            return copy;
        }

        /// <summary>Fills each serialized reference still null with a blank of its type (a hidden child for objects).</summary>
        internal static void FillBlanks(Component c, int depth) { FillBlanks(c, depth, new List<Type>()); }

        private static void FillBlanks(Component c, int depth, List<Type> chain)
        {
            Serialization.Normalize(c, 0);
            if (depth > 2) return;
            chain.Add(c.GetType());
            foreach (var f in Serialization.SerializedFields(c.GetType()))
            {
                var ft = f.FieldType;
                if (!typeof(Object).IsAssignableFrom(ft) || ft == typeof(Object) || ft.IsAbstract && !IsArtBase(ft)) continue;
                if (chain.Any(ft.IsAssignableFrom)) continue; // no blank of a type that is already in the chain of blanks
                var cur = f.GetValue(c) as Object;
                if (!ReferenceEquals(cur, null)) continue;
                Object blank = null;
                if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !AssetLoader.IsArt(ft))
                {
                    var child = new GameObject(f.Name, true) { hideFlags = HideFlags.HideInHierarchy, layer = c.gameObject.layer };
                    child._template = c.gameObject._template;
                    child.transform._parent = c.transform;
                    c.transform._children.Add(child.transform);
                    if (ft == typeof(GameObject)) blank = child;
                    else if (ft == typeof(Transform)) blank = child.transform;
                    else
                    {
                        // a blank of one of the game's own behaviours stays switched off until the game
                        // switches it on: its Awake/OnEnable/Update would run on a configuration nobody made
                        if (typeof(MonoBehaviour).IsAssignableFrom(ft) && !EngineSide(ft)) child._activeSelf = false;
                        var nc = Host.CreateComponent(ft, child);
                        FillBlanks(nc, depth + 1, chain);
                        blank = nc;
                    }
                }
                else if (typeof(ScriptableObject).IsAssignableFrom(ft)) blank = ScriptableObject.CreateInstance(ft);
                else if (ft == typeof(TextAsset)) blank = new TextAsset("") { name = f.Name };
                else if (typeof(Component).IsAssignableFrom(ft)) blank = SharedArt(ft, f.Name);
                else blank = AssetLoader.Placeholder(ft == typeof(Texture) ? typeof(Texture2D) : ft, f.Name);
                if (blank != null) f.SetValue(c, blank);
            }
            chain.RemoveAt(chain.Count - 1);
        }

        private static readonly Dictionary<string, Object> _sharedArt = new Dictionary<string, Object>();

        /// <summary>One blank art asset (an atlas, a font: a template holding the component) per type and name,
        /// as an asset is loaded once; a new one for each filled field would pile up templates every frame walks.</summary>
        private static Object SharedArt(Type type, string name)
        {
            Object art;
            var key = type.FullName + "|" + name;
            if (_sharedArt.TryGetValue(key, out art) && !((Component)art)._destroyed) return art;
            return _sharedArt[key] = AssetLoader.Placeholder(type, name);
        }

        /// <summary>Types of the engine or of the NGUI stand-in (not the game's own).</summary>
        private static bool EngineSide(Type t)
        {
            var a = t.Assembly.GetName().Name;
            return a == "UnityEngine" || a == "NGUI";
        }

        private static bool IsArtBase(Type t) { return t == typeof(Texture); }
    }
}
