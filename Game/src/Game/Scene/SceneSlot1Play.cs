/*
 * Runs the in-game screen of the first slot machine. On start it registers its sub-scenes,
 * preloads them, and loads the game panel, background music and sound effects together through one
 * aggregator whose progress feeds `Progress`. Several handlers do nothing until `Progress` reaches
 * 1. While the scene is enabled it listens to the Slot1 data events: a system notice opens a
 * message box, and machine data opens the "slot1preleave" sub-scene. While listed sub-scenes are
 * open, the game panel is shrunk to zero scale, and it is restored when the bonus sub-scene
 * closes.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Gui.Panel;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Audio;
using Game.Gui.Panel;
using Game.Project;
using System.Collections.Generic;
using Game.Common;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;

namespace Game.Scene
{
	public class SceneSlot1Play : SceneBase
	{
		public SceneSlot1Play() : base()
		{
		}
		[SerializeField]
		private Transform _centerAnchor;

		private AudioCtrl _audioBgmController;
		private AudioCtrl _audioSoundController;

		[SerializeField]
		private PanelSlot1Play _panelSlot1Game;

        /// <summary>
        /// Names of sub-scenes that hide the game panel while they are open; `OnSubSceneEnabled`
        /// checks this list.
        /// </summary>
        private string[] HidePanelSubScenes = { "slot1Bonus" };

        private List<string> _hidePanelSubSceneList;
        public List<string> HidePanelSubSceneList
        {
            get
            {
                // The list is built from the array on first access and then reused, so later edits
                // to the array are not seen.
                if (null == _hidePanelSubSceneList)
                {
                    _hidePanelSubSceneList = new List<string>(HidePanelSubScenes);
                }
                return _hidePanelSubSceneList;
            }
        }

		protected override void OnSceneAwake()
		{
			LockManager.Instance.AddCameraByScene (this);
		}

		protected override void OnSceneStart()
		{
			// Sub-scenes are registered first so that `PreloadSubScene`, called in the same frame,
			// can find them among the child `SceneBase` components.
			AddSubScenes ();
			StartCoroutine (LoadAssets ());
			PreloadSubScene ();
		}

		protected override void OnSceneUpdate()
		{

		}

		protected override void OnSceneEnabled()
		{
			// The `HasListener` check keeps repeated enables from registering the same handler
			// twice; `OnSceneDisabled` removes both handlers.
			if(!PlayerData.Instance.GetPlatformGameData<Slot1Data> ().Event.HasListener ((int)eSlotEvent.SystemNotice, OnSystemNotice))
				PlayerData.Instance.GetPlatformGameData<Slot1Data> ().Event.AddListener ((int)eSlotEvent.SystemNotice, OnSystemNotice);
			if(!PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener((int)eSlotEvent.PlayMachineData, OnPlayingMachineData))
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener((int)eSlotEvent.PlayMachineData, OnPlayingMachineData);
		}

		protected override void OnSceneDisabled()
		{
			PlayerData.Instance.GetPlatformGameData<Slot1Data> ().Event.RemoveListener ((int)eSlotEvent.SystemNotice, OnSystemNotice);
			PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener((int)eSlotEvent.PlayMachineData, OnPlayingMachineData);
			CloseCurSubScene ();
		}

		protected override void OnSceneDestroy()
		{
			
		}

		protected override void OnSceneSwitched() 
		{
			
		}

		protected override void OnSceneTakeArgsFromLastScene(params object[] args)
		{
			
		}

		protected override void OnSubSceneEnabled(string subSceneName)
		{
			if (HidePanelSubSceneList.Contains (subSceneName)) 
			{
				// The panel is scaled to zero rather than deactivated, so it stays active while
				// invisible. `OnSubSceneDisabled` restores the scale to one.
				if(null != _panelSlot1Game)
				{
					_panelSlot1Game.transform.localScale = Vector3.zero;
					// force stop, so not affect to bonus game
					_panelSlot1Game.CancelInvoke();
				}
			}
		}

		protected override void OnSubSceneDisabled(string subSceneName)
		{
			// Handling is skipped outside play mode and while loading is unfinished, so closing a
			// sub-scene during startup does not touch a panel that may not exist yet.
			if(!Application.isPlaying) return;
			
			if(Progress < 1f) return;
			
			if(subSceneName == "slot1Bonus")
			{
				_panelSlot1Game.transform.localScale = Vector3.one;
				_panelSlot1Game.OnBonusGameEnd();
			}
			else if(subSceneName == "evaluation")
			{
				_panelSlot1Game.OnEvolutionHide();
			}
		}

		private IEnumerator LoadAssets()
		{
			// The panel load and both audio loads run through one aggregator, and its progress is
			// copied into `Progress` once per frame.
			var aggregator = new CoroutineAggregator ();
			aggregator.AddCoroutine (PanelManager.Instance.LoadPanel ("panel_slot1_ingame", _centerAnchor));
			aggregator.AddCoroutine (LoadAudioBgm ());
			aggregator.AddCoroutine (LoadAudioSound ());
			var iterator = aggregator.ExecuteAll ();
			while (iterator.MoveNext())
			{
				Progress = aggregator.Progress;
				yield return null;
			}
			_panelSlot1Game = PanelManager.Instance.GetPanel<PanelSlot1Play> ("panel_slot1_ingame");
			// The panel is fetched by the same name it was loaded under, then polled each frame
			// until it reports ready.
			while(!_panelSlot1Game.IsReady)
			{
				yield return null;
			}
			
			Progress = aggregator.Progress;
			// The panel is activated only once `Progress` has reached 1, which is also the gate
			// used by `OnSubSceneDisabled` and `PlayLoopSound`.
			while(Progress < 1f)
			{
				yield return null;
			}
			
            _panelSlot1Game.SetActive(true);
		}

		private IEnumerator LoadAudioSound()
		{
			// Builds one SFX controller holding every clip this scene plays. `PlaySound`,
			// `PlayLoopSound` and `StopSound` all share it, so only one effect plays at a time
			// through it.
			var builder = new AudioBuilder (AudioType.Sfx);
			builder.AddClipToBuild ("sys_info_bell");
			builder.AddClipToBuild ("sys_ui");
			builder.AddClipToBuild ("sys_getreward");
			builder.AddClipToBuild ("sys_wrong");
			builder.AddClipToBuild ("game_click");
			builder.AddClipToBuild ("slot1_turn");
			builder.AddClipToBuild ("slot1_slowlyturn");
			builder.AddClipToBuild ("slot1_moneywin");
			builder.AddClipToBuild ("slot1_line");
			builder.AddClipToBuild ("slot1_cutsheet");
			builder.AddClipToBuild ("slot1_bonus");
            builder.AddClipToBuild("slot1_billing");
            builder.AddClipToBuild("slot1_bigwin");
            builder.AddClipToBuild("slot1_box_in");
            builder.AddClipToBuild("slot1_cash_register");
            builder.AddClipToBuild("slot1_cash_rep");
            builder.AddClipToBuild("slot1_drum_roll");
            builder.AddClipToBuild("slot1_moneybigwin");
            builder.AddClipToBuild("slot1_shimmer");
            builder.AddClipToBuild("slot1_whoosh");
            builder.AddClipToBuild("slot1_slip");
            builder.AddClipToBuild("slot1_magic_chime");

            BuildAudioRequest req = builder.Build ();
			while (!req.IsDone)
			{
				yield return null;
			}
			
			// If the build fails, the error is reported and `_audioSoundController` stays null, so
			// the sound methods log a warning and return instead of playing.
			if(null != req.AudioException)
			{
				SceneGlobal.Instance.ErrorHandle(9, req.Error.Message);
			}
			else
			{
				_audioSoundController = req.AudioCtrl;
				_audioSoundController.GetComponent<AudioSource>().playOnAwake = true;
			}
		}
		
		private IEnumerator LoadAudioBgm()
		{
            string bgmName = "slot1_MachineMusic";
			var builder = new AudioBuilder (AudioType.Bgm);
            builder.AddClipToBuild(bgmName);

			BuildAudioRequest req = builder.Build ();
			while (!req.IsDone)
			{
				yield return null;
			}
			
			if(null != req.AudioException)
			{
				SceneGlobal.Instance.ErrorHandle(9, req.Error.Message);
			}
			else
			{
				_audioBgmController = req.AudioCtrl;
                // The music starts as soon as its controller is built, without waiting for the
                // rest of the loading.
                _audioBgmController.Play(bgmName);
                _audioBgmController.GetComponent<AudioSource> ().playOnAwake = true;
				_audioBgmController.Loop = true;
			}
		}

		private void AddSubScenes()
		{
            AddNewSubScene<SubSceneSlot1Bonus>()._anchorCenter = _centerAnchor;
			AddNewSubScene<SubSceneSlot1Paytable>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneSlot1Preleave>()._anchorCenter = _centerAnchor;
			AddNewSubScene<SubSceneSlot1AwardRecord>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneEvaluation>()._anchorCenter = _centerAnchor;
			AddNewSubScene<SubSceneEvents>()._anchorCenter = _centerAnchor;
		}

		private void PreloadSubScene()
		{
			// Each child `SceneBase` marked as a sub-scene has `Preload` started in this single
			// pass, inside one frame.
			SceneBase[] scenes = GetComponentsInChildren<SceneBase>();
			for(int i=0; i<scenes.Length; i++)
			{
				if(scenes[i].SceneType == SceneType.Sub)
				{
					scenes[i].Preload();
				}
			}
		}

		public void PlaySound(string soundName)
		{
			if(null == _audioSoundController) {
				TitanUtil.Log.Warn("AudioSoundController is null! file=" + soundName);
				return;
			}
			// `Loop` is reset first because `PlayLoopSound` may have left the shared controller
			// looping.
			_audioSoundController.Loop = false;
			_audioSoundController.Play(soundName);
		}
		
		public void PlayLoopSound(string soundName)
		{
			// Looping sounds are ignored until loading finishes, while one-shot sounds only need
			// the controller to exist.
			if(Progress < 1f) return;
			if(null == _audioSoundController) {
				TitanUtil.Log.Warn("AudioSoundController is null! file=" + soundName);
				return;
			}
			_audioSoundController.Loop = true;
			_audioSoundController.Play(soundName);
		}

		public void StopSound()
		{
			if(null == _audioSoundController) {
            	TitanUtil.Log.Warn("AudioSoundController is null!");
				return;
			}
			_audioSoundController.Stop();
		}

        private void OnSystemNotice(Slot1Event e)
        {
            // The first event parameter is the delay. The same value fills the placeholder of
            // string 3048 and is passed to the box via `SetDelayTime`.
            int delayTime = (int)e.paramsList [0];

            string ownerContent = string.Format( DefString.GetString(3048), delayTime);
            List<PopupBtnData> ownerBtns;
            QueryData ownerQueryData;

            ownerBtns = new List<PopupBtnData> {
                new PopupBtnData (DefString.Close, () => {
                    // Closing the box sends the reply to the server through `MachineNoticeReply`.
                    RpcImplement.RpcSender.MachineNoticeReply ();
                })
            };

            ownerQueryData = new QueryData ();
            ownerQueryData.SetContent (ownerContent);
            ownerQueryData.SetDelayTime (delayTime);
            ownerQueryData.SetBtn (ownerBtns);

            SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId (3048, ownerQueryData);
        }

        private void OnPlayingMachineData(Slot1Event e)
        {
            // The event payload is unused, and the call only requests a switch to the
            // "slot1preleave" sub-scene.
            CheckQueueAndSwitchSubScene("slot1preleave", false);
        }
	}
}
