/*
 * Drives an event panel: a scroll list of event tabs, one content module for the selected tab, and
 * link actions that send the player to other sub-scenes, scenes or game platforms. Show and Hide
 * wrap activation in tweened transitions that lock all UI while they play, and the enable/disable
 * hooks add and remove player-data listeners in matched pairs. Selecting a tab builds an IEvent
 * module for the event's type, and that module calls back into the panel through its public
 * getters and setters. Link actions either tween out and switch sub-scene, wait for an RPC reply
 * tracked by a counter, or ask the game platform to switch, downloading its bundle first when
 * needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Core.Extension;
using Game.RpcImplement;
using Game.Form.Row;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project.Player.Backpack;
using Game.Form.Table;
using Game.Common;
using Game.Gui.Panel;
using Game.Gui.Component;
using Game.Utility;


using GamePlatform = Game.Project.Player.GamePlatform;
namespace Game.Gui.Panel
{
	public class PanelEvent : PanelBase
	{
		[SerializeField]	private UIButton _closeBtn;
		[SerializeField]	private UIPlayTween _uiPlayTween;
		[SerializeField]	private UjScrollView _scrollView;
		[SerializeField]	private GameObject _advertMoudle;
		[SerializeField]	private GameObject _accumulateMoudle;	// 驗牌場豪華福利包
		[SerializeField]	private GameObject _stageAccumulateMoudle;	// 累積驗牌獎勵

		/// <summary>
		/// Snapshot of the designed events; indexes into it match grid item Idx values, so it must
		/// be refreshed before the list is rebuilt.
		/// </summary>
		private List<EventDesignData> _eventDataList = null;
		/// <summary>
		/// Toggle that makes the enable and disable hooks skip every other call; see OnPanelEnable
		/// for the sequence it produces.
		/// </summary>
		private bool _enteringTweenReady = false;
		/// <summary>
		/// Pending-reply counters: a Do* method sets one to 1 before sending its RPC, and the
		/// matching reply handler acts only when its decrement reaches exactly 0.
		/// </summary>
		private int _replyItemRpcCount = 0;
		private int _replyStoreRpcCount = 0;
		private GameObject _currentMoudle;
		/// <summary>
		/// Index of the selected tab in _eventDataList; Hide and ReplyGetReward reset it to 0.
		/// </summary>
		private int _currentScrollIdx = 0;
		/// <summary>
		/// Grid item currently drawn as selected; set by SetEventItem or ChangeStatues and read by
		/// ShowEventList and SetRemindOff.
		/// </summary>
		private GridItemEvent _currentGridItemEvent;
		/// <summary>
		/// Backpack capacity recorded by ExpandAskPopup, shown later as the "before" value when the
		/// expansion reply arrives.
		/// </summary>
		uint oldCapacity;
		/// <summary>
		/// Reward list handed out by GetItemDetailList for a module to fill and read back by
		/// ReplyGetReward.
		/// </summary>
		List<ItemDetail> _itemDetailList;

		/// <summary>
		/// Module built for the selected event's type; null when the type has no module.
		/// </summary>
		private IEvent _eventMoudle;

		// avoid entering select gameapp scene while doing lot of things
		private List<string> _cannotConnectAdSceneList = null;
		/// <summary>
		/// Scene names in which DoSlot1, DoSlot2 and DoDerby refuse to start a platform switch;
		/// copied into the list on awake.
		/// </summary>
		private string[] _cannotConnectAdScene = { "derbybet", "derbyplay", "slot1play", 
		                                           "slot2play", "play"};

		protected override void OnPanelAwake ()
		{
			// Avoid show panel tweening animation on Awake
			_enteringTweenReady = false;

			// Self
			_cannotConnectAdSceneList = new List<string>(_cannotConnectAdScene);
		}

		protected override void OnPanelStart ()
		{}

		/// <summary>
		/// Starting from Awake's false: the first enable flips the flag to true and returns, the
		/// next disable sees true and returns, the next enable flips it to false and adds
		/// listeners, and the following disable flips it back to true and removes them, so
		/// listeners are always added and removed in pairs.
		/// </summary>
		protected override void OnPanelEnable ()
		{
			// Avoid entering tweening animation on start,
			// it will conflict with deactivating tweening animation on panel destroy
			if (!_enteringTweenReady) {
				_enteringTweenReady = true;
				return;
			}
			_enteringTweenReady = false;

			// Add Event
			SingletonBase<PlayerData>.Instance.StoreManager.Event.AddListener (StoreEventType.ReplyLoadStore, ReplyLoadStore);
			// Every listener added here has a matching RemoveListener in OnPanelDisable; adding
			// one without the other leaves a handler registered after the panel is hidden.
			SingletonBase<PlayerData>.Instance.Backpack.Event.AddListener(BackpackEventType.ReplyItemList, ReplyItemList);
			SingletonBase<PlayerData> .Instance .Backpack .Event .AddListener (BackpackEventType.ReplyBackpackExtends, ReplyBackpackExtends);
			SingletonBase<PlayerData>.Instance.Race.Event.AddListener(RaceEventType.ReplyRaceList, ReplyRaceList);
			SingletonBase<PlayerData>.Instance.EventInfo.Event.AddListener(EventInfoEventType.ReplyGetReward, ReplyGetReward);
			SingletonBase<PlayerData>.Instance.EventInfo.Event.AddListener(EventInfoEventType.EventExpired, EventExpired);
			
			// ui btn listener
			_closeBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick += ClickCloseButton;

			// init
			InitPanel();
		}

		protected override void OnPanelDisable ()
		{
			// Avoid do Destroy tweening process,
			// because it has been done and finished by last OnDisable process.
			if (_enteringTweenReady) {
				return;
			}

			// Avoid do tweening animation again,
			// Because animation will be finished when exit.
			_enteringTweenReady = true;

			// Remove Event
			SingletonBase<PlayerData>.Instance.StoreManager.Event.RemoveListener (StoreEventType.ReplyLoadStore, ReplyLoadStore);
			SingletonBase<PlayerData> .Instance .Backpack .Event .RemoveListener (BackpackEventType.ReplyItemList, ReplyItemList);
			SingletonBase<PlayerData>.Instance.Backpack.Event.RemoveListener(BackpackEventType.ReplyBackpackExtends, ReplyBackpackExtends);
			SingletonBase<PlayerData>.Instance.Race.Event.RemoveListener (RaceEventType.ReplyRaceList, ReplyRaceList);
			SingletonBase<PlayerData>.Instance.EventInfo.Event.RemoveListener(EventInfoEventType.ReplyGetReward, ReplyGetReward);
			SingletonBase<PlayerData>.Instance.EventInfo.Event.RemoveListener(EventInfoEventType.EventExpired, EventExpired);

			// ui btn listener
			_closeBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick -= ClickCloseButton;
		}
		
		protected override void OnPanelUpdate ()
		{}
		
		protected override void OnPanelDestroy ()
		{}


		// === 11. Tweening Animation Function === //
		private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
		{
			// The lock key differs for the in and out directions, so an in-tween and an out-tween
			// hold separate locks and each unlock releases only its own.
			string lockKeyString = "EventTween" + (isForward ? "(in)" : "(out)");

			// Lock all action on UI
			LockManager.Instance.LockAll(lockKeyString);
			
			// Do tweening animation of UI items
			EventDelegate.Callback newCb = delegate{
				
				// Unlock all action on UI
				LockManager.Instance.UnlockAll(lockKeyString);
				
			};
			
			// Both callbacks are added as one-shot, so they fire for this play only and do not
			// pile up across repeated plays; the unlock is added first, so the UI is unlocked
			// before finishCb runs.
			EventDelegate.Add(_uiPlayTween.onFinished, newCb, true);
			
			if (finishCb != null)
			{
				EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
			}
			
			// The tween group picks which set of tweens plays: Forward for entering, Backward for
			// leaving.
			_uiPlayTween.tweenGroup = (isForward) ? (int)PlayTweenGroup.Forward
				: (int)PlayTweenGroup.Backward;
			_uiPlayTween.Play(true);
			
		}


		public void Show()
		{
			// Showing an already active panel does nothing, so the list is not rebuilt and the
			// tween not replayed.
			if(IsActive)
			{
				return;
			}
	
			if (!IsActive)
			{
				SetActive(true);
			}

			InitPanel ();
			ShowEventList ();

			PlayTweener(true);
		}

		public void Hide()
		{
			if(!IsActive)
			{
				return;
			}

			// Resetting the index here makes the next Show open on the first event.
			_currentScrollIdx = 0;
			// The panel is deactivated only after the out-tween finishes, through ClosePanel.
			PlayTweener (false, ClosePanel);
		}

		/// <summary>
		/// Resets the lobby popup layer before deactivating, so other lobby popups can be shown
		/// again once this panel is gone.
		/// </summary>
		private void ClosePanel()
		{
			// Reset platform popup layer
			SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Event.Dispatch(
				PlatformLobbyPopupManager.ID.Reset
			);

			SetActive(false);
		}
		
		private void PlayLeavingTweenAndSwitchToLobby()
		{
			// Closes the current sub-scene only after the leaving tween has finished.
			PlayTweener(false,
			           (()=>{
				SceneManager.Instance.CurScene.CloseCurSubScene();
			})
			           );
		}

		private void InitPanel(){
			_eventDataList = SingletonBase<PlayerData> .Instance.EventInfo .EventDataList;
		}

		/// <summary>
		/// With no events the method returns before building anything, so no tab is selected and no
		/// module is shown.
		/// </summary>
		private void ShowEventList () {
			if (SingletonBase<PlayerData> .Instance.EventInfo .EventDataList.Count == 0) {
				TitanUtil.Log.Debug ("EventDataList.Count is 0");
				return;
			}

			_scrollView.Reposition ();

			// The item callback runs SetEventItem for each built item; the one whose index equals
			// _currentScrollIdx becomes _currentGridItemEvent.
			_scrollView.SetContent<GridItemEvent>(
				SingletonBase<PlayerData>.Instance.EventInfo.EventDataList.Count,
				(GridItemEvent obj, int idx) => {

					// Update Grid UI
					SetEventItem(obj, idx);
				}, false);
			// Selecting that item shows its module; this depends on SetContent having built the
			// item for _currentScrollIdx during the call above.
			EventBtnOnClick(_currentGridItemEvent.gameObject);
		}

		/// <summary>
		/// Fills one grid item from the design data at idx and the player's state for that event
		/// id, then draws it as selected or normal.
		/// </summary>
		private void SetEventItem(GridItemEvent gridItemEvent, int idx){
			
			EventDesignData eventDesignData = _eventDataList[idx];
			gridItemEvent.Idx = idx;
			
			// add event (ClickAction)
			gridItemEvent.EventBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = EventBtnOnClick;
			
			// set title
			gridItemEvent.EventIcon.spriteName = eventDesignData.titleIcon;
			gridItemEvent.TitleText.text = eventDesignData.titleText;
			gridItemEvent.TitleTextSelect.text = eventDesignData.titleText;

			// set moudle clean
			EventData eventData = SingletonBase<PlayerData> .Instance .EventInfo .PlayerEventList [eventDesignData .id];
			// remind drives the notice sprite and finish the in-progress status.
			gridItemEvent.RemindSprite.gameObject.SetActive (eventData.remind);
			gridItemEvent.SetStatuesInProgress(eventData.finish);

			// Only the item at the selected index gets the selected look, and it is cached as the
			// current item so later selection changes can undo it.
			if (_currentScrollIdx == idx) {
				gridItemEvent.BtnNormal.SetActive (false);
				gridItemEvent.BtnSelect.SetActive (true);
				gridItemEvent.TitleTextSelect.gameObject.SetActive (true);
				gridItemEvent.TitleText.gameObject.SetActive (false);
				_currentGridItemEvent = gridItemEvent;

			} else {
				gridItemEvent.BtnNormal.SetActive (true);
				gridItemEvent.BtnSelect.SetActive (false);
				gridItemEvent.TitleTextSelect.gameObject.SetActive (false);
				gridItemEvent.TitleText.gameObject.SetActive (true);
			}
		}

		/// <summary>
		/// Unlike Hide, this closes the sub-scene at once without the leaving tween.
		/// </summary>
		private void ClickCloseButton(GameObject go)
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.EVENT_UI_CLOSE);

			// Play Sound
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
		}

		/// <summary>
		/// Moves the selected look from the cached item to the given one, then records it as
		/// current.
		/// </summary>
		private void ChangeStatues(GridItemEvent gridItemEvent){
			// The old item is switched back to normal only if it still carries the selected index.
			if (_currentScrollIdx == _currentGridItemEvent.Idx) {
				_currentGridItemEvent.BtnNormal.SetActive (true);
				_currentGridItemEvent.BtnSelect.SetActive (false);
				_currentGridItemEvent.TitleTextSelect.gameObject.SetActive (false);
				_currentGridItemEvent.TitleText.gameObject.SetActive (true);
			}

			gridItemEvent.BtnNormal.SetActive (false);
			gridItemEvent.BtnSelect.SetActive (true);
			gridItemEvent.TitleTextSelect.gameObject.SetActive (true);
			gridItemEvent.TitleText.gameObject.SetActive (false);
			_currentGridItemEvent = gridItemEvent;
			_currentScrollIdx = gridItemEvent.Idx;
		}

		/// <summary>
		/// Handles a tab click: updates selection, builds the module for the event's type, shows it
		/// and logs the click with the event id.
		/// </summary>
		private void EventBtnOnClick(GameObject go) {
			GridItemEvent gridItemEvent = go.gameObject.GetAddComponent<GridItemEvent> ();
			ChangeStatues (gridItemEvent);

			int idx = gridItemEvent.Idx;
			EventDesignData data = _eventDataList [idx];

			_eventMoudle = GetEventMoudle (data.type);
			ShowMoudle (data);
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.EVENT_TITLE_CLICK, data .id .ToString());
		}

		/// <summary>
		/// Maps the design type to a module: 1 advert, 2 accumulate, 3 stage accumulate; any other
		/// value gives null, which leaves the content area empty.
		/// </summary>
		private IEvent GetEventMoudle(int moudle){
			switch (moudle) {
			case 1:
				return new AdvertEventMoudle (this);
			case 2:
				return new AccumulateEventMoudle (this);
			case 3:
				return new StageAccumulateEventMoudle (this);
			default:
				TitanUtil.Log.Debug ("No this moudle type");
				return null;
			}
		}

		/// <summary>
		/// Entry point for modules to run a link action.
		/// </summary>
		public void AdvertMoudleLink (int link, string url){
			UseLink (link, url);
		}

		/// <summary>
		/// Records the current capacity before asking, so ReplyBackpackExtends can show old and new
		/// sizes; both popup callbacks release the same depth-1 lock taken here.
		/// </summary>
		public void ExpandAskPopup(){
			oldCapacity = SingletonBase<PlayerData>.Instance.Backpack.Capacity;
			string message = DefString.GetString (402);
			string btnTag = DefString.GetString (301);

			LockManager .Instance .LockUIDepth1 ("CoinMessageBox");
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ExpandAsk.Show(
				message,
				btnTag,
				"DailyReward",
				()=>{
				LockManager .Instance .UnlockUIDepth1 ("CoinMessageBox");
			},
				()=>{
				LockManager.Instance.UnlockUIDepth1("CoinMessageBox");
			});
		}

		/// <summary>
		/// The first reply parameter, held in oldCount, acts as a result code: nonzero shows it as
		/// an error.
		/// </summary>
		private void ReplyBackpackExtends (BackpackEvent e){
			uint oldCount = (uint)e.paramsList [0];
			uint newCount = (uint)e.paramsList [1];
			string message = string.Empty;
			List<PopupBtnData> btnDataList;

			if (oldCount != 0U) {
				message = string.Format ("Error:{0}", oldCount);
				btnDataList = new List<PopupBtnData> ();
				btnDataList.Add (new PopupBtnData (DefString.Confirm, null));
				SingletonBase<SceneGlobal> .Instance .PopupWndMgr .MsgBox .Show (message, btnDataList);
			}else{
			// On success string 403 is formatted with the capacity saved by ExpandAskPopup and the
			// new count, so with oldCapacity 50 and a reply of {0, 60} it shows 50 and 60.
			message = string.Format (DefString .GetString (403), oldCapacity, newCount);
				btnDataList = new List<PopupBtnData> ();
				btnDataList.Add (new PopupBtnData (DefString.Confirm, null));
				SingletonBase<SceneGlobal> .Instance .PopupWndMgr .MsgBox .ShowWithLogId (403, message, btnDataList);
			}
		}

		/// <summary>
		/// Clears the notice sprite on the selected tab only.
		/// </summary>
		public void SetRemindOff(){
			_currentGridItemEvent.RemindSprite.gameObject.SetActive (false);
		}

		public GameObject GetAdvertMoudle(){
			return _advertMoudle;
		}

		public GameObject GetAccumulaMoudle(){
			return _accumulateMoudle;
		}

		public GameObject GetStageAccumulaMoudle(){
			return _stageAccumulateMoudle;
		}

		public void SetCurrnetMoudle(GameObject moudle){
			_currentMoudle = moudle;
		}

		/// <summary>
		/// Each call replaces the list with a new empty one; the caller fills it, and
		/// ReplyGetReward shows whatever that latest list holds.
		/// </summary>
		public List<ItemDetail> GetItemDetailList(){
			_itemDetailList = new List<ItemDetail> ();
			return _itemDetailList;
		}

		/// <summary>
		/// Hides the previous module's object first, so at most one module is visible.
		/// </summary>
		public void ShowMoudle(EventDesignData data){
			if(_currentMoudle != null)
				_currentMoudle.SetActive (false);
			// With no module for the type, the method stops after hiding, leaving nothing shown.
			if(_eventMoudle == null)
				return;
			_eventMoudle.ShowContent (data);
			// The module object reactivated here is whatever _currentMoudle holds at this point,
			// and in this class that field is set only through SetCurrnetMoudle.
			_currentMoudle.SetActive (true);
		}

		/// <summary>
		/// Calls the event_link script function with the link type and URL and reads its first
		/// return value as a bool that tells whether the script handled the link.
		/// </summary>
		static bool CallLuaLink(int link_type, string url){
			object[] argArray = HLUA.CallMethod(
				"ZENROTOR/player/event/PlayerEvent.lua",
				"PlayerEvent",
				"event_link",
				new object[]{link_type, url});
			return argArray.AryObjtoT<bool> (0);
		}

		/// <summary>
		/// Runs the action for a link type; the script path is tried first and, when it reports the
		/// link handled, the C# switch is skipped.
		/// </summary>
		private void UseLink(int link, string url){
			// 所有Link跳轉皆須加在Lua This is for lua version Event
			if(ZENROTOR.RunLua && CallLuaLink(link, url))
				return;

			// Link values not listed here fall through the switch and do nothing.
			switch ((EventLinkType)link) {
				case EventLinkType.NONE:
					// do nothing
					break;
				case EventLinkType.ATTEND:
					ShowDailyReward ();
					break;
				case EventLinkType.STORE:
					DoStore ();
					break;
				case EventLinkType.DEPOSIT:
					DoDeposit ();
					break;
				case EventLinkType.TABLELIST:
					DoPickingPlay ();
					break;
				case EventLinkType.ITEM:
					DoItem ();
					break;
				case EventLinkType.PHOTO:
					DoPhoto ();
					break;
				case EventLinkType.PRIZE:
					DoRewardPlay ();
					break;
				case EventLinkType.MJ:
					DoMJ ();
					break;
				case EventLinkType.SLOT1:
					DoSlot1 ();
					break;
                case EventLinkType.SLOT2:
                    DoSlot2();
                    break;
				case EventLinkType.DERBY:
                    DoDerby();
                    break;
				case EventLinkType.WEB:
					DoWeb(url);
					break;
			}
		}

		/// <summary>
		/// Replies not started by DoStore take the counter from 0 to -1, which is nonzero, so they
		/// are ignored; the next DoStore resets it to 1.
		/// </summary>
		private void ReplyLoadStore(StoreEvent e){
			if (--_replyStoreRpcCount != 0) {
				return;
			}

			// if current scene exist specified subScene, then switch to subScene
			if (SceneManager.Instance.CurScene.GetSubScene("store") != null) {
				// Tweens the panel out before switching, and releases the lock taken in DoStore
				// inside the callback.
				PlayTweener(false,(()=>{
					// Unlock all action on UI
					LockManager.Instance.UnlockAll("LobbyToStore");

					SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("store",false);

					// Play Sound
					SceneGlobal.Instance.PlaySound("sys_ui");
				}));
				return;
			}
			
			// Without a store sub-scene the lock from DoStore is still released, so the UI does
			// not stay locked.
			TitanUtil.Log.Warn ("TODO: do something when not find subscene");
			LockManager.Instance.UnlockAll("LobbyToStore");
			
			// Play Sound
			SceneGlobal.Instance.PlaySound("sys_ui");
		}

		/// <summary>
		/// Same counter scheme as ReplyLoadStore, paired with DoItem and the "LobbyToItem" lock.
		/// </summary>
		private void ReplyItemList (BackpackEvent e){
			if (--_replyItemRpcCount != 0) {
				return;
			}
			
			// if current scene exist specified subScene, then switch to subScene
			if (SceneManager.Instance.CurScene.GetSubScene("item") != null) {
				PlayTweener(false,(()=>{
					// Unlock all action on UI
					LockManager.Instance.UnlockAll("LobbyToItem");

					SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("item",false);
					
					// Play Sound
					SceneGlobal.Instance.PlaySound("sys_ui");
				}));
				return;
			}
			
			TitanUtil.Log.Warn ("TODO: do something when not find subscene");
			LockManager.Instance.UnlockAll("LobbyToItem");
			
			// Play Sound
			SceneGlobal.Instance.PlaySound("sys_ui");
		}

		/// <summary>
		/// If the table list exists as a sub-scene it tweens out and switches to it; otherwise,
		/// outside the lobby scene, it asks for the Mahjong platform with SwitchSubscene 1, and in
		/// the lobby it only plays the sound.
		/// </summary>
		private void DoPickingPlay()
		{
            SceneGlobal .Instance .PlaySound ("game_click");

			if (SceneManager .Instance .CurScene .GetSubScene ("tableList") != null) {
				PlayTweener (false, (() => {
					WndTypeManager.Instance .NowWndType = WndTypeManager .WndType .TableList;
					SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene ("tableList",false);
					
					// Play Sound
					SceneGlobal .Instance .PlaySound ("sys_ui");
				}));
			} else {
				// Play Sound
				SceneGlobal .Instance .PlaySound ("sys_ui");

				// Avoid enter convene table with GamePlatformChild
				if (SceneManager.Instance.CurScene.SceneName != "lobby") {
					// SwitchSubscene is set before the platform switch, since the switch is
					// started right after.
					SingletonBase<PlayerData>.Instance.GamePlatform.SwitchSubscene = 1u;

					SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Mahjong);
				}
			}
		}

		/// <summary>
		/// Switches only when the current scene has a daily reward sub-scene; otherwise only the
		/// click sound plays.
		/// </summary>
		private void ShowDailyReward(){
			SceneGlobal.Instance.PlaySound ("game_click");
			if (SceneManager.Instance.CurScene.GetSubScene ("dailyReward") != null) {
				SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene ("dailyReward", false);
			}
		}

		private void DoStore()
		{
			// Play Sound
			SceneGlobal.Instance.PlaySound ("game_click");
			
			// Lock All while getting rpc feedback
			LockManager.Instance.LockAll("LobbyToStore");
			// Arms ReplyLoadStore to act on the next reply only.
			_replyStoreRpcCount = 1;
			
			// rpc
			RpcSender.LoadStore ();
		}

		/// <summary>
		/// No lock or tween here; the deposit request is handed straight to DepositManager.
		/// </summary>
		private void DoDeposit(){
			SceneGlobal.Instance.PlaySound ("game_click");
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_ACTIVITY_SHOW_DEPOSIT);
			SingletonBase<DepositManager>.Instance.RequestDeposit();
		}

		private void DoItem(){
			SceneGlobal.Instance.PlaySound ("game_click");
			
			// Lock All while getting rpc feedback
			LockManager.Instance.LockAll ("LobbyToItem");
			// Arms ReplyItemList to act on the next reply only.
			_replyItemRpcCount = 1;
			
			// rpc
			RpcSender.ItemCompositeList ();
		}

		private void DoPhoto(){
			// Switching to the photo scene is allowed only from the two lobby scenes; elsewhere
			// the call does nothing, not even the click sound.
			if (GameRuntime.LoadedSceneName != "platformlobby" && GameRuntime.LoadedSceneName != "lobby")
				return;
			// Play Sound
			SceneGlobal.Instance.PlaySound ("game_click");

			PlayTweener (false, (() => {

				WndTypeManager .Instance .NowWndType = WndTypeManager .WndType .Photo;

				// Play Sound
				SceneGlobal .Instance .PlaySound ("sys_ui");

				SceneManager.Instance.SwitchScene("photo",true);
			}));
		}

		/// <summary>
		/// The lock taken here is released by ReplyRaceList, which is not counter-guarded and acts
		/// on any race list reply while the panel is enabled.
		/// </summary>
		private void DoRewardPlay(){
			if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin ())
				return;

			LockManager.Instance.LockAll ("LobbyToRaceList");
			WndTypeManager.Instance.NowWndType = WndTypeManager.WndType.Race;

				RpcSender.RaceList();
		}

		private void DoFBPlay(){
			string url = @"https://fanpage.example/?fref=ts";
			Application.OpenURL(url);
		}
		
		/// <summary>
		/// Shows the loading bar, downloads the named bundle, then hides the bar and runs
		/// CompleteCb after the hide finishes; CompleteCb may be null.
		/// </summary>
		private void OnDownloadSplitAB(string gameName, System.Action CompleteCb = null){
			SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.ShowLoading();

			ABDownloadManager.Instance.DownloadSplitAB(
				gameName,
				(()=>{
					SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.HideLoading(
						(()=>{
							if(CompleteCb != null)
								CompleteCb();
						})
					);
				}));

		}

		/// <summary>
		/// The message shows how much gold is missing: with moneyLimit 1000 and playerGold 400 it
		/// is formatted with "600"; the popup's action requests a deposit.
		/// </summary>
		private void ShowMdPopup(long moneyLimit, long playerGold)
		{
			string diffSilverMessage = string.Format(DefString.GetString(3319),
			                                         (moneyLimit - playerGold).ToString());
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MdPopup.ShowWithOwnUseMD(
				DefString.GetString(1103), diffSilverMessage, SingletonBase<DepositManager>.Instance.RequestDeposit);

		}

		/// <summary>
		/// Checks run in order: platform 2 under maintenance, gold below the limit when the
		/// platform has a specific-item limit, already in the "lobby" scene, bundle not yet
		/// downloaded; only when all pass is the Mahjong switch sent directly. Unlike the slot and
		/// derby paths, no scene-list check runs here.
		/// </summary>
		private void DoMJ(){
			UInt32 platformId = 2;

			// break if platform do maintenance 
			if (SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
				platformId).status == (uint)GamePlatform.GamePlatformStatusEnum.Maintain) {
				return;
			}

			// The gold check applies only when the platform's limit type is SpecificItem; other
			// types let any gold amount through.
			bool isItemLimit = (SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
				platformId).isItemLimit == (uint)ItemLimitType.SpecificItem);
			long moneyLimit = SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
				platformId).moneyLimit;
			long playerGold = Convert.ToInt64(SingletonBase<PlayerData>.Instance.Info.Gold);

			// if itemLimitType is by limit, then show enter resource game popup
			if (isItemLimit && playerGold < moneyLimit) {
				ShowMdPopup(moneyLimit, playerGold);
				return;
			}

			// if current scene is same with next switch scene,then break
			if (SceneManager.Instance.CurScene.SceneName == "lobby" 
			                                                    )
				return;
			
			// check should download package or not, then download request
			if (!SingletonBase< ABDownloadManager>.Instance .CheckIsDownloadSplit("lobby")) {
				// The switch is deferred until the download and loading bar are done, and the
				// method returns so it is not sent twice.
				OnDownloadSplitAB ("lobby", ()=>{
					SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Mahjong);
					});
				return;
			}
			
			// send to server to switch scene
			SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform (Game.Project.Player.GamePlatform.GamePlatformEnum.Mahjong);
		}

		/// <summary>
		/// Same checks as DoMJ for platform 3 and the "slot1lobby" scene, preceded by the
		/// scene-list check that blocks the switch from the scenes in _cannotConnectAdSceneList.
		/// </summary>
		private void DoSlot1(){

			// avoid entering game app which cannot connect AD singu
			if (_cannotConnectAdSceneList != null 
			    && _cannotConnectAdSceneList.Contains (SceneManager .Instance .CurScene .SceneName))
				return;

			UInt32 platformId = 3;

			// break if platform do maintenance 
			if (SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
				platformId).status == (uint)GamePlatform.GamePlatformStatusEnum.Maintain) {
				return;
			}
			
			bool isItemLimit = (SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
				platformId).isItemLimit == (uint)ItemLimitType.SpecificItem);
			long moneyLimit = SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
				platformId).moneyLimit;
			long playerGold = Convert.ToInt64(SingletonBase<PlayerData>.Instance.Info.Gold);
			
			// if itemLimitType is by limit, then show enter resource game popup
			if (isItemLimit && playerGold < moneyLimit) {
				ShowMdPopup(moneyLimit, playerGold);
				return;
			}
			
			// if current scene is same with next switch scene,then break
			if (SceneManager.Instance.CurScene.SceneName == "slot1lobby")
				return;
			
			// check should download package or not, then download request
			if (!SingletonBase< ABDownloadManager>.Instance .CheckIsDownloadSplit("slot1lobby")) {
				OnDownloadSplitAB ("slot1lobby", ()=>{
					SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Slot1);
				});
				return;
			}

			// send to server to switch scene
			SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform (Game.Project.Player.GamePlatform.GamePlatformEnum.Slot1);
		}


        /// <summary>
        /// Same sequence as DoSlot1 for platform 4, the "slot2lobby" scene and the Slot2 platform.
        /// </summary>
        private void DoSlot2()
        {
            // avoid entering game app which cannot connect AD singu
            if (_cannotConnectAdSceneList != null
                && _cannotConnectAdSceneList.Contains(SceneManager.Instance.CurScene.SceneName))
                return;

            UInt32 platformId = 4;

            // break if platform do maintenance 
            if (SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
                platformId).status == (uint)GamePlatform.GamePlatformStatusEnum.Maintain)
            {
                return;
            }

            bool isItemLimit = (SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
                platformId).isItemLimit == (uint)ItemLimitType.SpecificItem);
            long moneyLimit = SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
                platformId).moneyLimit;
            long playerGold = Convert.ToInt64(SingletonBase<PlayerData>.Instance.Info.Gold);

            // if itemLimitType is by limit, then show enter resource game popup
            if (isItemLimit && playerGold < moneyLimit)
            {
                ShowMdPopup(moneyLimit, playerGold);
                return;
            }

            // if current scene is same with next switch scene,then break
            if (SceneManager.Instance.CurScene.SceneName == "slot2lobby")
                return;

            // check should download package or not, then download request
            if (!SingletonBase<ABDownloadManager>.Instance.CheckIsDownloadSplit("slot2lobby"))
            {
                OnDownloadSplitAB("slot2lobby", () =>
                {
                    SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Slot2);
                });
                return;
            }

            // send to server to switch scene
            SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Slot2);
        }


        /// <summary>
        /// Same sequence as DoSlot1 for platform 5, the "derbybet" scene and the Derby platform.
        /// </summary>
        private void DoDerby()
        {
            // avoid entering game app which cannot connect AD singu
            if (_cannotConnectAdSceneList != null
                && _cannotConnectAdSceneList.Contains(SceneManager.Instance.CurScene.SceneName))
                return;

            UInt32 platformId = 5;

            // break if platform do maintenance 
            if (SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
                platformId).status == (uint)GamePlatform.GamePlatformStatusEnum.Maintain)
            {
                return;
            }

            bool isItemLimit = (SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
                platformId).isItemLimit == (uint)ItemLimitType.SpecificItem);
            long moneyLimit = SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(
                platformId).moneyLimit;
            long playerGold = Convert.ToInt64(SingletonBase<PlayerData>.Instance.Info.Gold);

            // if itemLimitType is by limit, then show enter resource game popup
            if (isItemLimit && playerGold < moneyLimit)
            {
                ShowMdPopup(moneyLimit, playerGold);
                return;
            }

            // if current scene is same with next switch scene,then break
            if (SceneManager.Instance.CurScene.SceneName == "derbybet")
                return;

            // check should download package or not, then download request
            if (!SingletonBase<ABDownloadManager>.Instance.CheckIsDownloadSplit("derbybet"))
            {
                OnDownloadSplitAB("derbybet", () =>
                {
                    SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Derby);
                });
                return;
            }

            // send to server to switch scene
            SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Derby);
        }

        /// <summary>
        /// Opens the URL from the link data as given.
        /// </summary>
        private void DoWeb(string url)
		{
			Application.OpenURL (url);
		}

		// === Rpc Callback === //
		private void ReplyRaceList (RaceEvent e){
			
			// if current scene exist specified subScene, then switch to subScene
			if (SceneManager.Instance.CurScene.GetSubScene("raceList") != null) {
				// When the race list sub-scene exists, the lock from DoRewardPlay is released only
				// after the out-tween, just before switching.
				PlayTweener(false,(()=>{
					// Unlock all action on UI
					LockManager.Instance.UnlockAll("LobbyToRaceList");
					
					SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("raceList",false);
					
					// Play Sound
					SceneGlobal.Instance.PlaySound("sys_ui");
				}));
				return;
			}else{
				// Unlock all action on UI
				LockManager.Instance.UnlockAll("LobbyToRaceList");
				
				// Play Sound
				SceneGlobal.Instance.PlaySound("sys_ui");
				
				// Avoid enter race with GamePlatformChild
				if (SceneManager.Instance.CurScene.SceneName != "lobby") {
					// Outside the lobby, SwitchSubscene 2 is set before asking for the Mahjong
					// platform, as DoPickingPlay does with 1.
					SingletonBase<PlayerData>.Instance.GamePlatform.SwitchSubscene = 2u;
					
					SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Mahjong);
				}
			}
		}
		
		private void ReplyGetReward (EventInfoEvent e)
		{
			// More than one reward uses the list popup; exactly one uses the single-item popup
			// with element 0.
			if (_itemDetailList.Count > 1) {
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetItem.Show(_itemDetailList);
			} else {
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetOneItem.Show(_itemDetailList[0]);
			}
			// The list is refreshed before the rebuild, and the index is clamped: if the list
			// drops from 3 to 2 events while index 2 was selected, selection goes back to 0.
			_eventDataList = SingletonBase<PlayerData> .Instance .EventInfo .EventDataList;
			if (_currentScrollIdx >= _eventDataList.Count)
				_currentScrollIdx = 0;
			
			ShowEventList ();
		}
		
		/// <summary>
		/// Shows message 3313 with a confirm button, then rebuilds the tab list from the current
		/// event data.
		/// </summary>
		private void EventExpired (EventInfoEvent e){
			List<PopupBtnData> btnData = new List<PopupBtnData>();
			btnData.Add(
				new PopupBtnData(DefString.Confirm)
				);	
			SingletonBase<SceneGlobal> .Instance.PopupWndMgr .MsgBox .ShowWithLogId (3313 , DefString .GetString (3313), btnData);
			// 收集大作戰 不能請(顯示積分歸零的提示)
			ShowEventList ();
		}
		
		/////////////////////
		// global cb
		/////////////////////
		private void SetTitleLink(){
			SingletonBase<SceneGlobal>.Instance.PanelTitle.leftBtnCb 
				= TitleLeftBtnAction;
			SingletonBase<SceneGlobal>.Instance.PanelTitle.rightBtnCb 
				= TitleRightBtnAction;
		}
		
		private void TitleLeftBtnAction(){
			PlayLeavingTweenAndSwitchToLobby ();
		}
		
		private void TitleRightBtnAction(){
			
		}
	}
}
