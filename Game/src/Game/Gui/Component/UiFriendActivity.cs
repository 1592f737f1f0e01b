/*
 * Drives the friend-activity reward page. Show slides it in under an input lock, lists the
 * activity entries, shows the friend count against its maximum and the activity dates, and
 * subscribes to reward and backpack events. Claiming every reward is a chain of server round
 * trips: the get-all button requests the first claimable reward, and each successful reward reply
 * stores the item and sends a refresh request. Each GET_REWARD_DATA_REPLY event during the chain
 * requests the next claimable reward, and when none is left the gathered items are shown together.
 * A full backpack stops the chain, shows what was gathered and offers a backpack expand.
 */
using Game.Common;
using Game.Core.Scene;
using System.Collections.Generic;
using Game.Core.Common;
using Newtonsoft.Json;
using Game.Project.Manager;
using Game.Project;
using Game.Core.Extension;
using Game.Project.Player;
using Game.Gui;
using Game.Project.Data;
using UnityEngine;

namespace Game.Gui.Component
{
	public class UiFriendActivity : MonoBehaviour
	{
		[SerializeField]
		private UILabel _friendNumTitleLabel;
		[SerializeField]
		private UILabel _friendNumCountLabel;
		[SerializeField]
		private UILabel _activeTimeLabel;
		[SerializeField]
		private UILabel _noneInviteLabel;
		[SerializeField]
		private GameObject _getAllBtn;
		[SerializeField]
		private GameObject _tipBtn;
		[SerializeField]
		private UjScrollView _scrollView;
		[SerializeField]
		private UIPlayTween _playTween;
		[SerializeField]
		private UISprite _modelSprite;

		/// <summary>
		/// True only while a get-all chain runs; it decides whether reward replies are gathered or
		/// shown one at a time, and whether data replies continue the chain.
		/// </summary>
		private bool _isGetAll;
		/// <summary>
		/// Holds the items gathered so far; it is emptied after a popup has shown them or when a
		/// running chain is cancelled.
		/// </summary>
		private List<ItemDetail> _getItemList;

		/// <summary>
		/// Backpack capacity recorded just before the expand prompt, so the expand reply can show
		/// the old and new capacity.
		/// </summary>
		private uint oldCapacity;

		void OnDestroy ()
		{
			// Listeners stay registered while the page is hidden and are removed only here.
			UninitEvent();
		}

		public void Show ()
		{
			PlayTween(true);
			Init();
		}

		public void Hide ()
		{
			// When the page is already hidden, returning here avoids taking the out lock and
			// playing the out tween again.
			if ( !this.gameObject.activeInHierarchy ) {
				return;
			}
			
			PlayTween(false);
		}

		public void CheckAsset ()
		{
		}

		private void PlayTween(bool forward)
		{
			// Separate in and out keys mean each direction's lock is released only by its own
			// tween's finish callback.
			string lock_key = "Friend_Activity" + ((forward) ? "(in)" : "(out)");
			if (forward) {
				// The object must be active before the in tween plays; in the out direction it is
				// deactivated only once the tween has finished.
				this.gameObject.SetActive(true);
			}
			
			SingletonBase<LockManager>.Instance.LockAll(lock_key);
			
			EventDelegate.Callback onFinished = delegate()
			{
				SingletonBase<LockManager>.Instance.UnlockAll(lock_key);	
				if (!forward) {
					this.gameObject.SetActive(false);
				}
			};
			
			// Added as a one-shot delegate, so it runs for this play only and callbacks do not
			// pile up across repeated Show and Hide calls.
			EventDelegate.Add(_playTween.onFinished, onFinished, true);
			
			_playTween.tweenGroup = forward ? (int)TWEEN_GROUP_TYPE.TYPE_IN : (int)TWEEN_GROUP_TYPE.TYPE_OUT;
			_playTween.includeChildren = true;
			_playTween.Play(true);
		}

		private void Init ()
		{
			_getAllBtn.GetAddComponent<UJUIEventListener>().onClick = OnGetAllBtnClick;
			_tipBtn.GetAddComponent<UJUIEventListener>().onClick = OnTipBtnClick;

			// Init runs on every Show, so the list is created once and then reused.
			if (_getItemList == null) {
				_getItemList = new List<ItemDetail>();
			}

			InitScrollView ();
			InitFriendNum (
				SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendActivityDataList.Count,
				SingletonBase<PlayerData>.Instance.PlayerFriend.MaxFriendActivityNum
			);
			InitActivityTime ();
			InitEvent ();
		}

