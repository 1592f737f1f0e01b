using System;
using System.Collections.Generic;
using ResourceCache;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Util;

namespace Game.Core.Asset
{
    /// <summary>
    /// Reads the files behind AssetsManager. Local objects come from "Assets/Game/&lt;address&gt;/
    /// &lt;file&gt;&lt;ext&gt;" (the editor's asset database in editor mode, Resources otherwise);
    /// asset bundles and plain files are downloaded. Requests for the same file share one load;
    /// at most AssetDefine.loadingFileLoadersMaxNum files are handled at a time, one step a frame,
    /// and a load that makes no progress for AssetDefine.loadingFileMaxTime seconds times out.
    /// </summary>
    public class AssetsAgent : SingletonBase<AssetsAgent>
    {
        public delegate void CbHandleFileComplete(object obj, AssetException assetException, object[] args);

        private const string HOLDER_NAME = "assetbundleholder";

        private readonly Queue<HandlingFileInfo> _waitingFiles = new Queue<HandlingFileInfo>();
        private readonly Dictionary<string, HandlingFileInfo> _waitingByAddress = new Dictionary<string, HandlingFileInfo>();
        private readonly List<HandlingFileUnit> _units = new List<HandlingFileUnit>();

        private AssetBundleHolder _holder;
        private int _loadedHolderVersion = -1;

        #region Requests

        /// <summary>
        /// Loads one object; cb gets (object, null, args) or (null, exception, args).
        /// </summary>
        public void LoadObjectRequst(string address, string fileName, Type fileType, string fileExt, CbHandleFileComplete cb, params object[] args)
        {
            if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(fileName))
            {
                cb(null, new AssetException(AssetExceptionNo.LOAD_OBJECT_FILE_OR_ADDRESS_EMPTY, fileName, address), args);
                return;
            }

            string path = ToAssetPath(address, fileName, fileType, fileExt);
            AddRequest(new FileAddresses(path, false), true, fileName, fileType, cb, args);
        }

        /// <summary>
        /// Downloads a plain file from address/fileName; a texture comes back as Texture2D, any
        /// other type as the text.
        /// </summary>
        public void DownloadFileRequest(string address, string fileName, Type fileType, CbHandleFileComplete cb, params object[] args)
        {
            if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(fileName))
            {
                cb(null, new AssetException(AssetExceptionNo.LOAD_OBJECT_FILE_OR_ADDRESS_EMPTY, fileName, address), args);
                return;
            }

