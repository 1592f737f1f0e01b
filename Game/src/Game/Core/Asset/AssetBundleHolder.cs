/*
 * Holds the asset bundle lookup tables as a Unity ScriptableObject. The tables record which bundle
 * each file maps to, which bundles each file depends on, and the version, checksum and size of
 * each bundle; the object also keeps an overall version number and a Lua holder MD5. The add,
 * remove and clone methods do nothing while Application.isPlaying is true, so the tables are only
 * changed outside play mode. The getters work at any time and return empty results for unknown
 * keys. OnEnable creates any table that is still null, which the other methods rely on because
 * none of them checks for null.
 */
using System.Collections.Generic;
using UnityEngine;
using TitanUtil;
using Game.Core.Common;
using Game.Core.Util;

namespace Game.Core.Asset
{
    ////////////////////////////////////////////////////////////////////////////
    //	class AssetBundleHolder
    public class AssetBundleHolder : ScriptableObject
    {
        [NonEditableField][SerializeField] private int _version = 0;
        [NonEditableField][SerializeField] private string _luaHolderMd5;
        /// <summary>
        /// Maps a file path to a bundle file. Several files may map to the same bundle, which
        /// RemoveMappingPath relies on.
        /// </summary>
        [NonEditableField][SerializeField] private SerializableDicOfStringString _mappingPathSerializeDic;
        /// <summary>
        /// Maps a file path to the list of bundle files it depends on; AddDependencyFile keeps each
        /// list free of duplicates.
        /// </summary>
        [NonEditableField][SerializeField] private SerializableDicOfStringStringList _dependencyFileSerializeDic;
        /// <summary>
        /// Maps a bundle file to its AssetBundleInfo. RemoveMappingPath drops a bundle's entry
        /// together with the mappings that point to it.
        /// </summary>
        [NonEditableField][SerializeField] private SerializableDicOfStringAssetBundleInfo _assetBundleVersionSerializeDic;

        public SerializableDicOfStringString MappingPathSerializeDic { get { return _mappingPathSerializeDic; } }
        public SerializableDicOfStringStringList DependencyFileSerializeDic { get { return _dependencyFileSerializeDic; } }
        public SerializableDicOfStringAssetBundleInfo AssetBundleVersionSerializeDic { get { return _assetBundleVersionSerializeDic; } }

        //	將別的 Holder 資料克隆入自己，編輯器模式專用
        public void DoEditorClone(AssetBundleHolder holder)
        {
            if (Application.isPlaying) return;
            // The holder's tables are assigned to this holder as they are; no new collections are
            // built here.
            _version = holder._version;
            _luaHolderMd5 = holder._luaHolderMd5;
            _mappingPathSerializeDic = holder._mappingPathSerializeDic;
            _dependencyFileSerializeDic = holder.DependencyFileSerializeDic;
            _assetBundleVersionSerializeDic = holder.AssetBundleVersionSerializeDic;
        }

        //  add and remove data if need
        public void AddMappingPath(string file, string abdFile)
        {
            if (Application.isPlaying) return;
            // This overwrites any earlier mapping for the same file.
            _mappingPathSerializeDic[file] = abdFile;
        }

        public void AddDependencyFile(string file, string abdfile)
        {
            if (Application.isPlaying) return;
            // A file's list is created on first use, and a bundle is added only if it is not
            // already listed, so repeated calls leave a single entry.
            if (_dependencyFileSerializeDic.ContainsKey(file) == false)
            {
                _dependencyFileSerializeDic[file] = new SerializableDoubleListOfString();
            }
            if (_dependencyFileSerializeDic[file].Contains(abdfile) == false)
            {
                _dependencyFileSerializeDic[file].Add(abdfile);
            }
        }

        public void AddAssetbundleVersion(string abdFile, int version, uint checksum, int size)
        {
            if (Application.isPlaying) return;
            // This replaces any previous info stored for the bundle.
            _assetBundleVersionSerializeDic[abdFile] = new AssetBundleInfo(version, checksum, size);
        }

