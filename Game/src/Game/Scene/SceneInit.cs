/*
 * Boots the game in this first scene. On awake it prepares the runtime singleton and shaders,
 * hooks the platform SDK and Facebook login callbacks to LoginManager, loads the volume settings,
 * resets the open-app counters and starts the debug tracer. On start it loads all configs in a
 * coroutine. Only when that succeeds does it derive the web API root and server name from the
 * setup config, begin trace logging, and switch to the "prelogin" scene after the first assets
 * load. A config error shows a message box and stays in this scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;

using Game.Common;
using Game.Core.Audio;
using Game.Core.Asset;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.Gui;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Conf;
using Game.Conf.Setup;
using Game.Form.Table;
using Game.Project;
using Game.Project.Manager;

namespace Game.Scene
{
    public sealed class SceneInit : SceneBase
    {
        #region HOOK

        protected override void OnSceneAwake()
        {
            SingletonBase<GameRuntime>.Touch(); //initialize singleton

            // Compiles all loaded shaders up front.
            Shader.WarmupAllShaders();

            #region SDK initial
            TitanUtil.Log.ShowDebug = false;
            TitanUtil.Log.Debug(GameTime.instance.GetNowTimeStamp().ToString());
            
            // Routes the platform SDK's success, error, network-error and bind results, and the
            // Facebook success, cancel and error results, to LoginManager handlers.
            com.telveza.mars.MarsPlatform.doMsgProcessDelegateSuccess = SingletonBase<LoginManager>.Instance.ProcessSuccess_Mars;
            com.telveza.mars.MarsPlatform.doMsgProcessDelegateError = SingletonBase<LoginManager>.Instance.ProcessError_Mars;
            com.telveza.mars.MarsPlatform.doMsgProcessDelegateNetError = SingletonBase<LoginManager>.Instance.ProcessNetError_Mars;
            com.telveza.mars.FacebookPlatform.doMsgProcessCallbackOnSuccess = LoginManager.ProcessCallbackOnSuccess;
            com.telveza.mars.FacebookPlatform.doMsgProcessCallbackOnCancel = LoginManager.ProcessCallbackOnCancel;
            com.telveza.mars.FacebookPlatform.doMsgProcessCallbackOnError = LoginManager.ProcessCallbackOnError;
            com.telveza.mars.MarsPlatform.doMsgProcessDelegateBindSuccess = LoginManager.ProcessBindSuccess;
            #endregion

            AudioSetting.LoadVolumeSetting();

            ClientPrefs.OpenApp = 0;
            ClientPrefs.OpenAppForEvent = 0;

            DebugTracer.Init();
        }

        protected override void OnSceneStart()
        {
            // InitFinish is passed as the completion callback, so it runs only after every config
            // has loaded without error.
            base.StartCoroutine(InitAllConfigs(this.InitFinish));
        }

        /// <summary>
        /// Must run after config loading because SetDefaultWebUrl reads ConfigSetup and
        /// ConfigWebApis.
        /// </summary>
        private void InitFinish()
        {
            this.SetDefaultWebUrl();
               
            SingletonBase<TracePointer>.Instance.TraceStart();
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.SCENE_INIT_AWAKE);
         
            SingletonBase<SceneGlobal>.Instance.ShowLogo = true;
            // The switch to "prelogin" waits until the first asset load reports completion.
            SingletonBase<SceneGlobal>.Instance.LoadFirstAsset(() =>
                {
                    SingletonBase<SceneManager>.Instance.SwitchScene("prelogin");
                });
   
       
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
        }

        #endregion

        #region CFG
        /// <summary>
        /// Starts loading every config, polls IsLoading once per frame, and calls cbComplete only
        /// when Error is null.
        /// </summary>
        private IEnumerator InitAllConfigs(System.Action cbComplete)
        {
            ConfigManager mgr = SingletonBase<ConfigManager>.Instance;
            mgr.LoadAllConfigs();

            while (mgr.IsLoading)
            {
                yield return null;
            }

            // On failure the callback is never invoked, so the boot stops here with the error box
            // shown.
            if (mgr.Error != null)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "{0}", mgr.Error.ToString());

                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show("load `general_config` error\nrebuild APK to fix it.");
                yield break;
            }

            cbComplete();
        }
        

        /// <summary>
        /// With Askable set, the web URL and server name come from the first ask URI, and an empty
        /// ask list returns before WebApiRoot is touched. Otherwise both come from cfg.Default.
        /// </summary>
        private void SetDefaultWebUrl()
        {
            var cfg = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigSetup>();

            string webUrl = string.Empty;

            if (cfg.Askable)
            {
                var askUris = cfg.AskUris;
                if (askUris == null || askUris.Length == 0)
                {
                    return;
                }

                // The web URL is everything before "game/service.php?". For a URI of the form
                // "<host>/game/service.php?id=101" it is "<host>/". If the marker is missing or at
                // position 0, webUrl stays empty and WebApiRoot is set to an empty string.
                var index = askUris[0].IndexOf("game/service.php?");
                if (index > 0)
                {
                    webUrl = askUris[0].Substring(0, index);
                }

                string matchPrefix = "/web/";
                string matchPostfix = "/game/service.php?id=101";
                bool isTitanDevResponsibility = false;
                //the dev host has different responsibility
                if (askUris[0].Contains("devhost6.example"))
                {
                    isTitanDevResponsibility = true;
                }
                if (isTitanDevResponsibility)
                {
                    matchPrefix = "/zenrotor_web/";
                    matchPostfix = "/frontend/devel/game/service.php?id=101";
                }

                var indexMatchingWebServerName = askUris[0].IndexOf(matchPrefix);
                var indexMatchingWebServerNameEnd = askUris[0].IndexOf(matchPostfix);
                // The server name is the text between the prefix and the postfix. For example,
                // ".../web/abc/game/service.php?id=101" gives "abc", stored as "zenrotor_abc". On the
                // dev host the name is stored without the prefix.
                if (indexMatchingWebServerName > 0 && indexMatchingWebServerNameEnd > 0)
                {
                    var findServerName = askUris[0].Substring(indexMatchingWebServerName + matchPrefix.Length, indexMatchingWebServerNameEnd - indexMatchingWebServerName - matchPrefix.Length);
                    TracePointerLogRequest.DEFAULT_SERVER_NAME = isTitanDevResponsibility ? findServerName : "zenrotor_" + findServerName;
                }
            }
            else
            {
                webUrl = cfg.Default.WebUrl;
                TracePointerLogRequest.DEFAULT_SERVER_NAME = cfg.Default.ServerName;
            }

            // Without a ConfigWebApis the method returns, leaving WebApiRoot as it was.
            var configWebApis = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigWebApis>();
            if (configWebApis == null)
            {
                return;
            }

            configWebApis.WebApiRoot = webUrl;

            DebugTracer.Debug(DebugTracer.KEY_INFO, "set default weburl : " + webUrl);
        }
        #endregion
    }
}