		private void InitScrollView ()
		{
			if (_scrollView == null) {
				return;
			}

			_scrollView.Reposition (null);

			int count = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendActivityDataList.Count;
			_scrollView.SetContent<GridItemFriendActivity>(count, (GridItemFriendActivity obj, int idx) => {
				obj.OnUpdateItem(idx);
			});

			// With no entries, text 3353 is shown along with a sprite set from the role's CharNo
			// and ClothNo; otherwise both are cleared.
			if (count == 0) {
				_noneInviteLabel.text = DefString.GetString(3353);
				GameFunc.SetMMHalfAtlas (
					_modelSprite,
					SingletonBase<PlayerData>.Instance.Role.CharNo,
                    SingletonBase<PlayerData>.Instance.Role.ClothNo
                );
			} else {
				_noneInviteLabel.text = string.Empty;
				_modelSprite.atlas = null;
			}
		}

		private void InitFriendNum (int count, int max)
		{
			if (_friendNumCountLabel == null) {
				return;
			}
			
			_friendNumCountLabel.text = string.Format("{0}/{1}", count, max);
		}

		private void InitActivityTime ()
		{
			if (_activeTimeLabel == null) {
				return;
			}

			long startST = SingletonBase<PlayerData>.Instance.PlayerFriend.FriendActivityStartTime;
			long endST = SingletonBase<PlayerData>.Instance.PlayerFriend.FriendActivityEndTime;

			// Both dates are formatted before the zero check; if either stamp is 0, the formatted
			// text is dropped and string 3351 is shown instead.
			string startDate = GameTime.instance.UnixTimeStampToDateTime(System.Convert.ToDouble(startST)).ToString("yyyy-MM-dd");
			string endDate = GameTime.instance.UnixTimeStampToDateTime(System.Convert.ToDouble(endST)).ToString("yyyy-MM-dd");

			if (startST == 0 || endST == 0) {
				_activeTimeLabel.text = DefString.GetString(3351);
			} else {
				_activeTimeLabel.text = string.Format("{0} ~ {1}", startDate, endDate);
			}
		}

