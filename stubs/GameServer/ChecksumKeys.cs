using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using Game.Conf;

namespace GameServer
{
    /// <summary>
    /// The web API checksum keys, read from the game's own ConfigWebApis asset (JSON of its
    /// serialized fields: _modules[]._webApiCnfs[]._id/_checksumKey).
    /// </summary>
    public sealed class ChecksumKeys
    {
        readonly Dictionary<int, string> _keys = new Dictionary<int, string>();

        public bool TryGet(int apiId, out string key)
        {
            return _keys.TryGetValue(apiId, out key);
        }

        public static string DefaultAssetsDir()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.sln")))
            {
                dir = dir.Parent;
            }
            return dir == null ? null : Path.Combine(dir.FullName, "Game", "Assets");
        }

        /// <summary>
        /// Finds the ConfigWebApis asset under the assets folder; null when there is none.
        /// </summary>
        public static ChecksumKeys Load(string assetsDir)
        {
            assetsDir = assetsDir ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? DefaultAssetsDir();
            if (assetsDir == null || !Directory.Exists(assetsDir))
            {
                return null;
            }
            foreach (var file in Directory.EnumerateFiles(assetsDir, "*.asset", SearchOption.AllDirectories))
            {
                string text = File.ReadAllText(file);
                if (!text.Contains("_checksumKey"))
                {
                    continue;
                }
                JObject obj;
                try
                {
                    obj = JObject.Parse(text);
                }
                catch (Newtonsoft.Json.JsonException)
                {
                    continue;
                }
                var modules = obj["_modules"] as JArray;
                if (modules == null)
                {
                    continue;
                }
                var keys = new ChecksumKeys();
                foreach (var mod in modules)
                {
                    var apis = mod["_webApiCnfs"] as JArray;
                    if (apis == null)
                    {
                        continue;
                    }
                    foreach (var api in apis)
                    {
                        int id = ToApiId(api["_id"]);
                        if (id != 0)
                        {
                            keys._keys[id] = (string)api["_checksumKey"] ?? string.Empty;
                        }
                    }
                }
                return keys;
            }
            return null;
        }

        static int ToApiId(JToken t)
        {
            if (t == null)
            {
                return 0;
            }
            if (t.Type == JTokenType.Integer)
            {
                return (int)t;
            }
            ConfigWebApis.WebApiID id;
            return Enum.TryParse((string)t, out id) ? (int)id : 0;
        }
    }
}
