/*
 * Runs the derby betting screen. On awake it registers the sub-scenes and clears the bet and
 * in-game data. On enable it asks the server for derby data, preloads child sub-scenes and starts
 * a coroutine. That coroutine loads the bet panel and three audio controllers together, then waits
 * for the panel and for fresh bet data. Next it shows the panel and subscribes to time-state
 * events. Those events drive the music and the switch to the "derbyplay" scene. Opening certain
 * sub-scenes hides the panel by scaling it. Static helpers refuse a return to the lobby near the
 * countdown end.
 */
namespace Game.Scene
{
    using System;
    using UnityEngine;
    using Game.Core.Audio;
    using Game.Project;
    using Game.Project.Player;
    using System.Collections;
    using Game.Common;
    using Game.Core.Common;
    using Game.Core.Scene;
    using Game.Gui.Panel;
    using Game.Core.Gui.Panel;
    using SolbeNix;
    using Game.Core.Extension;
    using Game.RpcImplement;
    using Game.Project.Manager;

    public class SceneDerbyBet : SceneBase
    {
        /// <summary>
        /// Minimum seconds between repeated data requests in the next-game state. For example, two
        /// events 0.4 s apart send only one request.
        /// </summary>
        private const float TimeStateCheckInterval = 1.0f;

        // Main Objects
        [SerializeField] private Transform _anchorCenter1920;
        [SerializeField] private Transform _anchorCenter1280;
        [SerializeField] private PanelDerbyBet _panelbet;

        //Audio
        private AudioCtrl _audioSoundController;
        private AudioCtrl _audioSound2Controller;
        private AudioCtrl _audioBgmController;

        /// <summary>
        /// Set when the app is paused near the countdown end. It blocks the automatic switch to the
        /// play scene until the bet state clears it.
        /// </summary>
        private bool paused = false;

        /// <summary>
        /// Time.time of the last throttled request. It starts at 0, so the first request goes out
        /// once Time.time passes 1.
        /// </summary>
        private float _timeStateCheckTimer = 0f;

        /// <summary>
        /// Keeps repeated in-game-start events from calling SwitchScene more than once.
        /// </summary>
        private bool _switchSceneed = false;
        /// <summary>
        /// Sub-scene names that hide the bet panel and horse info when opened, matched exactly
        /// against the name passed to OnSubSceneEnabled.
        /// </summary>
        private string[] HidePanelSubScenes = {
            "playerinfo","messageBoard","ranking","mission","dailyReward","config",
         };

