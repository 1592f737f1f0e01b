/*
 * Names one asset by folder address, file name, expected Type and an optional extension. All four
 * are fixed at construction and read through properties. The three-argument constructor sets the
 * extension to an empty string. ToString joins address, name and type with underscores and leaves
 * the extension out. For example, address ui, name icon and typeof(Texture2D) give
 * ui_icon_UnityEngine.Texture2D, and two URIs that differ only in extension print the same.
 */
using System;

namespace Game.Core.Asset
{
    /// <summary>
    /// 資源路徑屬性類別
    /// </summary>
    [Serializable]
    public class AssetUri
    {
        private string _address = string.Empty;
        private string _fileName = string.Empty;
        private Type _type;
        private string _fileExt = string.Empty;

        /// <summary>
        /// 資源路徑建構式
        /// </summary>
        /// <param name="address">資源路徑</param>
        /// <param name="filename">資源檔名</param>
        /// <param name="type">資源類型</param>
        public AssetUri(string address, string filename, Type type)
        {
            _address = address;
            _fileName = filename;
            _type = type;
            _fileExt = string.Empty;
        }

        /// <summary>
        /// 資源路徑建構式
        /// </summary>
        /// <param name="address">資源路徑</param>
        /// <param name="filename">資源檔名</param>
        /// <param name="type">資源類型</param>
        /// <param name="ext">副檔名</param>
        public AssetUri(string address, string filename, Type type, string ext)
        {
            _address = address;
            _fileName = filename;
            _type = type;
            _fileExt = ext;
        }

        /// <summary>
        /// 資料夾路徑屬性
        /// </summary>
        public string Address
        {
            get
            {
                return _address;
            }
        }

        /// <summary>
        /// 檔名屬性
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }
        }

        /// <summary>
        /// 檔案類型
        /// </summary>
        public Type FileType
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// 副檔名
        /// </summary>
        public string FileExt
        {
            get
            {
                return _fileExt;
            }
        }

        /// <summary>
        /// 檢視資訊
        /// </summary>
        public override string ToString()
        {
            // A null type prints as nothing, giving for example ui_icon_.
            return string.Format("{0}_{1}_{2}", Address, FileName, FileType);
        }
    }
}
