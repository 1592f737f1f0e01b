/*
 * Fetches the version file and maps each listed file name to a version number, which CDownloadMgr
 * puts into its download URLs. Create hooks the handler to a manager and immediately registers the
 * version file download. OnCompleteDownload parses the text and OnFailedDownload records the
 * failure; either one makes IsReady true and runs the optional ready callback. GetVersion answers
 * 0 until the file has loaded successfully.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using ElvoLix;
using Game.Utility;

namespace ElvoLix.Download
{
    /// <summary>
    /// 下載版本號控制檔案的類型 與對應方法處理
    /// </summary>
    public class CDownloadVersionHnd : CBaseSmallObj
    {
        const string C_CommitKey = "//";
        const string C_SplitKey = ";";
        private const int C_DefaultVer = 0;

        private Dictionary<string, Int32> m_tBundleVerMap = null;
        //
        private CDownloadMgr FParent = null;
        /// <summary>
        /// NotCall until the version file resolves, then Loaded or Failed. Failed still counts as
        /// ready, so downloads proceed with version 0.
        /// </summary>
        private E_LoadActivate meActivate = E_LoadActivate.NotCall;

        private Action fOnReadyDo = null;

        //{ 只能用 Create 產生
        /// <summary>
        /// 工廠方法
        /// </summary>
        /// <param name="cMgrParent"></param>
        /// <returns></returns>
        public static CDownloadVersionHnd Create(CDownloadMgr cMgrParent)
        {
            if (!cMgrParent) return null;
            CDownloadVersionHnd cResult = ScriptableObject.CreateInstance<CDownloadVersionHnd>();
            cResult.OnCreate(cMgrParent);
            return cResult;
        }
        //} 只能用 Create 產生
        #region 對外介面
        /// <summary>
        /// 是否準備完成 判斷版本號檔是否處理過了(檔案下載完畢+分析完畢)
        /// </summary>
        public bool IsReady { get { return (meActivate != E_LoadActivate.NotCall); } }
        #endregion
        #region 故部分
        void OnCreate(CDownloadMgr cMgrParent)
        {
            m_tBundleVerMap = new Dictionary<string, int>();
            FParent = cMgrParent;
            //
            CallDownloadVersionFile();
        }

        protected override void OnDestroy()
        {
            FParent = null;
            if (m_tBundleVerMap != null) m_tBundleVerMap.Clear();
            m_tBundleVerMap = null;
            //
            base.OnDestroy();
        }

        private void SetOne(string strFileName, string strVerNum)
        {
            Int32 iNum = 0;
            // Lines whose version text is not an integer are skipped. Int32.TryParse with its
            // default style also accepts surrounding spaces, so " 12" gives 12. The name is
            // trimmed, and a repeated name takes the later value.
            if (!Int32.TryParse(strVerNum, out iNum)) return;
            //
            strFileName = strFileName.Trim();
            if (!m_tBundleVerMap.ContainsKey(strFileName))
            {
                m_tBundleVerMap.Add(strFileName, iNum);
            }
            else
            {//NOTE! 這裡不檢查檔名的帶有副檔名與否了, 為求一致性, 在下載檔案的地方判定
                m_tBundleVerMap[strFileName] = iNum;
            }
        }

        bool LoadFromBundleText(string strText)
        {
            // Empty text returns false without touching the existing map. Otherwise the map is
            // cleared first, so a parse that throws partway leaves only the lines read so far.
            if (string.IsNullOrEmpty(strText)) return false;
            //
            m_tBundleVerMap.Clear();
            //
            using (StringReader cRead = new StringReader(strText))
            {
                try
                {
                    // Peek returns -1 at the end of the text; a '\0' as the next character also
                    // ends the loop.
                    while (cRead.Peek() > 0)
                    {
                        string strLine = cRead.ReadLine();
                        //NOTE! 找到 //
                        GlobalFunc.CutStrAfterKey(ref strLine, CDownloadVersionHnd.C_CommitKey);
                        //
                        strLine = strLine.Trim();
                        if (string.IsNullOrEmpty(strLine)) continue;
                        //NOTE !下一行 在 ; 前面的是檔名 後面是版號
                        string strFileName = GlobalFunc.CutStrBeforeKey(ref strLine, CDownloadVersionHnd.C_SplitKey);
                        //
                        SetOne(strFileName, strLine);
                    }
                }
                catch (Exception ex)
                {
                    HLUA.LogError(this, ex);
                    return false;
                }
            }
            return true;
        }

        bool OnCompleteDownload(string strInputName, WWW cDown)
        {
            // Other request names are ignored, returning false.
            if (!string.Equals(strInputName, HLUA.PkgVerFileName)) return false;
            if (cDown == null || string.IsNullOrEmpty(cDown.text)) return false;
            //
            bool bResult = LoadFromBundleText(cDown.text);
            // If parsing fails, meActivate keeps its previous value and fOnReadyDo is not invoked.
            if (bResult)
            {
                meActivate = E_LoadActivate.Loaded;
                if (HLUA.IsDeveLogDataAbout) HLUA.Log("版號檔下載完畢、完成載入");
                //
                if (fOnReadyDo != null) fOnReadyDo();
            }
            return bResult;
        }

        void OnFailedDownload(string strInputName)
        {
            // Marking Failed makes IsReady true, so waiting downloads are released and later get
            // version 0 from GetVersion.
            meActivate = E_LoadActivate.Failed;
            if (HLUA.IsDeveLogDownload) HLUA.LogWarning(strInputName + "版號控制檔下載失敗！取的版號都將僅回傳預設0！");
            //
            if (fOnReadyDo != null) fOnReadyDo();
        }

        public void CallDownloadVersionFile(Action onReady = null)
        {
            // State and callback change only when registration is accepted. A name on the
            // manager's give-up list leaves both as they were. An already registered version file
            // gains these callbacks, while fOnReadyDo is replaced.
            if( FParent.RegisterDownload(HLUA.PkgVerFileName, OnCompleteDownload, OnFailedDownload, E_DownloadOption.NoVersionCtrl) )
            {
                meActivate = E_LoadActivate.NotCall;
                fOnReadyDo = onReady;
            }
        }

        /// <summary>
        /// 取出指定 AssetBundle 的名字對應的版本號
        /// </summary>
        /// <param name="strBundleName"></param>
        /// <returns></returns>
        public Int32 GetVersion(string strBundleName)
        {
            if (meActivate != E_LoadActivate.Loaded)
            {
                if (HLUA.IsDeveLogDownload) HLUA.LogWarning("版本號檔尚未完成下載與資料紀錄，無法取出正確版本號");
                return C_DefaultVer;
            }
            // The lookup is exact and case-sensitive against the trimmed names from the file, and
            // a missing name also gives 0.
            if (!m_tBundleVerMap.ContainsKey(strBundleName))
            {
                if (HLUA.IsDeveLogDownload) HLUA.LogWarning(strBundleName + "在版本號檔清單內沒有資料");
                return C_DefaultVer;
            }
            //NOTE! 若取出的版號需要往上修改 先在此改 (但沒有往下修改的可能性, 版號不能被倒退)
            //
            return m_tBundleVerMap[strBundleName];
        }
        #endregion //故部分
    }
}