		private void InitEvent ()
		{
			// Init runs on every Show, and these HasListener guards keep a handler from being
			// registered twice and then running twice per reply.
			if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.GET_REWARD_REPLY, OnGetRewardReply)) {
				SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.GET_REWARD_REPLY, OnGetRewardReply);
			}

			if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.GET_REWARD_DATA_REPLY, OnRefreshUI)) {
				SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.GET_REWARD_DATA_REPLY, OnRefreshUI);
			}

			if (!SingletonBase<PlayerData>.Instance.Backpack.Event.HasListener(Project.Player.Backpack.BackpackEventType.ReplyBackpackExtends, ReplyBackpackExtends)) {
				SingletonBase<PlayerData>.Instance.Backpack.Event.AddListener(Project.Player.Backpack.BackpackEventType.ReplyBackpackExtends, ReplyBackpackExtends);
			}
		}

		private void UninitEvent ()
		{
			SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.GET_REWARD_REPLY, OnGetRewardReply);
			SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.GET_REWARD_DATA_REPLY, OnRefreshUI);
			SingletonBase<PlayerData>.Instance.Backpack.Event.RemoveListener(Project.Player.Backpack.BackpackEventType.ReplyBackpackExtends, ReplyBackpackExtends);
		}

		private void OnTipBtnClick(GameObject btn)
		{
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3364));
		}

		/// <summary>
		/// 全部領取補償.
		/// </summary>
		private void OnGetAllBtnClick(GameObject btn)
		{
			// With nothing claimable the chain never starts and only message 3354 is shown.
			int idx = CheckGetReward();
			if (idx == -1) {
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3354));
				return;
			}

			_isGetAll = true;

			FriendActivityData data = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendActivityDataList[idx];

			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("friend_uid", data.player_uid);
			dict.Add("id", data.CanGetRewardId);

			string param = JsonConvert.SerializeObject(dict);
			// The FriendGetitem lock and the loading screen stay up for the whole chain; they are
			// released in OnRefreshUI when it ends, or in OnGetRewardReply on a failure.
			SingletonBase<LockManager>.Instance.LockAll("FriendGetitem");
			RpcImplement.RpcSender.FbInviteServerCmd(3, param);
			SingletonBase<SceneGlobal>.Instance.Loading.Show(1, true);
		}

		private void ItemBoxIsFull()
		{
			oldCapacity = SingletonBase<PlayerData>.Instance.Backpack.Capacity;

			string content = DefString.GetString(402);
			string title = DefString.GetString(301);
			
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ExpandAsk.Show(content, title, "Message");
		}

		private int CheckGetReward ()
		{
			// Scans in list order and returns the first index whose CanGetRewardId is non-zero; -1
			// means nothing is left and is what ends a get-all chain.
			for (int i = 0; i < SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendActivityDataList.Count; ++i) {
				if (SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendActivityDataList[i].CanGetRewardId != 0) {
					return i;
				}
			}
			
			return -1;
		}

		private void ShowGetItemPopup(List<ItemDetail> itemDetailList, System.Action cb = null)
		{
			// Example: a chain that gathered three items shows the multi-item popup, one item
			// shows the single-item popup, and none shows nothing. Outside a chain the first item
			// is read directly, so the list must not be empty.
			if (_isGetAll) {
				if (itemDetailList.Count > 1) {
					SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetItem.Show(itemDetailList, cb, true, false);
				} else if (itemDetailList.Count > 0) {
					SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetOneItem.Show(itemDetailList[0], null, cb);
				}
			} else {
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetOneItem.Show(itemDetailList[0], null, cb);
			}
		}

		private void RefreshUI ()
		{
			SingletonBase<LockManager>.Instance.LockAll("FriendWaitRpc");
			RpcImplement.RpcSender.FbInviteServerCmd(11, string.Empty);
		}

		private void OnRefreshUI (FriendEvent e)
		{
			// Data replies outside a get-all chain need no extra step here.
			if (!_isGetAll) {
				return;
			}

			int idx = CheckGetReward();
			// End of the chain: show the gathered items, release the lock, reset the state, send
			// one more refresh request and hide the loading screen.
			if (idx == -1) {
				Debug.Log(_getItemList.Count);
				ShowGetItemPopup(_getItemList);

				SingletonBase<LockManager>.Instance.UnlockAll("FriendGetitem");
				_isGetAll = false;
				_getItemList.Clear();
				RefreshUI();
				SingletonBase<SceneGlobal>.Instance.Loading.Hide();

				return;
			}

			FriendActivityData data = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendActivityDataList[idx];

			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("friend_uid", data.player_uid);
			dict.Add("id", data.CanGetRewardId);

			string param = JsonConvert.SerializeObject(dict);
			// Unlike the first request, no lock or loading screen is taken here; both are still
			// held from OnGetAllBtnClick.
			RpcImplement.RpcSender.FbInviteServerCmd(3, param);
		}

		/// <summary>
		/// 接收補償物品.
		/// </summary>
		private void OnGetRewardReply (FriendEvent e)
		{
			// paramsList holds an error code first, then on success the item number and count.
			if (e.paramsList != null && (int)e.paramsList[0] == (int)SYS_ERROR.OK) {
				uint itemNo = (uint)e.paramsList[1];
				uint itemCount = (uint)e.paramsList[2];

				if (_isGetAll) {
					_getItemList.Add(new ItemDetail(itemNo, itemCount));
					RefreshUI();
				} else {
					// Outside a chain the list holds only this item, because every path that shows
					// or abandons gathered items also clears them.
					_getItemList.Add(new ItemDetail(itemNo, itemCount));
					ShowGetItemPopup(_getItemList);

					SingletonBase<LockManager>.Instance.UnlockAll("FriendGetitem");
					_getItemList.Clear();
					RefreshUI ();
				}
			}
			else if (e.paramsList != null && (int)e.paramsList[0] == (int)SYS_ERROR.BACKPACK_ENOUGH) {
				SingletonBase<LockManager>.Instance.UnlockAll("FriendGetitem");
				
				// _isGetAll is reset to false below, so its earlier value is kept to decide
				// whether the loading screen needs hiding.
				bool wasGetAll = _isGetAll;
				if (_isGetAll && _getItemList.Count > 0) {
					ShowGetItemPopup(_getItemList);
					_getItemList.Clear();
					RefreshUI ();
				}
				_isGetAll = false;
				if (wasGetAll) {
					SingletonBase<SceneGlobal>.Instance.Loading.Hide();
				}
					
				ItemBoxIsFull();
			}
			else {
				// Any other result, or a null paramsList, ends a running chain without showing the
				// items gathered so far.
				SingletonBase<LockManager>.Instance.UnlockAll("FriendGetitem");
				if (_isGetAll) {
					_isGetAll = false;
					_getItemList.Clear();
					SingletonBase<SceneGlobal>.Instance.Loading.Hide();
				}
			}
		}

		/// <summary>
		/// Reply to a backpack expand; a failure shows the raw error code, a success shows old and
		/// new capacity. The listener stays until OnDestroy, so a hidden page leaves the reply to the
		/// panel that asked for it.
		/// </summary>
		private void ReplyBackpackExtends (Project.Player.Backpack.BackpackEvent e)
		{
			if (!gameObject.activeInHierarchy) {
				return;
			}
			uint ercCode = (uint)e.paramsList[0];
			uint capacity = (uint)e.paramsList[1];
			
			string str = string.Empty;
			if (ercCode != (uint)SYS_ERROR.OK) {
				str = string.Format("Error:{0}", ercCode);

                var btnAry = new List<PopupBtnData>();
                btnAry.Add(new PopupBtnData(DefString.Confirm, null));
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(str, btnAry);
				
				return;
			}
			
			str = string.Format(DefString.GetString(403), oldCapacity, capacity);
			
			var btnList = new List<PopupBtnData>();
			btnList.Add(new PopupBtnData(DefString.Confirm, null));
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(403, str, btnList);
		}
	}
}
