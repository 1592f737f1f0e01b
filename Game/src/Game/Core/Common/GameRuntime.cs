using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Core.Common
{
    /// <summary>
    /// Run-wide state: the loaded scene, how assets are loaded, versions and addresses from the
    /// version server, and the server-enable list.
    /// </summary>
    /// <remarks>
    /// The enable list is text of "key:value" entries joined by '&amp;' (the format of the
    /// PlayerPrefs overwrite list), e.g. "LUA:0 &amp; FACEBOOK:1 &amp; Photo:true". A value is on when
    /// it is 1 or true. Keys are ServerEnableKey names, matched without case.
    /// </remarks>
    public class GameRuntime : SingletonBase<GameRuntime>
    {
        private static readonly Dictionary<string, bool> _serverEnable =
            new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        static GameRuntime()
        {
            LoadedSceneName = string.Empty;
            LoadedSceneUid = Guid.Empty;
            Mode = Application.isEditor ? GameRuntimeMode.Editor : GameRuntimeMode.Production;
            LoadFromAbd = !Application.isEditor;
            LoadAssetBundleFromPatchServer = !Application.isEditor;
            APKVersion = string.Empty;
            ABVersion = string.Empty;
            MarsUrl = "null";
            FacebookId = "null";
        }

        public static string LoadedSceneName { get; set; }
        public static Guid LoadedSceneUid { get; set; }

        public static GameRuntimeMode Mode { get; set; }
        public static bool LoadFromAbd { get; set; }
        public static bool LoadAssetBundleFromPatchServer { get; set; }
        public static bool IsShuttingDown { get; set; }

        public static string APKVersion { get; set; }
        public static string ABVersion { get; set; }
        public static string MarsUrl { get; set; }
        public static string FacebookId { get; set; }

        public static bool GetNewApp { get; set; }
        public static bool ForceEnableTracePointer { get; set; }
        public static bool ForceDisableTracePointer { get; set; }
        public static bool DisableSomeThing { get; set; }

        /// <summary>
        /// Replaces the server-enable list; an empty text clears it.
        /// </summary>
        public static void SetEnableList(string enableList)
        {
            _serverEnable.Clear();
            if (string.IsNullOrEmpty(enableList))
            {
                return;
            }
            foreach (string entry in enableList.Split('&'))
            {
                int colon = entry.IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }
                string key = entry.Substring(0, colon).Trim();
                string value = entry.Substring(colon + 1).Trim();
                if (key.Length == 0)
                {
                    continue;
                }
                _serverEnable[key] = value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
            }
        }

        public static bool ContainServerEnable(string key)
        {
            return key != null && _serverEnable.ContainsKey(key);
        }

        /// <summary>
        /// The key's value; false when the list does not hold it.
        /// </summary>
        public static bool GetServerEnable(string key)
        {
            bool value;
            return key != null && _serverEnable.TryGetValue(key, out value) && value;
        }

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        private void OnApplicationQuit()
        {
            IsShuttingDown = true;
        }
    }
}
