/*
 * Switches Unity scenes asynchronously behind an optional loading panel and reports combined
 * loading progress. SwitchScene records the outgoing scene name and the caller's arguments, then
 * starts the DoSwitchScene coroutine. That coroutine waits for the panel to fly in, loads the
 * scene and feeds progress to the panel. It then waits for the panel to finish and fly out,
 * notifies the registered scene and dispatches an event. The newly loaded scene calls
 * RegisterCurScene to receive the stored arguments, and may call EnableScene to end the wait
 * early. The running coroutine field doubles as the isLoading flag, and _enableScene is shared by
 * the progress getter, the coroutine and scene scripts.
 */
namespace Game.Core.Scene
{
    using UnityEngine;
    using System.Collections;

    using Game.Core.Event;
    using Game.Core.Common;
    using Game.Core.Util;
    using Game.Core.Gui.Interface;

	using Game.Form.Table;
    /// <summary>
    /// 场景管理器。
    /// </summary>
    public class SceneManager : SingletonBase<SceneManager>
    {
		#region - Externals -

        public EventDispatcher<SceneManagerEvent> Event { get; private set; }
        public SceneBase CurScene { get { return _curScene; } }
		
		#endregion

		#region - Fields -
		
		/// <summary>
		/// Load operation for the scene being switched to; set in DoSwitchScene and cleared when
		/// the switch finishes or the load fails.
		/// </summary>
		AsyncOperation _asyncOperation;
		SceneBase _curScene;
		IEnumerator _switchSceneCoroutine;
		IEnumerator _waitPanelCoroutine;
        bool _enableScene; // 场景切换开关标志
       
        /// <summary>
        /// Arguments and outgoing scene name held from SwitchScene until the next RegisterCurScene
        /// hands them to the new scene and resets them.
        /// </summary>
        object[] _argsFomeLastScene;
        string _lastSceneName = string.Empty;
        float _progress = 0f;
                        
        /// <summary>
        /// 场景的载入比例。(0 ~ 1)
        /// 大场景操作需要有时间间隔，可以据此看场景加载到什么程度了。
        /// </summary>
        public float LoadSceneProgress { 
            get
            {
                // Outside a switch, progress is reported as complete, which is what lets
                // SwitchScene start a new switch.
                if( !isLoading )
                {
                    _progress= 1f;
                    return _progress;
                }
                if( _enableScene )
                {
                    _progress= 1f;
                    return _progress;
                }
                
                if (_asyncOperation == null)
                {
                    _progress = 0f;
                    return _progress;
                }
                // Engine load progress supplies the first half and the current scene's Progress
                // the second half. For example, async progress 0.6 gives 0.3, and a scene Progress
                // of 0.4 adds 0.2 for 0.5. The clamp's lower bound keeps the scene term from
                // pulling the value below the load half.
                _progress = _asyncOperation.progress * 0.5f;
                
				// _curScene is not cleared when a switch starts, so until the new scene calls
				// RegisterCurScene this term comes from the previously registered scene.
				if (CurScene != null)
				{
					_progress = Mathf.Clamp(_progress + CurScene.Progress * 0.5f, _progress, 1f);
				}
                return _progress;
            }
        }

        /// <summary>
        /// 是否正在载入场景。
        /// 注：面板的加载不算场景载入。
        /// </summary>
        public bool isLoading
        {
            get { return _switchSceneCoroutine != null; }
        }
        
        ILoadingBehavior _curLoadingPanel;
        public ILoadingBehavior CurLoadingPanel{ get { return _curLoadingPanel; } } // 为了方便场景将外加的Loading页面，加载的进度条与读条进度关联，但又不想直接引用到loading页的脚本
		
		#endregion
		
		#region - Interfaces -

        /// <summary>
        /// 由真正当前场景的对应类调用，注册当前场景。
        /// </summary>
        /// <param name="sceneScript">SceneBase</param>
		public void RegisterCurScene(SceneBase sceneScript)
        {
            // Hands the arguments stored by SwitchScene to the new scene, then resets them so a
            // later registration without a switch receives an empty array and an empty name.
            _curScene = sceneScript;
            _curScene.SetArgsFromLastScene(_lastSceneName, _argsFomeLastScene); // 发送其他参数
            _argsFomeLastScene = new object[0];
            _lastSceneName= string.Empty;
        }

        /// <summary>
        /// 切换场景（默认会显示loading界面）。
        /// </summary>
        /// <param name="sceneName">要跳转的场景名</param>
        public void SwitchScene( string sceneName, params object[] args)
        {
            SwitchScene(sceneName, true, args);
        }

        /// <summary>
        /// 切换场景。
        /// </summary>
        /// <param name="sceneName">要跳转的场景名</param>
        /// <param name="showLoading">是否显示loading界面</param>
        /// <param name="args">额外参数</param>
        public void SwitchScene(string sceneName, bool showLoading, params object[] args)
        {
            // Ignores the call while a switch is running and its scene has not been enabled. Once
            // EnableScene has been called, progress reads 1, so a new switch can replace the
            // running one below.
            if (LoadSceneProgress < 1f)
            {
                return;
            }

			// -------------------------------------------------
			// Lua小活动场景切换
			// -------------------------------------------------
			if (ProjLuaCalls.LuaSwitchScene(sceneName))
			{
				return;
			}

			// -------------------------------------------------
			// Game大活动场景切换
			// -------------------------------------------------

            SceneGlobal.Touch(); // 场景总体用常驻物件，一旦有场景变动就先确保其存在。
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.SWITCH_SCENE, sceneName);
            if (_enableScene)
            {
                // Clears a previous enable so the new load is not reported as finished
                // immediately.
                _enableScene = false;
            }
			// show loading panel
            ILoadingBehavior panel = null;
            if (showLoading)
            {
                panel = SceneGlobal.Instance.ShowTransitionsPanel();
                if (panel == null)
                {
                    showLoading = false; // 如果取出容器型面板是null，则不显示
                }
                else
                {
                    _curLoadingPanel = panel;
                }
            }


