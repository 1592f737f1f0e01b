/*
 * Runs the table scene: on start it shows the loading screen, loads dice atlases, waits for the
 * play panel, and loads music, sound and voice sets through one CoroutineAggregator. Each loader
 * sets its own flag in loadResourceDone, and LoadAssets marks loading done only once every flag is
 * true. OnSceneUpdate then polls BoardManager each frame. When game info is ready and StartUpGame
 * is set, it consumes that flag, hides the loading screen, and either reconstructs or starts the
 * game on PanelPlay. The Play methods do nothing until Progress reaches 1, and a pause longer than
 * 10 s disconnects the session.
 */
#region Using directive
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Gui;
using Game.Core.Gui.Component;
using Game.Core.Scene;
using Game.Gui.Panel;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Mj;
using Game.Project.Player.Session;
using UnityEngine;
using TitanUtil;
using AudioType = Game.Core.Audio.AudioType;
#endregion

namespace Game.Scene
{
    public sealed class ScenePlay : SceneBase
    {
        #region Enum type
        /// <summary>
        /// One member per loader. Each needs a key in loadResourceDone and a loader that sets it
        /// true, or the final wait in LoadAssets never ends.
        /// </summary>
        private enum ResourceType
        {
            DiceAtlas,
            Panel,
            AudioBgm,
            AudioSound,
            AduioVoice
        }
        #endregion

        #region Private Variable

        [SerializeField]
        private Transform _anchorCenter;
        [SerializeField]
        private PanelPlay _panelPlay;

        private AudioCtrl _audioSoundController;
        private AudioCtrl _audioBgmController;
        private AudioCtrl _audioVoiceController;
        /// <summary>
        /// Set at the end of LoadAssets; OnSceneUpdate does nothing before then.
        /// </summary>
        private bool _loadAssetDone;
        /// <summary>
        /// Real time of the last pause, compared against the time on resume in OnApplicationPause.
        /// </summary>
        private float _pauseTime;
        private Dictionary<ResourceType, bool> loadResourceDone = new Dictionary<ResourceType, bool>
        {
            { ResourceType.DiceAtlas, false },
            { ResourceType.Panel, false },
            { ResourceType.AudioBgm, false },
            { ResourceType.AudioSound, false },
            { ResourceType.AduioVoice, false }
        };


        /// <summary>
        /// True only when every flag in loadResourceDone is true; it stops at the first false.
        /// </summary>
        private bool IsLoadResourceDone
        {
            get
            {
                bool rtn = true;
                var runner = loadResourceDone.GetEnumerator();
                while (runner.MoveNext())
                {
                    if (!runner.Current.Value)
                    {
                        rtn = false;
                        break;
                    }
                }

                return rtn;
            }
        }
        #endregion

        #region Scene Life Cycle

        protected override void OnSceneAwake()
        {
        }

        protected override void OnSceneStart()
        {
            // The loading screen stays up until OnSceneUpdate hides it when the game actually
            // starts, not when assets finish.
            SingletonBase<SceneGlobal>.Instance.Loading.Show(1f, true);
            StartCoroutine(LoadAssets());
        }

        protected override void OnSceneUpdate()
        {
            if (!_loadAssetDone)
            {
                return;
            }

            // Three gates in order: local assets, then game info from BoardManager, then the
            // StartUpGame request.
            if (!SingletonBase<BoardManager>.Instance.IsGameInfoDataDone)
            {
                return;
            }

            if (!SingletonBase<BoardManager>.Instance.StartUpGame)
            {
                return;
            }
            // StartUpGame is cleared first, so this block runs once each time the flag is set
            // rather than every frame.
            SingletonBase<BoardManager>.Instance.StartUpGame = false;
            SingletonBase<SceneGlobal>.Instance.Loading.Hide();

            TitanUtil.Log.Info("IsReconstruct({0}), IsReconnectInTable({1})",
                SingletonBase<BoardManager>.Instance.IsReconstructGame, 
                SingletonBase<BoardManager>.Instance.IsReconnectInTable);

            // The reconstruct path passes IsReconnectInTable to PanelPlay and then clears both
            // flags, so a later start without a new reconstruct request takes the StartGame path.
            if (SingletonBase<BoardManager>.Instance.IsReconstructGame)
            {
                SingletonBase<BoardManager>.Instance.IsReconstructGame = false;
                _panelPlay.ReconstructGame(SingletonBase<BoardManager>.Instance.IsReconnectInTable);
                SingletonBase<BoardManager>.Instance.IsReconnectInTable = false;
            }
            else
            {
                _panelPlay.StartGame();
            }
        }

        protected override void OnSceneEnabled()
        {
        }

