/*
 * Runs the lobby of the second slot game. On start it registers thirteen sub-scenes and queues
 * every child sub-scene for preloading, which three coroutines drain together. It also loads the
 * lobby panel and audio, waits for machine data from the server, then shows the panel and title
 * bar and finally calls `ShowTicketMsgOrPopup`. When a listed sub-scene opens, the lobby panel is
 * hidden. When a sub-scene closes and no other is open, the panel is shown again, and the title
 * bar is hidden and re-shown in the same way. A sign-in event switches to the "slot2play" scene.
 */
using UnityEngine;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using System.Collections;
using Game.Gui.Panel;
using Game.RpcImplement;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Player;

namespace Game.Scene
{
	public class SceneSlot2Lobby : SceneBase
	{
		public SceneSlot2Lobby() : base()
		{
		}

		/// <summary>
		/// Number of worker coroutines that drain `preloadSubScenePool` at the same time.
		/// </summary>
		private const int preloadSubSceneCoroutineMax = 3;
		/// <summary>
		/// `StartCoroutine` looks the method up by this name, so the string must match the name of
		/// `PreloadSubScene` exactly.
		/// </summary>
		private const string FuncNamePreloadSubScene = "PreloadSubScene";

		[SerializeField]
		private Transform _centerAnchor;

		private AudioCtrl _audioBgmController;
		private AudioCtrl _audioSoundController;

		private PanelSlot2Lobby _panelSlot2Lobby;

		/// <summary>
		/// Opening any of these sub-scenes deactivates the lobby panel.
		/// </summary>
		private string[] HidePanelSubScenes = { "config", "events", "store", "item", "playerinfo", "mail","bankruptcy", "evaluation", 
            "luckyDeposit", "ranking", "mission" };
        private System.Collections.Generic.List<string> _hidePanelSubSceneList;
        public System.Collections.Generic.List<string> HidePanelSubSceneList
        {
            get
            {
                if (null == _hidePanelSubSceneList)
                {
                    _hidePanelSubSceneList = new System.Collections.Generic.List<string>(HidePanelSubScenes);
                }
                return _hidePanelSubSceneList;
            }
        }

		/// <summary>
		/// Shared work queue of sub-scenes waiting to be preloaded. Each worker dequeues from it,
		/// so each queued sub-scene is preloaded by exactly one worker.
		/// </summary>
		private System.Collections.Generic.Queue<SceneBase> preloadSubScenePool = new System.Collections.Generic.Queue<SceneBase>();

		protected override void OnSceneAwake()
		{
			LockManager.Instance.AddCameraByScene (this);
		}
        
        protected override void OnSceneStart()
        {
			AddSubScenesAndPreload ();
			StartCoroutine (LoadAssets());
        }

        protected override void OnSceneUpdate()
        {
			
        }

        protected override void OnSceneEnabled()
        {
            // The popup manager is initialised again on every enable, not only the first time.
            PlayerData.Instance.Slot2LobbyPopupManager.Init();

			if(!PlayerData.Instance.GetPlatformGameData<Slot2Data>().Event.HasListener((int)eSlotEvent.SignIn, OnReplySignIn))
				PlayerData.Instance.GetPlatformGameData<Slot2Data>().Event.AddListener((int)eSlotEvent.SignIn, OnReplySignIn);

            // Selects this game for the ranking data in `PlayerRanking`.
            PlayerRanking.Game = (int)Game.Project.Player.Ranking.RankingGameType.SLOT2;
        }

        protected override void OnSceneDisabled()
		{
			SceneGlobal.Instance.PanelTitleBar.Hide();
            CloseCurSubScene();
			// The panel stays null until `LoadAssets` has fetched it, so a disable during loading
			// skips it.
			if(null != _panelSlot2Lobby) {
				_panelSlot2Lobby.SetActive(false);
			}

            PlayerData.Instance.GetPlatformGameData<Slot2Data>().Event.RemoveListener((int)eSlotEvent.SignIn, OnReplySignIn);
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
			if(Progress < 1f) return;

			if (HidePanelSubSceneList.Contains (subSceneName)) {
				if(null != _panelSlot2Lobby) {
					_panelSlot2Lobby.SetActive(false);
				}
			}

			// 為了防止滑動影片中，還能點DailyReward、Ticket導致SubScene重疊，因此一律Hide
			if(SceneGlobal.Instance.PanelTitleBar.IsActive)
			{
				SceneGlobal.Instance.PanelTitleBar.Hide();
			}
		}

		protected override void OnSubSceneDisabled(string subSceneName)
		{
			if(!Application.isPlaying) return;

			if(Progress < 1f) return;

			// A sub-scene that is disabled while it is still preloading leaves the lobby and title
			// bar untouched, so the preload cycle does not reshow them.
			if(GetSubScene(subSceneName).IsPreloading) return;

			// The panel is restored only when no sub-scene is current, which covers closing one
			// sub-scene and opening another.
			if(null == curSubScene && null != _panelSlot2Lobby) {
				_panelSlot2Lobby.SetActive(true);
				_panelSlot2Lobby.ShowTicketMsgOrPopup ();
			}
			
			SceneGlobal.Instance.PanelTitleBar.Show(0f);
		}
		