            string url = string.Format("{0}/{1}", address.TrimEnd('/'), fileName);
            AddRequest(new FileAddresses(url, false), false, fileName, fileType, cb, args);
        }

        /// <summary>
        /// Downloads the asset bundle at a holder address (relative to AssetBundlePath.Host) into
        /// the cache; cb gets the bundle.
        /// </summary>
        public void DownloadObjectRequest(string address, CbHandleFileComplete cb, params object[] args)
        {
            if (string.IsNullOrEmpty(address))
            {
                cb(null, new AssetException(AssetExceptionNo.LOAD_OBJECT_FILE_OR_ADDRESS_EMPTY, address, address), args);
                return;
            }

            AddRequest(new FileAddresses(AssetBundlePath.Host + address, true), false, address, typeof(AssetBundle), cb, args);
        }

        /// <summary>
        /// Loads the asset bundle holder (the map from original files to bundles and versions).
        /// Local files need none, so without bundle loading it answers success at once.
        /// </summary>
        public void DownLoadAssetBundleHolder(Action<bool, AssetException> cb)
        {
            if (!GameRuntime.LoadFromAbd)
            {
                cb(true, null);
                return;
            }

            string url = AssetBundlePath.AssetBundleHolderPath;
            AddRequest(new FileAddresses(url, false), false, HOLDER_NAME, typeof(AssetBundle), (obj, assetException, args) =>
            {
                if (assetException != null)
                {
                    cb(false, assetException);
                    return;
                }

                AssetBundle bundle = obj as AssetBundle;
                AssetBundleHolder holder = bundle != null ? bundle.LoadAsset<AssetBundleHolder>(HOLDER_NAME) : null;
                if (holder == null)
                {
                    cb(false, new AssetException(AssetExceptionNo.DOWNLOAD_HOLDER_ERROR, url));
                    return;
                }

                if (_holder == null)
                {
                    _loadedHolderVersion = holder.GetVersion();
                }
                _holder = holder;
                cb(true, null);
            }, null);
        }

        #endregion

        #region Holder queries

        /// <summary>
        /// Local files carry no bundle version, so they all answer version 0, as does any file
        /// before a holder is loaded; with a holder, the info of the bundle holding the file.
        /// </summary>
        public AssetBundleInfo GetAssetBundleInfo(string address, string fileName, Type fileType, string fileExt)
        {
            if (!GameRuntime.LoadFromAbd || _holder == null)
            {
                return new AssetBundleInfo();
            }
            return _holder.GetAssetBundleInfo(GetAssetMappingPath(ToAssetPath(address, fileName, fileType, fileExt)));
        }

        /// <summary>
        /// Info of a bundle by its address; all zero for an unknown one.
        /// </summary>
        public AssetBundleInfo GetAssetBundleInfo(string address)
        {
            if (_holder == null)
            {
                return new AssetBundleInfo();
            }
            return _holder.GetAssetBundleInfo(address);
        }

        /// <summary>
        /// The bundle address holding an original file; the file itself when no holder maps it.
        /// </summary>
        public string GetAssetMappingPath(string originalAddress)
        {
            if (_holder == null)
            {
                return originalAddress;
            }
            string mapped = _holder.GetMappingPath(originalAddress);
            return string.IsNullOrEmpty(mapped) ? originalAddress : mapped;
        }

        /// <summary>
        /// Every bundle address the holder lists (none without a holder).
        /// </summary>
        public List<string> GetAllDownloadObjectAddress()
        {
            List<string> list = new List<string>();
            if (_holder != null)
            {
                foreach (KeyValuePair<string, AssetBundleInfo> kv in _holder.AssetBundleVersionSerializeDic)
                {
                    list.Add(kv.Key);
                }
            }
            return list;
        }

        /// <summary>
        /// Every original file the holder maps to a bundle (none without a holder).
        /// </summary>
        public List<string> GetAllDownloadObjectOriginalAddress()
        {
            List<string> list = new List<string>();
            if (_holder != null)
            {
                foreach (KeyValuePair<string, string> kv in _holder.MappingPathSerializeDic)
                {
                    list.Add(kv.Key);
                }
            }
            return list;
        }

        /// <summary>
        /// True once a holder newer than the first one loaded has been downloaded.
        /// </summary>
        public bool IsGetNewVersion()
        {
            return _holder != null && _loadedHolderVersion >= 0 && _holder.GetVersion() > _loadedHolderVersion;
        }

        #endregion

        #region Loading

        /// <summary>
        /// "ngui/prefabs/panels" + "panel_login" + prefab gives "Assets/Game/ngui/prefabs/panels/
        /// panel_login.prefab". An address under Application.dataPath or already starting with
        /// "Assets" is kept as it is.
        /// </summary>
        private static string ToAssetPath(string address, string fileName, Type fileType, string fileExt)
        {
            string ext = string.IsNullOrEmpty(fileExt) ? DefaultExtension(fileType) : fileExt;
            string dir = address.Replace('\\', '/').TrimEnd('/');
            string dataPath = Application.dataPath.Replace('\\', '/').TrimEnd('/');

            if (dir.StartsWith(dataPath, StringComparison.Ordinal))
            {
                dir = "Assets" + dir.Substring(dataPath.Length);
            }
            else if (dir != "Assets" && !dir.StartsWith("Assets/", StringComparison.Ordinal))
            {
                dir = AssetBundlePath.LocalHost + dir;
            }

            return string.Format("{0}/{1}{2}", dir, fileName, ext);
        }

        private static string DefaultExtension(Type fileType)
        {
            if (fileType == null) return string.Empty;
            if (fileType == typeof(GameObject)) return FileExtension.prefab;
            if (typeof(AudioClip).IsAssignableFrom(fileType)) return FileExtension.ogg;
            if (typeof(Texture).IsAssignableFrom(fileType)) return FileExtension.png;
            if (typeof(Material).IsAssignableFrom(fileType)) return FileExtension.mat;
            if (typeof(TextAsset).IsAssignableFrom(fileType)) return FileExtension.txt;
            if (typeof(ScriptableObject).IsAssignableFrom(fileType)) return FileExtension.asset;
            return string.Empty;
        }

        private void AddRequest(FileAddresses addresses, bool fromRes, string fileName, Type fileType, CbHandleFileComplete cb, object[] args)
        {
            string key = (fromRes ? "res:" : "dl:") + addresses.RealAddress;
            HandlingFileInfo info;
            if (!_waitingByAddress.TryGetValue(key, out info))
            {
                info = new HandlingFileInfo(addresses, fromRes);
                _waitingByAddress[key] = info;
                _waitingFiles.Enqueue(info);
            }
            info.AddLoadFile(fileName, fileType, cb, args);
        }

        private void Update()
        {
            while (_units.Count < AssetDefine.loadingFileLoadersMaxNum)
            {
                _units.Add(new HandlingFileUnit());
            }

            for (int i = 0; i < _units.Count; ++i)
            {
                HandlingFileUnit unit = _units[i];

                if (unit.CurHandlingFileInfo == null)
                {
                    if (_waitingFiles.Count == 0)
                    {
                        continue;
                    }
                    StartFile(unit, _waitingFiles.Dequeue());
                }

                StepFile(unit);
            }
        }

        private void StartFile(HandlingFileUnit unit, HandlingFileInfo info)
        {
            _waitingByAddress.Remove((info.LoadFromRes ? "res:" : "dl:") + info.Address);

            Type firstType = null;
            foreach (List<LoadFile> loads in info.FileName2LoadFile.Values)
            {
                firstType = loads[0].type;
                break;
            }

            HandlingFileUnit.LoadType loadType = info.LoadFromRes ? HandlingFileUnit.LoadType.LoadAsset
                : (info.FileAddresses.IsBundle ? HandlingFileUnit.LoadType.LoadFromCache : HandlingFileUnit.LoadType.LoadWWW);
            int version = info.FileAddresses.IsBundle ? GetAssetBundleInfo(info.Address.Substring(AssetBundlePath.Host.Length)).Version : 0;

            unit.SetHandlingFileIndo(info);
            unit.LastProgress = 0;
            unit.WaitTime = 0;
            unit.CurState = info.LoadFromRes ? LoadFileState.DoLoad : (info.FileAddresses.IsBundle ? LoadFileState.DoAbdDownload : LoadFileState.DoFileDownload);
            unit.SetNewFileLoader(info.Address, firstType, version, loadType);
        }

        private void StepFile(HandlingFileUnit unit)
        {
            FileLoader loader = unit.CurFileLoader;
            HandlingFileInfo info = unit.CurHandlingFileInfo;
            AssetException failure = null;

            if (!loader.IsDone)
            {
                if (loader.Progress != unit.LastProgress)
                {
                    unit.LastProgress = loader.Progress;
                    unit.WaitTime = 0;
                    return;
                }

                unit.WaitTime += Time.deltaTime;
                float maxTime = info.LoadFromRes ? AssetDefine.loadingFileMaxTime : AssetDefine.downloadFileMaxTime;
                if (unit.WaitTime < maxTime)
                {
                    return;
                }

                failure = info.LoadFromRes ? new AssetException(AssetExceptionNo.LOAD_OBJECT_TIMEOUT, info.Address)
                    : new AssetException(AssetExceptionNo.DOWNLOAD_FILE_TIMEOUT, info.Address);
            }
            else if (!string.IsNullOrEmpty(loader.Error))
            {
                failure = info.LoadFromRes ? new AssetException(AssetExceptionNo.LOAD_OBJECT_NOT_EXIST, info.Address)
                    : new AssetException(AssetExceptionNo.DOWNLOAD_FILE_ERROR, info.Address, loader.Error);
            }

            for (KeyValuePair<string, List<LoadFile>> kv = info.DequeueFileName2LoadFiles(); kv.Key != null; kv = info.DequeueFileName2LoadFiles())
            {
                for (int i = 0; i < kv.Value.Count; ++i)
                {
                    LoadFile lf = kv.Value[i];
                    object obj = null;
                    AssetException assetException = failure;
                    if (failure == null)
                    {
                        obj = ResultOf(loader, info, lf.type);
                        if (obj == null)
                        {
                            assetException = new AssetException(AssetExceptionNo.LOAD_OBJECT_NOT_IN_BUNDLE, kv.Key, lf.type, info.Address);
                        }
                    }

                    try
                    {
                        lf.cb(obj, assetException, lf.args);
                    }
                    catch (Exception e)
                    {
                        DebugTracer.Error(DebugTracer.KEY_ERROR, "{0}", e.ToString());
                    }
                }
            }

            unit.ClearFileLoader();
            unit.CurHandlingFileInfo = null;
        }

        private static object ResultOf(FileLoader loader, HandlingFileInfo info, Type type)
        {
            if (info.LoadFromRes)
            {
                return loader.Asset;
            }
            if (info.FileAddresses.IsBundle || type == typeof(AssetBundle))
            {
                return loader.Www.assetBundle;
            }
            if (type != null && typeof(Texture).IsAssignableFrom(type))
            {
                return loader.Www.texture;
            }
            return loader.Www.text;
        }

        #endregion
    }
}
