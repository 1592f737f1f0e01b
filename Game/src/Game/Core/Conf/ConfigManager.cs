using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Conf;
using Game.Core.Common;
using ResourceCache;

namespace Game.Core.Conf
{
    /// <summary>
    /// Loads the config assets built into the client, one a frame, from CONFIG_FOLDER
    /// ("&lt;name&gt;.asset"; through the editor's asset database in editor mode, else Resources).
    /// The editor-use configs are loaded in editor mode only. The first config that fails stops
    /// the loading and is reported by Error.
    /// </summary>
    public sealed class ConfigManager : SingletonBase<ConfigManager>
    {
        public const string CONFIG_FOLDER = "Assets/Game/Resources/config";

        private static readonly KeyValuePair<string, Type>[] _configs = new KeyValuePair<string, Type>[]
        {
            new KeyValuePair<string, Type>(ConfigNameDefine.CONFIG_GENERAL, typeof(ConfigGeneral)),
            new KeyValuePair<string, Type>(ConfigNameDefine.CONFIG_BILLING, typeof(ConfigBilling)),
            new KeyValuePair<string, Type>(ConfigNameDefine.CONFIG_PATCH, typeof(ConfigPatch)),
            new KeyValuePair<string, Type>(ConfigNameDefine.CONFIG_SETUP, typeof(ConfigSetup)),
            new KeyValuePair<string, Type>(ConfigNameDefine.CONFIG_WEB_APIS, typeof(ConfigWebApis)),
        };

        private static readonly KeyValuePair<string, Type>[] _editorConfigs = new KeyValuePair<string, Type>[]
        {
            new KeyValuePair<string, Type>(EditorUseConfigNameDefine.CONFIG_RESOURCE, typeof(ConfigResource)),
            new KeyValuePair<string, Type>(EditorUseConfigNameDefine.CONFIG_LUA_MAIN, typeof(ConfigLuaMain)),
        };

        private readonly Dictionary<Type, ScriptableObject> _loaded = new Dictionary<Type, ScriptableObject>();

        public bool IsLoading { get; private set; }

        /// <summary>
        /// The failure of the last LoadAllConfigs, or null.
        /// </summary>
        public ConfigException Error { get; private set; }

        /// <summary>
        /// Starts loading every config again; ignored while a load runs.
        /// </summary>
        public void LoadAllConfigs()
        {
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;
            Error = null;
            _loaded.Clear();
            StartCoroutine(DoLoadAllConfigs());
        }

        /// <summary>
        /// The loaded config of that type, or null.
        /// </summary>
        public T GetConfig<T>() where T : ScriptableObject
        {
            ScriptableObject config;
            _loaded.TryGetValue(typeof(T), out config);
            return config as T;
        }

        private IEnumerator DoLoadAllConfigs()
        {
            List<KeyValuePair<string, Type>> toLoad = new List<KeyValuePair<string, Type>>(_configs);
            if (GameRuntime.Mode == GameRuntimeMode.Editor)
            {
                toLoad.AddRange(_editorConfigs);
            }

            for (int i = 0; i < toLoad.Count; ++i)
            {
                yield return null;

                Error = LoadConfig(toLoad[i].Key, toLoad[i].Value);
                if (Error != null)
                {
                    break;
                }
            }

            IsLoading = false;
        }

        private ConfigException LoadConfig(string configName, Type configType)
        {
            string path = string.Format("{0}/{1}{2}", CONFIG_FOLDER, configName, Game.Core.Asset.FileExtension.asset);
            FileLoader loader = new FileLoader();
            try
            {
                loader.LoadAsset(path, configType);
            }
            catch (Exception e)
            {
                return new ConfigException(ConfigExceptionNo.INTERNAL_ASSET_ERROR, configName, e.Message);
            }

            ScriptableObject config = loader.Asset as ScriptableObject;
            if (config == null || !configType.IsInstanceOfType(config))
            {
                return new ConfigException(ConfigExceptionNo.INTERNAL_ASSET_ERROR, configName, string.Format("no {0} at '{1}'", configType.Name, path));
            }

            _loaded[configType] = config;
            return null;
        }
    }
}
