/*
 * Wraps one loaded object together with the path it came from, and exposes it through typed views.
 * Each view is an as cast, so a view of the wrong kind gives null instead of throwing. For a
 * string payload, Text returns it while Asset, Texture and Bytes are null; a Texture2D shows
 * through both Asset and Texture.
 */
using UnityEngine;

namespace Game.Core.Asset
{
    /// <summary>
    /// AssetBundles資料
    /// </summary>
    public class AssetData
    {
        private object _obj = null;         // 資料內容
        
        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="obj">資源內容</param>
        /// <param name="uri">資源路徑</param>
        public AssetData(object obj, string uri)
        {
            this._obj = obj;
            this.Uri = uri;
        }

        /// <summary>
        /// 資料屬性
        /// </summary>
        public UnityEngine.Object Asset
        {
            get
            {
                return _obj as UnityEngine.Object;
            }
        }

        /// <summary>
        /// 資料屬性
        /// </summary>
        public Texture2D Texture
        {
            get
            {
                return Asset as Texture2D;
            }
        }

        /// <summary>
        /// 載入文字類型檔案的文字內容
        /// </summary>
        public string Text
        {
            get
            {
                return _obj as string;
            }
        }

        /// <summary>
        /// 載入二進位類型檔案的資料內容
        /// </summary>
        public byte[] Bytes
        {
            get
            {
                return _obj as byte[];
            }
        }

        /// <summary>
        /// 檔案路徑屬性
        /// </summary>
        public string Uri
        {
            get;
            private set;
        }
    }
}
