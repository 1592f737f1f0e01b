/*
 * Holds a serializable settings object and a static facade that lets C# code and Lua reach the
 * game's Lua runtime and its download, streaming and UI-binding managers. The facade finds or
 * creates one scene object carrying the _ElvoLix body component, caches it, and reads nearly every
 * setting through that component's HLuaBodyConfig, falling back to fixed defaults when either is
 * absent. Object loading searches the loaded scene first, then the stream manager, then Resources,
 * or hands the request to a download proxy that answers through a C# or Lua callback. URL helpers
 * build the bundle download base from the chosen base URL, scheme, country and configured
 * platform. Lua must report through LuaReportGameInitOK before scene-change notifications reach
 * Main.lua, and the Lua manager is resolved only on the thread whose id is stored in MainThreadID.
 */
using UnityEngine;
using ElvoLix;
using LuaInterface;
using ElvoLix.LuaBinder;
using Game.Utility;
using Download = ElvoLix.Download.CDownloadMgr;
using PrisaVio_DLL.DebugLog;
using System;
using System.Threading;
using UnityEngine.SceneManagement;
using LuaFramework;

/// <summary>
/// Serializable so Unity can show and store it; HLUA reads it through the body component's RT
/// field, and every HLUA getter has its own default for when no config is attached.
/// </summary>
[System.Serializable]
public class HLuaBodyConfig
{
	/// <summary>
	/// Country value whose enum name, lowercased, becomes the first half of the bundle
	/// sub-directory, e.g. a value named TW gives tw.
	/// </summary>
	public BuildNationality gNational;

	/// <summary>
	/// 是否使用開發版的檔案下載網址，如果為假吃官方網址
	/// </summary>
	public bool gbUseDeveLuaDownloadUrl;

    /// <summary>
    /// Base URL chosen when gbUseDeveLuaDownloadUrl is true; GetDownloadUrlBase normalizes it
    /// before use.
    /// </summary>
    public string gElvoLixUrlBase_Deve = string.Empty;

    /// <summary>
    /// Base URL chosen otherwise; OfficialPathInit overwrites it with a normalized copy.
    /// </summary>
    public string gElvoLixUrlBase_Offi = string.Empty;

    /// <summary>
    /// Platform the bundles are published for; PublishPlatform returns this value rather than the
    /// platform actually running, so it alone picks the URL platform directory.
    /// </summary>
    public RuntimePlatform gPlatform = RuntimePlatform.Android;

    /// <summary>
    /// True 等於 https, false 等於 http
    /// </summary>
    public bool gbUseHttpsUrl = true;

    /// <summary>
    /// 會指出此次 Bundle 的導航版本
    /// </summary>
    public string gstrPackagesVersionFileName = "PackagesVersion.txt";

    /// <summary>
	/// 是否開啟 Lua 在編輯器下的除錯模式
	/// 此取值可以在編輯器中亂動 ! 無需升版 ! 在實機中 , 必須用 API 才能修改 !
	/// </summary>
	public bool gbLuaInEditorDebugging;

    /// <summary>
    /// 是否開啟開發模式 ??? (會秀此次載入的流程訊息)
    /// 此取值可以在編輯器中亂動 ! 無需升版 ! 在實機中 , 必須用 API 才能修改 !
    /// </summary>
    public bool gbIsDevelopmentMode;

    /// <summary>
    /// 是否打開打出 Log 到螢幕以便除錯的功能
    /// </summary>
    public bool gbShowGuiDbgLog;

    /// <summary>
    /// 此功能會顯示每次抓到的 AB 檔 !! 會對抓檔造成時間延遲 !
    /// 問題追蹤完成後可以關閉 !
    /// </summary>
    public bool gbShowInstanceMsg;

    /// <summary>
    /// 是否在除錯時幫忙把管理開啟  
    /// </summary>
    public bool gbDeveLogDownload;

    /// <summary>
    /// 是否在除錯時幫忙把管理開啟 
    /// </summary>
    public bool gbDeveLogDataAbout;

    /// <summary>
    /// 是否在除錯時幫忙把管理開啟 
    /// </summary>
    public bool gbDeveLogLua_Core;

    /// <summary>
    /// 是否在除錯時幫忙把管理開啟 
    /// </summary>
    public bool gbDeveLogLua_Game;

    /// <summary>
    /// 是否在除錯時幫忙把管理開啟 
    /// </summary>
    public bool gbDeveLogLua_State;

    /// <summary>
    /// 是否在除錯時幫忙把管理開啟 
    /// </summary>
    public bool gbDeveLogLua_Table;

    /// <summary>
    /// 是否在除錯時幫忙把管理開啟 
    /// </summary>
    public bool gbDeveLogLua_Func;

    /// <summary>
    /// 針對特定Table開啟的除錯關鍵字，為空白則全開
    /// </summary>
    public string gstrDeveLuaTableNamePrefix = string.Empty;

    /// <summary>
    /// 要除錯的Func名稱前綴，為空白則全開
    /// </summary>
    public string gstrDeveLuaFuncNamePrefix = string.Empty;

    /// <summary>
    /// 是否在除錯時幫忙把管理開啟 
    /// </summary>
    public bool gbDeveLogLua_Log;

    /// <summary>
    /// 是否在除錯時幫忙把管理開啟 
    /// </summary>
    public bool gbDeveLogLua_Warn;