        public static bool IsLogout = false;
        /// <summary>
        /// Clearing BetData here makes LoadAsset wait until the server sends fresh bet data and
        /// dataReady becomes true again. Clearing IngameData keeps the scene switch from acting on
        /// a previous round's readiness.
        /// </summary>
        protected override void OnSceneAwake()
        {
            SingletonBase<LockManager>.Instance.AddCameraByScene(this);
            IsLogout = false;
            SceneName = "derbybet";
            _switchSceneed = false;
            paused = false;
            AddSubScene();
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.Clear();
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.Clear();
            SingletonBase<PlayerData>.Instance.Evaluation.Check();
            PlayerRanking.Game = Project.Player.Ranking.RankingGameType.DERBY;
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        /// <summary>
        /// The request sent here is the one whose reply LoadAsset waits for through
        /// BetData.dataReady. LoadAsset repeats it every 5 s if no reply arrives.
        /// </summary>
        protected override void OnSceneEnabled()
        {
            //重新取得賠率
            RpcSender.DerbyServerCmd(DerbyRpcCmdDefine.RequestFirstDerbyData, string.Empty);
            PreloadSubScene();
            StartCoroutine(LoadAsset());
        }

        /// <summary>
        /// Removing the listener pairs with the AddListener at the end of LoadAsset. Together with
        /// the HasListener check there, this keeps one subscription per enable.
        /// </summary>
        protected override void OnSceneDisabled()
        {
            if(_panelbet != null)
            {
                _panelbet.Hide();
            }
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(DerbyEvent.DERBY_TIMESTATE, OnTimeStateChange);
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnScenePreload()
        {
            SceneName = "derbybet";
        }

        protected override void OnSubSceneEnabled(string subSceneName)
        {
            // Progress below 1 means LoadAsset has not finished and _panelbet may still be null,
            // so nothing is touched yet.
            if (Progress < 1f) return;
            var hideList = new System.Collections.Generic.List<string>(HidePanelSubScenes);
            if (hideList.Contains(subSceneName))
            {               
                // Scaling to zero hides the panel while its GameObject stays active, unlike
                // _panelbet.Hide(). Scaling back to one restores it.
                _panelbet.transform.localScale = Vector3.zero;
                GetSubScene<SubSceneDerbyHorseInfo>().HideScene();
            }
        }

        protected override void OnSubSceneDisabled(string subSceneName)
        {
            // Closing any sub-scene, not only those in HidePanelSubScenes, restores the panel and
            // horse info.
            if (Progress < 1f) return;
            _panelbet.transform.localScale = Vector3.one;
            GetSubScene<SubSceneDerbyHorseInfo>().ShowScene();
        }

        //load

        //協程讀取asset，需要同時讀取
        //* Panel
        //* BGM, SFX
        private IEnumerator LoadAsset()
        {
            // The panel load and the three audio loads run together. Each frame, Progress mirrors
            // the aggregator's combined progress so the scene base can report loading.
            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanel("panel_derby_bet", _anchorCenter1920));
            aggregator.AddCoroutine(LoadAudioBgm());
            aggregator.AddCoroutine(LoadAudioSound());
            aggregator.AddCoroutine(LoadAudioSound2());

            IEnumerator aggregatorProcess = aggregator.ExecuteAll();
            while (aggregatorProcess.MoveNext())
            {
                Progress = aggregator.Progress;
                yield return null;
            }

            // The panel exists only after PanelManager has loaded it, so it is fetched here and
            // then polled until IsReady.
            _panelbet = SingletonBase<PanelManager>.Instance.GetPanel<PanelDerbyBet>("panel_derby_bet");
            while (!_panelbet.IsReady)
            {
                yield return null;
            }

            // Re-requests every 5 s while waiting. For example, a wait starting at 10.0 sends
            // again on the first frame after 15.0, then the timer restarts from that frame.
            float recheckInterval = 5f;
            float recheckTimer = Time.time;
            while (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.dataReady)
            {
                float now = Time.time;
                if (now > recheckTimer + recheckInterval)
                {
                    //重連時，會等Connect callback 才送cmd
                    if (StackCore.Instance.IsConnected)
                    {
                        RpcSender.DerbyServerCmd(DerbyRpcCmdDefine.RequestFirstDerbyData, string.Empty);
                    }
                    recheckTimer = Time.time;
                }
                yield return null;
            }
            // Progress is copied once more here, and the loop waits for it to reach 1. The
            // sub-scene handlers rely on that value to know _panelbet is set.
            Progress = aggregator.Progress;
            while (Progress < 1f)
            {
                yield return null;
            }
            // Calling the handler directly applies the current time state's music or scene switch
            // without waiting for the next event.
            _panelbet.Show();
            OnTimeStateChange();

            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(DerbyEvent.DERBY_TIMESTATE, OnTimeStateChange))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(DerbyEvent.DERBY_TIMESTATE, OnTimeStateChange);
            }
        }


