using System;
using UnityEngine;
using Game.Core.Common;

namespace ResourceCache
{
    /// <summary>
    /// Reads one file: a project asset (through the editor's asset database in editor mode, else
    /// from Resources), a URL, or an asset bundle through the download cache.
    /// </summary>
    public sealed class FileLoader
    {
        private WWW _www;
        private UnityEngine.Object _asset;
        private bool _localDone;

        public string Path { get; private set; }

        public bool IsDone
        {
            get { return _www != null ? _www.isDone : _localDone; }
        }

        public float Progress
        {
            get { return _www != null ? _www.progress : (_localDone ? 1f : 0f); }
        }

        /// <summary>
        /// Empty when the load went well; a missing local asset is an error too.
        /// </summary>
        public string Error
        {
            get
            {
                if (_www != null)
                {
                    return _www.isDone ? _www.error : null;
                }
                if (_localDone && _asset == null)
                {
                    return string.Format("no asset at '{0}'", Path);
                }
                return null;
            }
        }

        public WWW Www { get { return _www; } }

        public UnityEngine.Object Asset { get { return _asset; } }

        public void LoadAsset(string path, Type t)
        {
            Path = path;
            if (t == null)
            {
                t = typeof(UnityEngine.Object);
            }

            if (GameRuntime.Mode == GameRuntimeMode.Editor)
            {
                _asset = UnityEditor.AssetDatabase.LoadAssetAtPath(path, t);
            }
            else
            {
                _asset = Resources.Load(ToResourcesName(path), t);
            }
            _localDone = true;
        }

        public void LoadWWW(string path)
        {
            Path = path;
            _www = new WWW(path);
        }

        public void LoadFromCache(string path, int version)
        {
            Path = path;
            _www = WWW.LoadFromCacheOrDownload(path, version);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (_www != null)
            {
                if (_www.isDone && string.IsNullOrEmpty(_www.error) && _www.assetBundle != null)
                {
                    _www.assetBundle.Unload(unloadAllLoadedObjects);
                }
                _www.Dispose();
                _www = null;
            }
            _asset = null;
        }

        /// <summary>
        /// "Assets/Game/Resources/design/x.json" gives "design/x": the name after the last
        /// Resources folder, without extension.
        /// </summary>
        private static string ToResourcesName(string path)
        {
            string name = path;
            int idx = name.LastIndexOf("/Resources/", StringComparison.Ordinal);
            if (idx >= 0)
            {
                name = name.Substring(idx + "/Resources/".Length);
            }
            int dot = name.LastIndexOf('.');
            if (dot > name.LastIndexOf('/'))
            {
                name = name.Substring(0, dot);
            }
            return name;
        }
    }
}
