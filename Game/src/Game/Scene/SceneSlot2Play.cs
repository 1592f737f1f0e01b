/*
 * Runs the Slot2 play scene. On start it registers five sub scenes that share _centerAnchor, then
 * loads two panels and the audio in one coroutine batch, copying the batch's progress into
 * Progress, and then preloads the sub scenes. While the scene is enabled it listens on the
 * Slot2Data event channel for events 22 and 23. These open a notice popup or switch to the
 * "slot2preleave" sub scene, and ServerRpcListenerEnabled can toggle the same pair from outside.
 * When the evaluation, award record or paytable sub scenes are shown or hidden, the scene sends
 * events 26, 28 or 27 on that channel with a true or false flag. Sound effects use two controllers
 * built from one clip list, so two effects can overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scene
{
    public class SceneSlot2Play : Game.Core.Scene.SceneBase
    {
        /// <summary>
        /// Parent for both panels loaded in LoadAssets. AddSubScenes also copies it into each sub
        /// scene's _anchorCenter.
        /// </summary>
        [SerializeField]
        private Transform _centerAnchor;

        private Game.Gui.Panel.PanelSlot2Play _panelSlot2Game;
        private Game.Gui.Panel.PanelSlot2AwardEffect _panelSlot2AwardEffect;
        /// <summary>
        /// Set only when the BGM build succeeds. From then on it plays its clip on loop.
        /// </summary>
        private Core.Audio.AudioCtrl _audioBgmController;
        /// <summary>
        /// This and the next field are two effect channels built from the same clip list. PlaySound
        /// and PlayLoopSound use the second one only when the first is already playing.
        /// </summary>
        private Core.Audio.AudioCtrl _audioSoundController1;
        private Core.Audio.AudioCtrl _audioSoundController2;

        protected override void OnSceneAwake()
        {
            // Gives this scene to LockManager.AddCameraByScene when the scene wakes, before
            // OnSceneStart begins any loading.
            Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.AddCameraByScene(this);
        }

        protected override void OnSceneStart()
        {
            // Sub scenes are added before PreloadSubScene runs. StartCoroutine runs LoadAssets up
            // to its first yield before PreloadSubScene is called, and after that the loading goes
            // on frame by frame.
            AddSubScenes();

            StartCoroutine(LoadAssets());

            PreloadSubScene();
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            // The HasListener checks stop a second registration, for example when
            // ServerRpcListenerEnabled(true) has already added these handlers. OnSceneDisabled
            // removes both handlers again.
            if (!Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.HasListener(22, OnSystemNotice))
            {
                Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.AddListener(22, OnSystemNotice);
            }
            if (!Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.HasListener(23, OnPlayingMachineData))
            {
                Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.AddListener(23, OnPlayingMachineData);
            }
        }

        protected override void OnSceneDisabled()
        {
            // Removal does not depend on how the handlers were added, so disabling clears the
            // listeners added here and those added by ServerRpcListenerEnabled.
            Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.RemoveListener(22, OnSystemNotice);
            Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.RemoveListener(23, OnPlayingMachineData);
            // Close sub scene
            CloseCurSubScene();

            // Releases
            if (_panelSlot2Game != null)
            {
                // The panel is only deactivated. The field keeps its reference and nothing is
                // unloaded.
                _panelSlot2Game.SetActive(false);
            }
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
            // Maps sub scene names to events: "evaluation" sends 26, "slot2awardrecord" sends 28
            // and "slot2paytable" sends 27, each with the single parameter true. Any other name,
            // such as "slot2preleave" or "events", sends nothing.
            if (subSceneName == "evaluation")
            {
                Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.Dispatch(26, new Game.Project.Player.Slot2Event(new object[] { true }));
            }
            else if (subSceneName == "slot2awardrecord")
            {
                Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.Dispatch(28, new Game.Project.Player.Slot2Event(new object[] { true }));
            }
            else if (subSceneName == "slot2paytable")
            {
                Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.Dispatch(27, new Game.Project.Player.Slot2Event(new object[] { true }));
            }
        }

        protected override void OnSubSceneDisabled(string subSceneName)
        {
            // Sends no closing events outside play mode or while Progress is below 1. Sub scenes
            // switched off while this scene is still loading therefore send no false flags.
            if (!Application.isPlaying || Progress < 1) return;

            // Uses the same name-to-event mapping as OnSubSceneEnabled, with the parameter false.
            if (subSceneName == "evaluation")
            {
                Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.Dispatch(26, new Game.Project.Player.Slot2Event(new object[] { false }));
            }
            else if (subSceneName == "slot2awardrecord")
            {
                Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.Dispatch(28, new Game.Project.Player.Slot2Event(new object[] { false }));
            }
            else if (subSceneName == "slot2paytable")
            {
                Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.Dispatch(27, new Game.Project.Player.Slot2Event(new object[] { false }));
            }
        }

        /// <summary>
        /// When enabled is true it picks a lambda that adds a listener only if it is missing;
        /// otherwise it picks one that removes it. The chosen lambda is applied to the same two
        /// event and handler pairs that OnSceneEnabled and OnSceneDisabled manage. Calling with
        /// true twice therefore leaves one registration for each.
        /// </summary>
        public void ServerRpcListenerEnabled(bool enabled)
        {
            System.Action<int, System.Action<Game.Project.Player.Slot2Event>> ListenerFunc;
            if (enabled)
            {
                ListenerFunc = (mjEventTypeId, slot2EventAction) =>
                {
                    if (!Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.HasListener(mjEventTypeId, slot2EventAction))
                    {
                        Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.AddListener(mjEventTypeId, slot2EventAction);
                    }
                };
            }
            else
            {
                ListenerFunc = (mjEventTypeId, slot2EventAction) =>
                {
                    Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.Slot2Data>().Event.RemoveListener(mjEventTypeId, slot2EventAction);
                };
            }
            ListenerFunc(22, OnSystemNotice);
            ListenerFunc(23, OnPlayingMachineData);
        }

        #region Event Handler
        /// <summary>
        /// Handles event 22. The first parameter must be a boxed int, because the cast unboxes it
        /// and throws otherwise. That value is formatted into string 3048 and is also set as the
        /// popup's delay time. For example, paramsList[0] = 10 gives content formatted with 10 and
        /// a delay of 10. The popup's only button is Close, and pressing it sends
        /// MachineNoticeReply.
        /// </summary>
        private void OnSystemNotice(Game.Project.Player.Slot2Event e)
        {
            int delayTime = (int)e.paramsList[0];
            string content = string.Format(Game.Common.DefString.GetString(3048), delayTime);
            List<Game.Project.Data.PopupBtnData> btnList = new List<Game.Project.Data.PopupBtnData>()
            {
                new Game.Project.Data.PopupBtnData(
                    Game.Common.DefString.Close,
                    () =>
                    {
                        Game.RpcImplement.RpcSender.MachineNoticeReply();
                    })
            };
            Game.Project.Data.QueryData queryData = new Project.Data.QueryData();
            queryData.SetContent(content);
            queryData.SetDelayTime(delayTime);
            queryData.SetBtn(btnList);
            // The log id passed here is the same 3048 that selects the message text.
            Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3048, queryData);

        }
        private void OnPlayingMachineData(Game.Project.Player.Slot2Event e)
        {
            // Handles event 23. It ignores the event's parameters and goes through
            // CheckQueueAndSwitchSubScene to reach the "slot2preleave" sub scene, passing false as
            // given.
            CheckQueueAndSwitchSubScene("slot2preleave", false);
        }
        #endregion

        /// <summary>
        /// Runs the two panel loads and both audio loads together through one aggregator. Progress
        /// is copied every frame, so OnSubSceneDisabled and PlayLoopSound stay blocked until it
        /// reaches 1.
        /// </summary>
        private IEnumerator LoadAssets()
        {
            // Common layers
            Core.Common.CoroutineAggregator aggregator = new Core.Common.CoroutineAggregator();
            aggregator.AddCoroutine(
                Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.LoadPanel("panel_slot2_ingame", _centerAnchor));

            aggregator.AddCoroutine(
                Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.LoadPanel("panel_slot2_award_effect", _centerAnchor));

            aggregator.AddCoroutine(LoadAudioBgm());
            aggregator.AddCoroutine(LoadAudioSound());

            var enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                Progress = aggregator.Progress;
                yield return null;
            }

            // Panels are fetched by the same names used to load them, and only after the
            // aggregator has finished.
            _panelSlot2Game = Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.GetPanel<Gui.Panel.PanelSlot2Play>("panel_slot2_ingame");
            _panelSlot2AwardEffect = Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.GetPanel<Gui.Panel.PanelSlot2AwardEffect>("panel_slot2_award_effect");

            // Because of the ||, the wait ends only when both panels are ready, not when either
            // is.
            while (!_panelSlot2Game.IsReady || !_panelSlot2AwardEffect.IsReady)
            {
                yield return null;
            }

            // Progress is copied once more after both panels are ready. The scene then yields
            // until Progress is at least 1 before it attaches the panels.
            Progress = aggregator.Progress;
            while (Progress < 1)
            {
                yield return null;
            }

            // Both panels are parented to this scene. Only the game panel is shown; the award
            // effect panel stays inactive here.
            _panelSlot2Game.SetParent(this);
            _panelSlot2Game.SetActive(true);

            _panelSlot2AwardEffect.SetParent(this);
            _panelSlot2AwardEffect.SetActive(false);
        }

        /// <summary>
        /// Both Build calls use the same builder and clip list, which gives two separate
        /// controllers with identical clips. The coroutine waits until both requests are done. Each
        /// failure is reported on its own through ErrorHandle code 9 and leaves that controller
        /// null.
        /// </summary>
        private IEnumerator LoadAudioSound()
        {
            Core.Audio.AudioBuilder audioBuilder;

            audioBuilder = new Core.Audio.AudioBuilder(Core.Audio.AudioType.Sfx);
            audioBuilder.AddClipToBuild("sys_info_bell");
            audioBuilder.AddClipToBuild("sys_ui");
            audioBuilder.AddClipToBuild("sys_getreward");
            audioBuilder.AddClipToBuild("sys_wrong");
            audioBuilder.AddClipToBuild("game_click");
            audioBuilder.AddClipToBuild("slot2_turn_start");
            audioBuilder.AddClipToBuild("slot2_turn_ing");
            audioBuilder.AddClipToBuild("slot2_turn_end");

            audioBuilder.AddClipToBuild("slot2_money");
            audioBuilder.AddClipToBuild("slot2_allwin");
            audioBuilder.AddClipToBuild("slot2_billing");
            audioBuilder.AddClipToBuild("slot2_joker");
            audioBuilder.AddClipToBuild("game_result_win");
            audioBuilder.AddClipToBuild("game_result_prize1");
            audioBuilder.AddClipToBuild("game_result_prize2");

            audioBuilder.AddClipToBuild("slot2_win_firework");

            audioBuilder.AddClipToBuild("slot1_moneybigwin");
            audioBuilder.AddClipToBuild("slot1_line");

            // If one request fails, the other controller is still assigned. PlaySound, however,
            // returns early whenever the first controller is null.
            var req1 = audioBuilder.Build();
            var req2 = audioBuilder.Build();

            while (!req1.IsDone || !req2.IsDone)
            {
                yield return null;
            }

            if (req1.AudioException != null)
            {
                Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.ErrorHandle(
                    9, req1.Error.Message);
            }
            else
            {
                _audioSoundController1 = req1.AudioCtrl;
                // Sets playOnAwake on the controller's underlying AudioSource component.
                _audioSoundController1.GetComponent<AudioSource>().playOnAwake = true;
            }

            if (req2.AudioException != null)
            {
                Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.ErrorHandle(
                    9, req2.Error.Message);
            }
            else
            {
                _audioSoundController2 = req2.AudioCtrl;
                _audioSoundController2.GetComponent<AudioSource>().playOnAwake = true;
            }
        }

        /// <summary>
        /// Builds a BGM controller for a single clip. On success the clip starts at once, even if
        /// the other loads in LoadAssets are still running, and looping is switched on right after
        /// Play.
        /// </summary>
        private IEnumerator LoadAudioBgm()
        {
            string bgmName = "slot2_MachineMusic";

            Core.Audio.AudioBuilder audioBuilder;

            audioBuilder = new Core.Audio.AudioBuilder(Core.Audio.AudioType.Bgm);
            audioBuilder.AddClipToBuild(bgmName);

            var req = audioBuilder.Build();

            while (!req.IsDone)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.ErrorHandle(
                    9, req.Error.Message);
            }
            else
            {
                _audioBgmController = req.AudioCtrl;
                _audioBgmController.Play(bgmName);
                _audioBgmController.GetComponent<AudioSource>().playOnAwake = true;
                _audioBgmController.Loop = true;
            }
        }

        /// <summary>
        /// Each of the five sub scenes gets the shared anchor, so its LoadAsset does not fall back
        /// to looking the anchor up by path.
        /// </summary>
        private void AddSubScenes()
        {
            var evaluationScene = AddNewSubScene<Scene.SubSceneSlot2Paytable>() as Scene.SubSceneSlot2Paytable;
            evaluationScene._anchorCenter = _centerAnchor;
            var preLeaveScene = AddNewSubScene<Scene.SubSceneSlot2Preleave>() as Scene.SubSceneSlot2Preleave;
            preLeaveScene._anchorCenter = _centerAnchor;
            var awardRecordScene = AddNewSubScene<Scene.SubSceneSlot2AwardRecord>() as Scene.SubSceneSlot2AwardRecord;
            awardRecordScene._anchorCenter = _centerAnchor;
            var payTableScene = AddNewSubScene<Scene.SubSceneEvaluation>() as Scene.SubSceneEvaluation;
            payTableScene._anchorCenter = _centerAnchor;
            var activityScene = AddNewSubScene<Scene.SubSceneEvents>() as Scene.SubSceneEvents;
            activityScene._anchorCenter = _centerAnchor;
        }

        private void PreloadSubScene()
        {
            // GetComponentsInChildren also returns components on this GameObject. The SceneType
            // check limits preloading to components marked Sub.
            var components = GetComponentsInChildren<Core.Scene.SceneBase>();
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i].SceneType == Core.Scene.SceneType.Sub)
                {
                    components[i].Preload();
                }
            }
        }

        /// <summary>
        /// Plays on channel 1 if it is idle, otherwise on channel 2 if that is idle; if both are
        /// busy the request is dropped. Example: effect A plays on 1, effect B arriving during A
        /// goes to 2, and effect C arriving while both play is not played. If channel 1 is null the
        /// method warns and returns without trying channel 2. Loop is cleared so a channel last
        /// used by PlayLoopSound does not repeat.
        /// </summary>
        public void PlaySound(string soundName)
        {
            if (_audioSoundController1 != null)
            {
                if (!_audioSoundController1.IsPlaying)
                {
                    _audioSoundController1.Loop = false;
                    _audioSoundController1.Play(soundName);
                    return;
                }
            }
            else
            {
                TitanUtil.Log.Warn("AudioSoundController1 is null! file={0}", soundName);
                return;
            }

            if (_audioSoundController2 != null)
            {
                if (!_audioSoundController2.IsPlaying)
                {
                    _audioSoundController2.Loop = false;
                    _audioSoundController2.Play(soundName);
                }
            }
            else
            {
                TitanUtil.Log.Warn("AudioSoundController2 is null! file={0}", soundName);
            }
        }

        /// <summary>
        /// Uses the same channel choice as PlaySound but with Loop set to true. A looping sound
        /// keeps its channel busy until StopSound, which leaves at most one channel for other
        /// effects.
        /// </summary>
        public void PlayLoopSound(string soundName)
        {
            // Unlike PlaySound, this ignores requests until loading has brought Progress to 1.
            if (Progress < 1)
            {
                return;
            }
            if (_audioSoundController1 != null)
            {
                if (!_audioSoundController1.IsPlaying)
                {
                    _audioSoundController1.Loop = true;
                    _audioSoundController1.Play(soundName);
                    return;
                }
            }
            else
            {
                TitanUtil.Log.Warn("AudioSoundController1 is null! file={0}", soundName);
                return;
            }

            if (_audioSoundController2 != null)
            {
                if (!_audioSoundController2.IsPlaying)
                {
                    _audioSoundController2.Loop = true;
                    _audioSoundController2.Play(soundName);
                }
            }
            else
            {
                TitanUtil.Log.Warn("AudioSoundController2 is null! file={0}", soundName);
            }
        }

        /// <summary>
        /// Stops both channels. If channel 1 is null it warns and returns before channel 2 is
        /// stopped.
        /// </summary>
        public void StopSound()
        {
            if (null != _audioSoundController1)
            {
                _audioSoundController1.Stop();
            }
            else
            {
                TitanUtil.Log.Warn("AudioSoundController1 is null!");
                return;
            }

            if (null != _audioSoundController2)
            {
                _audioSoundController2.Stop();
            }
            else
            {
                TitanUtil.Log.Warn("AudioSoundController2 is null!");
            }
        }
    }
}