        public bool RemoveMappingPath(string abdFile)
        {
            if (Application.isPlaying) return false;
            // This is a quick exit when no file maps to abdFile: it returns false and changes
            // nothing.
            if (_mappingPathSerializeDic.ContainsValue(abdFile))
            {
                bool retValue = false;
                List<string> removeKeyList = new List<string>();
                // Matching keys are collected first and removed in a second loop, so the
                // dictionary is not changed while its Keys are being enumerated.
                foreach (string key in _mappingPathSerializeDic.Keys)
                {
                    if (_mappingPathSerializeDic[key].Equals(abdFile) && removeKeyList.Contains(key) == false)
                    {
                        removeKeyList.Add(key);
                    }
                }
                for (int i = 0; i < removeKeyList.Count; ++i)
                {
                    retValue |= _mappingPathSerializeDic.Remove(removeKeyList[i]);
                    // The bundle's info entry is removed on the first pass, and later passes find
                    // it gone. For example, if files a and b both map to bundle x, both mappings
                    // are removed, x's info is removed once, and the result is true.
                    if (_assetBundleVersionSerializeDic.ContainsKey(abdFile))
                    {
                        _assetBundleVersionSerializeDic.Remove(abdFile);
                    }
                }
                return retValue;
            }
            return false;
        }

        //  get&set funciton
        public int GetVersion() { return _version; }
        public void SetVersion(int newVersion) { _version = newVersion; }
        public void IncreaseVersion() { _version += 1; }
        public string GetLuaHolderMd5() { return _luaHolderMd5; }
        public void SetLuaHolderMd5(string _luaHolderMd5) { this._luaHolderMd5 = _luaHolderMd5; }
        /// <summary>
        /// An unknown file gives string.Empty.
        /// </summary>
        public string GetMappingPath(string file) { return (_mappingPathSerializeDic.ContainsKey(file)) ? _mappingPathSerializeDic[file] : string.Empty; }
        /// <summary>
        /// This returns a new list copied from the stored one, so callers can change it without
        /// touching the holder. Unknown files get an empty list.
        /// </summary>
        public List<string> GetDependencyFile(string file) { return (_dependencyFileSerializeDic.ContainsKey(file)) ? new List<string>(_dependencyFileSerializeDic[file].List) : new List<string>(); }
        /// <summary>
        /// Unknown bundles get a fresh AssetBundleInfo with version, checksum and size all 0, not
        /// null.
        /// </summary>
        public AssetBundleInfo GetAssetBundleInfo(string abdFile) { return (_assetBundleVersionSerializeDic.ContainsKey(abdFile)) ? _assetBundleVersionSerializeDic[abdFile] : new AssetBundleInfo(); }

        //	Debug CLient
        public void ShowAllData()
        {
            // Logs the three tables as three separate Debug.Log messages, one line per mapping,
            // dependency pair or bundle. File size is not printed.
            string str = "[Mapping Path]";
            foreach (KeyValuePair<string, string> kv in _mappingPathSerializeDic)
            {
                string str_tmp = string.Format("\n Original file path = {0}, map path = {1}", kv.Key, kv.Value);
                str += str_tmp;
            }
            Debug.Log(str);
            str = "[Dependency]";
            foreach (KeyValuePair<string, SerializableDoubleListOfString> kv in _dependencyFileSerializeDic)
            {
                string str_tmp = string.Empty;
                for (int i = 0; i < kv.Value.Count; ++i)
                    str_tmp += string.Format("\n file path = {0}, dependency path = {1}", kv.Key, kv.Value[i]);
                str += str_tmp;
            }
            Debug.Log(str);
            str = "[AssetBundleInfo]";
            foreach (KeyValuePair<string, AssetBundleInfo> kv in _assetBundleVersionSerializeDic)
            {
                string str_tmp = string.Format("\n abd path = {0}, version = {1}, checksum = {2}", kv.Key, kv.Value.Version, kv.Value.Checksum);
                str += str_tmp;
            }
            Debug.Log(str);
        }

        /// <summary>
        /// 啟動事件
        /// </summary>
        private void OnEnable()
        {
            // Unity calls OnEnable when the asset is loaded or created. Any table missing from the
            // serialized data is created here, so later calls never see null.
            if (_mappingPathSerializeDic == null)
            {   // 掛載之前的狀態，需要建立新的例項
                _mappingPathSerializeDic = new SerializableDicOfStringString();
            }
            if (_dependencyFileSerializeDic == null)
            {   // 掛載之前的狀態，需要建立新的例項
                _dependencyFileSerializeDic = new SerializableDicOfStringStringList();
            }
            if (_assetBundleVersionSerializeDic == null)
            {   // 掛載之前的狀態，需要建立新的例項
                _assetBundleVersionSerializeDic = new SerializableDicOfStringAssetBundleInfo();
            }
        }
    }
}
