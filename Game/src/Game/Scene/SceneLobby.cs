/*
 * Runs the lobby scene. On start it registers sixteen sub-scenes at the center anchor and preloads
 * them with three coroutines that share one queue. It also loads the lobby panel, the lobby BGM
 * and the sound effects through a CoroutineAggregator, copying the aggregator's progress into
 * Progress each frame. Each loader sets its own entry in loadResourceDone, and the lobby panel is
 * activated only after Progress reaches 1 and every entry is true. From then on, sub-scene enable
 * and disable callbacks hide or restore the lobby panel and the global title bar. CheckTitleBar
 * can also redirect into tableList or raceList, depending on a player platform flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Gui;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Gui.Panel;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Player;
using TitanUtil;
using UnityEngine;

namespace Game.Scene
{
    public class SceneLobby : SceneBase
    {
        /// <summary>
        /// Number of PreloadSubScene coroutines started at once. Each one pulls from
        /// preloadSubScenePool, so at most this many sub-scenes are preloading at the same time.
        /// </summary>
        private const int preloadSubSceneCoroutineMax = 3;
        /// <summary>
        /// StartCoroutine and Invoke find these methods by name string, so each constant must match
        /// its method name exactly. A rename that misses the constant fails only at runtime.
        /// </summary>
        private const string FuncNamePreloadSubScene = "PreloadSubScene";
        private const string MethodStringCheckTitleBar = "CheckTitleBar";
        [SerializeField, TitanSerializer.AutoNaming(TitanSerializer.Rename.UPPER_UNDERLINE_FIELD)]
        public Transform _centerAnchor;
        [SerializeField, TitanSerializer.AutoNaming(TitanSerializer.Rename.UPPER_UNDERLINE_FIELD)]
        private GameObject _guiRoot;
        [SerializeField, TitanSerializer.AutoNaming(TitanSerializer.Rename.UPPER_UNDERLINE_FIELD)]
        private PanelLobby _panelLobby;
        private AudioCtrl _audioBgmController;
        private AudioCtrl _audioSoundController;
        public string panelNameFromLastScene = "panel_lobby";

        private List<string> _hidePanelSubSceneList;

        /// <summary>當子場景切換時, 若子場景在HidePanelSubSceneList中, 則lobby panel隱藏, 反之lobby panel顯示 </summary>
        public List<string> HidePanelSubSceneList
        {
            get
            {
                // Built once, on first access, as a copy of HidePanelSubScenes. Later changes to
                // the array are not reflected in the list.
                if(_hidePanelSubSceneList == null)
                {
                    _hidePanelSubSceneList = new List<string>(HidePanelSubScenes);
                }
                return _hidePanelSubSceneList;
            }
        }

        /// <summary>
        /// Matched against sub-scene names by List.Contains, so the match is exact and
        /// case-sensitive: "raceList" matches, but "racelist" does not.
        /// </summary>
        private string[] HidePanelSubScenes = new string[]
        {
            "config",
            "events",
            "store",
            "item",
            "playerinfo",
            "mail",
            "race",
            "raceList",
            "tableList",
            "friend",
            "ranking",
        };
        /// <summary>
        /// Filled in AddSubScenesAndPreload and drained by the PreloadSubScene coroutines.
        /// Coroutines all run on the main thread, so the shared queue needs no locking, and each
        /// sub-scene is dequeued only once.
        /// </summary>
        private Queue<SceneBase> preloadSubScenePool = new Queue<SceneBase>();
        private enum ResourceType
        {
            Panel,              // PanelLobby
            AudioBgm,           // 音樂
            AudioSound,         // 音效
        }
        /// <summary>
        /// Completion flags, one per resource. LoadAssets resets them, each loader sets its own,
        /// and IsLoadResourceDone gates activation of the lobby panel.
        /// </summary>
        private Dictionary<ResourceType, bool> loadResourceDone = new Dictionary<ResourceType, bool>
        {
            { ResourceType.Panel, false },
            { ResourceType.AudioBgm, false },
            { ResourceType.AudioSound, false },
        };

        protected override void OnSceneAwake()
        {
            //場景加入Camera至畫面管理
            SingletonBase<LockManager>.Instance.AddCameraByScene(this);
        }

        private bool IsLoadResourceDone
        {
            get
            {
                // Returns false at the first unset flag. An empty dictionary would yield true.
                bool allDone = true;
                var enumerator = loadResourceDone.GetEnumerator();
                while(enumerator.MoveNext())
                    if(!enumerator.Current.Value)
                    {
                        allDone = false;
                        break;
                    }
                return allDone;
            }
        }

        // ----------------------------------------------------------------------------

        protected override void OnSceneStart()
        {
            // Sub-scenes are added and their preload coroutines started before asset loading
            // begins, so both kinds of work run in parallel.
            AddSubScenesAndPreload();
            StartCoroutine(LoadAssets());
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Init();
            PlayerRanking.Game = 1;
        }

        protected override void OnSceneDisabled()
        {
            // Leaving the lobby closes whatever sub-scene is open and hides the shared title bar,
            // which is global and would otherwise stay on screen.
            CloseCurSubScene();
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitleBar.Hide(null);
        }

        protected override void OnSceneDestroy()
        {
            // Cancels a pending delayed CheckTitleBar so it cannot run after the scene is gone.
            if(IsInvoking(MethodStringCheckTitleBar))
            {
                CancelInvoke(MethodStringCheckTitleBar);
            }
        }

        protected override void OnSceneSwitched()
        {
        }

        protected override void OnSceneTakeArgsFromLastScene(object[] args)
        {
        }

        protected override void OnSubSceneEnabled(string subSceneName)
        {
            //載入場景時的Enable不動作
            if(Progress < 1f)
            {
                return;
            }
            // _panelLobby is null until LoadPanel succeeds.
            if(HidePanelSubSceneList.Contains(subSceneName) && _panelLobby != null)
            {
                _panelLobby.SetActive(false);
            }
            //當收到進入子畫面指示時, 子場景開啟, 大廳上方TitleBar關閉
            if(SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitleBar.IsActive)
            {
                SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitleBar.Hide(null);
            }
        }

        protected override void OnSubSceneDisabled(string subSceneName)
        {
            //遊戲結束關閉時, 需要的參考會先Destroy
            if(!Application.isPlaying)
            {
                return;
            }
            //載入中的子場景是生成好才關閉的。此時控制權會移交到別的子場景，會讓當前的 curSubScene 是 "null"。忽略不動作
            if(SceneManager.Instance.CurScene.GetSubScene(subSceneName) != null && SceneManager.Instance.CurScene.GetSubScene(subSceneName).IsPreloading)
            {
                return;
            }

            //當子場景全部都關閉時, 顯示大廳Panel
            if(curSubScene == null && _panelLobby != null)
            {
                _panelLobby.SetActive(true);
            }

            // Allows only one pending check at a time. The check runs 0.1 s later, so if another
            // sub-scene becomes current in that gap, CheckTitleBar sees it and keeps the bar
            // hidden.
            if(!IsInvoking(MethodStringCheckTitleBar))
            {
                Invoke(MethodStringCheckTitleBar, 0.1f);
            }
        }

        // ----------------------------------------------------------------------------

        private IEnumerator LoadAssets()
        {
            float time = UnityEngine.Time.time;
            // The keys are copied into a list first, because writing through the indexer while
            // enumerating Keys directly would invalidate the enumerator.
            var loadResourceType = new List<ResourceType>(loadResourceDone.Keys);
            for(int idx = 0; idx < loadResourceType.Count; idx++)
            {
                ResourceType resourceType = loadResourceType[idx];
                loadResourceDone[resourceType] = false;
            }

            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(LoadPanel(), 0);           // Panel需要明確的優先權, 才能確保在子場景之前先行載入
            aggregator.AddCoroutine(LoadAudioBgm(), 2);
            aggregator.AddCoroutine(LoadAudioSound(), 3);

            var coroutineAggregatorInit = aggregator.ExecuteAll();
            // Steps the aggregator by hand instead of yielding it, so that its Progress can be
            // copied into the scene's Progress on every frame.
            while(coroutineAggregatorInit.MoveNext())
            {
                Progress = aggregator.Progress;
                yield return null;
            }

            // Copied once more after the last step, because the loop exits without copying the
            // final value.
            Progress = aggregator.Progress;

            while(Progress < 1f)
                yield return null;

            // 等待資源都下好, 才active Panel
            yield return new WaitUntil(() => { return IsLoadResourceDone; });

            _panelLobby.SetActive(true);
            // Schedules the first title bar check once the panel is visible.
            Invoke(MethodStringCheckTitleBar, 0.2f);
        }
        private IEnumerator LoadAudioSound()
        {
            Core.Audio.AudioBuilder builder = new Core.Audio.AudioBuilder(Core.Audio.AudioType.Sfx);
            builder.AddClipToBuild("sys_info_bell");
            builder.AddClipToBuild("sys_ui");
            builder.AddClipToBuild("sys_getreward");
            builder.AddClipToBuild("sys_wrong");
            builder.AddClipToBuild("game_click");
            builder.AddClipToBuild("sys_get_chat");
            Core.Audio.BuildAudioRequest req = builder.Build();
            while(!req.IsDone)
            {
                yield return null;
            }

            // On failure _audioSoundController stays null, so PlaySound only logs a warning
            // afterwards.
            if(req.AudioException != null)
            {
                SingletonBase<Core.Scene.SceneGlobal>.Instance.ErrorHandle(ErrorLevel.ERROR_ZERO, req.Error.Message);
            }
            else
            {
                _audioSoundController = req.AudioCtrl;
                _audioSoundController.GetComponent<AudioSource>().playOnAwake = true;
            }
            // Set on both success and failure, so a sound error does not hold up activation of the
            // lobby panel.
            loadResourceDone[ResourceType.AudioSound] = true;
        }
        private IEnumerator LoadAudioBgm()
        {
            Core.Audio.AudioBuilder builder = new Core.Audio.AudioBuilder(Core.Audio.AudioType.Bgm);
            builder.AddClipToBuild("lobby1");
            Core.Audio.BuildAudioRequest req = builder.Build();
            while(!req.IsDone)
            {
                yield return null;
            }

            if(req.AudioException != null)
            {
                SingletonBase<Core.Scene.SceneGlobal>.Instance.ErrorHandle(ErrorLevel.ERROR_ZERO, req.Error.Message);
            }
            else
            {
                _audioBgmController = req.AudioCtrl;
                // Starts lobby1 right away and loops it.
                _audioBgmController.Play("lobby1");
                _audioBgmController.GetComponent<AudioSource>().playOnAwake = true;
                _audioBgmController.Loop = true;
            }
            // Set whether or not the build failed, as with the sound flag.
            loadResourceDone[ResourceType.AudioBgm] = true;
        }

        private IEnumerator LoadPanel()
        {
            // Loads the panel without activating it. LoadAssets activates it once every resource
            // flag is set.
            LoadPanelRequest req = SingletonBase<PanelManager>.Instance.LoadPanel("panel_lobby", _centerAnchor);
            while(!req.IsDone)
            {
                yield return null;
            }

            if(req.Error != null)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, req.Error.ToString());
                // Returns with the Panel flag still false and _panelLobby not assigned.
                yield break;
            }

            // The panel instance is taken from PanelManager by name once the request completes.
            _panelLobby = SingletonBase<PanelManager>.Instance.GetPanel<PanelLobby>("panel_lobby");
            loadResourceDone[ResourceType.Panel] = true;
        }

        private void AddSubScenesAndPreload()
        {
            // Every sub-scene is given the same center anchor before preloading starts.
            AddNewSubScene<SubScenePrepaidPromotion>()._anchorCenter = _centerAnchor;   //預付獎勵
            AddNewSubScene<SubSceneDailyReward>()._anchorCenter = _centerAnchor;   //每日登入獎勵
            AddNewSubScene<SubSceneEvents>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneItem>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneMail>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneMission>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubScenePlayerInfo>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneStore>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneConfig>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneRace>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneRaceList>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneTableList>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneEvaluation>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneLuckyDeposit>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneFriend>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneRanking>()._anchorCenter = _centerAnchor;

            // GetComponentsInChildren also returns components on this GameObject itself and, by
            // default, skips inactive children. The SceneType check keeps only sub-scenes.
            var childScenes = GetComponentsInChildren<SceneBase>();
            // Cleared so that a second call cannot queue the same sub-scenes twice.
            preloadSubScenePool.Clear();
            for(int idx = 0; idx < childScenes.Length; idx++)
            {
                if(childScenes[idx].SceneType != SceneType.Sub)
                    continue;
                preloadSubScenePool.Enqueue(childScenes[idx]);
            }

            // With sixteen queued sub-scenes, each of the three coroutines takes the next one as
            // soon as its current one finishes. If fewer than three are queued, the extra
            // coroutines exit at the empty check.
            for(int curThreadNum = 0; curThreadNum < preloadSubSceneCoroutineMax; curThreadNum++)
            {
                StartCoroutine(FuncNamePreloadSubScene);
            }
        }
        private IEnumerator PreloadSubScene()
        {
            if(preloadSubScenePool.Count == 0)
                yield break;

            SceneBase subScene = preloadSubScenePool.Dequeue();
            while (subScene != null)
            {
                //子場景載入
                if (subScene.IsPreloadDone == false)
                    subScene.Preload();
                while (subScene.IsPreloadDone == false)
                    yield return null;
                // Takes the next sub-scene or ends the loop. The Count check comes first because
                // Dequeue on an empty Queue throws.
                subScene = (preloadSubScenePool.Count == 0) ? null : preloadSubScenePool.Dequeue();
            }
            yield break;
        }

        private void CheckTitleBar()
        {
            // The title bar is shown only when no sub-scene is current.
            if(CurSubScene == null)
            {
                // SwitchSubscene 1 routes to tableList and 2 routes to raceList, through a
                // callback handed to Show. Each callback resets the flag to 0, so the redirect
                // happens only once.
                if(SingletonBase<PlayerData>.Instance.GamePlatform.SwitchSubscene == 1)
                {
                    EventDelegate.Callback callback = delegate
                    {
                        WndTypeManager.Instance.NowWndType = WndTypeManager.WndType.TableList;
                        SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("tableList", false);
                        SingletonBase<PlayerData>.Instance.GamePlatform.SwitchSubscene = 0;
                    };
                    SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitleBar.Show(0, callback);
                }
                else if(SingletonBase<PlayerData>.Instance.GamePlatform.SwitchSubscene == 2)
                {

                    EventDelegate.Callback callback = delegate
                    {
                        SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("raceList", false);
                        SingletonBase<PlayerData>.Instance.GamePlatform.SwitchSubscene = 0;
                    };
                    SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitleBar.Show(0, callback);
                }
                else
                {
                    SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitleBar.Show(0, null);
                }
            }
            else
            {
                // A sub-scene is open, so the bar stays hidden. The log records which sub-scene
                // that is.
                TitanUtil.Log.Info("TitleBar is not show[CurSubScene(SceneName:{0}, objectName:{1})]", CurSubScene.SceneName, CurSubScene.name);
            }
        }

        public void PlaySound(string soundName)
        {
            // Null until LoadAudioSound succeeds, and it stays null if the build failed.
            if(_audioSoundController == null)
            {
                Log.Warn("AudioSoundController is null! file={0}", soundName);
                return;
            }

            _audioSoundController.Play(soundName);
        }

        /// <summary>
        /// Keeps the lobby panel and the title bar in step: both are shown or both are hidden.
        /// _panelLobby must already be loaded.
        /// </summary>
        public void SetPanelActive(bool active)
        {
            _panelLobby.SetActive(active);
            if(active)
            {
                SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitleBar.Show(0f, null);
            }
            else
            {
                SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitleBar.Hide(null);
            }
        }

        /// <summary>
        /// 取出專案的UIRoot高度
        /// </summary>
        /// <returns></returns>
        public int UIRootHeight()
        {
            // Reads the designer-set manualHeight of the UIRoot on _guiRoot, not the current
            // screen height.
            UIRoot uiRoot = _guiRoot.GetComponent<UIRoot>();

            return uiRoot.manualHeight;
        }

        /// <summary>
        /// 取出專案UIRoot寬度
        /// </summary>
        /// <returns></returns>
        public int UIRootWidth()
        {
            UIRoot uiRoot = _guiRoot.GetComponent<UIRoot>();

            return uiRoot.manualWidth;
        }
    }
}