        protected override void OnSceneDisabled()
        {
            if (_panelPlay != null)
            {
                _panelPlay.SetActive(false);
            }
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

        #region Mono function

        private void OnApplicationPause(bool paused)
        {
            TitanUtil.Log.Debug("[Play] OnApplicationPause: {0}, Time.realtimeSinceStartup:{1}", paused, Time.realtimeSinceStartup);

            // On resume, the session is disconnected with the given reason when more than 10 s of
            // real time have passed since the last pause. Example: paused at 100 s and resumed at
            // 112.5 s gives 12.5 > 10 and disconnects, while resuming at 108 s does nothing. With
            // no session, nothing happens.
            if (!paused)
            {
                // 启动

                if (Time.realtimeSinceStartup - _pauseTime > 10)
                {
                    var session = PlayerData.Instance.Session;
                    bool cutOffSocket = session != null;

                    if (cutOffSocket)
                    {
                        session.OnDisconnected("ReconnectFromPuase");
                    }
                }
            }
            else
            {
                // 暂停
				_pauseTime = Time.realtimeSinceStartup;
            }
        }
        #endregion

        #region Private Function

        private IEnumerator LoadAssets()
        {
            float startTime= Time.time;
            TitanUtil.Log.Info("LoadAssets Start {0}", startTime);

            // reset resource done flag
            var loadResourceType = new List<ResourceType>(loadResourceDone.Keys);
            // Every flag is reset first, so a rerun cannot pass the final wait on flags left true
            // from an earlier run. The keys are copied to a list because assigning through the
            // indexer while enumerating Keys can invalidate the enumeration.
            var index = 0;
            while (index < loadResourceType.Count)
            {
                var resourceType = loadResourceType[index];
                loadResourceDone[resourceType] = false;
                ++index;
            }

            var aggregator = new CoroutineAggregator();

            // The dice and panel loaders are added with second argument 0, and the three audio
            // loaders with 1.
            aggregator.AddCoroutine(LoadDiceAtlas(), 0);
            aggregator.AddCoroutine(LoadPanels(), 0);           
            aggregator.AddCoroutine(LoadAudioBgm(), 1);
            aggregator.AddCoroutine(LoadAudioSound(), 1);
            aggregator.AddCoroutine(LoadAudioVoice(), 1);
            

            IEnumerator aggregatorEnumerator = aggregator.ExecuteAll();
            while (aggregatorEnumerator.MoveNext())
            {
                Progress = aggregator.Progress;
                yield return null;
            }

            // Progress is forced to 1 as soon as the aggregator ends, so the Play methods work
            // from here even while the wait on IsLoadResourceDone is still pending.
            Progress = 1.0f;

            //make sure all resource has been loaded before leave scene.
            yield return new WaitUntil(() => IsLoadResourceDone);

            TitanUtil.Log.Info("LoadAssets Done {0}", Time.time - startTime);
            _loadAssetDone = true;
        }

        /// <summary>
        /// Starts preloads for 18 atlases, dice1_1 to dice3_6, and counts completion callbacks. The
        /// one AssignAtlasData instance is reused, with only atlasName changed on each call.
        /// </summary>
        private IEnumerator LoadDiceAtlas()
        {
            var count = 0;
            var preloadDiceAtlasDone = new AssignAtlasCtrl.CompleteCallback(
                (a, b) =>
                {
                    ++count;
                });

            //preload dice atlas 18
            var assignAtlasData = new AssignAtlasData();
            assignAtlasData.path = GuiPathDefine.DICETHROWROOT;
            assignAtlasData.cb = preloadDiceAtlasDone;

            for (var diceIndex = 1; diceIndex <= 3; ++diceIndex)
            {
                for (uint diceNum = 1; diceNum <= 6; ++diceNum)
                {
                    var atlas = string.Format("dice{0}_{1}", diceIndex, diceNum);
                    assignAtlasData.atlasName = atlas;
                    AssignAtlasCtrl.PreloadAtlas(assignAtlasData);
                }
            }

            // The wait ends only when the count equals 18, the product of the two loop bounds (3 ×
            // 6), so changing either bound means changing this number too.
            while (count != 18)
            {
                yield return null;
            }

            TitanUtil.Log.Info("LoadDiceAtlas Done {0}", Time.time);
            loadResourceDone[ResourceType.DiceAtlas] = true;
        }

        /// <summary>
        /// Loads nothing itself: it waits until the serialized PanelPlay reports IsReady, then
        /// parents it to this scene and activates it.
        /// </summary>
        private IEnumerator LoadPanels()
        {

            while (!_panelPlay.IsReady)
            {
                yield return null;
            }
            _panelPlay.SetParent(this);
            _panelPlay.SetActive(true);

            TitanUtil.Log.Info("LoadPanels Done {0}", Time.time);
            loadResourceDone[ResourceType.Panel] = true;
        }

        /// <summary>
        /// Loads both music clips and starts the one matching PanelPlay.isReadyHand at load time.
        /// The flag is set true even on failure, so an audio error is reported through ErrorHandle
        /// but does not block LoadAssets.
        /// </summary>
        private IEnumerator LoadAudioBgm()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Bgm);