    /// <summary>
    /// 是否在除錯時幫忙把管理開啟 
    /// </summary>
    public bool gbDeveLogLua_Err = true;

    /// <summary>
    /// 是否要用 編輯器的內容來呼叫物件
    /// 在編輯器中會沒有 StreamingAsset
    /// 在實際執行階段不會用到
    /// </summary>
    public bool gbLoadEditorObj;

    /// <summary>
    /// 是否使用打包出來的 LocalBundle
    /// </summary>
    public bool gbLoadLocalBundle;

    /// <summary>
    /// 是否要開啟 Exel + Custom Editor
    /// </summary>
    public bool gbUseCustomLuaEditor;

    /// <summary>
    /// 遊戲在運行階段是否要用 Excel 設定來輔助 NGUI (如果通常沒必要勾)
    /// </summary>
    public bool gbLuaBindUseEditorData;

    /// <summary>
    /// 是否啟用 LUA
    /// </summary>
    public bool gbIs_LUA_Enable = true;

    /// <summary>
    /// LUA 檔案加解密的暗碼
    /// </summary>
    public string gStrLuaCipherCode = "HLUA";

    /// <summary>
    /// 是否要啟用 ZeroBrane IDE Debugger
    /// </summary>
    public bool gbZeroBraneDebuggerON;

    /// <summary>
    /// Lua 必須執行完所有的系統初始化，系統才會真正開始啟動內部的各項功能
    /// </summary>
    public bool gbLuaBaseInitDone
    {
        // HLUA.LuaReportGameInitOK sets this to true; the internal setter limits writes to this
        // assembly.
        get;
        internal set;
    }

    /// <summary>
    /// 本機pkg
    /// </summary>
    public string gstrLocalBundleRoot = string.Empty;

    /// <summary>
    /// ZeroBrane 路徑
    /// </summary>
    public string gStrZeroBraneDirPath = string.Empty;

    //Config是否有被賦值了
    public static implicit operator bool(HLuaBodyConfig exists)
    {
        // Lets callers write if (config) as a plain null-reference test; ReferenceEquals bypasses
        // any overloaded equality.
        return !ReferenceEquals(@exists, null);
    }
}

/// <summary>
/// Static entry point shared by C# and Lua; all state lives in the static fields below and in the
/// cached body component.
/// </summary>
public static class HLUA
{
    /// <summary>
    /// -1 means unset; GetLuaMgr refuses to resolve the Lua manager until this holds the managed id
    /// of the game thread and the caller runs on that thread.
    /// </summary>
    public static int MainThreadID = -1;
    public static bool IsDevePostDoLuaCheck;

    public static bool IsDeveLuaCheckSplitLine;

    /// <summary>
    /// When set, logging goes to the Unity console, GuiLog stops creating its screen logger and
    /// GetLuaMgr stops looking up the manager.
    /// </summary>
    public static bool IsShuttingDown;

    /// <summary>
    /// Cached body component that owns the managers and the config; the inst getter re-finds it
    /// when Unity's bool test reports it missing or destroyed.
    /// </summary>
    private static _ElvoLix _hlua_body;

	//--- 要改成使用全名 , 避免不同掛件命名相沖到 ...
	private static PrisaVio_DLL.DebugLog.CDebugLog m_cGUIDebugLogger;
    /// <summary>
    /// Cached after the first successful lookup and from then on returned to any caller regardless
    /// of thread.
    /// </summary>
    private static LuaManager m_cLuaMgr;
    #region Methods

    /// <summary>
    /// 呼叫LUA中已知管理器中的Function
    /// </summary>
    /// <param name="strUnitName"></param>
    /// <param name="strModule"></param>
    /// <param name="strFunc"></param>
    /// <param name="bCallEntityFun"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    public static object[] CallMethod(string strUnitName, string strModule, string strFunc, bool bCallEntityFun, params System.Object[] args)
    {
        // Without a body component there is no Lua runtime to call, so null is returned rather
        // than an empty array.
        if (!inst)
        {
            return null;
        }

        return inst.CallLuaMethod(strUnitName, strModule, strFunc, bCallEntityFun, args);
    }

    /// <summary>
    /// 呼叫LUA中已知管理器中的Function
    /// </summary>
    /// <param name="strUnitName"></param>
    /// <param name="strModule"></param>
    /// <param name="strFunc"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    public static object[] CallMethod(string strUnitName, string strModule, string strFunc, params System.Object[] args)
    {
        // Forwards with bCallEntityFun set to false.
        return CallMethod(strUnitName, strModule, strFunc, false, args);
    }

    /// <summary>
    /// 先從 Stream 取 Prefab，取不到再從 Resources 取
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="strObjName"></param>
    /// <param name="oAliveBase"></param>
    /// <param name="strResourcesPath"></param>
    /// <param name="strEditorPath"></param>
    /// <returns></returns>
    public static T GetPrefab<T>(string strObjName, UnityEngine.Object oAliveBase = null, string strResourcesPath = null, string strEditorPath = null)
        where T : UnityEngine.Object
    {
        // A null or empty name loads nothing.
        if (string.IsNullOrEmpty(strObjName))
        {
            return null;
        }

        T ts = null;
        // The stream manager is tried first; Resources is consulted only when the stream lookup
        // left ts null.
        if (_subLoadPrefabFromStream<T>(strObjName, oAliveBase, ref ts))
        {
            return ts;
        }
        //Stream抓不到才往下做
        if (_subLoadPrefabFromResources<T>(strObjName, strResourcesPath, ref ts))
        {
            return ts;
        }
        // Null here when neither the stream manager nor Resources produced the object.
        return ts;
    }

