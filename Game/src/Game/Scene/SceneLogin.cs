/*
 * Loads the login scene. On start it starts BoardManager and then runs LoadAssets, which drives a
 * CoroutineAggregator over the login panel, lobby1 BGM and sound effect loaders, copying the
 * aggregator's progress into Progress. The panel loader finishes only after the panel reports
 * IsReady and one end of frame has passed, so Progress cannot reach its final value before the
 * panel is ready. OnSceneSwitched registers _panelLogin with PanelManager under "panel_login", and
 * PlaySound plays through the sound effect controller once it has loaded.
 */
using System.Collections;
using Game.Core.Audio;
using Game.Project.Mj;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Gui.Panel;
using TitanUtil;
using UnityEngine;
using Game.Project.Manager;

namespace Game.Scene
{
    public sealed class SceneLogin : SceneBase
    {
        [SerializeField, TitanSerializer.AutoNaming(TitanSerializer.Rename.UPPER_UNDERLINE_FIELD)]
        public Transform _centerAnchor = null;
        [SerializeField, TitanSerializer.AutoNaming(TitanSerializer.Rename.UPPER_UNDERLINE_FIELD)]
        public PanelLogin _panelLogin = null;

        private AudioCtrl _audioBgmController = null;
        private AudioCtrl _audioSoundController = null;

        protected override void OnSceneAwake()
        {
            //場景加入Camera至畫面管理
            SingletonBase<LockManager>.Instance.AddCameraByScene(this);
        }

        protected override void OnSceneStart()
        {
            // BoardManager is started before any asset loading begins.
            SingletonBase<BoardManager>.Instance.StartUp();

            this.StartCoroutine(this.LoadAssets());
            // Logs processor type, processor count and system memory in MB at scene start.
            DebugTracer.Debug(DebugTracer.KEY_INFO, "ProcessorType: {0} ProcessorCount: {1} SystemMemorySize: {2}  ", SystemInfo.processorType, SystemInfo.processorCount, SystemInfo.systemMemorySize);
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
            // Registers whatever _panelLogin holds at this point, whether the serialized reference
            // or the instance found by LoadPanels.
            PanelManager.Instance.AddPanel("panel_login", _panelLogin);
        }

        //---------------------------------------------------------------------------
        //---
        //---private method.
        //---
        //---------------------------------------------------------------------------
        private IEnumerator LoadAssets()
        {
            CoroutineAggregator aggregator = new CoroutineAggregator();
            // Added without priorities, unlike the lobby, which gives its panel an explicit
            // priority.
            aggregator.AddCoroutine(this.LoadPanels());
            aggregator.AddCoroutine(this.LoadAudioBgm());
            aggregator.AddCoroutine(this.LoadAudioSound());

            var coroutineAggregatorInit = aggregator.ExecuteAll();
            // Steps the aggregator by hand so its progress can be copied into Progress on every
            // frame. The value is copied once more after the last step.
            while(coroutineAggregatorInit.MoveNext())
            {
                Progress = aggregator.Progress;
                yield return null;
            }
            Progress = aggregator.Progress;
        }

        private IEnumerator LoadAudioBgm()
        {
            string bgmName = "lobby1";

            Core.Audio.AudioBuilder builder = new Core.Audio.AudioBuilder(Core.Audio.AudioType.Bgm);
            builder.AddClipToBuild(bgmName);
            Core.Audio.BuildAudioRequest req = builder.Build();
            while(!req.IsDone)
            {
                yield return null;
            }

            // On failure the BGM controller stays null and nothing plays.
            if(req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorLevel.ERROR_ZERO, req.Error.Message);
            }
            else
            {
                _audioBgmController = req.AudioCtrl;
                // The same lobby1 track as the lobby scene, set to loop.
                _audioBgmController.Play(bgmName);
                _audioBgmController.GetComponent<AudioSource>().playOnAwake = true;
                _audioBgmController.Loop = true;
            }
        }
        private IEnumerator LoadAudioSound()
        {
            Core.Audio.AudioBuilder builder = new Core.Audio.AudioBuilder(Core.Audio.AudioType.Sfx);
            builder.AddClipToBuild("sys_info_bell");
            builder.AddClipToBuild("sys_ui");
            builder.AddClipToBuild("sys_getreward");
            builder.AddClipToBuild("sys_wrong");
            builder.AddClipToBuild("game_click");
            Core.Audio.BuildAudioRequest req = builder.Build();
            while(!req.IsDone)
            {
                yield return null;
            }

            if(req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorLevel.ERROR_ZERO, req.Error.Message);
            }
            else
            {
                // Until this assignment runs, PlaySound only logs a warning.
                _audioSoundController = req.AudioCtrl;
                _audioSoundController.GetComponent<AudioSource>().playOnAwake = true;
            }
        }

        private IEnumerator LoadPanels()
        {
            // Unlike the lobby, this loads and activates the panel in one call.
            LoadPanelRequest req = SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_login", _centerAnchor);
            while(!req.IsDone)
            {
                yield return null;
            }

            if(req.Error != null)
            {
                // On error the loader stops, and _panelLogin keeps its serialized value.
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorLevel.LOAD_PANEL, req.Error.Message);
                yield break;
            }

            _panelLogin = SingletonBase<PanelManager>.Instance.GetPanel<PanelLogin>("panel_login");

            // Waits for IsReady and then one end of frame, so this aggregator step, and with it
            // loading, completes only after the panel is ready.
            while(!_panelLogin.IsReady)
                yield return null;

            yield return new WaitForEndOfFrame();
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
    }
}