        private IEnumerator LoadAudioBgm()
        {
            // Both music clips go in one controller; OnTimeStateChange switches between them by
            // time state.
            AudioBuilder builder = new AudioBuilder(Game.Core.Audio.AudioType.Bgm);
            builder.AddClipToBuild("derby_GambleMusic");
            builder.AddClipToBuild("derby_tenSecondMusic");


            BuildAudioRequest req = builder.Build();

            while (!req.IsDone)
            {
                yield return null;
            }
            // On failure the controller stays null; OnTimeStateChange checks for null before
            // playing music.
            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorCode.RetryLoadAssetBundle, req.Error.Message);
            }
            else
            {
                _audioBgmController = req.AudioCtrl;
            }
        }
        private IEnumerator LoadAudioSound()
        {
            AudioBuilder builder = new AudioBuilder(Game.Core.Audio.AudioType.Sfx);
            builder.AddClipToBuild("game_click");
            builder.AddClipToBuild("sys_info_bell");
            builder.AddClipToBuild("sys_ui");
            builder.AddClipToBuild("sys_getreward");
            builder.AddClipToBuild("sys_wrong");
            builder.AddClipToBuild("sys_get_chat");

            builder.AddClipToBuild("derby_tenRepeat");
            builder.AddClipToBuild("derby_addBet");
            builder.AddClipToBuild("derby_changePage1");
            builder.AddClipToBuild("derby_changePage2");
            builder.AddClipToBuild("derby_normalButton");
            BuildAudioRequest req = builder.Build();
            while (!req.IsDone)
            {
                yield return null;
            }
            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorCode.RetryLoadAssetBundle, req.Error.Message);
            }
            else
            {
                _audioSoundController = req.AudioCtrl;
                // Turns on playOnAwake for the effects controller's AudioSource after a successful
                // load.
                _audioSoundController.GetComponent<AudioSource>().playOnAwake = true;
            }
        }

        private IEnumerator LoadAudioSound2()
        {
            AudioBuilder builder = new AudioBuilder(Game.Core.Audio.AudioType.Sfx);
            builder.AddClipToBuild("derby_ready1");
            builder.AddClipToBuild("derby_ready2");
            builder.AddClipToBuild("derby_final");
            BuildAudioRequest req = builder.Build();
            while (!req.IsDone)
            {
                yield return null;
            }
            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorCode.RetryLoadAssetBundle, req.Error.Message);
            }
            else
            {
                _audioSound2Controller = req.AudioCtrl;
                _audioSound2Controller.GetComponent<AudioSource>().playOnAwake = true;
            }
        }

        // Sub Scene
        private void AddSubScene()
        {            
            // Horse info uses the 1920 anchor, like the bet panel. Most other sub-scenes use the
            // 1280 anchor, while the message board and VIP list are given no anchor.
            AddNewSubScene<SubSceneDerbyHorseInfo>()._anchorCenter = _anchorCenter1920;
            AddNewSubScene<SubScenePlayerInfo>()._anchorCenter = _anchorCenter1280;
            AddNewSubScene<SubSceneMessageBoard>();
            AddNewSubScene<SubSceneVipList>();
            AddNewSubScene<SubSceneRanking>()._anchorCenter = _anchorCenter1280;
            AddNewSubScene<SubSceneEvaluation>()._anchorCenter = _anchorCenter1280;
            AddNewSubScene<SubSceneEvents>()._anchorCenter = _anchorCenter1280;
            AddNewSubScene<SubSceneConfig>()._anchorCenter = _anchorCenter1280;
            AddNewSubScene<SubSceneMission>()._anchorCenter = _anchorCenter1280;
            AddNewSubScene<SubSceneDailyReward>()._anchorCenter = _anchorCenter1280;
        }

        private void PreloadSubScene()
        {
            // Every SceneBase under this object is preloaded except those whose SceneType is Main.
            SceneBase[] subScenes = GetComponentsInChildren<SceneBase>();
            for (int i = 0; i < subScenes.Length; i++)
            {
                if (subScenes[i].SceneType == SceneType.Main)
                {
                    continue;
                }
                subScenes[i].Preload();
            }
        }


        /// <summary>
        /// The parameter is not read, so this works both as an event listener and as a direct call
        /// from LoadAsset. The checks run in order, and the first state that matches wins.
        /// </summary>
        private void OnTimeStateChange(DerbyDataEvent notuse = null)
        {
            var timeState = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().TimeState;
            // Next-game state: ask again for the derby data, at most once per
            // TimeStateCheckInterval.
            if (timeState == DerbyData.TimeStateNextGame)
            {
                if (Time.time > _timeStateCheckTimer + TimeStateCheckInterval)
                {
                    RpcSender.DerbyServerCmd(DerbyRpcCmdDefine.RequestFirstDerbyData, string.Empty);
                    _timeStateCheckTimer = Time.time;
                }
            }
            else if (timeState == DerbyData.TimeStateIngameStart && !_switchSceneed && SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.isReady && !paused)
            {
                SingletonBase<SceneManager>.Instance.SwitchScene("derbyplay");
                _switchSceneed = true;
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.RecordPlayerBet();
            }
            else if (timeState == DerbyData.TimeStateIngameStart && !_switchSceneed)
            {
                //若因為計算分數，造成不能正常換到場景，需要繼續播放Bgm
                if (_audioBgmController != null)
                {
                    _audioBgmController.Play("derby_GambleMusic");
                    _audioBgmController.gameObject.GetAddComponent<AudioSource>().playOnAwake = true;
                    _audioBgmController.Loop = true;
                }
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.RecordPlayerBet();
            }
            else if (timeState == DerbyData.TimeStateCountdown)
            {
                if (_audioBgmController != null)
                {
                    _audioBgmController.Play("derby_tenSecondMusic");
                    _audioBgmController.gameObject.GetAddComponent<AudioSource>().playOnAwake = true;
                    _audioBgmController.Loop = true;
                }
            }
            else if (timeState == DerbyData.TimesStateBet)
            {
                if (_audioBgmController != null)
                {
                    PlaySound("derby_ready1");
                    _audioBgmController.Play("derby_GambleMusic");
                    _audioBgmController.gameObject.GetAddComponent<AudioSource>().playOnAwake = true;
                    _audioBgmController.Loop = true;
                    paused = false;
                }
            }
        }
        /// <summary>
        /// The first effects controller is checked first, then the second. Nothing plays until the
        /// first has loaded. RequestSwitchToLobby calls this method by its string name through
        /// SendMessage, so renaming it breaks that call.
        /// </summary>
        public void PlaySound(string soundName)
        {
            if (_audioSoundController == null) return;
            if (_audioSoundController.HasClip(soundName))
            {
                _audioSoundController.Play(soundName);
            }
            else if (_audioSound2Controller.HasClip(soundName))
            {
                _audioSound2Controller.Play(soundName);
            }
        }

        // UI Control
        public static void RequestSwitchToLobby()
        {
            // Within the countdown-end window the request is dropped with no sound and no Lua
            // call.
            if (!CheckCanBackToLobby())
            {
                return;
            }
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_normalButton");
            HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "leave_game", new object[] { } );
        }
        /// <summary>
        /// Returns false while the adjusted time lies strictly within 5 of TimeStampCountdownEnd.
        /// For example, with an end of 1000, times from 996 to 1004 are refused, while 995 and 1005
        /// are allowed.
        /// </summary>
        public static bool CheckCanBackToLobby()
        {
            if (GameTime.instance.GetAdjustTime() > SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().TimeStampCountdownEnd - 5 &&
                GameTime.instance.GetAdjustTime() < SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().TimeStampCountdownEnd + 5)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same zero/one scaling as the sub-scene handlers, and does nothing before the
        /// panel is fetched.
        /// </summary>
        public void SetPanelActive(bool active)
        {
            if (_panelbet == null) return;
            if (!active)
            {
                _panelbet.transform.localScale = Vector3.zero;
                GetSubScene<SubSceneDerbyHorseInfo>().HideScene();
            }
            else
            {
                _panelbet.transform.localScale = Vector3.one;
                GetSubScene<SubSceneDerbyHorseInfo>().ShowScene();
            }
        }

        /// <summary>
        /// Unity calls this on pause and on resume; the pause argument is not read, so both set
        /// paused inside the countdown-end window.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            if (!CheckCanBackToLobby())
            {
                paused = true;
            }
        }
    }
}