    public static T GetPrefab<T>(string strObjName, string strResourcesPath = null, string strEditorPath = null)
        where T : UnityEngine.Object
    {
        return GetPrefab<T>(strObjName, null, strResourcesPath, strEditorPath);
    }

    /// <summary>
    /// 先從場景中找物件，找不到再取 Prefab 並產生出來
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="strObjName"></param>
    /// <param name="oParent"></param>
    /// <param name="oAliveBase"></param>
    /// <param name="strResourcesPath"></param>
    /// <param name="strEditorPath"></param>
    /// <returns></returns>
    public static T GetObject<T>(string strObjName, UnityEngine.GameObject oParent,
                                 UnityEngine.Object oAliveBase = null, string strResourcesPath = null, string strEditorPath = null)
        where T : UnityEngine.Object
    {
        // GameObjects get extra handling below: a child search in the scene and instantiation of a
        // found prefab; other types are returned as found.
        bool _isGameObj = typeof(T) == typeof(UnityEngine.GameObject);

        //首先要做的是，先從現有的 World 物件中檢查是否有已經捏出來的物件
        T[] _objs = UnityEngine.Object.FindObjectsOfType<T>();
        // An exact name match on any loaded object of type T wins first, e.g. a GameObject named
        // Panel is returned before any children are searched for Panel.
        if (_objs != null && _objs.Length > 0)
        {
            for (int _i = 0; _i < _objs.Length; _i++)
            {
                if (_objs[_i].name == strObjName)
                {
                    return _objs[_i];
                }
			}
			if (_isGameObj)
			{
				// Second pass for GameObjects: each found object's hierarchy is searched by name
				// through FindObjChild, and the first hit is returned.
				for (int _i = 0; _i < _objs.Length; _i++)
				{
					var _tar = GlobalFunc.FindObjChild(_objs[_i] as GameObject, strObjName, true);
					if (_tar)
					{
						return _tar as T;
					}
				}
			}
		}

		//反之，對應的物件必須是已經被放在已經被載入的AB中，所以必須是要被抓出來的那個Prefab
		T _prefab = HLUA.GetPrefab<T>(strObjName, oAliveBase: oAliveBase, strResourcesPath: strResourcesPath, strEditorPath: strEditorPath);
        // Nothing in the scene matched, so GetPrefab above is used (stream manager, then
        // Resources).
        T _oTar = null;

        if (_prefab)
        {
            if (_isGameObj)
            {
                // A GameObject prefab is handed to LoadGameObj with oParent and that result is
                // returned; a non-GameObject asset is returned as loaded.
                _oTar = GlobalFunc.LoadGameObj(_prefab as GameObject, oParent) as T;
            }
            else
            {
                return _prefab;
            }
        }
        // Null when neither the scene nor any load source had the object.
        return _oTar;
    }

    public static T GetObject<T>(string strObjName)
        where T : UnityEngine.Object
    {
        return GetObject<T>(strObjName, null);
    }

    /// <summary>
    /// 這個只給 Call Back 的，不給lu傻瓜 !!
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="strObjName"></param>
    /// <returns></returns>
    public static T LoadObj_Cs<T>(string strObjName,
        ElvoLix.FGetTObjCallBack<T> fCb, bool bCallDownload, string strUrlSubDirName = null,
        UnityEngine.Object oAliveBase = null, UnityEngine.GameObject oParent = null, string strResourcesPath = null, string strEditorPath = null)
        where T : UnityEngine.Object
    {
        T _rtT = null;
        // With bCallDownload the lookup is deferred: ProxyGetObjCallDown receives the name,
        // sub-directory and an RPubGetObjInfo bundling the load options, the result reaches the
        // caller only through fCb, and this method returns null at once.
        if (bCallDownload)
        {
            // A null sub-directory is passed on as an empty string.
            if (strUrlSubDirName == null) strUrlSubDirName = string.Empty;

            RPubGetObjInfo _info = new RPubGetObjInfo(oAliveBase, oParent, strResourcesPath, strEditorPath);

            inst.ProxyGetObjCallDown<T>(strObjName, strUrlSubDirName, _info, fCb);

            return null;
        }
        else
        {
            // Synchronous path: the callback fires only when the object is found, so a miss is
            // signalled solely by the null return.
            _rtT = GetObject<T>(strObjName, oParent, oAliveBase, strResourcesPath, strEditorPath);
            if (_rtT != null)
            {
                if (fCb != null)
                {
                    fCb(_rtT);
                }
                return _rtT;
            }
        }
        return _rtT;
    }

    public static T LoadObj_Cs<T>(string strObjName, ElvoLix.FGetTObjCallBack<T> fCb, string strUrlSubDirName) where T : UnityEngine.Object
    {
        // This short form always takes the download branch, so it always returns null and the
        // object arrives through fCb.
        return LoadObj_Cs<T>(strObjName, fCb, true, strUrlSubDirName);
    }