            builder.AddClipToBuild("game_normal1");
            builder.AddClipToBuild("game_readyhand");

            BuildAudioRequest req = builder.Build();

            while (!req.IsDone)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle((uint)ErrorType.AudioLoading, req.Error.Message);
            }
            else
            {
                _audioBgmController = req.AudioCtrl;
                _audioBgmController.GetComponent<AudioSource>().playOnAwake = true;
                _audioBgmController.Loop = true;

                if (_panelPlay.isReadyHand)
                {
                    _audioBgmController.Play("game_readyhand");
                }
                else
                {
                    _audioBgmController.Play("game_normal1");
                }                
            }

            TitanUtil.Log.Info("LoadAudioBgm Done {0}", Time.time);
            loadResourceDone[ResourceType.AudioBgm] = true;
        }

        /// <summary>
        /// On error the controller stays null, so PlaySound only logs a warning; the flag is still
        /// set.
        /// </summary>
        private IEnumerator LoadAudioSound()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Sfx);

            builder.AddClipToBuild("game_dice_roll");
            builder.AddClipToBuild("game_click");
            builder.AddClipToBuild("game_player_win");
            builder.AddClipToBuild("game_result_failure");
            builder.AddClipToBuild("game_tile_drop1");
            builder.AddClipToBuild("game_tile_hit1");
            builder.AddClipToBuild("game_time");
            builder.AddClipToBuild("sys_ui");

            BuildAudioRequest req = builder.Build();

            while (!req.IsDone)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle((uint)ErrorType.AudioLoading, req.Error.Message);
            }
            else
            {
                _audioSoundController = req.AudioCtrl;
                _audioSoundController.GetComponent<AudioSource>().playOnAwake = true;
            }

            TitanUtil.Log.Info("LoadAudioSound Done {0}", Time.time);
            loadResourceDone[ResourceType.AudioSound] = true;
        }

        /// <summary>
        /// The voice set follows the same rule as the other audio loaders: its flag is set even
        /// when the request fails.
        /// </summary>
        private IEnumerator LoadAudioVoice()
        {
            AudioBuilder builder = new AudioBuilder(AudioType.Voice);

            builder.AddClipToBuild("game_flower");
            builder.AddClipToBuild("game_east_wind_east_round");
            builder.AddClipToBuild("game_east_wind_south_round");
            builder.AddClipToBuild("game_east_wind_west_round");
            builder.AddClipToBuild("game_east_wind_north_round");

            BuildAudioRequest req = builder.Build();

            while (!req.IsDone)
            {
                yield return null;
            }

            if (req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle((uint)ErrorType.AudioLoading, req.Error.Message);
            }
            else
            {
                _audioVoiceController = req.AudioCtrl;
                _audioVoiceController.GetComponent<AudioSource>().playOnAwake = true;
            }

            TitanUtil.Log.Info("LoadAudioVoice Done {0}", Time.time);
            loadResourceDone[ResourceType.AduioVoice] = true;
        }

        /// <summary>
        /// Ignored until Progress reaches 1, and a missing controller logs a warning instead of
        /// playing.
        /// </summary>
        public void PlayVoice(string soundName)
        {
            if (Progress< 1f)
                return;

            if (_audioVoiceController == null)
            {
                TitanUtil.Log.Warn("AudioVoiceController is null! file=" + soundName);
                return;
            }

            _audioVoiceController.Play(soundName);
        }

        public void PlaySound(string soundName)
        {
            if (Progress < 1f)
                return;

            if (_audioSoundController == null)
            {
                TitanUtil.Log.Warn("AudioSoundController is null! file=" + soundName);
                return;
            }

            // Loop is turned off on every call, so the clip does not repeat even if Loop was set
            // elsewhere on this controller.
            _audioSoundController.Loop = false;
            _audioSoundController.Play(soundName);

        }

        public void PlayBgm(string soundName)
        {
            if (Progress < 1f)
                return;

            if (_audioBgmController == null)
            {
                TitanUtil.Log.Warn("AudioBgmController is null! file=" + soundName);
                return;
            }

            // A request for the clip already playing is ignored, leaving the current playback as
            // it is.
            if (_audioBgmController.GetPlayingClipName() == soundName)
            {
                return;
            }
            _audioBgmController.Play(soundName);
        }

        #endregion
    }
}
