/*
 * Hosts the slot lobby: it registers and preloads its sub-scenes, loads the lobby panel and audio,
 * and keeps the lobby panel and shared title bar in step with whichever sub-scene is open. On
 * start, AddSubScenesAndPreload queues every child sub-scene and three PreloadSubScene coroutines
 * drain that shared queue. At the same time, LoadAssets drives a CoroutineAggregator and copies
 * its progress into Progress. Sub-scene enable and disable hooks do nothing until Progress reaches
 * 1, so loading cannot toggle the panels. A listener for event 101 on the Slot1 game data switches
 * to "slot1play" and is added and removed with the scene's enabled state.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Gui;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Gui.Panel;
using UnityEngine;
using TitanUtil;
using AudioType = Game.Core.Audio.AudioType;

namespace Game.Scene
{
    public class SceneSlot1Lobby : SceneBase
    {
        /// <summary>
        /// Parent transform for the lobby panel, also handed to every sub-scene as its centre
        /// anchor.
        /// </summary>
        [SerializeField] private Transform _centerAnchor;

        private AudioCtrl _audioBgmController;
        private AudioCtrl _audioSoundController;
        private PanelSlot1Lobby _panelSlot1Lobby;
        /// <summary>
        /// Number of PreloadSubScene coroutines started at once; they share preloadSubScenePool.
        /// </summary>
        private const int preloadSubSceneCoroutineMax = 3;
        /// <summary>
        /// Passed to StartCoroutine as a string, so it has to match the PreloadSubScene method name
        /// exactly.
        /// </summary>
        private const string FuncNamePreloadSubScene = "PreloadSubScene";
        /// <summary>
        /// Built lazily from HidePanelSubScenes on first access. Sub-scenes whose names appear here
        /// hide the lobby panel while they are open; names are compared exactly, including case.
        /// </summary>
        public List<string> HidePanelSubSceneList
        {
            get
            {
                if (_hidePanelSubSceneList == null)
                {
                    _hidePanelSubSceneList = new List<string>(HidePanelSubScenes);
                }

                return _hidePanelSubSceneList;
            }
        }

        private string[] HidePanelSubScenes = new string[]
        {
            "config",
            "events",
            "store",
            "item",
            "playerinfo",
            "mail",
            "bankruptcy",
            "evaluation",
            "luckyDeposit",
            "ranking",
        };
        private List<string> _hidePanelSubSceneList;
        
        protected override void OnSceneAwake()
        {
            SingletonBase<LockManager>.Instance.AddCameraByScene(this);
        }

        protected override void OnSceneStart()
        {
            AddSubScenesAndPreload();
            
            StartCoroutine(LoadAssets());
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Init();
            // The HasListener check keeps repeated enables from registering OnReplySignIn twice;
            // OnSceneDisabled removes it again.
            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener(101, OnReplySignIn))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener(101, OnReplySignIn);
            }

            PlayerRanking.Game = 2;
        }

        protected override void OnSceneDisabled()
        {
            SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Hide();
            CloseCurSubScene();
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener(101, OnReplySignIn);
        }

        protected override void OnSceneDestroy()
        {
        }
        
        protected override void OnSceneSwitched()
        {
        }

        protected override void OnSceneTakeArgsFromLastScene(object[] args)
        {
        }

        protected override void OnSubSceneEnabled(string subSceneName)
        {
            // Ignored while LoadAssets is still running, so sub-scene activity during loading does
            // not hide the panel or title bar.
            if (Progress < 1f)
            {
                return;
            }
            if (HidePanelSubSceneList.Contains(subSceneName) && _panelSlot1Lobby != null)
            {
                _panelSlot1Lobby.SetActive(false);
            }

            if (SingletonBase<SceneGlobal>.Instance.PanelTitleBar.IsActive)
            {
                // Check TitleBar visible
                SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Hide();
            }
        }

        protected override void OnSubSceneDisabled(string subSceneName)
        {
            if (!Application.isPlaying)
            {
                return;
            }
            
            // Also ignored while the sub-scene is still preloading. GetSubScene must find the name
            // here, or the IsPreloading access fails.
            if (Progress < 1f || GetSubScene(subSceneName).IsPreloading)
            {
                return;
            }
            
            // The lobby panel comes back only when no other sub-scene is current.
            // ShowTicketMsgOrPopup is passed as the callback, so pending popups run after it
            // shows. The title bar is shown in every case.
            if (curSubScene == null && _panelSlot1Lobby != null)
            {
                _panelSlot1Lobby.Show(_panelSlot1Lobby.ShowTicketMsgOrPopup);
            }
            SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Show();
        }

        private IEnumerator LoadAssets()
        {
            // The aggregator runs the panel load and both audio loads together and reports their
            // combined progress.
            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanel("panel_slot1_lobby", _centerAnchor), 1);
            aggregator.AddCoroutine(LoadAudioBgm(), 5);
            aggregator.AddCoroutine(LoadAudioSound(), 6);
            
            var aggregatorEnumerator = aggregator.ExecuteAll();
            // The aggregator enumerator is stepped once per frame inside WaitWhile, copying its
            // progress into Progress before each step. The wait ends when MoveNext returns false.
            yield return new WaitWhile(() =>
            {
                Progress = aggregator.Progress;
                return aggregatorEnumerator.MoveNext();
            });
            
            // Fetched only after the aggregator finishes, since the panel exists in PanelManager
            // only once LoadPanel has run.
            _panelSlot1Lobby = SingletonBase<PanelManager>.Instance.GetPanel<PanelSlot1Lobby>("panel_slot1_lobby");
            yield return new WaitWhile(() => { return !_panelSlot1Lobby.IsReady; });
            
            
            // Wait for machine info data
            while (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().MachineSum == 0)
            {
                yield return null;
            }

            // Progress is refreshed from the aggregator again. Showing the panel still waits until
            // Progress reaches 1, which also opens the sub-scene hooks.
            Progress = aggregator.Progress;
            while (Progress < 1f)
            {
                yield return null;
            }
            _panelSlot1Lobby.Show();

            bool showTitleBarDone = false;
            // The lambda sets the done flag when the title bar has finished showing. The next wait
            // needs both that flag and an active lobby panel before popups are allowed to run.
            SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Show(0f, () => { showTitleBarDone = true; });
            yield return new WaitUntil(() => { return _panelSlot1Lobby.IsActive && showTitleBarDone; });

            Log.Debug("Lobby and TitleBar show finish, do next process.");
            _panelSlot1Lobby.ShowTicketMsgOrPopup();
        }

        private IEnumerator LoadAudioSound()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Sfx);
            builder.AddClipToBuild("sys_info_bell");
            builder.AddClipToBuild("sys_ui");
            builder.AddClipToBuild("sys_getreward");
            builder.AddClipToBuild("sys_wrong");
            builder.AddClipToBuild("game_click");
            builder.AddClipToBuild("sys_get_chat");
            BuildAudioRequest req = builder.Build();

            while (!req.IsDone)
            {
                yield return null;
            }

            // On failure, SceneGlobal.ErrorHandle is called and _audioSoundController stays null,
            // so PlaySound later only logs a warning.
            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(9, req.Error.Message);
            }
            else
            {
                _audioSoundController = req.AudioCtrl;
                _audioSoundController.GetComponent<AudioSource>().playOnAwake = true;
            }
        }

        private IEnumerator LoadAudioBgm()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Bgm);
            builder.AddClipToBuild("slot1_LobbyMusic");
            BuildAudioRequest req = builder.Build();

            while (!req.IsDone)
            {
                yield return null;
            }

            // On success, the lobby music starts at once and is set to loop. On failure, the error
            // goes to SceneGlobal.ErrorHandle and no background music plays.
            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(9, req.Error.Message);
            }
            else
            {
                _audioBgmController = req.AudioCtrl;
                _audioBgmController.Play("slot1_LobbyMusic");
                _audioBgmController.GetComponent<AudioSource>().playOnAwake = true;
                _audioBgmController.Loop = true;
            }
        }

        private static IEnumerator LoadSceneSlot1Global()
        {
            yield break;
        }
        
        /// <summary>
        /// Every sub-scene gets the same centre anchor as the lobby panel.
        /// </summary>
        private void AddSubScenesAndPreload()
        {
            var itemSubScene = AddNewSubScene<SubSceneItem>();
            itemSubScene._anchorCenter = _centerAnchor;

            var storeSubScene = AddNewSubScene<SubSceneStore>();
            storeSubScene._anchorCenter = _centerAnchor;
            
            var dailyRewardSubScene = AddNewSubScene<SubSceneDailyReward>();
            dailyRewardSubScene._anchorCenter = _centerAnchor;

            var configSubScene = AddNewSubScene<SubSceneConfig>();
            configSubScene._anchorCenter = _centerAnchor;
            
            var playerInfoSubScene = AddNewSubScene<SubScenePlayerInfo>();
            playerInfoSubScene._anchorCenter = _centerAnchor;
            
            var eventsSubScene = AddNewSubScene<SubSceneEvents>();
            eventsSubScene._anchorCenter = _centerAnchor;
            
            var evaluationSubScene = AddNewSubScene<SubSceneEvaluation>();
            evaluationSubScene._anchorCenter = _centerAnchor;

            var luckyDepositSubScene = AddNewSubScene<SubSceneLuckyDeposit>();
            luckyDepositSubScene._anchorCenter = _centerAnchor;
            
            var machineInfoSubScene = AddNewSubScene<SubSceneSlot1MachineInfo>();
            machineInfoSubScene._anchorCenter = _centerAnchor;
            
            var awardRecordSubScene = AddNewSubScene<SubSceneSlot1AwardRecord>();
            awardRecordSubScene._anchorCenter = _centerAnchor;
            
            var prepaidPromotionSubScene = AddNewSubScene<SubScenePrepaidPromotion>();
            prepaidPromotionSubScene._anchorCenter = _centerAnchor;

            var rankingSubScene = AddNewSubScene<SubSceneRanking>();
            rankingSubScene._anchorCenter = _centerAnchor;

            var missionSubScene = AddNewSubScene<SubSceneMission>();
            missionSubScene._anchorCenter = _centerAnchor;

            // Only components with SceneType.Sub are queued, so non-sub scenes found in the
            // hierarchy are never preloaded.
            SceneBase[] allSubScenes = GetComponentsInChildren<SceneBase>();
            preloadSubScenePool.Clear();
            for (int i = 0; i < allSubScenes.Length; i++)
            {
                if (allSubScenes[i].SceneType != SceneType.Sub)
                {
                    continue;
                }
                preloadSubScenePool.Enqueue(allSubScenes[i]);
            }
            
            // With three workers, up to three sub-scenes begin preloading in the same frame.
            for (int i = 0; i < preloadSubSceneCoroutineMax; i++)
            {
                StartCoroutine(FuncNamePreloadSubScene);
            }
        }

        /// <summary>
        /// Shared by all PreloadSubScene workers; each Dequeue hands a sub-scene to exactly one
        /// worker.
        /// </summary>
        private Queue<SceneBase> preloadSubScenePool = new Queue<SceneBase>();

        /// <summary>
        /// Worker loop: dequeue a sub-scene, call Preload, yield a frame only if it is not yet
        /// done, then take the next one. A worker does not wait for IsPreloadDone; it moves on
        /// after at most one frame. It exits when the queue is empty.
        /// </summary>
        private IEnumerator PreloadSubScene()
        {
            if (preloadSubScenePool.Count == 0)
            {
                yield break;
            }
            
            SceneBase subScene = preloadSubScenePool.Dequeue();
            while (subScene != null)
            {
                subScene.Preload();

                if (!subScene.IsPreloadDone)
                {
                    yield return null;
                }

                subScene = preloadSubScenePool.Count == 0 ? null : preloadSubScenePool.Dequeue();
            }
        }
        
        /// <summary>
        /// Safe to call before or after a failed sound load; in that case it logs a warning with
        /// the clip name instead of playing.
        /// </summary>
        public void PlaySound(string soundName)
        {
            if (_audioSoundController == null)
            {
                Log.Warn("AudioSoundController is null! file=" + soundName);
                return;
            }

            _audioSoundController.Play(soundName);
        }

        /// <summary>
        /// Keeps the title bar in step with the lobby panel. This needs LoadAssets to have assigned
        /// _panelSlot1Lobby first.
        /// </summary>
        public void SetPanelActive(bool active)
        {
            _panelSlot1Lobby.SetActive(active);

            if (active)
            {
                SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Show();
            }
            else
            {
                SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Hide();
            }
        }

        /// <summary>
        /// Static so the same delegate is found by HasListener and RemoveListener each time; the
        /// argument is ignored.
        /// </summary>
        private static void OnReplySignIn(object notuse = null)
        {
            // 转跳
            SingletonBase<SceneManager>.Instance.SwitchScene("slot1play");
        }
    }
}