    public static object[] LoadObj_Lua<T>(string strObjName, LuaInterface.LuaFunction fLuaFunc, bool bCallDownload, string strUrlSubDirName = null,
        UnityEngine.Object oAliveBase = null, UnityEngine.GameObject oParent = null, string strResourcesPath = null, string strEditorPath = null, object[] args = null)
        where T : UnityEngine.Object
    {
        // No body component: null is returned and the Lua callback is never called.
        if (!inst) return null;

        T _return = null;
        bool _callDown = false;
        if (bCallDownload)
        {
            if (strUrlSubDirName == null) strUrlSubDirName = string.Empty;

            RPubGetObjInfo _info = new RPubGetObjInfo(oAliveBase, oParent, strResourcesPath, strEditorPath);

            // The proxy reports whether it took over the request; when it returns false the object
            // is looked up synchronously below instead.
            _callDown = inst.ProxyLuaGetObjCallDown<T>(strObjName, strUrlSubDirName, _info, fLuaFunc, args);
        }

        if (!_callDown)
        {
            _return = GetObject<T>(strObjName, oParent, oAliveBase, strResourcesPath, strEditorPath);
            if (_return != null)
            {
                // The Lua callback's return values become this method's result; a miss returns
                // null without calling Lua.
                return DoUniformCallLuaCB<T>(fLuaFunc, _return, args);
            }
        }
        return null;
    }

    public static object[] LoadObj_Lua<T>(string strObjName, string strUrlSubDirName, UnityEngine.GameObject oParent, string strResourcesPath, string strEditorPath, LuaInterface.LuaFunction fLuaCB, object[] args) where T : UnityEngine.Object
    {
        // Always requests the download branch, with no alive-base object.
        return LoadObj_Lua<T>(strObjName, fLuaCB, true, strUrlSubDirName, null, oParent, strResourcesPath, strEditorPath, args);
    }

    public static object[] DoUniformCallLuaCB<T>(LuaInterface.LuaFunction fLuaFun, T tObj, object[] args)
    {
        // No callback means no call and a null result.
        if (fLuaFun == null) return null;

        // The loaded object goes first, then the caller's extra arguments in order, e.g. args {5,
        // "x"} gives {obj, 5, "x"}; null args gives a one-element array holding only the object.
        object[] _params = null;

        if (args == null)
        {
            _params = new object[1];
        }
        else
        {
            _params = new object[args.Length + 1];
        }

        _params[0] = tObj;

        if (args != null)
        {
            for (int _i = 0; _i < args.Length; _i++)
            {
                _params[_i + 1] = args[_i];
            }
        }


        return fLuaFun.Call(_params);
    }

    /// <summary>
    /// 檢察所有的管理器是否都存在。
    /// </summary>
    public static bool DoRunTimeCreate(HLuaBodyConfig cConf, bool bReset = false)
    {
        // True only when the component was added during this call, which keeps a freshly created
        // body from being reset.
        bool _bthisCreated = false;
        // Finds or creates a single "ElvoLix_Main" object carrying the body component, reusing an
        // existing object and component when they are found.
        if (!_hlua_body)
        {
            GameObject g = GameObject.Find(@"ElvoLix_Main");
            if (!g)
            {
                g = new GameObject(@"ElvoLix_Main");

                g.transform.localPosition = Vector3.zero;
                g.transform.localScale = Vector3.one;
                g.transform.localRotation = Quaternion.identity;
            }

            _hlua_body = g.GetComponent<_ElvoLix>();
            if (!_hlua_body)
            {
                _hlua_body = g.AddComponent<_ElvoLix>();
                _bthisCreated = true;
            }
        }

        // A null config leaves the component's existing RT in place, so later calls may pass null.
        if (cConf != null)
        {
            _hlua_body.RT = cConf;
        }

        if (!_bthisCreated)
        {
            // bReset only acts on a body that already existed, e.g. a second call with bReset true
            // runs ResetLUA, while the call that added the component does not.
            if (bReset)
            {
                ResetLUA();
            }
        }

        return _hlua_body != null;
    }

    public static bool CallDownload(string strSubDirPathName)
    {
        // Default option with no success or failure callbacks.
        return CallDownload(strSubDirPathName, null, null, ElvoLix.Download.E_DownloadOption.Default);
    }

    public static bool CallDownload(string strSubDirPathName, FDnlCallBack fCbSucc, FStrProcOfVoid fCbFailed = null,
        ElvoLix.Download.E_DownloadOption eOpt = ElvoLix.Download.E_DownloadOption.Default)
    {
        // Fails with a warning when the body or its download manager is missing; otherwise the
        // manager's RegisterDownload result is returned as is.
        if (!inst || !inst.DownloadMgr)
        {
            LogWarning("警告: " + strSubDirPathName + "無法下載，因為下載管理尚未建立..");
            return false;
        }

        return inst.DownloadMgr.RegisterDownload(strSubDirPathName, fCbSucc, fCbFailed, eOpt);
    }

    public static bool CancelDownload(string strSubDirPathName)
    {
        // No manager means nothing to cancel, which is reported as success.
        if (!inst || !inst.DownloadMgr)
        {
            return true;
        }

        return inst.DownloadMgr.CancelOneDownload(strSubDirPathName);
    }

    public static void Log(object oMsg)
    {
        // Outside play mode or during shutdown messages go to the Unity console; in play mode they
        // go only to the on-screen logger.
        if (!Application.isPlaying || IsShuttingDown)
        {
            Debug.Log(oMsg);
            return;
        }

        if (GuiLog)
        {
            GuiLog.AddLog(oMsg.ToString());
        }
    }

