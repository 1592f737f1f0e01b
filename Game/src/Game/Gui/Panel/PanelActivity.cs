/*
 * Builds a scrollable list of time-limited promotions from the ad-list design table and sends a
 * tap on each one to another sub-scene, scene, popup or request. On each enable that does work,
 * the panel subscribes to store, backpack and race replies and keeps only table rows whose
 * start/end window contains the adjusted game time. It then fills the pooled grid rows and plays
 * the entering tween. Each grid row holds several child items, and one flat index (childCount *
 * rowIndex + childIndex) ties filling, drag recycling and clicks to the same record. Store, item
 * and race links send a request first and leave the panel only when the matching reply arrives,
 * holding a named global lock until then.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.Core.Extension;
using Game.Form.Table;
using Game.Project;
using Game.Project.Player;
using Game.Gui.Component;
using Game.Form.Row;
using Game.Common;
using Game.Gui.Panel;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Gui;
using Game.Core.Scene;
using Game.Core.Util;
using Game.RpcImplement;
using Game.Project.Manager;
using Game.Project.Data;
using Game.Project.Player.Backpack;
using Game.Core.Gui.Component;
using TitanUtil;

namespace Game.Gui.Panel
{
	public class PanelActivity : Game.Core.Gui.Panel.PanelBase
	{
		/// <summary>
		/// Recreated by InitPanel on every enable that does work, so it stays null until the first
		/// one.
		/// </summary>
		public Game.Core.Event.EventDispatcher<PanelActivityEvent> Event{ get; private set; }
		[SerializeField]  UIPlayTween _uiPlayTween;
		[SerializeField]  UICustomScrollView _scrollView;
		[SerializeField]  UICustomGrid _grid;
		/// <summary>
		/// Pooled row views reused by the grid while scrolling; each row's children map to
		/// consecutive records.
		/// </summary>
		private UICustomScrollViewItem[] _uiCustomScrollViewItem;
		/// <summary>
		/// Holds only records whose window contains the adjusted time at the last InitPanel, sorted
		/// ascending by Sort.
		/// </summary>
		private List<ActivityData> _activityDataList = new List<ActivityData>();
		private Game.Form.Table.AdListDesignTable _adListDesignTable;
		private PanelDailyReward _panelDailyReward;
		/// <summary>
		/// Makes enable handling skip once: trace Awake false, enable sets true and returns,
		/// disable sees true and returns, the next enable clears it and does the work, and later
		/// enable/disable pairs subscribe and unsubscribe normally.
		/// </summary>
		private bool _enteringTweenReady;
		/// <summary>
		/// Pending-reply counters: set to 1 just before a request and decremented by the reply
		/// handler, which acts only when the count reaches exactly zero.
		/// </summary>
		private int _replyItemRpcCount;
		private int _replyStoreRpcCount;

		protected override void OnPanelAwake()
		{
			_enteringTweenReady = false;
		}

		protected override void OnPanelStart()
		{
			
		}

		protected override void OnPanelEnable ()
		{
			if(_enteringTweenReady == false)
			{
				_enteringTweenReady = true;
				return;
			}

			_enteringTweenReady = false;

			// Handlers are removed in OnPanelDisable with the same method groups, so replies are
			// handled only while the panel is enabled.
			SingletonBase<PlayerData>.Instance.StoreManager.Event.AddListener((int)StoreEventType.ReplyLoadStore, new System.Action<StoreEvent>(ReplyLoadStore));
			SingletonBase<PlayerData>.Instance.Backpack.Event.AddListener((int)BackpackEventType.ReplyItemList, new System.Action<BackpackEvent>(ReplyItemList));
			SingletonBase<PlayerData>.Instance.Race.Event.AddListener((int)RaceEvent.EventType.REPLY_RACE_LIST, new System.Action<RaceEvent>(ReplyRaceList));
			// Must run before PlayEnteringTweenAndStart, because ShowActivityList reads the row
			// pool and record list built here.
			InitPanel();
			PlayEnteringTweenAndStart();

		}

		protected override void OnPanelDisable ()
		{
			if(_enteringTweenReady == true)
			{
				return;
			}

			_enteringTweenReady = true;

			SingletonBase<PlayerData>.Instance.StoreManager.Event.RemoveListener((int)StoreEventType.ReplyLoadStore, ReplyLoadStore);
			SingletonBase<PlayerData>.Instance.Backpack.Event.RemoveListener((int)BackpackEventType.ReplyItemList, ReplyItemList);
			SingletonBase<PlayerData>.Instance.Race.Event.RemoveListener((int)RaceEvent.EventType.REPLY_RACE_LIST, ReplyRaceList);
		}

		protected override void OnPanelUpdate ()
		{
		
		}

		protected override void OnPanelDestroy()
		{
			
		}

		/// <summary>
		/// Locks all input under a direction-specific key, such as "ActivityTween(in)", and queues
		/// one-shot onFinished callbacks: the unlock first, then finishCb.
		/// </summary>
		private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
		{
			var lockKeyString = "ActivityTween" + (isForward ? "(in)" : "(out)");

			SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

			var removeLockTimingCb = new EventDelegate.Callback( () => 
			{
				SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
			});
			// The true flag makes the callback one-shot, so it does not run again on later plays
			// of the same tween.
			EventDelegate.Add(_uiPlayTween.onFinished, removeLockTimingCb, true);

			if(finishCb != null)
			{
				EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
			}

			_uiPlayTween.tweenGroup = isForward ? 0 : 1; // <-- tweenGroup = 0 is the key of forward, 1 is the key of backward
			_uiPlayTween.Play(true);
		}

		private void PlayEnteringTweenAndStart()
		{
			SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.Activity;

			SetActive(true);
			ShowActivityList();
			SetTitleLink();

			PlayTweener(true, null);
		}
	

		private void PlayLeavingTweenAndSwitchToLobby()
		{
			// Plays the backward group and closes the current sub-scene only after it finishes.
			PlayTweener(false, () => SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene());
	
		}

		private void InitPanel()
		{
			Event = new Game.Core.Event.EventDispatcher<PanelActivityEvent>();

			// Passing true also finds inactive rows, which matters because rows are deactivated
			// below and on earlier runs.
			_uiCustomScrollViewItem = _grid.GetComponentsInChildren<UICustomScrollViewItem>(true);
			// The grid calls this when it recycles a row to a new index while dragging.
			_grid.onDragChangeItem = OnDragChangeItem;

			GridItemActivity gridItemActivity;
			foreach(var item in _uiCustomScrollViewItem)
			{
				gridItemActivity = item.gameObject.GetAddComponent<GridItemActivity>();
				for(int i = 0; i < gridItemActivity.ItemList.Count; i++)
				{
					var itemChild = gridItemActivity.ItemList[i];
					// onClick is assigned, not added, so repeated InitPanel runs keep one handler
					// per button.
					itemChild.ActivityBtn.gameObject.AddMissingComponent<UIEventListener>().onClick =  ActicityBtnOnClick;
				}
				
				// Rows start hidden; SetGridItem reactivates the rows that have data.
				item.gameObject.SetActive(false);
			}

			_adListDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<Game.Form.Table.AdListDesignTable>();
			var idList = _adListDesignTable.GetAllID();

			// The list is rebuilt from the table on every enable that does work, so rows that have
			// expired or started since the last run drop out or appear.
			_activityDataList.Clear();

			for (int i = 0; i < idList.Length; i++) 
			{
				var curID = idList[i];
				var adListData = _adListDesignTable.GetDesignData(curID);

				// Seconds are fixed at 0; a table field outside the valid range makes the DateTime
				// constructor throw.
				var start = new DateTime(adListData.start_year, adListData.start_month, adListData.start_day, adListData.start_hour, adListData.start_min, 0);
				var end = new DateTime(adListData.end_year, adListData.end_month, adListData.end_day, adListData.end_hour, adListData.end_min, 0);
	
				var adjustTime = GameTime.instance.GetAdjustTime();
				var timeStampStart = (int)GameTime.instance.GetDateTime2TimeStamp(start);
				var timeStampEnd = (int)GameTime.instance.GetDateTime2TimeStamp(end);
				// Both ends are inclusive in GameTime timestamp units. For example, with start
				// 1000 and end 2000, an adjusted time of 2000 still shows the record.
				if (adjustTime >= timeStampStart && adjustTime <= timeStampEnd) {
					_activityDataList.Add(new ActivityData(adListData.id
					                                       , adListData.rank
					                                       , adListData.link
					                                       , adListData.picture
					                                       , start
					                                       , end));
				}

                _activityDataList.Sort((ActivityData x, ActivityData y) =>
                {
                    return x.Sort.CompareTo(y.Sort);
                });
			}




		}

		private void ShowActivityList()
		{
			// Rows get indexes in pool order, so row k shows the records starting at k *
			// childCount.
			var idx = 0;
			foreach(var item in _uiCustomScrollViewItem)
			{
				SetGridItem(item , idx);
				idx ++;
			}

			_scrollView.ResetPosition();
			_grid.Reposition();

			if(_uiCustomScrollViewItem.Length != 0)
			{
				// Skipped for an empty pool. The bounds take the data-row count from
				// ScrollBarCount, and the drag position then resets to the start.
				_scrollView.SetBoundsMinMax(_grid, 1200f, 400f, ScrollBarCount());
				_scrollView.SetDragAmount(0f, 0f, true);
			}
		}
		/// <summary>
		/// Fills each child with record childCount*idx plus the number of children filled so far,
		/// and hides children past the end. For example, with 5 records and 2 children, idx 2 fills
		/// child 0 with record 4 and hides child 1, while idx 3 hides both children and the row,
		/// because its first child has no record.
		/// </summary>
		private void SetGridItem(UICustomScrollViewItem uiCustomScrollViewItem, int idx)
		{
			var gridItemActivity = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemActivity>();
			var gridItemChildCount = gridItemActivity.ItemList.Count;
			var dataIndex = 0;

			ActivityData activityData;
			var gridItemChildIdx = 0;
			// The row is activated first, because the loop may hide it again.
			uiCustomScrollViewItem.gameObject.SetActive(true);
			for(int i = 0; i < gridItemActivity.ItemList.Count; i ++)
			{
				var itemChild = gridItemActivity.ItemList[i];
				dataIndex = GetDataIndx(gridItemChildCount, idx, gridItemChildIdx);

				if( dataIndex >= _activityDataList.Count) {

					itemChild.GameObject.SetActive(false);

					if(gridItemChildIdx == 0)
					{
						uiCustomScrollViewItem.gameObject.SetActive(false);
					}
				}
				else {

					itemChild.GameObject.SetActive(true);
					activityData = _activityDataList[dataIndex];
					SetActivityItemChild(itemChild, activityData);
					gridItemChildIdx++;
				}
			}
		}

		/// <summary>
		/// Shows the record's picture and a date range text: the start as year/month/day and the
		/// end as month/day, without zero padding.
		/// </summary>
		private void SetActivityItemChild(ActivityItem itemChild, ActivityData activityData)
		{
			var startYear = activityData.Start.Year.ToString();
			var startMonth = activityData.Start.Month.ToString();
			var startDay = activityData.Start.Day.ToString();
			var endMonth = activityData.End.Month.ToString();
			var endDay = activityData.End.Day.ToString();

			// The record's Picture serves as both the atlas name and the sprite name.
			SetActivitySprite(itemChild.ActivitySprite, activityData.Picture, activityData.Picture);
			itemChild.TimeText.text = string.Format("{0}/{1}/{2} ~ {3}/{4}", startYear, startMonth, startDay, endMonth, endDay);
			itemChild.TimeText.text = string.Format("{0}/{1}/{2} ~ {3}/{4}", activityData.Start.Year, activityData.Start.Month, activityData.Start.Day, activityData.End.Month, activityData.End.Day);
		}

		/// <summary>
		/// For example, with 2 children per row, row 3, child 1 gives 2*3+1 = 7.
		/// </summary>
		private int GetDataIndx(int gridItemChildCount, int idx, int gridItemChildIdx)
		{
			return  gridItemChildCount * idx + gridItemChildIdx;
		}
		/// <summary>
		/// Rounds records / 2 up: 5 gives 3, 4 gives 2 and 0 gives 0.
		/// </summary>
		private int ScrollBarCount()
		{
			var dataCount = _activityDataList.Count;
			var count = 0;
			if(dataCount%2 == 0)
			{
				count = dataCount/2;
			}
			else
			{
				count = dataCount/2 + 1;
			}

			return count;
		}

		private void SetActivitySprite(UISprite activitySprite, string atlasName, string spriteName)
		{
			// Loads the sprite from an atlas under the ADROOT path, with no completion callback.
			var assignAtlasCtrl = activitySprite.gameObject.GetAddComponent<AssignAtlasCtrl>();
			var assignAtlasData = new AssignAtlasData();
			assignAtlasData.path = GuiPathDefine.ADROOT;
			assignAtlasData.atlasName = atlasName;
			assignAtlasData.spriteName = spriteName;
			assignAtlasData.cb = null;
			assignAtlasCtrl.SetAtlas(assignAtlasData);
			
			//当SetActivity以UIButton方式监听时
			var spriteButton = activitySprite.gameObject.GetComponent<UIButton>();
			// Also sets the button's normal sprite, so UIButton state changes return to this
			// picture instead of an older one.
			if(spriteButton != null) {
				spriteButton.normalSprite = spriteName;
			}
		}
		
		/// <summary>
		/// Returns false and leaves the row untouched when the row's first record index falls
		/// outside the list (for example a negative idx); otherwise it refills the row and returns
		/// true.
		/// </summary>
		private bool OnDragChangeItem(int idx, UICustomScrollViewItem uiCustomScrollViewItem)
		{
			var gridItemActivity = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemActivity>();
			var gridItemChildCount = gridItemActivity.ItemList.Count;
			var dataIndex = GetDataIndx(gridItemChildCount, idx, 0);
			
			if(dataIndex < 0 || dataIndex >= _activityDataList.Count)
			{
				return false;
			}
			
			SetGridItem(uiCustomScrollViewItem, idx);
			return true;
		}

		/// <summary>
		/// Recovers the record from the tapped button's position among its row's children and the
		/// row's Index, using the same formula as SetGridItem.
		/// </summary>
		private void ActicityBtnOnClick(GameObject go)
		{
			var uiCustomScrollViewItem = go.transform.GetComponentInParent<UICustomScrollViewItem>();
			var idx = uiCustomScrollViewItem.Index;
			var gridItemActivity = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemActivity>();
			var gridItemChildCount = gridItemActivity.ItemList.Count;
			var gridItemChildIndex = 0;

			//find child index
			for(int i = 0; i < gridItemActivity.ItemList.Count; i ++)
			{
				var itemChild = gridItemActivity.ItemList[i];
				if(go == itemChild.ActivityBtn.gameObject) {
					break;
				}
				gridItemChildIndex++;
			}

			var dataIndex = GetDataIndx(gridItemChildCount, idx, gridItemChildIndex);
			var activityData = _activityDataList[dataIndex];

			var link = activityData.Link;
			UseLink(link);
		}
		
		private void UseLink(int link)
		{
			// The table's link number is cast to ActivityType; a value that matches no case does
			// nothing.
			switch((ActivityType)link)
			{
			case ActivityType.LOBBY:
				PlayLeavingTweenAndSwitchToLobby();
				break;
			case ActivityType.ATTEND:
				ShowDailyReward();
				break;
			case ActivityType.STORE:
				DoStore();
				break;
			case ActivityType.DEPOSIT:
				DoDeposit();
				break;
			case ActivityType.TABLELIST:
				DoPickingPlay();
				break;
			case ActivityType.ITEM:
				DoItem();
				break;
			case ActivityType.PHOTO:
				DoPhoto();
				break;
			case ActivityType.PRIZE:
				DoRewardPlay();
				break;
			case ActivityType.FB:
				DoFBPlay();
				break;
			}
		}

		private void ReplyLoadStore(StoreEvent e)
		{
			// DoStore sets the counter to 1, so the first reply reaches zero and acts. A reply
			// with no pending request drives the counter below zero and is ignored.
			_replyStoreRpcCount--;
			if(_replyStoreRpcCount != 0)
			{
				return;
			}

			// The "LobbyToStore" lock taken in DoStore is released in both branches; when the
			// sub-scene exists, the release waits for the leaving tween.
			if(SingletonBase<SceneManager>.Instance.CurScene.GetSubScene ("store") != null)
			{
				PlayTweener(false, () =>
				{
					SingletonBase<LockManager>.Instance.UnlockAll("LobbyToStore");
					SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene ("store", false);
					SingletonBase<SceneGlobal>.Instance.PlaySound ("sys_ui"); 
				});
			}
			else
			{
				Log.Warn("TODO: do something when not find subscene");
				SingletonBase<LockManager>.Instance.UnlockAll("LobbyToStore");
				SingletonBase<SceneGlobal>.Instance.PlaySound ("sys_ui"); 
			}
		}

		private void ReplyItemList(BackpackEvent e)
		{
			// Same counter scheme as ReplyLoadStore, paired with DoItem and the "LobbyToItem"
			// lock.
			_replyItemRpcCount--;
			if(_replyItemRpcCount != 0)
			{
				return;
			}

			if(SingletonBase<SceneManager>.Instance.CurScene.GetSubScene ("item") != null)
			{
				PlayTweener(false, () =>
				{
					SingletonBase<LockManager>.Instance.UnlockAll("LobbyToItem");
					SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene ("item", false);
					SingletonBase<SceneGlobal>.Instance.PlaySound ("sys_ui"); 
				});
			}
			else
			{
				Log.Warn("TODO: do something when not find subscene");
				SingletonBase<LockManager>.Instance.UnlockAll("LobbyToItem");
				SingletonBase<SceneGlobal>.Instance.PlaySound ("sys_ui"); 
			}
		}

		#region Activity to Lobby
		private void DoPickingPlay()
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			
			// With a tableList sub-scene, leaves and switches to it. Without one, it switches the
			// game platform, but only when the current scene is not "lobby".
			if(SingletonBase<SceneManager>.Instance.CurScene.GetSubScene ("tableList") != null)
			{
				PlayTweener(false, () => 
				{
					SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.TableList;
				
					SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene ("tableList", false);
					SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui"); 
				});
			}
			else
			{
				SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui"); 
				if(SingletonBase<SceneManager>.Instance.CurScene.SceneName != "lobby")
				{
					SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Mahjong);
				}
			}
			
		}
		

		/// <summary>
		/// Switches with no leaving tween, and does nothing when the sub-scene is missing.
		/// </summary>
		private void ShowDailyReward()
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			if(SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("dailyReward") != null)
			{
				SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene ("dailyReward", false);
			}
		}

		private void DoStore() 
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			// The lock and the counter are set before the request, so ReplyLoadStore can match the
			// reply and release the lock.
			SingletonBase<LockManager>.Instance.LockAll("LobbyToStore");
			_replyStoreRpcCount = 1;

			RpcSender.LoadStore();
		}

		/// <summary>
		/// Records a trace point and hands off to the deposit manager; no lock is taken and the
		/// panel stays open.
		/// </summary>
		private void DoDeposit() 
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			
			SingletonBase<TracePointer>.Instance.AddLog (TracePointDesignTable.PANEL_ACTIVITY_SHOW_DEPOSIT);
			SingletonBase<DepositManager>.Instance.RequestDeposit();
		}

		private void DoItem() 
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			
			// Same request pattern as DoStore, completed by ReplyItemList.
			SingletonBase<LockManager>.Instance.LockAll("LobbyToItem");
			_replyItemRpcCount = 1;
			RpcSender.ItemCompositeList();
		}

		private void DoPhoto() 
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			// Replaces the whole scene rather than a sub-scene, after the leaving tween.
			PlayTweener(false, () => 
			            {

				SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.Photo;

				SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui"); 
				SingletonBase<SceneManager>.Instance.SwitchScene("photo", true);
			            });
		}

		private void DoRewardPlay()
		{
			// When the login manager takes over, the method stops before locking; otherwise
			// ReplyRaceList releases "LobbyToRaceList".
			if(SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
			{
				return;
			}

			SingletonBase<LockManager>.Instance.LockAll("LobbyToRaceList");
			SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.Race;
			RpcSender.RaceList();
		}

		
		
		/// <summary>
		/// Opens a fixed external page in the system browser; the panel stays as it is.
		/// </summary>
		private void DoFBPlay()
		{
			string url = "https://www.facebook.com/sample.page/?fref=ts";
			Application.OpenURL(url);
		}
		#endregion

		private void ReplyRaceList(RaceEvent e)
		{	
			// No counter here: every race-list reply received while subscribed acts, and the lock
			// is released in both branches.
			if(SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("raceList") != null)
			{
				PlayTweener(false, () => 
				{
					SingletonBase<LockManager>.Instance.UnlockAll("LobbyToRaceList");
					SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene ("raceList", false);
					SingletonBase<SceneGlobal>.Instance.PlaySound ("sys_ui"); 
				});
			}
			else
			{
				SingletonBase<LockManager>.Instance.UnlockAll("LobbyToRaceList");
				SingletonBase<SceneGlobal>.Instance.PlaySound ("sys_ui"); 
				if(SingletonBase<SceneManager>.Instance.CurScene.SceneName != "lobby")
				{
					SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Mahjong);
				}
			}
		}

		private void SetTitleLink()
		{
			// Replaces the shared title bar's callbacks, so they point at this panel from now on.
			SingletonBase<SceneGlobal>.Instance.PanelTitle.leftBtnCb = TitleLeftBtnAction;
			SingletonBase<SceneGlobal>.Instance.PanelTitle.rightBtnCb = TitleRightBtnAction;
		}

		private void TitleLeftBtnAction()
		{
			PlayLeavingTweenAndSwitchToLobby();
		}

		private void TitleRightBtnAction()
		{
			//do nothing
		}
	}

	/// <summary>
	/// Event payload that carries an arbitrary parameter array; the parameterless constructor
	/// leaves paramsList null.
	/// </summary>
	public sealed class PanelActivityEvent : Game.Core.Event.EventBase
	{
		public PanelActivityEvent()
		{
		}

		public PanelActivityEvent(params object[] list)
		{
			paramsList = list;
		}

		public object[] paramsList{ get; private set; }
	}
}
