/*
 * Runs the daily mission window, a recycling scroll list of pooled rows. Clicking a row claims its
 * reward through an RPC, and clicking its item icon shows a tip. Show locks the UI, fills the rows
 * from PlayerData's sorted mission list and slides in. Hide releases the lock and slides out
 * before deactivating. The server reply arrives as a DailyMission event that unlocks input, shows
 * the reward and rebuilds the list. A Backpack event reports the result of the expand prompt
 * offered when the backpack is full.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Project.Player;
using System;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Gui.Panel;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Data;

namespace Game.Gui.Component
{
	public class UiLobbyDailyMission : MonoBehaviour 
	{
		[SerializeField]
		private UICustomScrollView _scrollView;
		[SerializeField]
		private UICustomGrid _grid;
		[SerializeField]
		private UIButton _closeBtn;
		[SerializeField]
		private UIPlayTween _playTween;
		/// <summary>
		/// Pooled row widgets gathered once in Init. Having fewer rows than missions is expected,
		/// because the grid refills rows through OnDragChangeItem.
		/// </summary>
		private UICustomScrollViewItem[] _uiCustomScrollViewItem;
		private List<DailyMissionData> _dailyMissionList = new List<DailyMissionData>();
		/// <summary>
		/// Capacity recorded before the expand prompt, so the expand reply can show the old and new
		/// sizes.
		/// </summary>
		private uint oldCapacity;
		
		#region Mono function
		void Awake()
		{
			NGUITools.AddMissingComponent<UJUIEventListener>(_closeBtn.gameObject).onClick = OnCloseBtnClick;
			Init();
			gameObject.SetActive(false);
		}
		
		private void OnEnable()
		{
			// Listeners exist only while the window is enabled. Each AddListener here has a
			// matching RemoveListener in OnDisable with the same id and handler.
			SingletonBase<PlayerData>.Instance.DailyMission.Event.AddListener(1, ReplyGetReward);
			SingletonBase<PlayerData>.Instance.Backpack.Event.AddListener(4, ReplyBackpackExtends);
		}
		
		private void OnDisable()
		{
			SingletonBase<PlayerData>.Instance.DailyMission.Event.RemoveListener(1, ReplyGetReward);
			SingletonBase<PlayerData>.Instance.Backpack.Event.RemoveListener(4, ReplyBackpackExtends);
		}
		#endregion Mono function
		
		#region public function
		public void Show()
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
			
			SingletonBase<LockManager>.Instance.LockUI("DailyMission");
			gameObject.SetActive(true);
			OpenView();
			
			PlayTweener(true);
		}
		
		public void Hide()
		{
			if (SingletonBase<LockManager>.Instance.ContainKey("DailyMission")){
				SingletonBase<LockManager>.Instance.UnlockUI("DailyMission");
			}
			
			// Deactivation waits for the out tween, so OnDisable and its listener removal run only
			// after the tween finishes.
			PlayTweener(false, delegate 
			               {
				gameObject.SetActive(false);
			}
			);
		}
		#endregion public function
		
		#region private function
		private void Init()
		{
			// The true argument includes inactive rows, so the pool is found even when rows start
			// hidden.
			_uiCustomScrollViewItem = _grid.GetComponentsInChildren<UICustomScrollViewItem>(true);
			_grid.onDragChangeItem = OnDragChangeItem;
			GridItemDailyMission gridItem;
			
			for (int i = 0; i < _uiCustomScrollViewItem.Length; i++)
			{
				gridItem = _uiCustomScrollViewItem[i].GetComponent<GridItemDailyMission>();
				NGUITools.AddMissingComponent<UJUIEventListener>(gridItem.gameObject).onClick = GetRewardItemOnClick;
				NGUITools.AddMissingComponent<UJUIEventListener>(gridItem.Item.gameObject).onClick = ShowItemTip;
				_uiCustomScrollViewItem[i].gameObject.SetActive(false);
			}
		}
		
		private void OnCloseBtnClick(GameObject e)
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			Hide();
			PanelLobby panelLobby = SingletonBase<Core.Gui.Panel.PanelManager>.Instance.GetPanel("panel_lobby") as PanelLobby;
			panelLobby.SetDailyMessionRemind();
		}
		
		private void GetRewardItemOnClick(GameObject go)
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			UICustomScrollViewItem item = go.transform.GetComponentInParent<UICustomScrollViewItem>();
			int index = item.Index;
			
			// Index is the row's position in the full mission list, so rows recycled by dragging
			// still point at the right entry. Only finished, unclaimed missions go on.
			if (!_dailyMissionList[index].IsFinishAndNotGot){
				return;
			}
			
			int type = _dailyMissionList[index].Item.Type;
			
			// Reward types 1 and 5 skip the backpack space check. Any other type needs free space,
			// or the player gets the expand prompt instead of the RPC.
			if (type != 1 && type != 5){
				if (!SingletonBase<PlayerData>.Instance.Backpack.IsSpaceEnough)
				{
					ExpandAskPopup();
					return;
				}
			}
			
			// Blocks all input until ReplyGetReward unlocks the same key.
			SingletonBase<LockManager>.Instance.LockAll("dailyMissionRpc");
			RpcImplement.RpcSender.GetDailyMissisonReward(_dailyMissionList[index].Id);
		}
		
		private void ShowItemTip(GameObject go)
		{
			UICustomScrollViewItem item = go.transform.GetComponentInParent<UICustomScrollViewItem>();
			int index = item.Index;
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ItemTipInfo.Show(_dailyMissionList[index].Item);
		}

		private void OpenView(){
			_dailyMissionList = SingletonBase<PlayerData>.Instance.DailyMission.GetSortedList();
			
			UICustomScrollViewItem item = null;
			int uiCustomScrollViewItemIndex = 0;
			
			for (int i = 0; i < _dailyMissionList.Count; i++){
				// Once the pool is used up, the remaining missions are skipped. With 12 missions
				// and 8 rows, rows 0 to 7 get missions 0 to 7, and missions 8 to 11 are bound
				// later by OnDragChangeItem.
				if (uiCustomScrollViewItemIndex >= _uiCustomScrollViewItem.Length){
					uiCustomScrollViewItemIndex++;
					
					continue;
				}
				
				item = _uiCustomScrollViewItem[uiCustomScrollViewItemIndex];
				SetGridItem(item, _dailyMissionList[i]);
				item.gameObject.SetActive(true);
				uiCustomScrollViewItemIndex++;
			}
			
			_grid.Reposition();
			_scrollView.ResetPosition();
		}
		
		private void SetGridItem(UICustomScrollViewItem uiCustomScrollViewItem, DailyMissionData obj)
		{
			GridItemDailyMission gridItem = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemDailyMission>();
			gridItem.SetGridItem(obj);
		}
		
		private void ExpandAskPopup()
		{
			oldCapacity = SingletonBase<PlayerData>.Instance.Backpack.Capacity;
			
			string content = DefString.GetString(402);
			string btnRight = DefString.GetString(301);
			
			// Both the confirm and cancel callbacks release this lock, so it is held only while
			// the prompt is open.
			SingletonBase<LockManager>.Instance.LockUIDepth1("CoinMessageBox");
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ExpandAsk.Show(content, btnRight, "DailyMission", 
			                                                          delegate 
			                                                          {
				SingletonBase<LockManager>.Instance.UnlockUIDepth1("CoinMessageBox");
			}, delegate 
			                                                          {
				SingletonBase<LockManager>.Instance.UnlockUIDepth1("CoinMessageBox");
			}
			);
		}
		#endregion 
		
		#region Tween
		private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
		{
			// added call back
			string lockKeyString = "TableListTween" + (isForward ? "(in)" : "(out)");
			SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
			
			EventDelegate.Callback unlockCallBack = delegate 
			{
				SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
			};
			EventDelegate.Add(_playTween.onFinished, unlockCallBack, true);
			
			if (finishCb != null)
			{
				EventDelegate.Add(_playTween.onFinished, new EventDelegate(finishCb), true);
			}
			
			// set tween group
			_playTween.tweenGroup = isForward ? 0 : 1;
			
			// play
			_playTween.Play(true);
		}
		#endregion
		
		#region RECIVE EVENT
		private void ReplyGetReward(DailyMissionEvent e)
		{
			// paramsList holds the result code at 0 and the mission at 1, and a code of zero means
			// success.
			uint msgCode = (uint)e.paramsList[0];
			DailyMissionData data = e.paramsList[1] as DailyMissionData;
			// Unlocks before checking the code, so an error reply never leaves input blocked.
			SingletonBase<LockManager>.Instance.UnlockAll("dailyMissionRpc");
			
			if (msgCode != 0)
			{
				string errorMag = string.Format("Error:{0}", msgCode);
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(errorMag);
				return;
			}
			
			ItemDetail item = ItemManager.CreateItemDetail(data.Item.Id, data.Item.Amount);
			SingletonBase<LockManager>.Instance.LockUIDepth1("GetOneItemPopup");
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetOneItem.Show(item, null,
			                                                          delegate() {
				SingletonBase<LockManager>.Instance.UnlockUIDepth1("GetOneItemPopup");
			}
			);
			
			// Rebuilds the rows from a freshly sorted list after the claim.
			OpenView();
		}
		
		private void ReplyBackpackExtends(Project.Player.Backpack.BackpackEvent e)
		{
			uint msgCode = (uint)e.paramsList[0];
			// paramsList holds the result code at 0 and the new capacity at 1. On success, string
			// 403 is formatted with oldCapacity and then this value.
			uint capacity = (uint)e.paramsList[1];
			string content = string.Empty;

			List<PopupBtnData> popupBtnDataList = null;

			if (msgCode != 0)
			{
				content = string.Format("Error:{0}", msgCode);
				popupBtnDataList = new List<PopupBtnData>
				{
					new PopupBtnData(Common.DefString.Confirm, null),
				};
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(content, popupBtnDataList);
				return;
			}
			
			content = string.Format(
				Common.DefString.GetString(403),
				oldCapacity, capacity
				);
			popupBtnDataList = new List<PopupBtnData>
			{
				new PopupBtnData(Common.DefString.Confirm, null),
			};
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(403, content, popupBtnDataList);
		}
		#endregion
		
		#region OnDragChangeItem
		private bool OnDragChangeItem(int idx , UICustomScrollViewItem uiCustomScrollViewItem)
		{
			// Returns false for an index outside the mission list, such as the slot after the last
			// mission while dragging. Returns true after binding the row.
			if (idx < 0 || idx >= _dailyMissionList.Count){
				return false;
			}
			
			SetGridItem(uiCustomScrollViewItem, _dailyMissionList[idx]);
			return true;
		}
		#endregion OnDragChangeItem
	}
}