    public static void LogWarning(object oWarning)
    {
        if (!Application.isPlaying || IsShuttingDown)
        {
            Debug.LogWarning(oWarning);
            return;
        }

        if (GuiLog)
        {
            GuiLog.AddWarningLog(oWarning.ToString());
        }
    }

    public static void LogError(object oErr)
    {
        if (!Application.isPlaying || IsShuttingDown)
        {
            Debug.LogError(oErr);
            return;
        }

        if (GuiLog)
        {
            GuiLog.AddErrLog(oErr.ToString());
        }
    }

    public static void LogError(object oSrc, Exception E)
    {
        if (!Application.isPlaying || IsShuttingDown)
        {
            // The console form flattens the source, exception message and stack trace into one
            // line.
            Debug.LogError(oSrc.ToString() + ": " + E.Message + " trace: " + E.StackTrace);
            return;
        }

        if (GuiLog)
        {
            GuiLog.AddErrLog(oSrc, E);
        }
    }
    #endregion

    #region Properties

    internal static PrisaVio_DLL.DebugLog.CDebugLog GuiLog
    {
        get
        {
            // Created on first use in play mode and kept across scene loads by DontDestroyOnLoad;
            // outside play mode or during shutdown nothing is created and null is returned.
            if (m_cGUIDebugLogger == null)
            {
                if (!Application.isPlaying || IsShuttingDown)
                {
                    return null;
                }

                m_cGUIDebugLogger = G_ScreenLog.CreateOneDebugLog("ElvoLixScreenDebugShow", 5, 10);
                GameObject.DontDestroyOnLoad(m_cGUIDebugLogger.gameObject);
            }
            return m_cGUIDebugLogger;
        }
    }

    internal static void DestroyGuiLog()
    {
        if (!m_cGUIDebugLogger)
        {
            return;
        }

        // Destroys the logger's GameObject through DestroyAndGC with all three flags false.
        GlobalFunc.DestroyAndGC(m_cGUIDebugLogger.gameObject, false, false, false);
    }

    private static E_BundlePlatform TranslateCurrentPlatform(bool bUseEditor)
    {
        // Switches on the configured PublishPlatform: OSX players count as iOS, the Windows editor
        // counts as Windows, and any unlisted platform gives None.
        switch (PublishPlatform)
        {
            case RuntimePlatform.Android:
                return E_BundlePlatform.Android;

            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.IPhonePlayer:
                return E_BundlePlatform.iOS;

            case RuntimePlatform.WebGLPlayer:
                return E_BundlePlatform.webGL;

            case RuntimePlatform.WindowsWebPlayer:
                return E_BundlePlatform.webPlayer;

            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
                return E_BundlePlatform.Windows;
        }

        return E_BundlePlatform.None;
    }

    private static string GetPlatformToUrlDir(bool bUseEditor)
    {
        E_BundlePlatform _plat = TranslateCurrentPlatform(bUseEditor);


        // Windows and None fall to the default case, so they also produce android; e.g. a
        // configured IPhonePlayer gives ios.
        switch (_plat)
        {
            case E_BundlePlatform.iOS:
                {
                    return "ios";
                }

            case E_BundlePlatform.webGL:
                {
                    return "webgl";
                }
            case E_BundlePlatform.webPlayer:
                {
                    return "web";
                }

            default:
                return "android";
        }


    }

    private static LuaManager GetLuaMgr()
    {
        if (m_cLuaMgr == null)
        {
            //非遊戲執行緒不能動 HLUA ...
            if ((MainThreadID < 0) ||
                Thread.CurrentThread.ManagedThreadId != MainThreadID)
                return null;

            // During shutdown no lookup happens and null is returned.
            if (!IsShuttingDown)
            {
                // Fetched from AppFacade under the key LuaScriptMgr; a null result is simply
                // looked up again on the next call.
                m_cLuaMgr =
                    LuaManagersEntry.GetManager<LuaManager>(@"LuaScriptMgr");
            }
        }
        return m_cLuaMgr;
    }
    #endregion

    #region Internals

    private static bool _subLoadPrefabFromEditor<T>(string strObjName, string strEditorPath, ref T tTar)
        where T : UnityEngine.Object
    {
        return tTar != null;
    }

    private static bool _subLoadPrefabFromResources<T>(string strObjName, string strRscPath, ref T tTar)
        where T : UnityEngine.Object
    {
        // An object already found by an earlier source short-circuits the load.
        if (tTar)
        {
            return true;
        }

        if (strRscPath == null) strRscPath = string.Empty;
        // A null folder is treated as empty; DoDirPathFixTail prepares the folder before the
        // object name is appended to it directly.
        strRscPath = GlobalFunc.DoDirPathFixTail(strRscPath);

        // Resources.Load gives null for a missing asset or one of another type, which becomes the
        // false result.
        tTar = UnityEngine.Resources.Load<T>(strRscPath + strObjName);
        return tTar != null;
    }

    private static bool _subLoadPrefabFromStream<T>(string strObjName, UnityEngine.Object oAliveBase, ref T tTar)
        where T : UnityEngine.Object
    {
        if (tTar)
        {
            return true;
        }

        // No body or no stream manager leaves tTar null and reports failure, so GetPrefab falls
        // through to Resources.
        if (!inst) return false;

        var _mgr = inst.StreamMgr;
        if (_mgr)
        {
            tTar = _mgr.LoadTObjInStream<T>(strObjName, oAliveBase);
        }

        return tTar != null;
    }

