using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Form.Table;
using Game.Core.Util;
using ResourceCache;

namespace Game.Core.Form
{
    /// <summary>
    /// Loads the design tables named in DesignFileName. A table's file, "&lt;name&gt;.json" under
    /// DESIGN_FOLDER (or RESOURCES_DESIGN_FOLDER for the tables built into the client), holds its
    /// rows as the design export does: row key to (column to text). Each row is parsed by the
    /// table's own PackDesignData and the row class's DetailParseDesignData, then the table gets
    /// the Awake a loaded table asset gets, which indexes the rows by id. Queued tables load a few
    /// per frame; Ready is true once a requested batch has finished.
    /// </summary>
    public sealed class DesignTableManager : SingletonBase<DesignTableManager>
    {
        public const string DESIGN_FOLDER = "Assets/Game/design";
        public const string RESOURCES_DESIGN_FOLDER = "Assets/Game/Resources/design";

        private const int TABLES_PER_FRAME = 8;

        /// <summary>
        /// Tables shipped inside the client, read before the design files are fetched
        /// (DesignFileName.DESIGN_PRELOAD_STRING_ZH and DESIGN_TRACE_POINT).
        /// </summary>
        private static readonly string[] _resourcesTables = new string[]
        {
            "preload_string_zh",
            "trace_point",
        };

        /// <summary>
        /// DesignFileName is found by name: it names every table class, so a direct reference
        /// would tie this manager to all of them.
        /// </summary>
        private const string DESIGN_FILE_NAME_TYPE = "Game.Form.DesignFileName";

        private static Dictionary<string, Type> _tableTypes;

        private readonly Dictionary<Type, ScriptableObject> _tables = new Dictionary<Type, ScriptableObject>();
        private readonly Queue<string> _toLoad = new Queue<string>();
        private readonly HashSet<string> _preloadNames = new HashSet<string>();
        private bool _requested;

        public bool Ready
        {
            get { return _requested && _toLoad.Count == 0; }
        }

        /// <summary>
        /// The loaded table of that class, or null while it is not loaded.
        /// </summary>
        public T GetDesignTable<T>() where T : class
        {
            ScriptableObject table;
            _tables.TryGetValue(typeof(T), out table);
            return table as T;
        }

        public void LoadResourcesDesignTable()
        {
            for (int i = 0; i < _resourcesTables.Length; ++i)
            {
                Enqueue(_resourcesTables[i]);
            }
        }

        /// <summary>
        /// Queues every table of DesignFileName that is not loaded yet.
        /// </summary>
        public void PreloadAllDesignTable()
        {
            foreach (string name in TableTypes.Keys)
            {
                Enqueue(name);
            }
            foreach (string name in _preloadNames)
            {
                Enqueue(name);
            }
        }

        /// <summary>
        /// Adds a table to the preload list; loadNow queues it at once.
        /// </summary>
        public void AddPreloadDesignTable(string name, bool loadNow)
        {
            _preloadNames.Add(name);
            if (loadNow)
            {
                Enqueue(name);
            }
        }

        /// <summary>
        /// Drops every loaded table; Ready stays false until tables are requested again.
        /// </summary>
        public void ClearAllDesignData()
        {
            _tables.Clear();
            _toLoad.Clear();
            _requested = false;
        }

        private static Dictionary<string, Type> TableTypes
        {
            get
            {
                if (_tableTypes == null)
                {
                    Dictionary<string, Type> types = new Dictionary<string, Type>();
                    Type designFileName = typeof(DesignTableManager).Assembly.GetType(DESIGN_FILE_NAME_TYPE);
                    FieldAttributeInfo[] infos = designFileName == null ? new FieldAttributeInfo[0] : ReflectionUtil.GetFieldAttributes<GameDesignTableAttribute>(
                        designFileName, BindingFlags.Public | BindingFlags.Static, fi => fi.IsLiteral && fi.FieldType == typeof(string));
                    for (int i = 0; i < infos.Length; ++i)
                    {
                        types[(string)infos[i].Field.GetValue(null)] = ((GameDesignTableAttribute)infos[i].Attr).TableType;
                    }
                    _tableTypes = types;
                }
                return _tableTypes;
            }
        }

        private void Enqueue(string name)
        {
            _requested = true;
            Type tableType;
            if (!TableTypes.TryGetValue(name, out tableType))
            {
                TitanUtil.Log.Error("design table '{0}' is not in DesignFileName", name);
                return;
            }
            if (_tables.ContainsKey(tableType) || _toLoad.Contains(name))
            {
                return;
            }
            _toLoad.Enqueue(name);
        }

        private void Update()
        {
            for (int i = 0; i < TABLES_PER_FRAME && _toLoad.Count > 0; ++i)
            {
                string name = _toLoad.Peek();
                try
                {
                    LoadTable(name, TableTypes[name]);
                }
                catch (Exception e)
                {
                    TitanUtil.Log.Error("design table '{0}' load failed: {1}", name, e.ToString());
                }
                _toLoad.Dequeue();
            }
        }

        private void LoadTable(string name, Type tableType)
        {
            string folder = Array.IndexOf(_resourcesTables, name) >= 0 ? RESOURCES_DESIGN_FOLDER : DESIGN_FOLDER;
            string path = string.Format("{0}/{1}{2}", folder, name, Game.Core.Asset.FileExtension.json);

            FileLoader loader = new FileLoader();
            loader.LoadAsset(path, typeof(TextAsset));
            TextAsset file = loader.Asset as TextAsset;
            if (file == null)
            {
                TitanUtil.Log.Error("design table '{0}' has no file at '{1}'", name, path);
                return;
            }

            Dictionary<string, Dictionary<string, string>> rows =
                JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(file.text)
                ?? new Dictionary<string, Dictionary<string, string>>();

            ScriptableObject table = (ScriptableObject)Activator.CreateInstance(tableType);
            table.name = name;
            ((IPackDesignTable)table).PackDesignData(rows);
            SendAwake(table);

            _tables[tableType] = table;
        }

        /// <summary>
        /// The engine sends Awake to a table asset when it loads; a table packed here from its
        /// rows gets the same message, declared private on DesignTable.
        /// </summary>
        private static void SendAwake(ScriptableObject table)
        {
            for (Type t = table.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo awake = t.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (awake != null)
                {
                    awake.Invoke(table, null);
                    return;
                }
            }
        }
    }
}
