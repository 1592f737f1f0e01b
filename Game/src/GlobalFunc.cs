using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Game.Utility
{
    /// <summary>
    /// Helpers shared by the Lua bridge (HLUA, ElvoLix) and the scenes: values out of Lua return
    /// arrays, string cutting, child and component look-ups, object clean-up.
    /// </summary>
    public static class GlobalFunc
    {
        /// <summary>
        /// Element idx of a Lua return array as T (numbers converted), or def when it is missing
        /// or not convertible.
        /// </summary>
        public static T AryObjtoT<T>(this object[] ary, int idx = 0, T def = default(T))
        {
            if (ary == null || idx < 0 || idx >= ary.Length || ary[idx] == null)
            {
                return def;
            }
            object value = ary[idx];
            if (value is T)
            {
                return (T)value;
            }
            try
            {
                Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
            }
            return def;
        }

        public static bool ObjIsNumber(object o)
        {
            return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint
                || o is long || o is ulong || o is float || o is double || o is decimal;
        }

        /// <summary>
        /// A Lua reference is usable when it is there.
        /// </summary>
        public static bool CheckLuaObj(object luaObj)
        {
            return luaObj != null;
        }

        /// <summary>
        /// Releases every Lua reference held in the map and empties it.
        /// </summary>
        public static void ClearLuaRefMap<K, V>(ref Dictionary<K, V> map) where V : class
        {
            if (map == null)
            {
                map = new Dictionary<K, V>();
                return;
            }
            foreach (V value in map.Values)
            {
                IDisposable disposable = value as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            map.Clear();
        }

        public static void DoNothing()
        {
        }

        /// <summary>
        /// Destroys the object itself (a component, not its GameObject), then optionally frees
        /// unused assets and runs the garbage collector.
        /// </summary>
        public static void DestroyAndGC(this UnityEngine.Object obj, bool bCollect = true, bool bUnloadUnused = false, bool bImmediate = false)
        {
            if (obj != null)
            {
                if (bImmediate)
                {
                    UnityEngine.Object.DestroyImmediate(obj);
                }
                else
                {
                    UnityEngine.Object.Destroy(obj);
                }
            }
            if (bUnloadUnused)
            {
                Resources.UnloadUnusedAssets();
            }
            if (bCollect)
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Sets active the GameObject, or the GameObject of the component.
        /// </summary>
        public static void SetGOActive(UnityEngine.Object obj, bool active)
        {
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = obj as Component;
                if (component != null)
                {
                    go = component.gameObject;
                }
            }
            if (go != null && go.activeSelf != active)
            {
                go.SetActive(active);
            }
        }

        /// <summary>
        /// Returns the text before the first key and leaves in str the text after it; without the
        /// key returns empty and leaves str as it is.
        /// </summary>
        public static string CutStrBeforeKey(ref string str, string key)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            int pos = str.IndexOf(key, StringComparison.Ordinal);
            if (pos < 0)
            {
                return string.Empty;
            }
            string before = str.Substring(0, pos);
            str = str.Substring(pos + key.Length);
            return before;
        }

        /// <summary>
        /// Returns the text after the first key and leaves in str the text before it (a comment
        /// cut off a line); without the key returns empty and leaves str as it is.
        /// </summary>
        public static string CutStrAfterKey(ref string str, string key)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            int pos = str.IndexOf(key, StringComparison.Ordinal);
            if (pos < 0)
            {
                return string.Empty;
            }
            string after = str.Substring(pos + key.Length);
            str = str.Substring(0, pos);
            return after;
        }

        /// <summary>
        /// A folder path ending in '/', with '\' turned into '/'; an empty path stays empty.
        /// </summary>
        public static string DoDirPathFixTail(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            path = path.Replace('\\', '/');
            if (!path.EndsWith("/", StringComparison.Ordinal))
            {
                path += "/";
            }
            return path;
        }

        public static bool IsTxtFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            string ext = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
            return ext == ".txt" || ext == ".lua" || ext == ".json" || ext == ".xml" || ext == ".csv";
        }

        /// <summary>
        /// URL head of the files kept on the device.
        /// </summary>
        public static string GetLocalRootPath()
        {
            return "file://" + DoDirPathFixTail(Application.persistentDataPath);
        }

        /// <summary>
        /// The component T of the GameObject; added when missing and bAdd is set.
        /// </summary>
        public static T GetComponent<T>(GameObject go, bool bAdd) where T : Component
        {
            if (go == null)
            {
                return null;
            }
            T component = go.GetComponent<T>();
            if (component == null && bAdd)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// A copy of the prefab placed under the parent (keeping its local placement), named as
        /// the prefab.
        /// </summary>
        public static GameObject LoadGameObj(GameObject prefab, GameObject parent)
        {
            if (prefab == null)
            {
                return null;
            }
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
            go.name = prefab.name;
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            return go;
        }

        /// <summary>
        /// The child named name: a path ("A/B") below the parent first, then (bRecursive) the
        /// first descendant with that name.
        /// </summary>
        public static GameObject FindObjChild(GameObject parent, string name, bool bRecursive)
        {
            if (parent == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            Transform found = parent.transform.Find(name);
            if (found == null && bRecursive)
            {
                found = FindDescendant(parent.transform, name);
            }
            return found != null ? found.gameObject : null;
        }

        /// <summary>
        /// The component named typeName on the child named childName.
        /// </summary>
        public static Component GetChildComponent(string typeName, GameObject parent, string childName, bool bRecursive)
        {
            GameObject child = FindObjChild(parent, childName, bRecursive);
            return child != null ? child.GetComponent(typeName) : null;
        }

        /// <summary>
        /// The idx-th component named typeName on the child named childName.
        /// </summary>
        public static Component IdxGetChildComponent(GameObject parent, string childName, int idx, string typeName, bool bRecursive)
        {
            GameObject child = FindObjChild(parent, childName, bRecursive);
            if (child == null || idx < 0)
            {
                return null;
            }
            List<Component> list = new List<Component>();
            AddComponentsNamed(child, typeName, list);
            return idx < list.Count ? list[idx] : null;
        }

        /// <summary>
        /// Every component named typeName on the descendants named childName (any name when empty),
        /// searched down to shrinkLv levels below the parent's children; null when none.
        /// </summary>
        public static UnityEngine.Object[] GetOneChildComponents(GameObject parent, string childName, string typeName, int shrinkLv)
        {
            if (parent == null)
            {
                return null;
            }
            List<Component> list = new List<Component>();
            CollectChildComponents(parent.transform, childName, typeName, Math.Max(0, shrinkLv), list);
            return list.Count > 0 ? list.ToArray() : null;
        }

        /// <summary>
        /// The idx-th of GetOneChildComponents.
        /// </summary>
        public static UnityEngine.Object IdxGetOneChildComponent(GameObject parent, string childName, string typeName, int idx, int shrinkLv)
        {
            UnityEngine.Object[] all = GetOneChildComponents(parent, childName, typeName, shrinkLv);
            if (all == null || idx < 0 || idx >= all.Length)
            {
                return null;
            }
            return all[idx];
        }

        /// <summary>
        /// Names from the object (with bIncludeSelf) up through its parents, joined by '/', ending
        /// below the ancestor named headName; empty when no ancestor has that name.
        /// </summary>
        public static string GetFullParentsRelationPath(Transform t, string headName, bool bIncludeSelf)
        {
            if (t == null)
            {
                return string.Empty;
            }
            List<string> names = new List<string>();
            if (bIncludeSelf)
            {
                names.Add(t.name);
            }
            for (Transform p = t.parent; p != null; p = p.parent)
            {
                if (p.name == headName)
                {
                    return string.Join("/", names.ToArray());
                }
                names.Add(p.name);
            }
            return string.IsNullOrEmpty(headName) ? string.Join("/", names.ToArray()) : string.Empty;
        }

        private static Transform FindDescendant(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
            }
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform found = FindDescendant(parent.GetChild(i), name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static void CollectChildComponents(Transform parent, string childName, string typeName, int levelsLeft, List<Component> list)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (string.IsNullOrEmpty(childName) || child.name == childName)
                {
                    AddComponentsNamed(child.gameObject, typeName, list);
                }
                if (levelsLeft > 0)
                {
                    CollectChildComponents(child, childName, typeName, levelsLeft - 1, list);
                }
            }
        }

        private static void AddComponentsNamed(GameObject go, string typeName, List<Component> list)
        {
            Component[] components = go.GetComponents<Component>();
            for (int i = 0; i < components.Length; i++)
            {
                Component c = components[i];
                if (c != null && (c.GetType().Name == typeName || c.GetType().FullName == typeName))
                {
                    list.Add(c);
                }
            }
        }
    }
}
