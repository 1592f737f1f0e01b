/*
 * Keeps finished WWW downloads handed over through IWWWKeeper, keyed by request name, and serves
 * asset lookups and loads across all of them. Each download is wrapped in a COneStream. Loads pass
 * an owner object to the stream that supplied the asset, and DoRefreshAlive later destroys streams
 * whose owners are all gone or that never had one. Awake creates the map, so it must have run
 * before DoKeepOne, FindTObjInStream or LoadTObjInStream, which read the map without a null check.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using ElvoLix;
using Game.Utility;

namespace ElvoLix
{
    public class CStreamManager : MonoBehaviour,IWWWKeeper
    {
        //NOTE! 保存下載流的容器 '以檔名'    為 key  '器流程管理器or DownloadResource物件M'  為value
        Dictionary<string, COneStream> mtStreamMap = null;

        /// <summary>
        /// A repeated request name replaces the existing stream and then destroys the old one,
        /// which unloads its bundle and the assets loaded from it. Because COneStream.Create
        /// returns null for a null WWW, a null entry can be stored here; the loops below skip or
        /// remove such entries.
        /// </summary>
        void IWWWKeeper.DoKeepOne(string strRequestName, WWW cDownload)
        {
            COneStream cOne = COneStream.Create(cDownload);
            if (mtStreamMap.ContainsKey(strRequestName))
            {
                HLUA.LogWarning(strRequestName + "下載需求檔名重複(但下載檔不同)!");
                //
                COneStream cRemove = mtStreamMap[strRequestName];
                mtStreamMap[strRequestName] = cOne;
                GlobalFunc.DestroyAndGC(cRemove);
                return;
            }
            mtStreamMap.Add(strRequestName, cOne);
        }


        void Awake()
        {
            mtStreamMap = new Dictionary<string, COneStream>();
        }

        void OnDestroy()
        {
            DoClearAll();
            //
            mtStreamMap = null;
        }

        /// <summary>
        /// Every kept stream is destroyed whether or not it still has owners; only OnDestroy calls
        /// this.
        /// </summary>
        void DoClearAll()
        {
            if (mtStreamMap == null || mtStreamMap.Count <= 0) return;
            //
            foreach (var kvp in mtStreamMap)
            {
                COneStream cOne = kvp.Value;
                GlobalFunc.DestroyAndGC(cOne);
            }
            mtStreamMap.Clear();
        }

        /// <summary>
        /// 遍尋保留在Stream中的WWW物件, 若集合中的物件已經不存在對映的實體則予以刪除該WWW物件.
        /// </summary>
        /// <returns>移除掉幾個WWW物件</returns>
        public Int32 DoRefreshAlive()
        {
            if (mtStreamMap == null || mtStreamMap.Count <= 0) return 0;
            //
            //NOTE! 應使用鏡像處理, 先將可能需要移除的項目記錄下來, 再呼叫該物件的移除方法, 若要在Enumerator中刪除目標 可能會警告
            List<string> tRemoveMirror = new List<string>();
            COneStream cOne = null;
            foreach (var kvp in mtStreamMap)
            {
                cOne = kvp.Value;
                // A stream is removed when it is already destroyed, or when RefreshAliveBase
                // reports no living owner. That includes a stream nobody ever loaded from with an
                // owner.
                if (!cOne || cOne.RefreshAliveBase())
                    tRemoveMirror.Add(kvp.Key);
            }
            //
            Int32 iRemoveCount = 0;
            if (tRemoveMirror.Count > 0)
            {
                for (int i = 0; i < tRemoveMirror.Count; i++)
                {
                    cOne = mtStreamMap[tRemoveMirror[i]];
                    // Only streams still alive are counted. With three keys listed, one of which
                    // maps to a destroyed stream, all three leave the map and 2 is returned.
                    if (cOne)
                    {
                        GlobalFunc.DestroyAndGC(cOne);
                        iRemoveCount++;
                    }
                    mtStreamMap.Remove(tRemoveMirror[i]);
                }
                tRemoveMirror.Clear();
            }
            //
            tRemoveMirror.Clear();
            return iRemoveCount;
        }

        /// <summary>
        /// Runs the owner sweep and, when the download log flag is set, reports how many streams
        /// were destroyed.
        /// </summary>
        public void OnAfterChangeSceneRefreshAll()
        {
            Int32 iCount=DoRefreshAlive();
            if (HLUA.IsDeveLogDownload)HLUA.Log("本次換場 清除了" + iCount.ToString() + "個WWW物件");
        }
        /// <summary>
        /// 遍尋所有保存的WWW物件是否包含某物件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strObjName">物件名稱，會為物件名稱和不含副檔名的物件名稱各遍尋一次</param>
        /// <returns></returns>
        public bool FindTObjInStream<T>(string strObjName) where T : UnityEngine.Object
        {
            //NOTE!查詢的話應該會比較少用到 所以先測試看看行不行就好
            if (string.IsNullOrEmpty(strObjName)) return false;
            // Only the name decides a match; T is used in this method just to pass it on to the
            // recursive call.
            if (mtStreamMap.Count <= 0) return false;
            //
            bool bFind = false;
            COneStream cOne = null;
            //
            //NOTE! 先試著直接找需要的物件
            try
            {
                // First pass: the stream whose request name equals the object name is tried
                // directly.
                if (mtStreamMap.ContainsKey(strObjName))
                {
                    cOne = mtStreamMap[strObjName];
                    bFind = cOne.Contains(strObjName);
                }
            }
            catch (Exception ex)
            {
                HLUA.LogError(this,ex);
            }
            //
            if (bFind) return bFind;
            //
            //NOTE! 用COneStream尋找需要的物件
            try
            {
                // Second pass: every stream is asked, stopping at the first whose bundle contains
                // the name; streams without a bundle answer false.
                foreach (var kvp in mtStreamMap)
                {
                    cOne = kvp.Value;
                    if (!cOne) continue;

                    if (cOne.Contains(strObjName))
                    {
                        bFind = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                HLUA.LogError(this, ex);
            }
            //
            if (bFind) return bFind;
            //
            //NOTE!繼續找剔除掉副檔名的檔名
            string strName;
            //============================
            // 第二部分 處理沒有副檔名 的內容
            //============================
            //NOTE !沒有找到 試著找不含附檔名的檔名
            try
            {
                // Third pass: GetFileNameWithoutExtension also drops directories, so "ui/icon.png"
                // is retried as "icon". The recursion ends when stripping changes nothing: "a.b.c"
                // becomes "a.b", then "a", and "a" is not retried.
                strName = System.IO.Path.GetFileNameWithoutExtension(strObjName);
                if (!strName.Equals(strObjName))
                {
                    bFind = FindTObjInStream<T>(strName);
                }
            }
            catch (Exception ex)
            {
                HLUA.LogError(this, ex);
            }
            return bFind;
        }


        public T LoadTObjInStream<T>(string strObjectName,object oAliveBase=null) where T : UnityEngine.Object
        {
            if (string.IsNullOrEmpty(strObjectName)) return null;
            if (mtStreamMap.Count <= 0) return null;
            //
            T cTarget = null;
            COneStream cOne = null;
            //============================
            // 第一部分 在已串流內容找需求的運作資料
            //============================
            //NOTE !先試著直接找需要的物件
            try
            {
                // Exact key match first; the owner is recorded on that stream only if its bundle
                // contains the name.
                if (mtStreamMap.ContainsKey(strObjectName))
                {
                    cOne = mtStreamMap[strObjectName];
                    if (cOne != null) cTarget = cOne.LoadTObject<T>(strObjectName, oAliveBase);
                }
            }
            catch (Exception ex)
            {
                HLUA.LogError(this, ex);
            }
            //
            if (cTarget) return cTarget;
            //
            //NOTE! 用COneStream尋找需要的物件
            try
            {
                foreach (var kvp in mtStreamMap)
                {
                    cOne = kvp.Value;
                    if (!cOne) continue;
                    //============================================================
                    cTarget = cOne.LoadTObject<T>(strObjectName,oAliveBase);
                    // The first stream returning a non-null asset wins. Dictionary enumeration
                    // order is not specified, so if several bundles hold the same name, which one
                    // answers is not fixed. A stream that contains the name but yields null for T
                    // still records the owner.
                    if (!cTarget)
                    {
                        cOne = null;
                        continue;
                    }
                    else break;
                }
            }
            catch (Exception ex)
            {
                HLUA.LogError(this, ex);
            }
            //
            if (cTarget) return cTarget;
            //============================
            // 第二部分 處理沒有副檔名 的內容
            //============================
            //NOTE !沒有找到 試著找不含附檔名的檔名
            string strName;
            //
            try
            {
                strName = System.IO.Path.GetFileNameWithoutExtension(strObjectName);
                if (!strName.Equals(strObjectName))
                {
                    // Retries with the extension and directory stripped, passing the same owner.
                    cTarget = LoadTObjInStream<T>(strName,oAliveBase);
                }
            }
            catch (Exception ex)
            {
                HLUA.LogError(this, ex);
            }
            return cTarget;
        }

        /// <summary>
        /// 要求取得穫下的內容
        /// </summary>
        /// <param name="strInputName">該已下載檔的需求檔案名稱</param>
        /// <returns>若有則傳回, 否則傳回null</returns>
        public AssetBundle GetDownloadedBundle(string strInputName, object oAliveBase)
        {
            // Only an exact request-name key is looked up here, with no scan of other streams and
            // no extension stripping.
            if (string.IsNullOrEmpty(strInputName)) return null;
            if (mtStreamMap == null || mtStreamMap.Count <= 0) return null;
            //
            if (!mtStreamMap.ContainsKey(strInputName)) return null;
            //
            COneStream cOne = mtStreamMap[strInputName];
            if (!cOne) return null;
            //
            return cOne.GetBundle(oAliveBase);
        }



        /// <summary>
        /// 在下載回的內容中找到音效內容
        /// </summary>
        /// <param name="strAudioClipName"></param>
        /// <returns></returns>
        public AudioClip GetAudioClip(string strAudioClipName, object oAliveBase)
        {
            // These three wrappers differ only in the asset type passed to LoadTObjInStream. A
            // null owner leaves the stream removable at the next refresh.
            return LoadTObjInStream<AudioClip>(strAudioClipName, oAliveBase);
        }
        /// <summary>
        /// 在下載回的內容中找到貼圖內容
        /// </summary>
        /// <param name="strTextureName"></param>
        /// <returns></returns>
        public Texture GetTexture(string strTextureName, object oAliveBase)
        {
            return LoadTObjInStream<Texture>(strTextureName, oAliveBase);
        }
        /// <summary>
        /// 在下載回來的內容中找到指定名稱的預置物
        /// </summary>
        /// <param name="strPrefabName">預置物名稱</param>
        /// <returns>配合設定, 可能會為null</returns>
        public GameObject GetPrefabObj(string strPrefabName, object oAliveBase)
        {
            return LoadTObjInStream<GameObject>(strPrefabName, oAliveBase);
        }
    }
}