    private static T TryLoadEditorObj<T>(string strObjName, GameObject oParent, string strEditorPath)
        where T : UnityEngine.Object
    {
        T _tar = null;

        bool _isGameObj = typeof(T) == typeof(GameObject);

        if (_subLoadPrefabFromEditor<T>(strObjName, strEditorPath, ref _tar))
        {
            if (_isGameObj)
                return GlobalFunc.LoadGameObj(_tar as GameObject, oParent) as T;
            else
                return _tar;
        }
        return null;
    }
    #endregion

    #region Events (for API -> LUA)

    public static void DoAfterChangeScene(int iLevel)
    {
        if (!inst) return;

        // Order is stream manager refresh, then UI binding refresh, then Lua; the Lua hook runs
        // only when Lua is enabled and LuaReportGameInitOK has been received.
        if (inst.StreamMgr)
        {
            inst.StreamMgr.OnAfterChangeSceneRefreshAll();
        }

        if (inst.nguiToLuaMgr)
        {
            inst.nguiToLuaMgr.DoRefreshRTBind();
        }

        if (HLUA.IsLuaEnable && HLUA.LuaBaseInitDone)
        {
            // Main.lua's OnLevelWasLoaded receives the new level's build index as its single
            // argument; strModule is passed as null.
            HLUA.CallMethod("Main.lua", null, "OnLevelWasLoaded", iLevel);
        }
    }

    #endregion

    #region MonoBehaviors

    private static _ElvoLix inst
    {
        get
        {
            // Falls back to a scene-wide FindObjectOfType search when nothing is cached or the
            // cached component was destroyed; the result can still be null.
            if (!_hlua_body)
            {
                _hlua_body = UnityEngine.Object.FindObjectOfType<_ElvoLix>();
            }

            return _hlua_body;
        }
    }

    private static HLuaBodyConfig instRT
    {
        get
        {
            // Null when either the body or its config is absent; every settings getter below
            // checks this and returns its own default.
            if (!inst) return null;

            return inst.RT;
        }
    }
    #endregion

