/*
 * A persistent component that owns the stream, download and Lua-binding managers on its GameObject
 * and starts, calls, resets and shuts down the Lua runtime. Start fills in a default config,
 * creates the managers, hands the stream manager to the download manager and then starts AppFacade
 * if Lua is enabled. CallLuaMethod resolves a Lua function through a function cache, then through
 * module tables that _checkDoModule finds and caches, and otherwise falls back to
 * LuaFramework.Util.CallMethod. The proxy methods start a download, then run a coroutine that
 * waits for it, loads the object and passes it to a C# or Lua callback. In development mode OnGUI
 * draws a debug panel for quitting, resetting Lua, toggling the log and calling Lua by typed text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ElvoLix.Download;
using ElvoLix.LuaBinder;
using Game.Utility;
using LuaInterface;
using ElvoLix;





/// <summary>
/// 聖光(Holy Light)與惡魔角(HOrn)的橋接 聖角==聖Lua實作
/// </summary>
public class _ElvoLix : MonoBehaviour {
    /// <summary>
    /// May be left null in the inspector; OnStartGameInit then puts a default config in its place.
    /// Update, OnGUI and the Lua call paths read RT without a null check, so they rely on that
    /// step.
    /// </summary>
    [SerializeField]
    HLuaBodyConfig mCurrConf = null;

    /// <summary>
    /// Body組態檔
    /// </summary>
    public HLuaBodyConfig RT { get { return mCurrConf; } set { mCurrConf = value; } }

    /// <summary>
    /// 串流管理
    /// </summary>
    public ElvoLix.CStreamManager StreamMgr {
        // Assigned in OnStartGameInit from a component on this GameObject, so it is null before
        // Start has run.
        get;
        private set;
    }

    /// <summary>
    /// 下載管理
    /// </summary>
    public CDownloadMgr DownloadMgr {
        get;
        private set;
    }

    /// <summary>
    /// NGUI與Lua橋接管理
    /// </summary>
    public CLuaBindManager nguiToLuaMgr {
        get;
        private set;
    }



    #region MonoBehaviour Functions
    /// <summary>
    /// The main thread ID is recorded first so HLUA has it before anything else runs.
    /// DontDestroyOnLoad keeps this object and its managers alive across scene loads, which lets
    /// OnLevelWasLoaded keep reaching it.
    /// </summary>
    void Awake() {
        //先取得目前主執行緒
        HLUA.MainThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;

        GameObject.DontDestroyOnLoad(gameObject);

        OnAwakeSysInit();
    }

    void Start() {
        OnStartGameInit();
    }

    /// <summary>
    /// Lua caches are cleared, and HLuaBehaviour is told the state is closing, before the managers
    /// and AppFacade are destroyed. IsShuttingDown is set last.
    /// </summary>
    void OnDestroy() {
        if (m_aryTmp != null) { m_aryTmp = null; }
        DoClearLuaRec();
        Game.Utility.GlobalFunc.DestroyAndGC(StreamMgr);
        Game.Utility.GlobalFunc.DestroyAndGC(DownloadMgr);
        AppFacade.DoDestroy();
        CoroutineManager.DoDestroy();
        HLUA.DestroyGuiLog();
        HLUA.IsShuttingDown = true;
    }
    #endregion

    void OnLevelWasLoaded(int iLevel) {
        if (HLUA.IsDevelopMode) {
            HLUA.Log("Scene " + iLevel + "載入了");
        }
        HLUA.DoAfterChangeScene(iLevel);
    }

    /// <summary>
    /// Awake時 做的 系統初始化
    /// </summary>
    private void OnAwakeSysInit() {
        // Stops the device screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Start() 時 應做的資源初始化
    /// </summary>
    private void OnStartGameInit() {
        // The order matters. The screen log is set up from the config first, and StreamMgr must
        // exist before Initial_DownloadMgr receives it. Lua starts last, so every manager exists
        // by the time AppFacade starts up.
        if (RT == null) { RT = new HLuaBodyConfig(); }
        PrisaVio_DLL.DebugLog.G_ScreenLog.Initial(RT.gbIsDevelopmentMode, RT.gbShowGuiDbgLog);
        StreamMgr = Game.Utility.GlobalFunc.GetComponent<CStreamManager>(gameObject, true);
        DownloadMgr = Game.Utility.GlobalFunc.GetComponent<CDownloadMgr>(gameObject, true);
        DownloadMgr.Initial_DownloadMgr(HLUA.GetDownloadUrlBase, 3, StreamMgr);
        nguiToLuaMgr = Game.Utility.GlobalFunc.GetComponent<CLuaBindManager>(gameObject, true);
        DoActivateLua();
    }

    /// <summary>
    /// 啟動Lua
    /// </summary>
    private void DoActivateLua() {
        // With Lua disabled in the config, the managers are still created but AppFacade is never
        // started.
        if (!RT.gbIs_LUA_Enable) { return; }
        AppFacade.Instance.StartUp();
    }

    #region MonoBehaviour Events
    void Update() {
        // F8 flips the same flag as the on-screen "F8" button, and only in development mode.
        if (RT.gbIsDevelopmentMode && Input.GetKeyUp(KeyCode.F8)) { FShowDebugBtns = !FShowDebugBtns; }
    }

    void OnApplicationQuit() {
        HLUA.IsShuttingDown = true;
        LuaFramework.Util.ClearMemory();
    }
    #endregion

    #region Debug on GUI 開發版畫面除錯
    private bool FShowDebugBtns = false;

    private UnityEngine.Object oTemp;
    /// <summary>
    /// Button size is a fourteenth of the screen width (at least 50) by a twelfth of its height (at
    /// least 30), and the font is a quarter of the width. For 1280x720 that gives 91x60 buttons
    /// with size-22 text. Each control sits at y = 50 + height × row, and the row counter advances
    /// after each use.
    /// </summary>
    void OnGUI() {
        if (!RT.gbIsDevelopmentMode) { return; }
        int iBtnWidth = (int)Math.Max(Screen.width / 14, 50);
        int iBtnHeight = (int)Math.Max(Screen.height / 12, 30);
        int iOffsetY = 0;
        GUIStyle gstLblBtn = GUI.skin.button;
        gstLblBtn.fontSize = iBtnWidth / 4;
        if (GUI.Button(new Rect(10, 50 + iBtnHeight * iOffsetY++, iBtnWidth, iBtnHeight)
            , "F8", gstLblBtn)) {
            FShowDebugBtns = !FShowDebugBtns;
        }
        if (!FShowDebugBtns) { return; }

        if (GUI.Button(new Rect(10, 50 + iBtnHeight * iOffsetY++, iBtnWidth, iBtnHeight)
          , "關遊戲", gstLblBtn)) {
            Application.Quit();
        }

        if (GUI.Button(new Rect(10, 50 + iBtnHeight * iOffsetY++, iBtnWidth, iBtnHeight)
          , "重置Lua", gstLblBtn)) {
            CallLuaResetProc();
        }

        // Skips one row to leave a gap between the system buttons and the log and Lua controls.
        iOffsetY++;
        // The label shows the action the press will take, based on whether the log is currently on
        // screen.
        string strTmpInfo = (PrisaVio_DLL.DebugLog.G_ScreenLog.isShowOnScreen ? "關" : "開") + "訊息";
        if (GUI.Button(new Rect(10, 50 + iBtnHeight * iOffsetY++, iBtnWidth, iBtnHeight)
            , strTmpInfo, gstLblBtn)) {
            // Flips the config flag and pushes it to the screen log so the two stay in step.
            RT.gbShowGuiDbgLog = !RT.gbShowGuiDbgLog;
            PrisaVio_DLL.DebugLog.G_ScreenLog.isShowOnScreen = RT.gbShowGuiDbgLog;
        }

        if (GUI.Button(new Rect(10, 50 + iBtnHeight * iOffsetY++, iBtnWidth, iBtnHeight)
           , "編功能", gstLblBtn)) {
            RT.gbUseCustomLuaEditor = !RT.gbUseCustomLuaEditor;
            CLuaBindEditor.CheckAddOrRemove(RT.gbUseCustomLuaEditor);
        }

        // The toggle takes the top half of row r, and iOffsetY is then r+1. The "帶入暫存" toggle goes
        // to its right at row r, the text field fills the lower half of row r (row r+1-0.5), and
        // the execute button sits at row r+1.
        m_bToggLua = GUI.Toggle(new Rect(10, 50 + iBtnHeight * iOffsetY++, iBtnWidth + 20, iBtnHeight / 2), m_bToggLua, "調用Lua", gstLblBtn);
        if (m_bToggLua) {
            m_bUseTmpObj = GUI.Toggle(new Rect(10 + iBtnWidth + 20, 50 + (iOffsetY - 1) * iBtnHeight, iBtnWidth, iBtnHeight), m_bUseTmpObj, "帶入暫存", gstLblBtn);
            m_strLuaMethodName = GUI.TextField(new Rect(10, 50 + iBtnHeight * (iOffsetY-0.5f), 300, iBtnHeight / 2), m_strLuaMethodName, gstLblBtn);
            // The typed text is split on parentheses and quotes, dropping empty pieces. For
            // example, Mod.Func("a")(5) becomes ["Mod.Func","a","5"]. Commas are not split, so
            // (1,2) stays one argument "1,2".
            string[] strTmp = subProcDbgLuaCmd(m_strLuaMethodName);
            if (GUI.Button(new Rect(10, 50 + iBtnHeight * iOffsetY++, iBtnWidth, iBtnHeight)
            , "執行", gstLblBtn)) {
                // With "帶入暫存" on, the values returned by the previous call come before the typed
                // arguments, so results can be chained. Each call's return value replaces
                // m_aryTmp, and an empty command runs nothing.
                if (m_bUseTmpObj && strTmp != null && strTmp.Length > 0) {
                    m_aryTmp = HLUA.CallMethod(null, null, strTmp[0].Trim(), subCombineObjAry(m_aryTmp, strTmp));
                } else {
                    if (strTmp != null  && strTmp.Length > 0) {
                        m_aryTmp = HLUA.CallMethod(null, null, strTmp[0].Trim(), subCombineObjAry(null, strTmp));
                    }
                }
            }
        }
    }

    private string m_strLuaMethodName = string.Empty;
    private bool m_bToggLua = false;
    private bool m_bUseTmpObj = false;
    private object[] m_aryTmp = null;
    private string[] subProcDbgLuaCmd(string strInput) {
        // An empty input gives an empty array, which the Length checks in OnGUI treat as "nothing
        // to run".
        string[] strSubAry = strInput.Split(new char[] { '(', ')', '"' }, StringSplitOptions.RemoveEmptyEntries);
        return strSubAry;
    }

    /// <summary>
    /// The first string, the function name, is dropped and the rest are trimmed. The result holds
    /// oTmp's items first, then those strings, or null when both are empty. For example, oTmp {x}
    /// with {"F"," 5 "} gives {x,"5"}.
    /// </summary>
    private object[] subCombineObjAry(object[] oTmp, string[] strAry) {
        string[] strCut = null;
        if (strAry != null && strAry.Length > 0) {
            strCut = new string[strAry.Length - 1];
            for (int iIndex = 0; iIndex < strCut.Length; iIndex++) {
                strCut[iIndex] = strAry[iIndex + 1];
            }
        }
        int iOneCount = (oTmp != null && oTmp.Length > 0) ? oTmp.Length : 0;
        int iTwoCount = (strCut != null && strCut.Length > 0) ? strCut.Length : 0;
        int iSum = iOneCount + iTwoCount;
        if (iSum <= 0) {
            return null;
        }
        object[] oAryRtn = new object[iSum];
        if (iOneCount > 0) {
            for (int iIdx = 0; iIdx < oTmp.Length; iIdx++) {
                oAryRtn[iIdx] = oTmp[iIdx];
            }
        }
        int iBase = iOneCount;
        if (iTwoCount > 0) {
            for (int iIdx = 0; iIdx < iTwoCount; iIdx++) {
                oAryRtn[iBase + iIdx] = strCut[iIdx].Trim();
            }
        }
        return oAryRtn;
    }
    #endregion

    #region All Of Lua Functions
    /// <summary>
    /// 根據模組名稱 求得實際名稱
    /// </summary>
    /// <param name="strModule"></param>
    /// <param name="strFunc"></param>
    /// <returns></returns>
    private static string GetLuaModuleName(string strModule, string strFunc) {
        // An explicit module name wins. Otherwise the module is the part of the function name
        // before its first '.', so ("", "UI.Open") gives "UI", and a name with no dot gives empty.
        // Cutting strFunc here changes only this method's own copy.
        if (!string.IsNullOrEmpty(strModule)) { return strModule; }
        if (string.IsNullOrEmpty(strFunc)) { return string.Empty; }
        if (strFunc.IndexOf(".") < 0) { return string.Empty; }
        strModule = GlobalFunc.CutStrBeforeKey(ref strFunc, ".");
        return strModule;
    }

    /// <summary>
    /// 模組名稱與Table  Hash表
    /// </summary>
    private Dictionary<string, LuaTable> mtNameTableMap = null;
    /// <summary>
    /// 模組名稱與實例化後Table  Hash表
    /// </summary>
    private Dictionary<string, LuaTable> mtNameInstTableMap = null;
    /// <summary>
    /// 完整名稱與函式 快速map
    /// </summary>
    private Dictionary<string, LuaFunction> mtFullNameFuncMap = null;
    /// <summary>
    /// Returns null before base init is done or when there is no Lua state. With no module name but
    /// a unit path, it only requires the unit and returns null. Otherwise it looks for the table in
    /// this order: cache, FindYaciTable, the state's global table, then the table returned by
    /// requiring the unit. The result goes through GetYaciTable and is cached under the module
    /// name. Finally it strips the module prefix and one '.' or '/' from strFunc by ref, so
    /// "UI.Open" becomes "Open".
    /// </summary>
    private LuaTable _checkDoModule(string strUnitPath, string strModuleName, ref string strFunc) {
        try {
            if (!RT.gbLuaBaseInitDone) { return null; }
            //取得lua管理器
            LuaFramework.LuaManager rLuaMgr = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaScriptMgr");
            if (rLuaMgr == null || rLuaMgr.CurrState == null) { return null; }
            strModuleName = GetLuaModuleName(strModuleName, strFunc);
            if (string.IsNullOrEmpty(strModuleName) && !string.IsNullOrEmpty(strUnitPath)) {
                rLuaMgr.DoRequire(strUnitPath);
                return null;
            }
            LuaTable rLuaTab = null;
            if (mtNameTableMap == null) { mtNameTableMap = new Dictionary<string, LuaTable>(); }
            if (mtNameTableMap.ContainsKey(strModuleName)) {
                rLuaTab = mtNameTableMap[strModuleName];
            }
            // A cached table is reused only while CheckLuaObj still accepts it; otherwise it is
            // looked up again and the cache entry is overwritten.
            if (!GlobalFunc.CheckLuaObj(rLuaTab)) {
                rLuaTab = HLUA.FindYaciTable(strModuleName);
            }

            if (!GlobalFunc.CheckLuaObj(rLuaTab)) {
                if (!string.IsNullOrEmpty(strModuleName)) {
                    rLuaTab = rLuaMgr.CurrState.GetTable(strModuleName, false);
                }
                if (rLuaTab == null && !string.IsNullOrEmpty(strUnitPath)) {
                    object[] U3dRtnAry = null;
                    U3dRtnAry = rLuaMgr.DoRequire(strUnitPath);
                    rLuaTab = GlobalFunc.AryObjtoT<LuaTable>(U3dRtnAry);
                }
                rLuaTab = ElvoLix.ToU3dHook.HookerFuncs.GetYaciTable(rLuaTab);
                if (!string.IsNullOrEmpty(strModuleName)
                    && rLuaTab != null) {
                    if (!mtNameTableMap.ContainsKey(strModuleName)) {
                        mtNameTableMap.Add(strModuleName, rLuaTab);
                    }
                    else {
                        mtNameTableMap[strModuleName] = rLuaTab;
                    }
                }
            }
            if (rLuaTab != null) {
                if (!string.IsNullOrEmpty(strModuleName) && strFunc.StartsWith(strModuleName, StringComparison.Ordinal)) {
                    strFunc = strFunc.Substring(strModuleName.Length);
                    if (strFunc[0].CompareTo('.') == 0 || strFunc[0].CompareTo('/') == 0) {
                        strFunc = strFunc.Remove(0, 1);
                    }
                }
            }
            return rLuaTab;
        }
        catch (Exception ex) {
            HLUA.LogError(this, ex);
            return null;
        }
    }

    /// <summary>
    /// Call Lua
    /// </summary>
    /// <param name="strUnitName"></param>
    /// <param name="strModule"></param>
    /// <param name="strFunc"></param>
    /// <param name="bCallEntityFun"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    internal object[] CallLuaMethod(string strUnitName, string strModule, string strFunc, bool bCallEntityFun, params object[] args) {
        // The cache key joins unit, module and function. ("u","M","Open",true) gives "u;M:Open"
        // and false gives "u;M;Open", so entity-style and plain calls are cached apart. bCache
        // stays true only when the function came from the cache. When no function is found, the
        // call falls back to Util.CallMethod. Any exception is logged and yields null.
        try {
            if (!RT.gbLuaBaseInitDone) { return null; }
            // strLast is a copy because _checkDoModule rewrites it by ref. The cache key and the
            // fallback call still use the original strFunc.
            string strLast = strFunc;
            LuaFunction rLuaFunc = null;
            string strMapKey = string.Format("{0};{1}{2}{3}", strUnitName, strModule
                , (bCallEntityFun ? ":" : ";"), strFunc);
            bool bCache = true;
            if (mtFullNameFuncMap != null && mtFullNameFuncMap.ContainsKey(strMapKey)) {
                rLuaFunc = mtFullNameFuncMap[strMapKey];
            }
            if (!GlobalFunc.CheckLuaObj(rLuaFunc)) {
                LuaTable rLuaTab = _checkDoModule(strUnitName, strModule, ref strLast);
                if (rLuaTab != null) {
                    rLuaFunc = rLuaTab.GetLuaFunction(strLast);
                    bCache = false;
                }
            }

            if (GlobalFunc.CheckLuaObj(rLuaFunc)) {
                if (!bCache) {
                    if (mtFullNameFuncMap == null) { mtFullNameFuncMap = new Dictionary<string, LuaFunction>(); }
                    if (!mtFullNameFuncMap.ContainsKey(strMapKey)) {
                        mtFullNameFuncMap.Add(strMapKey, rLuaFunc);
                    }
                    else {
                        mtFullNameFuncMap[strMapKey] = rLuaFunc;
                    }
                }
                return rLuaFunc.Call(args);
            }
            return LuaFramework.Util.CallMethod(strModule, strFunc, args);
        }
        catch (Exception ex) {
            HLUA.LogError(ex.Message + " trace: " + ex.StackTrace);
            return null;
        }
    }

    /// <summary>
    /// 檢查與修正下載路徑名稱
    /// 防呆程式  例如AssetBundle的URI檔名 要與其底下目標物件的名稱相同
    /// </summary>
    /// <param name="strSubDirUrl"></param>
    /// <param name="strTarObjName"></param>
    /// <returns></returns>
    private string DoFixSubUrlPathName(string strSubDirUrl, string strTarObjName) {
        // Appends the target name when the last URL segment's base name differs from it.
        // ("ui/panels","Shop.prefab") gives "ui/panels/Shop.prefab", while
        // ("ui/Shop.unity3d","Shop") is left unchanged.
        if (System.IO.Path.GetFileNameWithoutExtension(strTarObjName) != System.IO.Path.GetFileNameWithoutExtension(strSubDirUrl)) {
            if (strSubDirUrl[strSubDirUrl.Length - 1] != '/') { strSubDirUrl += "/"; }
            strSubDirUrl += strTarObjName;
        }
        return strSubDirUrl;
    }

    internal void ProxyGetObjCallDown<T>(string strObjName, string strDownPathName
        , RPubGetObjInfo rGetInfo, FGetTObjCallBack<T> fCb) where T : UnityEngine.Object {
        if (string.IsNullOrEmpty(strObjName)) { return; }
        strDownPathName = DoFixSubUrlPathName(strDownPathName, strObjName);
        // Even if starting the download fails, only a warning is logged and the waiting coroutine
        // still starts. The Lua variant returns false at this point instead.
        if (HLUA.CallDownload(strDownPathName, null, OnFailedOneProxyDown) == false) {
            HLUA.LogWarning(strDownPathName + "代理取物件失敗，呼叫下載發生錯誤");
        }
        CoroutineManager.StartCoroutineEx(GetObjCallDown(strObjName, strDownPathName, rGetInfo, fCb));
    }

    /// <summary>
    /// Shared by both loading coroutines, which set oTemp and clear it again while holding it.
    /// </summary>
    private System.Object _Lock = new System.Object();
    private IEnumerator GetObjCallDown<T>(string strObjName, string strDownPathName
     , RPubGetObjInfo rGetInfo, FGetTObjCallBack<T> fCb) where T : UnityEngine.Object {
        lock (_Lock) {
            // Polls once per frame end until the download manager no longer handles this path. A
            // path it never handled passes straight through to the load.
            while (DownloadMgr.IsHandling(strDownPathName)) {
                yield return new WaitForEndOfFrame();
            }
            //track Object~
            oTemp = HLUA.GetObject<T>(strObjName, rGetInfo.oParent, rGetInfo.oAliveBase
                , rGetInfo.strResourcesPath, rGetInfo.strEditorPath);
            // The callback gets the loaded object cast to T, which may be null if the load found
            // nothing.
            if (fCb != null) { fCb((T)oTemp); }
            oTemp = null;
        }
    }

    /// <summary>
    /// Returns true for an empty name, where there is nothing to do. It returns false when the
    /// download cannot be started, in which case no coroutine runs, and true once the coroutine is
    /// queued.
    /// </summary>
    internal bool ProxyLuaGetObjCallDown<T>(string strObjName, string strDownPathName
        , RPubGetObjInfo rGetInfo, LuaFunction fLuaFunc, object[] args) where T : UnityEngine.Object {
        if (string.IsNullOrEmpty(strObjName)) { return true; }
        strDownPathName = DoFixSubUrlPathName(strDownPathName, strObjName);
        if (HLUA.CallDownload(strDownPathName, null, OnFailedOneProxyDown) == false) {
            if (HLUA.IsDeveLogDownload) {
                HLUA.LogWarning(strDownPathName + " 代理Lua取物件失敗，呼叫下載發生錯誤");
            }
            return false;
        }
        CoroutineManager.StartCoroutineEx(GetLuaObjCallDown<T>(strObjName, strDownPathName, rGetInfo, fLuaFunc, args));
        return true;
    }

    private IEnumerator GetLuaObjCallDown<T>(string strObjName, string strDownPathName
        , RPubGetObjInfo rGetInfo, LuaFunction fLuaFunc, object[] args) where T : UnityEngine.Object {
        lock (_Lock) {
            while (DownloadMgr.IsHandling(strDownPathName)) {
                yield return new WaitForEndOfFrame();
            }
            //track Object~
            oTemp = HLUA.GetObject<T>(strObjName, rGetInfo.oParent, rGetInfo.oAliveBase
                , rGetInfo.strResourcesPath, rGetInfo.strEditorPath);
            // The Lua callback gets the object as UnityEngine.Object together with the caller's
            // extra args.
            HLUA.DoUniformCallLuaCB<UnityEngine.Object>(fLuaFunc, oTemp, args);
            oTemp = null;
        }
    }

    /// <summary>
    /// Failure callback for both proxy downloads; it only logs, and only in development mode.
    /// </summary>
    private void OnFailedOneProxyDown(string strInputName) {
        if (HLUA.IsDevelopMode) {
            HLUA.LogWarning(strInputName + "代理下載取物件 下載失敗了.");
        }
    }

    /// <summary>
    /// 清紀錄
    /// </summary>
    private void DoClearLuaRec() {
        // Clearing gbLuaBaseInitDone makes _checkDoModule and CallLuaMethod return null until
        // initialisation sets the flag again.
        HLuaBehaviour.OnLuaStateClose();
        GlobalFunc.ClearLuaRefMap<string, LuaTable>(ref mtNameTableMap);
        GlobalFunc.ClearLuaRefMap<string, LuaTable>(ref mtNameInstTableMap);
        GlobalFunc.ClearLuaRefMap<string, LuaFunction>(ref mtFullNameFuncMap);
        RT.gbLuaBaseInitDone = false;
    }

    private void ResetLua() {
        // Binding data is reset first, then the C# caches are cleared, and only then is the Lua
        // manager itself reset.
        if (HLUA.NGUILuaBind) { HLUA.NGUILuaBind.DoDataReset(); }
        DoClearLuaRec();
        AppFacade.ResetLuaManager();
    }

    public void CallLuaResetProc() {
        // In bundle mode, ResetLua runs as the callback after the version-control reset; otherwise
        // it runs at once.
        if (LuaFramework.AppConst.LuaBundleMode) {
            DownloadMgr.DoResetVerCtrl(ResetLua);
        }
        else {
            ResetLua();
        }
    }

    #endregion
}