            if (_switchSceneCoroutine != null)
            {
                // The early return above means a running switch is only stopped here after it has
                // already been enabled.
                StopCoroutine(_switchSceneCoroutine);
            }

            _argsFomeLastScene = args;
            // The outgoing name must be read here, before DoSwitchScene overwrites
            // GameRuntime.LoadedSceneName with the new one.
            _lastSceneName = GameRuntime.LoadedSceneName;
            _switchSceneCoroutine = DoSwitchScene( sceneName, showLoading, panel );
            StartCoroutine(_switchSceneCoroutine);
        }

        /// <summary>
        /// SceneBase 脚本中设定读条结束时调用此函数允许加载场景，以确保读条结束后立马切换场景。
        /// </summary>
        public void EnableScene() { _enableScene = true; }
        public void DisableScene() { _enableScene = false; }

        /// <summary>
        /// 场景特定渲染参数设定
        /// </summary>
        /// <param name="config"></param>
        public void SetRanderSettingAndLightMap(SceneRenderSettingConfig config)
        {
            // Fog values are always applied from the config; the lightmap array is only replaced
            // when a texture is set, otherwise the current lightmaps stay.
            RenderSettings.fog = config.Fog;
            RenderSettings.fogColor = config.FogColor;
            RenderSettings.fogMode = config.FogMode;

            RenderSettings.fogDensity = config.FogDensity;
            RenderSettings.fogStartDistance = config.FogStartDistance;
            RenderSettings.fogEndDistance = config.FogEndDistance;

            if (config.LightMapTexture != null)
            {
                LightmapData lightMapData = new LightmapData();
                lightMapData.lightmapFar = config.LightMapTexture;
                // Replaces all current lightmaps with this single far lightmap.
                LightmapData[] lightMapDatas = new LightmapData[] { lightMapData };
                LightmapSettings.lightmaps = lightMapDatas;
            }
        } 

        #endregion

        #region - Private Methods -

        void Awake()
        {           
            // Keeps the manager and its coroutine alive across the scene load it starts.
            DontDestroyOnLoad(gameObject);

            _curScene = null;
            _asyncOperation = null;
            _progress = 0f;
            _enableScene = false;
            _switchSceneCoroutine = null;
            _argsFomeLastScene = new object[0];
            Event = new EventDispatcher<SceneManagerEvent>();          
        }

        void Start()
        {

        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }
		
		/// <summary>
		/// Runs one switch. showLoading is only true here when panel is non-null, because
		/// SwitchScene turns it off when no panel was returned, so every panel call below is
		/// guarded by that flag.
		/// </summary>
		IEnumerator DoSwitchScene( string sceneName, bool showLoading, ILoadingBehavior panel )
		{
			// show loading panel
            if(showLoading)
            {
                while(panel.WaitFlyedIn())
                {
                    yield return null;
                }
            }


            // If the load returns null, the coroutine stops after hiding the panel and clearing
            // _switchSceneCoroutine, so isLoading becomes false.
            _asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
            if (_asyncOperation == null)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "Load scene ({0}) error.", sceneName);
                if (showLoading)
                {
                    panel.DoFlyOut();
                }
                _switchSceneCoroutine = null;
                _curLoadingPanel = null;
                yield break;
            }
            // The new name and a fresh id are recorded as soon as the load has started, not when
            // it finishes.
            GameRuntime.LoadedSceneUid = System.Guid.NewGuid();
            GameRuntime.LoadedSceneName = sceneName;
            float progress = 0f;
            while ( progress < 1f )
            {
                // Once the switch is enabled, the loop takes 1 directly. If the computed progress
                // reaches 1 first, the flag is set here, so the getter keeps reporting 1 for the
                // rest of the switch.
                progress = _enableScene ? 1f : LoadSceneProgress;
                if (progress == 1f && !_enableScene)
                {
                    _enableScene = true; // 场景加载完就自动打开开关。要不打开也会false
                }
                if(showLoading)
                {
                    panel.UpdateProgressBar(progress); // 说让程序来更新
                }
				yield return null;
            }
            if(showLoading)
            {
                // 等场景读条结束（避免场景读条结束，场景显示，面板读条进度未完成的瞬间）
                while (!panel.RunDone())
                {
                    yield return null;
                }
                
                // 播放面板离开动画
                panel.DoFlyOut();
                while(panel.WaitFlyedOut())
                {
                    yield return null;
                }
            }

			// Cleanup runs only after the panel is gone; clearing _switchSceneCoroutine below is
			// what makes isLoading false.
			_asyncOperation = null;
            // Notifies whichever scene registered during the load, if any.
            if (_curScene != null)
            {
                _curScene.SceneSwitched();
            }

            _switchSceneCoroutine = null;

            _curLoadingPanel = null;

			// 场景初始化完毕后，会调用此事件
            Event.Dispatch(17);
		}
        
        #endregion
    }
}
