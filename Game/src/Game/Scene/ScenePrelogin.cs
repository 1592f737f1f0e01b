/*
 * Runs the pre-login boot sequence and then hands off to the "login" scene. OnSceneSwitched starts
 * the PreloginDo coroutine, which runs its steps strictly in order: reset, resource design tables,
 * network check, version, optional Lua runtime, asset bundles, the "platformlobby" split bundle,
 * global panel, design data, then Lua design data. Each step helper logs a trace point, updates
 * the shared loading-bar text and forwards a completion callback to a manager singleton. The
 * coroutine polls a local flag that the callback sets. SetServerEnable turns server-sent switches
 * into client flags partway through, and AllDone hides the loading bar and switches scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.Gui;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Conf;
using Game.Gui;
using Game.Project.Manager;
using Game.Project;
using Game.Project.Data;
using Game.Form.Table;

using UnityEngine;

using TitanUtil;

namespace Game.Scene
{
    public sealed class ScenePrelogin : SceneBase
    {
        /// <summary>
        /// Resolved once when the class is initialised, so every instance shares the same
        /// SceneGlobal (logo flag, loading bar, popups, lock panel).
        /// </summary>
        static SceneGlobal GlobalInst = SingletonBase<SceneGlobal>.Instance;

        protected override void OnSceneAwake()
        {
            // The logo stays up until LoadResourcesDesignTable clears this flag.
            GlobalInst.ShowLogo = true;
        }
        
        protected override void OnSceneStart()
        {
            // This scene has nothing of its own to load, so it reports full progress at once
            // before enabling itself through the SceneManager.
            Progress = 1.0f;
            SingletonBase<SceneManager>.Instance.EnableScene();
            DisableRotatePortrait();
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
        }
        
        protected override void OnSceneDisabled()
        {
        }

        protected override void OnSceneDestroy()
        {
        }
        
        protected override void OnScenePreload()
        {
        }

        protected override void OnSceneSwitched()
        {
            // Registering Init as the pre-login error callback means that if LoginManager invokes
            // it, a fresh PreloginDo starts from ResetAll.
            SingletonBase<LoginManager>.Instance.PreLoginErrorCb = Init;
            // Touch is called for its side effect on the BillingManager singleton, before the
            // sequence starts.
            SingletonBase<BillingManager>.Touch();
            Init();
        }
                
        private void Init()
        {
            this.StartCoroutine(PreloginDo());
        }

        /// <summary>
        /// Each region uses the same pattern: a local done flag, a call that gets a lambda setting
        /// it, and a loop yielding one frame until it is set. This works whether the callback fires
        /// immediately or frames later. The next step starts only after the previous callback has
        /// fired.
        /// </summary>
        private IEnumerator PreloginDo()
        {            
            GlobalInst.PanelLoadingBar.ShowLoading();

			#region ResetAll
			bool ResetAllDone = false;
			SingletonBase<LoginManager>.Instance.ResetAll(() => {ResetAllDone = true;});
			while (!ResetAllDone) {yield return null;}
			#endregion
            
			#region LoadResourcesDesignTable
			bool LoadResourcesDesignTableDone = false;
			LoadResourcesDesignTable(()=>{LoadResourcesDesignTableDone = true;});
			while (!LoadResourcesDesignTableDone) {yield return null;}
			#endregion

			#region ShowServerMsg
            bool isShowServerMsg = Convert.ToBoolean(ClientPrefs.ShowServerMsg);
            isShowServerMsg = false;
            if(isShowServerMsg){
	            bool ShowServerMsgDone = false;
	            ShowServerMsg(()=>{ShowServerMsgDone = true;});
	            while (!ShowServerMsgDone) {yield return null;}
            }
			#endregion

			#region CheckNetworkActive
			bool CheckNetworkActiveDone = false;
			CheckNetworkActive(()=>{CheckNetworkActiveDone = true;});
			while (!CheckNetworkActiveDone) {yield return null;}
			#endregion

			#region LoadVersion
			bool LoadVersionDone = false;
			LoadVersion(()=>{LoadVersionDone = true;});
			while (!LoadVersionDone) {yield return null;}
			#endregion
			
			if(ZENROTOR.RunLua)
			{
				#region LoadLua
				// LoadLua is retried once per frame until HLUA.DoRunTimeCreate reports success.
				// The loop then keeps waiting until HLUA.IsLuaReady is true, so both conditions
				// must hold before the bundles download.
				bool success = LoadLua();
			    while (!success || !HLUA.IsLuaReady)
				{
					if(!success)
						success = LoadLua();
					yield return null;
				}
				#endregion
			}
			
			#region DownLoadAssetBundle
			bool DownLoadAssetBundleDone = false;
			DownLoadAssetBundle(()=>{DownLoadAssetBundleDone = true;});
			while (!DownLoadAssetBundleDone) {yield return null;}
			#endregion

			#region DownLoadFirstLoginAsset
			bool DownLoadFirstLoginAssetDone = false;
            DownLoadFirstLoginAsset(() =>{DownLoadFirstLoginAssetDone = true;});
			while (!DownLoadFirstLoginAssetDone) {yield return null;}
			#endregion

			#region LoadGlobalPanel
			bool DownloadGlobalPanelDone = false;
            DownloadGlobalPanel(() =>{DownloadGlobalPanelDone = true;});
			while (!DownloadGlobalPanelDone) {yield return null;}
			#endregion

			#region LoadDesign
			bool LoadDesignDone = false;
			LoadDesign(()=>{LoadDesignDone = true;});
			while (!LoadDesignDone) {yield return null;}
			#endregion
			
			// RunLua is read again here, after LoadDesign has run SetServerEnable, which reassigns
			// it from the server switch.
			if(ZENROTOR.RunLua)
			{
				ProjLuaCalls.LoadAllLuaDesign();
				while(!ProjLuaCalls.IsLuaDesignReady()){ yield return null; }
			}
			
			// Reached only when every wait above has finished; if a callback never fires, the
			// coroutine stays parked on that step.
			AllDone();
        }

        private void LoadResourcesDesignTable(System.Action cb)
        {
            // Each step logs the completion trace point of the step before it. For example,
            // CheckNetworkActive logs LOAD_RESOURCE_DESIGNTABLE_COMPLETE.
            TracePointer.Instance.AddLog(TracePointDesignTable.SCENE_PRELOGIN_LOAD_RESOURCE_DESIGNTABLE, null);
            
	        // Clears the logo flag so the first real loading step replaces the logo with the
	        // loading bar text.
	        GlobalInst.ShowLogo = false;
	        GlobalInst.PanelLoadingBar.SetDownloadText("LoadResourcesDesignTable...");
	        SingletonBase<LoginManager>.Instance.LoadResourcesDesignTable(cb);
        }

        private void ShowServerMsg(System.Action cb)
        {
            // The popup has a single confirm button, and cb runs only from that button. When this
            // step is used, the coroutine does not move on until the player dismisses the message.
            List<PopupBtnData> btns = new List<PopupBtnData>()
            {
                new PopupBtnData("確定", delegate()
                {
                    cb();
                })
            };  
            string tempStr = string.Format("親愛的玩家，如果您更新後遇到無法登入的問題，請[FF0000]【刪除 APP 並重裝】[-]就可以解決。\n\n您的帳號：{0}\n您的密碼：{1}\n\n如果還有其他問題，請撥打客服專線：02-1234-5678", SingletonBase<PlayerData>.Instance.Account.Acc, SingletonBase<PlayerData>.Instance.Account.Pwd);
            GlobalInst.PopupWndMgr.MsgBox.Show(tempStr, btns);
        }
        
        private void CheckNetworkActive(System.Action cb)
        {
			TracePointer.Instance.AddLog(TracePointDesignTable.SCENE_PRELOGIN_LOAD_RESOURCE_DESIGNTABLE_COMPLETE, null);
			
            GlobalInst.PanelLoadingBar.SetDownloadText("CheckNetworkActive...");
			SingletonBase<LoginManager>.Instance.CheckNetworkActive(cb);
        }

        private void LoadVersion(System.Action cb)
        {
            // The tracer is reset here, so trace points logged from now on form a new run that
            // starts at CHECK_NETWORK_ACTIVE_COMPLETE.
            TracePointer.Instance.ResetAndRestart();
            TracePointer.Instance.AddLog(TracePointDesignTable.SCENE_PRELOGIN_CHECK_NETWORK_ACTIVE_COMPLETE, null);

            GlobalInst.PanelLoadingBar.SetDownloadText("LoadVersion...");
            SingletonBase<LoginManager>.Instance.LoadVersion(cb);            
        }

        #region HLUA Load Related


        /// <summary>
        /// Returns whether HLUA.DoRunTimeCreate succeeded; PreloginDo keeps calling this until it
        /// does.
        /// </summary>
        private bool LoadLua()
        {
            ConfigLuaMain configLuaMain = null;
            ConfigPatch configPatch = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigPatch>();
	        // Each configLuaMain-dependent flag is guarded so it falls back to false, empty or a
	        // fixed default when configLuaMain is null. The bundle-source flags come from
	        // GameRuntime: editor objects when not loading from bundles, and local bundles when
	        // loading from bundles but not from the patch server. Both Lua URL bases are built
	        // from the same ConfigPatch.PatchRoot.
	        return HLUA.DoRunTimeCreate(new HLuaBodyConfig
	        {
	            gbDeveLogDataAbout = configLuaMain != null && configLuaMain.ShowDeveLogDataAbout,
	            gbDeveLogDownload = configLuaMain != null && configLuaMain.ShowDeveLogDownload,
	            gbDeveLogLua_Core = configLuaMain != null && configLuaMain.ShowDeveLogLua_Core,
	            gbDeveLogLua_Err = configLuaMain != null && configLuaMain.ShowDeveLogLua_Err,
	            gbDeveLogLua_Func = configLuaMain != null && configLuaMain.ShowDeveLogLua_Func,
	            gbDeveLogLua_Game = configLuaMain != null && configLuaMain.ShowDeveLogLua_Game,
	            gbDeveLogLua_Log = configLuaMain != null && configLuaMain.ShowDeveLogLua_Log,
	            gbDeveLogLua_State = configLuaMain != null && configLuaMain.ShowDeveLogLua_State,
	            gbDeveLogLua_Table = configLuaMain != null && configLuaMain.ShowDeveLogLua_Table,
	            gbDeveLogLua_Warn = configLuaMain != null && configLuaMain.ShowDeveLogLua_Warn,
	            gbIsDevelopmentMode = configLuaMain != null && configLuaMain.IsDevelopmentMode,
	            gbIs_LUA_Enable = true,
	            gbLoadEditorObj = !GameRuntime.LoadFromAbd,
	            gbLoadLocalBundle = (GameRuntime.LoadFromAbd && !GameRuntime.LoadAssetBundleFromPatchServer),
	            gbLuaBindUseEditorData = configLuaMain != null && configLuaMain.UseLocalLuaBind,
	            gbLuaInEditorDebugging = configLuaMain != null && configLuaMain.UseEditorLua,
	            gbShowGuiDbgLog = (configLuaMain != null && configLuaMain.ShowGuiDbgLog),
	            gbShowInstanceMsg = (configLuaMain != null && configLuaMain.ShowInstanceMsg),
	            gbUseCustomLuaEditor = (configLuaMain != null && configLuaMain.OpenLuaBindEditor),
	            gbUseDeveLuaDownloadUrl = true,
	            gbUseHttpsUrl = (configLuaMain == null || configLuaMain.UseHttpsUrl),
	            gElvoLixUrlBase_Deve = HLUA.DoUrlDirPathFix(configPatch.PatchRoot, true),
	            gElvoLixUrlBase_Offi = HLUA.DoUrlDirPathFix(configPatch.PatchRoot, true),
	            gbZeroBraneDebuggerON = (configLuaMain != null && configLuaMain.UseZeroBraneDebugger),
	            gStrZeroBraneDirPath = (configLuaMain != null ? configLuaMain.ZeroBraneDebuggerPath : string.Empty),
	            gNational = (configLuaMain != null ? configLuaMain.National : ElvoLix.BuildNationality.Taiwan),
	            gPlatform = (configLuaMain != null ? configLuaMain.Platform : Application.platform),
	            gstrLocalBundleRoot = configPatch.PatchRoot,
	            gstrPackagesVersionFileName = "PackagesVersion.txt", 
	            gStrLuaCipherCode = (configLuaMain != null ? configLuaMain.StrLuaCipherCode : "HLUA")
	        }, true);
        }

        #endregion

        #region Download Asset Related
        private void DownLoadAssetBundle(System.Action cb)
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.SCENE_PRELOGIN_LOAD_VERSION_COMPLETE, null);        

            GlobalInst.PanelLoadingBar.SetDownloadText("DownLoadAssetBundle...");
            SingletonBase<LoginManager>.Instance.DownLoadAssetBundle(cb);
        }
       
        private void DownLoadFirstLoginAsset(System.Action cb)
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.SCENE_PRELOGIN_LOAD_ASSETBUNDLE_COMPLETE, null);
            GlobalInst.PanelLoadingBar.SetDownloadText("DownLoadFirstLoginAsset...");
            // The split bundles are sorted first. The "platformlobby" group is downloaded only
            // inside the sort callback, and cb is passed to that download, so the step finishes
            // only after both.
            SingletonBase<ABDownloadManager>.Instance.ABDownloadSplitSort(()=>{
                SingletonBase<ABDownloadManager>.Instance.DownloadSplitAB("platformlobby", cb);
            });
        }

        private void DownloadGlobalPanel(System.Action cb)
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.SCENE_PRELOGIN_DOWNLOAD_GLOBAL_PANEL, null);
            // Unlike the other steps, this sets no loading-bar text and hands cb straight to
            // SceneGlobal.LoadAsset.
            GlobalInst.LoadAsset(cb);
        }
       

        #endregion

       

        #region DesignTable & Config Load

        private void LoadDesign(System.Action cb)
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.SCENE_PRELOGIN_DOWNLOAD_FIRSTAB_COMPLETE, null);
            GlobalInst.PanelLoadingBar.SetDownloadText("LoadDesign...");
            // The server switches are applied before LoginManager.LoadDesign, so the flags below
            // are set by the time design data loads.
            SetServerEnable();
            SingletonBase<LoginManager>.Instance.LoadDesign(cb);
        }
        
        /// <summary>
        /// Each switch is looked up with ContainServerEnable before GetServerEnable, so a key the
        /// server did not send leaves the client default in place.
        /// </summary>
        private void SetServerEnable()
        {
            bool lua = false;
            if (GameRuntime.ContainServerEnable(ServerEnableKey.LUA))
            {
                if (GameRuntime.GetServerEnable(ServerEnableKey.LUA))
                {
                    lua = true;
                }
            }
            // The Lua flag is on only when the server both sends the LUA key and sets it true; a
            // missing key turns Lua off.
            ZENROTOR.RunLua = lua;
            
            bool clientLogMsg = true;
            // Only an explicit false from the server stops DebugTracer from sending to the server.
            // A missing key or true leaves SendServer as it was, since nothing here sets it back
            // to true.
            if (GameRuntime.ContainServerEnable(ServerEnableKey.CLIENT_LOG_MSG) && 
                GameRuntime.GetServerEnable(ServerEnableKey.CLIENT_LOG_MSG) == false)
            {
                    clientLogMsg = false;
            }
            if (clientLogMsg == false)
            {
                DebugTracer.SendServer = false;
            }
            DebugTracer.Debug(DebugTracer.KEY_INFO, "DebugTracer.SendServer = " + DebugTracer.SendServer);
            
            bool showServerMsg = true;
            if (GameRuntime.ContainServerEnable(ServerEnableKey.SHOW_SERVER_MSG) && 
                GameRuntime.GetServerEnable(ServerEnableKey.SHOW_SERVER_MSG) == false)
            {
                showServerMsg = false;
            }
            // Stored as the strings "true"/"false", which Convert.ToBoolean parses when PreloginDo
            // reads this preference.
            ClientPrefs.ShowServerMsg = showServerMsg ? "true" : "false";
            DebugTracer.Debug(DebugTracer.KEY_INFO, "Show Server Msg = " + ClientPrefs.ShowServerMsg);
            
            bool traceEnable = false;
            if (GameRuntime.ContainServerEnable(ServerEnableKey.TRACE_POINTER_ENABLE))
            {
                if (GameRuntime.GetServerEnable(ServerEnableKey.TRACE_POINTER_ENABLE) == false)
                {
                    traceEnable = false;
                }
            }
            // ForceDisableTracePointer takes precedence over ForceEnableTracePointer; otherwise
            // the pointer is disabled unless ForceEnableTracePointer is set.
            if (GameRuntime.ForceDisableTracePointer)
            {
                TracePointer.Instance.SetForceEnableStatus(-1);
            }
            else if (!traceEnable && !GameRuntime.ForceEnableTracePointer)
            {
                TracePointer.Instance.SetForceEnableStatus(-1);
            }
            DebugTracer.Debug(DebugTracer.KEY_INFO, "TracePoint.Enable= " + traceEnable);
            
            // This switch can only turn debug logging on. It sets the TitanUtil flag and tells the
            // Lua logger script to enable debug output as well; if the key is missing or false,
            // both keep their current state.
            if (GameRuntime.ContainServerEnable(ServerEnableKey.SHOW_TITAN_LOG) &&
                GameRuntime.GetServerEnable(ServerEnableKey.SHOW_TITAN_LOG))
            {
                TitanUtil.Log.ShowDebug = true;
                HLUA.CallMethod("ZENROTOR/core/logger.lua", string.Empty, "LogDebugShowEnabled", false, true);
            }
            DebugTracer.Debug(DebugTracer.KEY_INFO, "Show Titan Log= " + TitanUtil.Log.ShowDebug);
            
            // The client preference is the default and the server key can only raise it. For
            // example, a preference of "false" with the server sending true gives true, while
            // "true" with the server sending false stays true. Convert.ToBoolean throws if the
            // stored string is not a boolean word.
            bool isShowLock = Convert.ToBoolean(ClientPrefs.EnableLockInfoUI);
            if (GameRuntime.ContainServerEnable(ServerEnableKey.ENABLE_LOCK_PANEL))
            {
                if (GameRuntime.GetServerEnable(ServerEnableKey.ENABLE_LOCK_PANEL))
                {
                    isShowLock = true;
                }
            }
            SingletonBase<LockManager>.Instance.ENABLE_UI_PANEL = isShowLock;
            DebugTracer.Debug(DebugTracer.KEY_INFO, "Enable LockUI(" + ClientPrefs.EnableLockInfoUI + ") = " + isShowLock);
            
            bool enableLockPanelDetail = Convert.ToBoolean(ClientPrefs.EnableLockInfoUIDetail);
            if (GameRuntime.ContainServerEnable(ServerEnableKey.ENABLE_LOCK_PANEL_DETAIL))
            {
                if (GameRuntime.GetServerEnable(ServerEnableKey.ENABLE_LOCK_PANEL_DETAIL))
                {
                    enableLockPanelDetail = true;
                }
            }
            // The lock panel may not exist yet, so the detail flag is applied only when it does;
            // it is still logged either way.
            if (GlobalInst.PanelLockInfo != null)
            {
                GlobalInst.PanelLockInfo.EnableClick(enableLockPanelDetail);
            }
            DebugTracer.Debug(DebugTracer.KEY_INFO, "Enable LockUI Click(" + ClientPrefs.EnableLockInfoUIDetail + ") = " + enableLockPanelDetail);            
        }
        #endregion

        #region All Done
        /// <summary>
        /// Logs the final trace point, hides the loading bar that PreloginDo showed, and moves to
        /// the "login" scene.
        /// </summary>
        private void AllDone()
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.SCENE_PRELOGIN_LOAD_DESIGN_COMPLETE, null);
            GlobalInst.PanelLoadingBar.HideLoading();
            SingletonBase<SceneManager>.Instance.SwitchScene("login");
        }

        /// <summary>
        /// Portrait auto-rotation is switched off first. If the device is currently in a portrait
        /// orientation, it is pushed to Landscape before AutoRotation is restored, so the screen
        /// ends in a landscape orientation.
        /// </summary>
        private void DisableRotatePortrait()
        {
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;

            ScreenOrientation unityScreenOrientation = Screen.orientation;
            if (unityScreenOrientation == ScreenOrientation.Portrait || 
                unityScreenOrientation == ScreenOrientation.PortraitUpsideDown)
            {
                Screen.orientation = ScreenOrientation.Landscape;
            }

            Screen.orientation = ScreenOrientation.AutoRotation;
        }
        #endregion
    }
}