		private IEnumerator LoadAssets()
		{
			var aggregator = new CoroutineAggregator ();
			aggregator.AddCoroutine (PanelManager.Instance.LoadPanel ("panel_slot2_lobby", _centerAnchor), 1);
			aggregator.AddCoroutine (LoadAudioBgm(), 5);
			aggregator.AddCoroutine (LoadAudioSound(), 6);
			var iterator = aggregator.ExecuteAll ();
			
			// `WaitWhile` evaluates the lambda once per frame, which both advances the aggregator
			// and copies its progress into `Progress`; it stops when `MoveNext` returns false.
			yield return new WaitWhile(() =>
			{
				Progress = aggregator.Progress;
				return iterator.MoveNext();
			});

			_panelSlot2Lobby = PanelManager.Instance.GetPanel<PanelSlot2Lobby> ("panel_slot2_lobby");
			yield return new WaitWhile(()=>
			{
				return !_panelSlot2Lobby.IsReady;
			});

			// Wait game data from server
			while(PlayerData.Instance.GetPlatformGameData<Slot2Data>().MachineSum == 0) {
				yield return null;
			}

			Progress = aggregator.Progress;
			while(Progress < 1f)
			{
				yield return null;
			}

			_panelSlot2Lobby.SetActive(true);

            bool showTitleBarDone = false;
			// Completion of the title bar animation is only known through this callback, so it is
			// captured in a local flag for the wait below.
			SceneGlobal.Instance.PanelTitleBar.Show(finishCb: ()=>
			{
				showTitleBarDone = true;
			});

			// Ticket messages and popups are shown only after both the panel and the title bar are
			// visible.
			yield return new WaitUntil(() => {
				return _panelSlot2Lobby.IsActive && showTitleBarDone;
			});
            
			TitanUtil.Log.Debug("Lobby and TitleBar show finish, do next process.");
			_panelSlot2Lobby.ShowTicketMsgOrPopup();
		}

		/// <summary>
		/// On a failed build the controller stays null, and `PlaySound` then only logs a warning.
		/// </summary>
		private IEnumerator LoadAudioSound()
		{
			var builder = new AudioBuilder (AudioType.Sfx);
			builder.AddClipToBuild ("sys_info_bell");
			builder.AddClipToBuild ("sys_ui");
			builder.AddClipToBuild ("sys_getreward");
			builder.AddClipToBuild ("sys_wrong");
			builder.AddClipToBuild ("game_click");
			builder.AddClipToBuild ("sys_get_chat");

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
				_audioSoundController = req.AudioCtrl;
				_audioSoundController.GetComponent<AudioSource>().playOnAwake = true;
			}
		}
		
		private IEnumerator LoadAudioBgm()
		{
			var builder = new AudioBuilder (AudioType.Bgm);
			builder.AddClipToBuild ("slot2_LobbyMusic");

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
				_audioBgmController.Play("slot2_LobbyMusic");
				_audioBgmController.GetComponent<AudioSource>().playOnAwake = true;
				_audioBgmController.Loop = true;
			}
		}

		private void AddSubScenesAndPreload()
		{
			AddNewSubScene<SubSceneItem>()._anchorCenter = _centerAnchor;
			AddNewSubScene<SubSceneStore>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneDailyReward>()._anchorCenter = _centerAnchor;
			AddNewSubScene<SubSceneConfig>()._anchorCenter = _centerAnchor;
			AddNewSubScene<SubScenePlayerInfo>()._anchorCenter = _centerAnchor;
			AddNewSubScene<SubSceneEvents>()._anchorCenter = _centerAnchor;
			AddNewSubScene<SubSceneEvaluation>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneLuckyDeposit>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneSlot2MachineInfo>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneSlot2AwardRecord>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubScenePrepaidPromotion>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneRanking>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneMission>()._anchorCenter = _centerAnchor;

			SceneBase[] scenes = GetComponentsInChildren<SceneBase>();
			// The pool is cleared and then refilled, so it holds every child sub-scene, including
			// ones not registered above.
			preloadSubScenePool.Clear();
			for(int i=0; i<scenes.Length; i++)
			{
				if(scenes[i].SceneType != SceneType.Sub) continue;
				preloadSubScenePool.Enqueue(scenes[i]);
			}

			// Three workers are started. The first runs synchronously up to its first yield, so it
			// may drain several quick sub-scenes before the others start.
			for(int i=1; i<=preloadSubSceneCoroutineMax; ++i) {
				StartCoroutine(FuncNamePreloadSubScene);
			}
		}
		
		private IEnumerator PreloadSubScene()
		{
			// An empty pool ends this worker at once. With fewer sub-scenes than workers, the
			// extra workers exit immediately.
			if(preloadSubScenePool.Count == 0) yield break;
			
			var subScene = preloadSubScenePool.Dequeue();
			while(null != subScene)
			{
				subScene.Preload();

				// The worker yields a single frame only when `Preload` is not yet done; it does
				// not wait for completion before taking the next sub-scene.
				if(!subScene.IsPreloadDone) yield return null;
				
				subScene = preloadSubScenePool.Count==0 ? null : preloadSubScenePool.Dequeue();
			}
		}
		
		
		public void PlaySound(string soundName)
		{
			if(null == _audioSoundController) {
				TitanUtil.Log.Warn("AudioSoundController is null! file=" + soundName);
				return;
			}
			// Unlike the in-game scene, this method does not reset `Loop`; it keeps whatever
			// setting the controller has.
			_audioSoundController.Play(soundName);
		}
		
		/// <summary>
		/// Static and ignores its argument; any sign-in reply leads straight to the play scene.
		/// </summary>
		private static void OnReplySignIn(object notuse = null)
		{
			SceneManager.Instance.SwitchScene ("slot2play");
		}

		public void SetPanelActive(bool active)
		{
			// There is no null check here, so this must only be called after `LoadAssets` has
			// fetched the panel. The title bar follows the panel's state.
			_panelSlot2Lobby.SetActive(active);
			if (active) {
				SceneGlobal.Instance.PanelTitleBar.Show();
			} else {
				SceneGlobal.Instance.PanelTitleBar.Hide();
			}
		}
	}
}
