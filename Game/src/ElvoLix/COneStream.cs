/*
 * Wraps one finished WWW download so its asset bundle can be queried and loaded, and records which
 * objects took assets from it. A stream manager creates one per kept download through Create,
 * calls LoadTObject or GetBundle with an owner object, and later calls RefreshAliveBase to learn
 * whether every recorded owner has been destroyed. Destroying the instance unloads the bundle
 * together with the assets already loaded from it and disposes the WWW, so it should only happen
 * once no owner still needs those assets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Game.Utility;

namespace ElvoLix
{
    public class COneStream : CBaseSmallObj
    {
        //NOTE! 將下載完畢後傳回的WWW物件實體保存在此
        WWW FMainWWW=null;
        //
        //NOTE! 記錄使用過的對象, 手動實作對Cache物件被使用的記錄
        List<object> mtAliveBasis = null;
        #region //只能用 Create 產生
        /// <summary>
        /// 工廠方法
        /// </summary>
        /// <param name="cMain"></param>
        /// <returns></returns>
        public static COneStream Create(WWW cMain)
        {
            // A null WWW yields null and no instance is made, so callers must handle a null
            // result.
            if (cMain==null) return null;
            // Built through ScriptableObject.CreateInstance rather than a constructor, with the
            // WWW attached afterwards.
            COneStream cResult = ScriptableObject.CreateInstance<COneStream>();
            cResult.FMainWWW = cMain;
            return cResult;
        }
        #endregion //只能用 Create 產生


        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDestroy()
        {
            DoFreeWWW();
            //
            if (mtAliveBasis != null)
            {
                mtAliveBasis.Clear();
                mtAliveBasis = null;
            }
            //
            base.OnDestroy();
        }
        /// <summary>
        /// 釋放WWW指標
        /// </summary>
        private void DoFreeWWW()
        {
            if (FMainWWW == null) return;
            if (FMainWWW.assetBundle != null)
            {//NOTE 卸除套件底下 尚未被明確使用的物件
                // Unload(true) also destroys every asset already loaded from this bundle, so
                // objects returned by LoadTObject stop being valid after this point.
                FMainWWW.assetBundle.Unload(true);
            }
            FMainWWW.Dispose();
            FMainWWW = null;
        }



        void AddAliveBase(object oBase)
        {
            if (oBase == null) return;
            //
            if (mtAliveBasis == null) mtAliveBasis = new List<object>();
            // Each owner is kept once, and a null owner is ignored, so a load made without an
            // owner does not keep the stream alive.
            if (!mtAliveBasis.Contains(oBase)) mtAliveBasis.Add(oBase);
        }
        /// <summary>
        /// 清查在託管基底當中是往已經不存在的物件, 若有則移除之.
        /// </summary>
        /// <returns></returns>
        public bool RefreshAliveBase()
        {
            // A stream with no recorded owner reports true, meaning nothing holds it.
            if (mtAliveBasis == null || mtAliveBasis.Count <= 0) return true;
            //
            for (int ix = mtAliveBasis.Count - 1; ix >= 0; ix--)
            {
                // For a UnityEngine.Object owner, Equals(null) is true once it has been destroyed,
                // so destroyed owners drop out here; plain C# objects never equal null and stay.
                // The loop runs backwards so RemoveAt does not skip entries.
                if (mtAliveBasis[ix].Equals(null)) mtAliveBasis.RemoveAt(ix);
            }
            return (mtAliveBasis.Count <= 0);
        }
        /// <summary>
        /// 判斷bundle中是否包含指定的物件
        /// </summary>
        /// <param name="strObjName">物件名稱</param>
        /// <returns>是否包含</returns>
        public bool Contains(string strObjName)
        {
            bool bCont = false;
            if (FMainWWW != null && FMainWWW.assetBundle != null)
            {
                bCont = FMainWWW.assetBundle.Contains(strObjName);
            }
            return bCont;
        }
        /// <summary>
        /// 嘗試在特定覆孵內尋找TObject, 若成功會記錄架構基底
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strObjectName"></param>
        /// <param name="oAliveBase"></param>
        /// <returns></returns>
        public T LoadTObject<T>(string strObjectName,object oAliveBase) where T : UnityEngine.Object
        {
            T xO = null;
            if ( FMainWWW != null && 
                FMainWWW.assetBundle != null && 
                FMainWWW.assetBundle.Contains(strObjectName))
            {//NOTE !set to friend may dangerous, but this maybe only useage.
                xO = FMainWWW.assetBundle.LoadAsset<T>(strObjectName);
                // The owner is recorded whenever the name is present, even if LoadAsset returns
                // null because the asset is not of type T.
                AddAliveBase(oAliveBase);
            }
            return xO;
        }
        /// <summary>
        /// 取得Cache中的AssetBundle物件
        /// </summary>
        /// <param name="oAliveBase"></param>
        /// <returns></returns>
        public AssetBundle GetBundle(object oAliveBase)
        {
            if (FMainWWW == null) return null;
            if (FMainWWW.assetBundle != null)
            {
                AddAliveBase(oAliveBase);
            }
            return FMainWWW.assetBundle;
        }
    }
}