    #region API to LUA
    public static bool IsDevelopMode
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbIsDevelopmentMode;
        }
    }

    public static bool ShowInstanceMsg
	{
		get
		{
			if (!instRT) return false;
			return instRT.gbShowInstanceMsg;
		}
	}

    public static bool luaPatchON
    {
        get
        {
            // Reads AppConst.UpdateMode; the double negation leaves the value unchanged.
            return !!LuaFramework.AppConst.UpdateMode;
        }
    }

    public static bool CustomEditorON
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbUseCustomLuaEditor;
        }
    }

    public static bool UseEditorLuaBinderData
    {
        get
        {
            return false;
        }

        set
        {
            if (!instRT) return;
            instRT.gbLuaBindUseEditorData = value;
        }
    }

    public static bool EnableZeroBraneDebug
    {
        get
        {
            return false;
        }
    }

    public static string ZeroBraneDirPath
    {
        get
        {
            if (!instRT) return string.Empty;
            return instRT.gStrZeroBraneDirPath;
        }
    }

    public static bool ShowGuiLogOnScreen
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbShowGuiDbgLog;
        }
    }

    public static bool UseDeveLuaUrl
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbUseDeveLuaDownloadUrl;
        }
    }

    public static string C_CommUrlHead
    {
        get
        {
            // Scheme prefixes are lowercase so DoUrlDirPathFix can search lowercased paths with
            // them; with no config the scheme defaults to http.
            if (!instRT)
            {
                return "http://";
            }
            else
            {
                return instRT.gbUseHttpsUrl ? "https://" : "http://";
            }
        }
    }

    public static string PkgVerFileName
    {
        get
        {
            // Covers both a missing config and a config whose file name was cleared, using the
            // same name as the field initializer.
            if( !instRT || string.IsNullOrEmpty( instRT.gstrPackagesVersionFileName ) )
            {
                return "PackagesVersion.txt";
            }

            return instRT.gstrPackagesVersionFileName;
        }
    }

    /// <summary>
    /// 是否要開啟編輯器內檔案
    /// 編輯器中會使用 Project 中的資料做為執行檔
    /// 免於實機做 lua  檔執行測試 , 提升開發效率
    /// 實際產品時該通常為假 !! (如果由API串接的話是真)
    /// </summary>
    public static bool UseEditorLuaSource
    {
        get
        {
            if (!instRT) return false;

            return instRT.gbLuaInEditorDebugging;
        }
    }

    /// <summary>
    /// 是否要強制使用編輯器的 StreamingAsset 資料
    /// 在編輯器 -> 會使用 project folder
    /// 在執行階段 -> 無用處 !
    /// </summary>
    public static bool UseEditorAssets
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 是否要開啟檢查本機 Bundle 的功能
    /// 此選項一定要於執行階段 (Run time) 時啟用
    /// 會檢察對應的 Platform 資訊是否已經被打包好
    /// 如果沒有把包打好 ->  編輯器中沒有  StreamingAsset
    ///                     但有 UtilityServer 中的 Library/LuaBundle 可以做實驗
    /// </summary>
    public static bool UseLocalBundle
    {
        get
        {
            return false;
        }
    }

    public static string LoacBundlePathRoot
    {
        get
        {
            return Application.persistentDataPath;
        }
    }

    public static BuildNationality PublishCountry
    {
        get
        {
            // Without config the enum's default value is used, which then also drives
            // GetBundleBaseSubDirName.
            return !instRT ? 
                default(BuildNationality) :
                instRT.gNational;
        }
    }

    public static RuntimePlatform PublishPlatform
    {
        get
        {
            // Without config Android is assumed, which maps to the android URL directory.
            return !instRT ? RuntimePlatform.Android : instRT.gPlatform;
        }
    }

    /// <summary>
    /// LUA 檔案加解密的暗碼
    /// </summary>
    public static string LuaCipherCode
    {
        get
        {
            // Without config the same string as the field initializer is returned.
            return !instRT ? "HLUA" : instRT.gStrLuaCipherCode;
        }
    }

    public static bool IsDeveLogDownload
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbDeveLogDownload;
        }
    }

    public static bool IsDeveLogDataAbout
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbDeveLogDataAbout;
        }
    }

    public static bool IsDeveLogLuaCore
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbDeveLogLua_Core;
        }
    }

    public static bool IsDeveLogLuaGame
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbDeveLogLua_Game;
        }
    }

    public static bool IsDeveLogLuaState
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbDeveLogLua_State;
        }
    }

    public static bool IsLogLuaTable(object o)
    {
        // Table logging must be switched on; with an empty keyword string every table is then
        // logged.
        if (!instRT || !instRT.gbDeveLogLua_Table)
        {
            return false;
        }
        
        if (string.IsNullOrEmpty(instRT.gstrDeveLuaTableNamePrefix))
        {
            return true;
        }

        string _strName = string.Empty;
        LuaTable _t = null;

        // The name comes from a string argument directly, or from the name field of a LuaTable, or
        // of the table a LuaFunction's CheckLuaTable returns; any other argument type leaves the
        // name empty.
        if (o is string)
        {
            _strName = Convert.ToString(o);
        }
        else if (o is LuaFunction)
        {
            LuaFunction _f = o as LuaFunction;
            _t = _f.CheckLuaTable();

            if (_t != null && _t["name"] != null)
            {
                _strName = Convert.ToString(_t["name"]);
            }
        }
        else if (o is LuaTable)
        {
            _t = o as LuaTable;

            if (_t != null && _t["name"] != null)
            {
                _strName = Convert.ToString(_t["name"]);
            }
        }


        // When a keyword is set, a table without a readable name is never logged.
        if (string.IsNullOrEmpty(_strName))
        {
            return false;
        }


        // Tests whether the configured keyword string contains the name, ignoring case, e.g.
        // keyword PlayerBag matches a table named bag but not one named PlayerBagItem.
        return instRT.gstrDeveLuaTableNamePrefix.ToLower().Contains(_strName.ToLower());
    }

    public static bool IsLogLuaFunc(string strFuncName)
    {
        if (!instRT || !instRT.gbDeveLogLua_Func)
        {
            return false;
        }

        if (string.IsNullOrEmpty(instRT.gstrDeveLuaFuncNamePrefix))
        {
            return true;
        }

        // Same containment test on the function name; strFuncName must be non-null once a keyword
        // is set, since ToLower is called on it.
        return instRT.gstrDeveLuaFuncNamePrefix.ToLower().Contains(strFuncName.ToLower());
    }

    public static bool IsDeveLuaLog
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbDeveLogLua_Log;
        }
    }

    public static bool IsDeveLuaWarn
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbDeveLogLua_Warn;
        }
    }

    public static bool IsDeveLuaErr
    {
        get
        {
            // Defaults to true without config, matching the field initializer, so Lua errors are
            // logged unless switched off.
            if (!instRT) return true;
            return instRT.gbDeveLogLua_Err;
        }
    }

    public static bool IsCustomLuaEditing
	{
		get
		{
			return CLuaBindEditor.IsEditing;
		}
	}

    public static bool LuaBaseInitDone
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbLuaBaseInitDone;
        }
    }

    public static bool IsLuaEnable
    {
        get
        {
            if (!instRT) return false;
            return instRT.gbIs_LUA_Enable;
        }
    }

    public static bool IsLuaReady
    {
        get
        {
            // Both conditions must hold; a disabled Lua stays not ready even after the init
            // report.
            return IsLuaEnable && LuaBaseInitDone;
        }
    }

    public static AppFacade LuaManagersEntry
    {
        get
        {
            return AppFacade.Instance;
        }
    }

    public static LuaFramework.LuaManager Runtime_LuaMgr
    {
        get
        {
            // Subject to GetLuaMgr's main-thread and shutdown rules, so it can return null.
            return GetLuaMgr();
        }
    }

    public static Download DownloadMgr
    {
        get
        {
            if (!inst) return null;
            return inst.DownloadMgr;
        }
    }

    public static CStreamManager StreamMgr
    {
        get
        {
            if (!inst) return null;
            return inst.StreamMgr;
        }
    }

    /// <summary>
    /// 取 LUA 與 NGUI 橋梁的真實資訊
    /// </summary>
    public static CLuaBindManager NGUILuaBind
    {
        get
        {
            if (!inst) return null;
            return inst.nguiToLuaMgr;
        }
    }
    #endregion
    /// <summary>
    /// 用目前的平台ID取得 需要組 URL 的部分 !
    /// </summary>
    /// <returns></returns>
    public static string GetBundleBaseSubDirName(bool bUseEditorBuildTarget = false)
    {
        // Lowercased country enum name, a dot, then the platform directory, e.g. a country value
        // named TW with a configured Android platform gives tw.android.
        return HLUA.PublishCountry.ToString().ToLower() + "." + HLUA.GetPlatformToUrlDir(bUseEditorBuildTarget);
    }

    /// <summary>
    /// 各地區在 Download Manager 中要長這樣 http://cdn.example/game/0001/tw.android/Canvases/a004_chat_canvas_1334p
    /// </summary>
    /// <param name="strUrlBase"></param>
    public static void OfficialPathInit(string strUrlBase)
    {
        // Ignored without config or with an empty base, leaving the previous official URL in
        // place.
        if (!instRT || string.IsNullOrEmpty(strUrlBase)) return;

        instRT.gElvoLixUrlBase_Offi = DoUrlDirPathFix(strUrlBase);
    }

    /// <summary>
    /// 必須取得下載檔案的 URL . 
    /// </summary>
    /// <returns></returns>
    public static string GetDownloadUrlBase()
    {
        // Without config the loopback default is returned as is, with no country or platform
        // sub-directory.
        if (!instRT) return @"http://127.0.0.1/";

        // The dev base when the dev flag is set, otherwise the official one; an empty choice falls
        // back to the loopback default.
        string _retUrl = HLUA.UseDeveLuaUrl ? instRT.gElvoLixUrlBase_Deve : instRT.gElvoLixUrlBase_Offi;

        if (string.IsNullOrEmpty(_retUrl)) _retUrl = @"http://127.0.0.1/";

        _retUrl = DoUrlDirPathFix(_retUrl);

        _retUrl = _retUrl + HLUA.GetBundleBaseSubDirName() + "/";

        return _retUrl;
    }

    public static string DoUrlDirPathFix(string strPath, bool bFixHead = true)
    {
        if (string.IsNullOrEmpty(strPath)) return strPath;

        if (bFixHead)
        {
            //http:// // 於某些環境會不正常 ??? 
            int _cutPos = strPath.ToLower().IndexOf(HLUA.C_CommUrlHead);
            if (_cutPos > 0)
            {
                strPath = strPath.Substring(_cutPos, strPath.Length - _cutPos);
            }

            _cutPos = strPath.ToLower().IndexOf(HLUA.C_CommUrlHead);
            if (_cutPos < 0)
            {
                string _aheadHttp = !instRT ? "https://" : instRT.gbUseHttpsUrl ? "http://" : "https://";

                _cutPos = strPath.ToLower().IndexOf(_aheadHttp);

                if (_cutPos == 0)
                {
                    strPath = strPath.Substring(_cutPos + _aheadHttp.Length, strPath.Length - _aheadHttp.Length);
                }

                strPath = HLUA.C_CommUrlHead + strPath;
            }
        }
        // The tail is normalized even when bFixHead is false.
        strPath = GlobalFunc.DoDirPathFixTail(strPath);

        return strPath;
    }

    public static int GetCurrentSceneBuildIdx()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public static void NotifyLUA(GameObject oGo, EventType eveType)
    {
        // Without a UI binding manager the event is dropped.
        if (!NGUILuaBind) return;

        // The Unity event type is mapped to a trigger way, and the binding manager then calls
        // whatever Lua function is linked to that object and trigger.
        E_EventTrigWay _trigWay = CBindFunc.GetTrigWayByEveType(eveType);

        NGUILuaBind.TryCallObjLinkFunc(oGo, _trigWay);
    }

    public static void ResetLUA()
    {
        if (!inst) return;

        inst.CallLuaResetProc();
    }

    public static void SetEditorObj(GameObject oGo, EventType eveType)
    {
        CLuaBindEditor _editor = CLuaBindEditor.Instance;
        // Without an editor instance the event is dropped.
        if (!_editor) return;

        // Only mouse move (hover) and mouse up (click) are forwarded; every other event type is
        // ignored.
        switch (eveType)
        {
            case EventType.MouseMove:
                {
                    _editor.DoChangeHovered(oGo);
                }
                break;
            case EventType.MouseUp:
                {
                    _editor.DoChangeClicked(oGo);
                }
                break;
        }
    }

    public static void LuaReportGameInitOK()
    {
        // Without config the report is lost and LuaBaseInitDone stays false, which keeps
        // DoAfterChangeScene from calling Lua.
        if (instRT)
        {
            instRT.gbLuaBaseInitDone = true;
        }
    }

    //--------------------------------------------------------------------

    private static LuaFunction _tabFindFun;

    public static void RegTableFindMethod(LuaFunction fFun)
    {
        // A null function is ignored and any earlier registration is kept.
        if (fFun == null) return;

        _tabFindFun = fFun;
    }

    public static LuaTable FindYaciTable(string strTableName)
    {
        // Before a lookup function is registered every search returns null.
        if (_tabFindFun == null)
        {
            return null;
        }

        object[] _nRtn = _tabFindFun.Call(strTableName);
        // Only the first value returned by the Lua function is used, converted to LuaTable by
        // AryObjtoT.
        LuaTable _nTar = Game.Utility.GlobalFunc.AryObjtoT<LuaTable>(_nRtn, 0);

        return _nTar;
    }
    //--------------------------------------------------------------------

}
