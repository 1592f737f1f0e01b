/*
 * Schedules named file downloads, runs them as WWW requests from Update, retries failures and
 * delivers results. RegisterDownload places a container in mtRegisterdMap. Each frame, waiting
 * containers are started and moved to the downloading lists and running ones are polled. A
 * container that completes or is given up on has its callbacks run and is removed everywhere, and
 * kept downloads are handed to the IWWWKeeper. URLs carry version numbers from
 * CDownloadVersionHnd, so apart from a no-cache request for the version file, nothing starts until
 * that file is resolved. Initial_DownloadMgr must run before RegisterDownload or the other entry
 * points.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using ElvoLix;
using Game.Utility;

namespace ElvoLix.Download
{
    public class CDownloadMgr : MonoBehaviour
    {
        /// <summary>
        /// Every registered request, by request name. An entry stays while its download runs and is
        /// removed on completion, on giving up or on cancel. After that the name can be registered
        /// again, unless it was given up on.
        /// </summary>
        private Dictionary<string, CDnlContainer> mtRegisterdMap = null;
        /// <summary>
        /// mtDownloadingList and mtDownloadingNameList are parallel: index i of each describes the
        /// same download, so every add and RemoveAt must touch both at the same index.
        /// </summary>
        private List<CDnlContainer> mtDownloadingList = null;
        private List<string> mtDownloadingNameList = null;
        /// <summary>
        /// Names whose downloads were given up on; RegisterDownload refuses them from then on.
        /// </summary>
        private List<string> mtNeverDownloadList = null;
        //
        private CDownloadVersionHnd FVerHnd = null;

        private Byte mbyRedownloadLimit = (Byte)0;
        /// <summary>
        /// Caps how many completed IsBigAss downloads run their success callbacks in one frame.
        /// </summary>
        private Byte mbyCompleteCallPerUpd = (Byte)0;
        private FStrFunc FGetUrlPathFunc = null;
        private IWWWKeeper FKeeper = null;

        //=============================================================================
        #region 套件下載器的設定參數與通用介面
        /// <summary>
        /// 最大重下載次數
        /// </summary>
        private byte MaxRedownload { get { return mbyRedownloadLimit; } }
        /// <summary>
        /// 下載位址前綴
        /// </summary>
        private string UrlBase { get { return (FGetUrlPathFunc != null ? FGetUrlPathFunc() : "http://127.0.0.1/"); } }

        public void Initial_DownloadMgr(FStrFunc GetUrlFunc, Byte byProjRedownloadLimit, IWWWKeeper cKeeper)
        {
            // The URL function is stored before the keeper check, so a null keeper throws after
            // FGetUrlPathFunc is set but before any collection exists.
            if (GetUrlFunc == null) throw new Exception("必須定義基礎Url路徑的方法");
            FGetUrlPathFunc = GetUrlFunc;
            if (cKeeper == null) throw new Exception("必須建立WWW物件的保存者!");
            mbyRedownloadLimit = byProjRedownloadLimit;
            //
            //NOTE! 放掉的總和需盡量控制在多數10ms製造時間來發送資料, 並確保在大量彷彿同時拋上的下載回調情形下, 主執行緒workload不過分被撐爆!
            mbyCompleteCallPerUpd = (byte)Mathf.Max(1, SystemInfo.processorCount / 2);
            //
            mtRegisterdMap = new Dictionary<string, CDnlContainer>();
            mtDownloadingList = new List<CDnlContainer>();
            mtDownloadingNameList = new List<string>();
            mtNeverDownloadList = new List<string>();
            FKeeper = cKeeper;
            //
            FVerHnd = CDownloadVersionHnd.Create(this);
        }

        /// <summary>
        /// Does nothing for a null callback or a missing handler. If the version file registration
        /// is accepted, the handler is marked not ready. Versioned downloads then wait until the
        /// file is resolved, and actOnComplete runs on load or failure.
        /// </summary>
        public void DoResetVerCtrl(Action actOnComplete)
        {
            if (actOnComplete == null) return;
            if (!FVerHnd) return;
            FVerHnd.CallDownloadVersionFile(actOnComplete);
        }

        void Destroy()
        {
            // DoClearAll calls mtRegisterdMap.Clear outside its null check, so it must run before
            // the map is set to null below.
            DoClearAll();
            //
            mtRegisterdMap = null;
            mtNeverDownloadList.Clear();
            mtNeverDownloadList = null;
            //
            GlobalFunc.DestroyAndGC(FVerHnd);
        }

        void DoClearAll()
        {
            if (mtRegisterdMap != null && mtRegisterdMap.Count > 0)
            {
                CDnlContainer cDnl = null;
                foreach (var kvp in mtRegisterdMap)
                {
                    cDnl = kvp.Value;
                    GlobalFunc.DestroyAndGC(cDnl);
                    cDnl = null;
                }
            }
            mtRegisterdMap.Clear();
            mtDownloadingList.Clear();
            mtDownloadingNameList.Clear();
        }

        #endregion
        //=============================================================================
        #region 內部下載動作


        string CheckLocalBundle(CDnlContainer cContain)
        {
            //NOTE! 此變數可以用來阻止讀取本地AssetBundle(在版本化發佈的時候直接將此旗標改成false)
            if (!HLUA.UseLocalBundle) return null;
            //
            // NOTE! 一般謂之資料夾底下須為(統一的)releaseXXXX再加上(依據不同判斷)的平台類型變數
            string strSrcPath = HLUA.DoUrlDirPathFix(HLUA.LoacBundlePathRoot);

            //NOTE! 在此要組合真正的路徑, 否則就會變成讀取外部Database目錄, 選擇資源型態+去掉兩個斜線符號+實際檔名
            strSrcPath += HLUA.GetBundleBaseSubDirName(true) + "/";

            //NOTE! 該檔案的相對路徑
            string strRestUrlDir = (cContain.SubUrlDir == null ? string.Empty : cContain.SubUrlDir);
            // The local path is built from LoacBundlePathRoot, the platform folder name, the
            // container's SubUrlDir and PureFileName, with each join passed through
            // DoUrlDirPathFix. AssetBundles get ".unity3d" unless NoFixExtension is set, matching
            // the remote name built in GetFullDnlPathName.
            strSrcPath = HLUA.DoUrlDirPathFix(strSrcPath + strRestUrlDir);

            strSrcPath = HLUA.DoUrlDirPathFix(strSrcPath) + cContain.PureFileName;

            //NOTE! 由於直接放在Database底下得額度外擴充, 使用毋需擴充的方式處理
            if (cContain.IsU3dBundle && !cContain.NoFixExtension)
            {
                strSrcPath += ".unity3d";
            }
            //============================================================
            if (!System.IO.File.Exists(strSrcPath)) return null;
            //============================================================
            //NOTE! 在此處理擋住強制重新下載的功能(1.當使用強制的build命令2.當進入遊戲會強制刪除所有已下載的bundles3.當換版號後直接覆寫資料夾底下的檔名)
            if (!cContain.IsNoCacheDownload)
            {
                //NOTE! 如果編輯過內容(但不影響檔名)需要強制讀取最新狀態就可以用此方法
                cContain.DoFixDirectDown(true);
            }
            //
            if (strSrcPath.IndexOf("file:///") != 0) strSrcPath = "file:///" + strSrcPath;
            return strSrcPath;
        }

        /// <summary>
        /// 處理要下載的套件名稱, 獲得結果字串
        /// </summary>
        string GetFullDnlPathName(CDnlContainer cContain)
        {
            //NOTE! 此變數可以用來阻止讀取本地AssetBundle(在版本化發佈的時候直接將此旗標改成false)
            string strLocalBundle = CheckLocalBundle(cContain);
            // A local copy takes priority over the server URL.
            if (strLocalBundle != null) return strLocalBundle;
            //
            //NOTE! 該檔案的相對路徑
            string strRestUrlDir = (cContain.SubUrlDir == null ? string.Empty : cContain.SubUrlDir);
            // Calls FGetUrlPathFunc directly; Initial_DownloadMgr refuses a null function.
            string strResult = FGetUrlPathFunc() + strRestUrlDir;
            //
            strResult = HLUA.DoUrlDirPathFix(strResult, true);
            strResult += cContain.PureFileName;
            //NOTE! 若不是具有明確副檔名的檔案(文字&json&Txd等檔案不會附加副檔名) 將附加AB型檔的特徵副檔名
            if (cContain.IsU3dBundle && !cContain.NoFixExtension)
            {
                //NOTE! 若Bundle已被壓縮成ZIP檔 需要再加上特別明顯的 .unity3d 檔名
                strResult += ".unity3d";
            }
            // For an AssetBundle with PureFileName "atlas", the result ends in "atlas.unity3d";
            // other requests keep PureFileName as it is.
            return strResult;
        }
        #endregion

        //=============================================================================
        #region 更新下載進度
        // Update is called once per frame
        void Update()
        {
            // The steps share the lists. A frame that removed entries while handling errors, or
            // that finished any completed download, ends early, so new downloads start only in
            // frames where neither happened. Status polling runs in between so that containers
            // which have just finished are handled in the same frame.
            if (DoUpdateRednlOrDel()) return;
            DoUpdateRefreshNotFinish();
            if (DoUpdateProcessComplete()) return;
            DoUpdateStartDownload();
        }


        /// <summary>
        /// 執行單一收容獎下載項目的清除內容
        /// </summary>
        /// <param name="iListIdx"></param>
        /// <param name="strDName"></param>
        /// <returns></returns>
        bool DoEraseOneInUpd(Int32 iListIdx, string strDName)
        {
            // Removes one download from both parallel lists when an index is given, then destroys
            // and unregisters its container by name; returns true if anything was removed.
            bool bAny = false;
            if (iListIdx >= 0)
            {
                mtDownloadingList.RemoveAt(iListIdx);
                mtDownloadingNameList.RemoveAt(iListIdx);
                bAny = true;
            }
            //
            if (!string.IsNullOrEmpty(strDName) && mtRegisterdMap.ContainsKey(strDName))
            {
                CDnlContainer cDnl = mtRegisterdMap[strDName];
                GlobalFunc.DestroyAndGC(cDnl);
                //
                mtRegisterdMap.Remove(strDName);
                bAny = true;
            }
            return bAny;
        }
        /// <summary>
        /// 前置作業 ! 刪除 或 重新下載!
        /// </summary>
        /// <returns>是否影響集合底下的物件數量而需要重整 集合 和 名稱表 ? </returns>
        bool DoUpdateRednlOrDel()
        {
            if (mtDownloadingList == null || mtDownloadingList.Count <= 0) return false;
            bool bAny = false;
            //
            CDnlContainer cDnl = null;
            FStrProcOfVoid cFailOnce = null;
            // Walks backwards so RemoveAt does not skip entries. Null entries are dropped without
            // marking a change.
            for (int ix = mtDownloadingList.Count - 1; ix >= 0; ix--)
            {
                cDnl = mtDownloadingList[ix];
                if (!cDnl)
                {
                    mtDownloadingList.RemoveAt(ix);
                    mtDownloadingNameList.RemoveAt(ix);
                    continue;
                }
                //
                if (cDnl.CurrentStatus != E_DownloadStatus.Error) continue;
                // Only containers in Error go further. Unless given up on or marked
                // DoNotAutoRedown, they are restarted right here, since ExecuteDownload accepts
                // the Error status. A retry refused for lack of version data leaves them in Error,
                // to be tried again next frame.
                string strName = cDnl.InputFileName;
                //
                //NOTE !如果超過重下次數 或者 檔案找不到 則不用再下載
                if (cDnl.DownloadCount > MaxRedownload || cDnl.FileNotFoundCount > 0)
                {
                    if (!mtNeverDownloadList.Contains(strName))
                        mtNeverDownloadList.Add(strName);
                    //
                    //============================================================
                    // 呼叫 下載失敗回調
                    for (int i = 0; i < cDnl.RequestInfo.FFailedCallBackList.Count; i++)
                    {
                        // Each failure callback runs in its own try block, so one that throws does
                        // not stop the rest.
                        try
                        {
                            cFailOnce = cDnl.RequestInfo.FFailedCallBackList[i];
                            if (cFailOnce != null) cFailOnce(strName);
                        }
                        catch (Exception ex)
                        {
                            HLUA.LogError(string.Format("下載檔{0} 註冊的失敗回調方法 {1} 發生錯誤! {2} {3}", strName, cFailOnce.ToString(), ex.Message, ex.StackTrace));
                        }
                    }
                    //============================================================
                    bAny = DoEraseOneInUpd(ix, strName);
                }
                else if (cDnl.DoNotAutoRedown)
                {
                    //NOTE! 手動處理重下載次數的不做任何事 (不刪除, 不再重下載, 讓日後還有機會 手動重下載)
                    continue;
                }
                else
                {
                    //NOTE !如果重新下載執行失敗 就還不會被算做重新下載的次數
                    ExecuteDownload(cDnl);
                }
            }
            return bAny;
        }

        void DoUpdateRefreshNotFinish()
        {
            if (mtDownloadingList == null || mtDownloadingList.Count <= 0) return;
            //
            CDnlContainer cDnl = null;
            for (int ix = 0; ix < mtDownloadingList.Count; ix++)
            {
                cDnl = mtDownloadingList[ix];
                if (!cDnl) continue;
                //
                if (cDnl.CurrentStatus != E_DownloadStatus.NotFinish) continue;
                // Polls only NotFinish containers, so each can move to Complete or Error before
                // the completion step in this same frame.
                cDnl.DoUpdateDownloadStatus();
            }
        }

        bool DoUpdateProcessComplete()
        {
            if (mtDownloadingList == null || mtDownloadingList.Count <= 0) return false;
            //
            Int32 iMeetCount = 0;
            bool bHasKeeper = (FKeeper != null);
            //
            CDnlContainer cDnl = null;
            FDnlCallBack cSuccOnce = null;
            string strInputName = null;
            bool bAny = false;
            // Walks backwards because DoEraseOneInUpd removes the current index.
            for (int iReverse = mtDownloadingList.Count - 1; iReverse >= 0; iReverse--)
            {
                cDnl = mtDownloadingList[iReverse];
                if (!cDnl) continue;
                //
                strInputName = cDnl.InputFileName;
                if (cDnl.CurrentStatus != E_DownloadStatus.Complete) continue;
                //
                //NOTE !WWW是自己達成已下載完畢的通知 將下載好的檔案拿去載入BundleCache中
                UnityEngine.WWW cDown = cDnl.CompleteWWW;
                if (cDnl.IsKeep && bHasKeeper)
                {
                    cDnl.DeattachWWW();
                    FKeeper.DoKeepOne(strInputName, cDown);
                }
                //
                if (cDnl.IsBigAss)
                {
                    iMeetCount++;
                    //============================================================
                    // 呼叫 下載成功回調
                    for (int i = 0; i < cDnl.RequestInfo.FSuccCallBackList.Count; i++)
                    {
                        try
                        {
                            cSuccOnce = cDnl.RequestInfo.FSuccCallBackList[i];
                            if (cSuccOnce != null) cSuccOnce(strInputName, cDown);
                        }
                        catch (Exception ex)
                        {
                            HLUA.LogError(string.Format("下載檔{0} 註冊的下載成功回調方法 {1} 發生錯誤! {2} {3}", strInputName, cSuccOnce.ToString(), ex.Message, ex.StackTrace));
                        }
                    }
                    //============================================================
                }
                //
                bAny = DoEraseOneInUpd(iReverse, strInputName);
                //
                if (iMeetCount > mbyCompleteCallPerUpd) break;
            }
            return bAny;
        }

        void DoUpdateStartDownload()
        {
            //NOTE !這邊用來下載新註冊 的套件
            if (mtRegisterdMap == null || mtRegisterdMap.Count <= 0) return;
            //
            List<string> tBadInputName = null;
            foreach (var kvp in mtRegisterdMap)
            {
                string strKey = kvp.Key;
                CDnlContainer cContain = kvp.Value;
                //
                //NOTE !怕萬一因為操作得宜導致集合裡有NULL進去 下次Update時再自動移除 免疫沒有釋放干淨的操作.
                if (!cContain)
                {
                    if (tBadInputName == null) tBadInputName = new List<string>();
                    if (!string.IsNullOrEmpty(strKey) && !tBadInputName.Contains(strKey))
                        tBadInputName.Add(strKey);
                    continue;
                }
                //
                if (cContain.CurrentStatus != E_DownloadStatus.Waiting) continue;
                //NOTE !如果可以下載則加入下載中集合(和名稱集合)
                if (ExecuteDownload(cContain))
                {
                    if (!mtDownloadingList.Contains(cContain))
                    {
                        mtDownloadingList.Add(cContain);
                        mtDownloadingNameList.Add(cContain.InputFileName);
                    }
                }
            }
            //============================================================
            if (tBadInputName != null && tBadInputName.Count > 0)
            {
                for (int i = 0; i < tBadInputName.Count; i++)
                {
                    mtRegisterdMap.Remove(tBadInputName[i]);
                }
                //
                tBadInputName.Clear();
                tBadInputName = null;
            }
        }
        #endregion
        //=============================================================================
        #region 每個要下載的套件業務流程方法
        //NOTE !執行下載WWW 這裡要怎麼開始處理就看那種類型的套件!
        private bool ExecuteDownload(CDnlContainer cContainer)
        {
            if (cContainer == null) return false;
            // Only Waiting containers (first start) and Error containers (retry) are started.
            if (cContainer.CurrentStatus != E_DownloadStatus.Waiting && cContainer.CurrentStatus != E_DownloadStatus.Error) return false;
            //
            // NOTE! 不論是哪一種下載, 網址都需要檢查
            string strFullName = cContainer.PureFileName;
            // With IsFullUrlPath, PureFileName is used as the URL unchanged.
            if (!cContainer.IsFullUrlPath) strFullName = GetFullDnlPathName(cContainer);
            //
            WWW cWWW = null;
            if (cContainer.IsNoCacheDownload)
            {
                //NOTE! 如果是直接下載的檔案一樣需要靠版本號來進行快取更新動作
                //=============================================================
                //NOTE!  直接下載也需要靠 版號檔控制
                Int64 iVerNum = 0;
                // The version file itself skips FVerHnd, which matters because IsReady stays false
                // until that very file is resolved. The current time in seconds is used as the
                // query value, so each request URL differs.
                if (cContainer.PureFileName == HLUA.PkgVerFileName)
                {
                    //NOTE! 其實只要給一個隨機數即可 但目前最佳的做法相信是 拿 時間加密然後變成 String 比較好
                    iVerNum = (long)(new TimeSpan(DateTime.Now.Ticks)).TotalSeconds;
                }
                else
                {
                    //NOTE! 非取得版號就沒有辦法下載
                    if (!FVerHnd.IsReady) return false;
                    //
                    iVerNum = FVerHnd.GetVersion(cContainer.PureFileName);
                    // Version 0 means the handler had no entry or had failed, so a time value is
                    // used instead.
                    if (iVerNum == 0) iVerNum = (long)(new TimeSpan(DateTime.Now.Ticks)).TotalSeconds;
                }
                // The number goes into a query string: a version of 5 gives a URL ending in
                // "?v=5".
                strFullName = string.Format("{0}?v={1}", strFullName, iVerNum);
                //
                cWWW = new WWW(strFullName);
                if (HLUA.IsDeveLogDownload) HLUA.Log("開始直接下載" + strFullName);
            }
            else
            {
                //NOTE! 非取得版號就沒有辦法下載
                if (!FVerHnd.IsReady) return false;
                //
                int iVerNum = FVerHnd.GetVersion(cContainer.PureFileName);
                //
                strFullName = string.Format("{0}?v={1}", strFullName, iVerNum);
                //
                //NOTE ! WWW.LoadFromCacheOrDownload 專門製造來用在下載和快取 AssetBundle的方法 版本號控制也會影響此方法
                cWWW = WWW.LoadFromCacheOrDownload(strFullName, iVerNum);
                // LoadFromCacheOrDownload gets the same version as the query. A new number in the
                // version file therefore gives both a new URL and a new cache version, while an
                // unchanged number lets Unity serve the cached bundle.
                if (HLUA.IsDeveLogDownload) HLUA.Log("開始經過快取下載" + strFullName);
            }
            //=============================================================
            if (cWWW != null) cContainer.RecGo(cWWW);
            // Returns true once a request has been started, which DoUpdateStartDownload uses to
            // move the container into the downloading lists.
            return true;
        }
        #endregion
        //=============================================================================
        #region 匯出的功能方法
        /// <summary>
        /// 登錄下載一個指定的下速度檔, (若檔案已存在則不會重新下載, 但回調會重新呼叫(也需要重新呼叫))
        /// </summary>
        /// <param name="strSubDirPathName">實際檔名, 以及相對於DownloadHelper的路徑.(越明確寫越好)</param>
        /// <param name="fCbSucc">下載成功的回調</param>
        /// <param name="fCbFailed">下載失敗的回調</param>
        internal bool RegisterDownload(string strSubDirPathName, FDnlCallBack fCbSucc, FStrProcOfVoid fCbFailed, E_DownloadOption eOpt = E_DownloadOption.Default)
        {
            // Empty names and the name "0" are refused, as are names that were given up on.
            if (string.IsNullOrEmpty(strSubDirPathName) || strSubDirPathName.Equals("0")) return false;
            if (mtNeverDownloadList.Contains(strSubDirPathName)) return false;//放棄連線過多次的需求
            //
            if (mtRegisterdMap.ContainsKey(strSubDirPathName))
            {
                // A live container for the same name just gains the new callbacks, and eOpt from
                // this later call is ignored. A destroyed entry under the name is replaced by a
                // new container.
                CDnlContainer cExistOne = mtRegisterdMap[strSubDirPathName];
                if (cExistOne)
                {
                    cExistOne.RequestInfo.AddSuccDo(fCbSucc);
                    cExistOne.RequestInfo.AddFailedDo(fCbFailed);
                    return true;
                }
            }

            CDnlContainer cNew = CDnlContainer.Create(strSubDirPathName, eOpt, fCbSucc, fCbFailed);
            if (!mtRegisterdMap.ContainsKey(strSubDirPathName))
            {
                mtRegisterdMap.Add(strSubDirPathName, cNew);
            }
            else
            {
                mtRegisterdMap[strSubDirPathName] = cNew;
            }
            return true;
        }

        /// <summary>
        /// 取消一個下載項目
        /// </summary>
        /// <param name="strSubDirPathName"></param>
        internal bool CancelOneDownload(string strSubDirPathName)
        {
            // Removes the request whether it is waiting or running; the name-list entry is removed
            // by value, matching the container's InputFileName.
            if (!mtRegisterdMap.ContainsKey(strSubDirPathName)) return false;
            //
            CDnlContainer cDnlContain = mtRegisterdMap[strSubDirPathName];
            mtRegisterdMap.Remove(strSubDirPathName);
            if (cDnlContain)
            {
                if (mtDownloadingList.Contains(cDnlContain))
                {
                    mtDownloadingNameList.Remove(cDnlContain.InputFileName);
                    mtDownloadingList.Remove(cDnlContain);
                }
                GlobalFunc.DestroyAndGC(cDnlContain);
            }
            return true;
        }
        /// <summary>
        /// 取得指定需求檔名是否被處理中
        /// </summary>
        internal bool IsHandling(string strSubDirPathName)
        {
            // True while a request is registered or in the downloading lists; completion, giving
            // up and cancel remove it from both.
            return mtRegisterdMap.ContainsKey(strSubDirPathName) || mtDownloadingNameList.Contains(strSubDirPathName);
        }
        #endregion
    }
}
