/*
 * Shows the player's messages in a scroll grid that reuses a fixed set of item views, and lets the
 * player open, claim, delete, claim-all and delete-all. Enabling the panel subscribes to message
 * and backpack events, sets the window type to Message and plays the entering tween; ShowMessage
 * then rebuilds the lists from PlayerData and binds the views by index. Claim-all and delete-all
 * send one MessageConfirm RPC at a time and send the next one from OnDeleteMessageSuccess until a
 * counter reaches zero. While confirms run, backpack NotifyItemAdd events collect the received
 * items for the reward popup, and input stays locked under the "MessageCenterTween" key.
 */
using System;
using System.Collections.Generic;
using Game.Common;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project.Player.Backpack;
using Game.RpcImplement;
using Game.Form.Table;
using TitanUtil;

namespace Game.Gui.Panel
{
	public class PanelMessageCenter : PanelBase
	{
		#region Enum
		public enum MessageWndType
		{
			NONE = 0,
			MESSAGE = 1,
		}
		#endregion

		#region UI
		[SerializeField]
		private UICustomScrollView _messageScrollView;
		[SerializeField]
		private UICustomGrid _messageGrid;

		[SerializeField]
		private UIButton _messageBtn;
		[SerializeField]
		private UIButton _getAllBtn;
		[SerializeField]
		private UIButton _deleteAllBtn;
		[SerializeField]
		private UILabel _messageBtnName;
		[SerializeField]
		private UILabel _getAllBtnName;
		[SerializeField]
		private UILabel _deleteAllBtnName;

		[SerializeField]
		private UIPlayTween _uiPlayTween;

		[SerializeField]
		private EmptyMessageObj _emptyMessageObj;

		[SerializeField]
		private GameObject _messageObj;
		[SerializeField]
		private GameObject _message;
		[SerializeField]
		private UIScrollBar _scrollBar;

		/// <summary>
		/// Widgets for the placeholder shown when the message list is empty: its root object, a
		/// role sprite and an info label. SetEmptyMessageUI fills them in and shows them.
		/// </summary>
		[Serializable]
		class EmptyMessageObj
		{
			[SerializeField]
			private GameObject gameObject;
			public GameObject GameObject
			{
				get
				{
					return this.gameObject;
				}
				set
				{
					this.gameObject = value;
				}
			}
			
			[SerializeField]
			private UISprite role;
			public UISprite Role
			{
				get
				{
					return this.role;
				}
				set
				{
					this.role = value;
				}
			}
			
			[SerializeField]
			private UILabel info;
			public UILabel Info
			{
				get
				{
					return this.info;
				}
				set
				{
					this.info = value;
				}
			}
		}
		#endregion

		#region Datas
		/// <summary>
		/// Non-null messages in GetMessages order. A scroll view item's Index is an index into this
		/// list, both when binding and in the click handlers.
		/// </summary>
		private List<MessageData> _items;
		/// <summary>
		/// Queues of gift and no-gift messages. Claim-all and delete-all take from the front;
		/// ShowMessage rebuilds them.
		/// </summary>
		private List<MessageData> _itemWithGift;
		private List<MessageData> _itemWithoutGift;
		/// <summary>
		/// Keyed by Uid. Dictionary.Add throws if one GetMessages result has the same Uid twice.
		/// </summary>
		private Dictionary<String, MessageData> _itemLayerUid;
		private List<UICustomScrollViewItem> _scrollViewItems;
		/// <summary>
		/// Items reported by backpack NotifyItemAdd since the last clear. ShowMessage,
		/// GetAllMessage and CheckItemSpaceEnough clear it.
		/// </summary>
		private List<ItemDetail> itemDetailList;
		private PanelMessageDetail _messageDetail;
		/// <summary>
		/// Mark a running claim-all or delete-all batch, so that success replies are counted
		/// against the right queue.
		/// </summary>
		private Boolean isGetAllMessage = false;
		private Boolean isDeleteAllMessage = false;
		/// <summary>
		/// Confirm replies still expected in the current batch. Each success reply decrements the
		/// matching counter.
		/// </summary>
		private Int32 allGiftMessageCount;
		private Int32 allNoGiftMessageCount;
		/// <summary>
		/// Backpack capacity saved when the expansion prompt opens. ReplyBackpackExtends reports it
		/// as the old capacity.
		/// </summary>
		private UInt32 oldCapacity;
		/// <summary>
		/// Pairs enable and disable. The first OnPanelEnable after OnPanelAwake is skipped, and a
		/// disable only unsubscribes after an enable that subscribed.
		/// </summary>
		private Boolean _enteringTweenReady;
		#endregion
		#region Panel
		protected override void OnPanelAwake()
		{
			this.InitPanel();
			
			_enteringTweenReady = false;
		}
		
		protected override void OnPanelStart()
		{
		}
		
		protected override void OnPanelEnable()
		{
			// Flag false means the last enable was skipped or a disable has run. Only the first
			// call after Awake skips here; later enables find it true and proceed.
			if (!_enteringTweenReady)
			{
				_enteringTweenReady = true;
				return;
			}
			
			_enteringTweenReady = false;
			
			PlayerData.Instance.Message.Event.AddListener(MessageEventType.ON_DELETE_MESSAGE_SUCCESS, this.OnDeleteMessageSuccess);
			PlayerData.Instance.Message.Event.AddListener(MessageEventType.ON_ITEMBOX_IS_FULL, this.OnItemBoxIsFull);
			PlayerData.Instance.Message.Event.AddListener(MessageEventType.ON_REPLY_MESSAGE_CONFIRM_ERROR, this.OnReplyMessageConfirmError);
			
			PlayerData.Instance.Backpack.Event.AddListener(BackpackEventType.NotifyItemAdd, this.NotifyItemAdd);
			PlayerData.Instance.Backpack.Event.AddListener(BackpackEventType.ReplyBackpackExtends, this.ReplyBackpackExtends);

			this.PlayEnteringTweenAndStart();
		}

		protected override void OnPanelDisable()
		{
			// True means no listeners were added since the last skip or disable, so there is
			// nothing to remove.
			if (_enteringTweenReady)
			{
				return;
			}
			
			_enteringTweenReady = true;
			
			PlayerData.Instance.Message.Event.RemoveListener(MessageEventType.ON_DELETE_MESSAGE_SUCCESS, this.OnDeleteMessageSuccess);
			PlayerData.Instance.Message.Event.RemoveListener(MessageEventType.ON_ITEMBOX_IS_FULL, this.OnItemBoxIsFull);
			PlayerData.Instance.Message.Event.RemoveListener(MessageEventType.ON_REPLY_MESSAGE_CONFIRM_ERROR, this.OnReplyMessageConfirmError);
			
			PlayerData.Instance.Backpack.Event.RemoveListener(BackpackEventType.NotifyItemAdd, this.NotifyItemAdd);
			PlayerData.Instance.Backpack.Event.RemoveListener(BackpackEventType.ReplyBackpackExtends, this.ReplyBackpackExtends);
		}

		protected override void OnPanelUpdate()
		{
		}

		protected override void OnPanelDestroy()
		{
		}

		/// <summary>
		/// Locks all input under a key that differs for in and out, then plays tween group 0 for
		/// entering or 1 for leaving. The one-shot onFinished callbacks release that lock and then
		/// run finishCb, if one is given.
		/// </summary>
		private void PlayTweener(Boolean isForward, EventDelegate.Callback finishCb = null)
		{
			var lockKeyString = "MessageCenterTween" + (isForward ? "(in)" : "(out)");
			SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
			
			EventDelegate.Callback finishCbStub = delegate()
			{
				SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
			};
			EventDelegate.Add(this._uiPlayTween.onFinished, finishCbStub, true);
			
			if (finishCb != null)
			{
				EventDelegate.Add(this._uiPlayTween.onFinished, new EventDelegate(finishCb), true);
			}
			
			this._uiPlayTween.tweenGroup = (isForward ? 0 : 1);
			this._uiPlayTween.Play(true);
		}
		
		/// <summary>
		/// The window type must be set before ShowSheet, because ShowSheet branches on it.
		/// </summary>
		private void PlayEnteringTweenAndStart()
		{
			SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.Message;
			SetActive(true);
			ShowSheet();
			SetTitleLink();
			
			PlayTweener(true);
		}
		
		/// <summary>
		/// Closes the current sub-scene only after the leaving tween finishes, so the panel stays
		/// visible while it animates out.
		/// </summary>
		private void PlayLeavingTweenAndSwitchToLobby()
		{
			PlayTweener(false, delegate()
			{
				SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
			});
		}
		

		#endregion

		#region Function

		/// <summary>
		/// Runs once from OnPanelAwake. It wires the pooled views and the buttons, then creates the
		/// collections that ShowMessage reuses.
		/// </summary>
		private void InitPanel()
		{
			this.InitMessageScrollView();
			NGUITools.AddMissingComponent<UIEventListener>(_messageBtn.gameObject).onClick = this.MessageBtnOnClick;
			NGUITools.AddMissingComponent<UIEventListener>(_getAllBtn.gameObject).onClick = this.MessageGetAllBtnOnClick;
			NGUITools.AddMissingComponent<UIEventListener>(_deleteAllBtn.gameObject).onClick = this.MessageDeleteAllBtnOnClick;
			this.SetBtnUI ();
			this._items = new List<MessageData> ();
			this._itemWithGift = new List<MessageData> ();
			this._itemWithoutGift = new List<MessageData> ();
			this._itemLayerUid = new Dictionary<String, MessageData> ();
			this.itemDetailList = new List<ItemDetail> ();
		}
		/// <summary>
		/// Shows _message only for the Message type. WndType.None does nothing, and any other type,
		/// BulletinBoard included, only logs a warning.
		/// </summary>
		private void ShowSheet()
		{
			this._message.gameObject.SetActive (WndTypeManager.Instance.NowWndType == WndTypeManager.WndType.Message);
			switch (WndTypeManager.Instance.NowWndType)
			{
			case WndTypeManager.WndType.Message:
				this._getAllBtn.gameObject.SetActive (true);
				this._deleteAllBtn.gameObject.SetActive (true);
				this.ShowMessage ();
				break;
			case WndTypeManager.WndType.None:
				break;
			default:
				Log.Warn ("Item Wnd Type is not correct.");
				break;
			}
		}
		/// <summary>
		/// Collects the pooled item views, including inactive ones, and activates each one. It also
		/// hooks item clicks and the Delete child's clicks. Each view is expected to carry a
		/// GridItemMessage. The views are later rebound by data index through ItemDataBind and
		/// OnGridDragChange.
		/// </summary>
		private void InitMessageScrollView()
		{
			this._messageGrid.onDragChangeItem = this.OnGridDragChange;
			this._scrollViewItems = new List<UICustomScrollViewItem> ();
			UICustomScrollViewItem[] scrollViewItems = this._messageGrid.GetComponentsInChildren<UICustomScrollViewItem> (true);
			for (int i = 0; i < scrollViewItems.Length; i++) {
				scrollViewItems [i].gameObject.SetActive (true);
				NGUITools.AddMissingComponent<UIEventListener> (scrollViewItems [i].gameObject).onClick = this.MessageItemOnClick;
				GridItemMessage gridItem = scrollViewItems [i].GetComponent<GridItemMessage> ();
				NGUITools.AddMissingComponent<UIEventListener> (gridItem.Delete.gameObject).onClick = this.MessageDeleteItemOnClick;
				this._scrollViewItems.Add (scrollViewItems [i]);
			}
		}

		private void Reposition()
		{
			this._messageGrid.Reposition ();
			this._messageScrollView.ResetPosition ();
		}

		/// <summary>
		/// Clears all five collections first, so itemDetailList is emptied on every refresh. It
		/// then shows either the empty placeholder or the rebuilt list.
		/// </summary>
		private void ShowMessage ()
		{
			List<MessageData> messages = PlayerData.Instance.Message.GetMessages ();
			this._items.Clear ();
			this._itemWithGift.Clear ();
			this._itemWithoutGift.Clear ();
			this._itemLayerUid.Clear ();
			this.itemDetailList.Clear ();

			if (messages == null || messages.Count <= 0)
			{
				this.SetEmptyMessageUI(PlayerData.Instance.Role.CharNo, PlayerData.Instance.Role.ClothNo);
				
			}
			else
			{
				// Brings back the list and scroll bar that SetEmptyMessageUI hid.
				if(!_messageObj.activeSelf)
				{
					_messageObj.gameObject.SetActive(true);
					_scrollBar.gameObject.SetActive(true);
				}
				_emptyMessageObj.GameObject.SetActive(false);
				for (Int32 nIter = 0; nIter < messages.Count; nIter++)
				{
					// Null entries are logged and skipped, so _items can be shorter than
					// messages.Count.
					if (messages[nIter] != null)
					{
						_items.Add (messages [nIter]);
						_itemLayerUid.Add (messages [nIter].Uid, messages [nIter]);
						if (messages [nIter].HasAttachment) {
							_itemWithGift.Add (messages [nIter]);
						} else {
							_itemWithoutGift.Add (messages [nIter]);
						}
					}
					else
					{
						DebugTracer.Error(DebugTracer.KEY_ERROR, "DataBind data {0} is null!", nIter);
					}
				}
				UICustomScrollViewItem ____ET = null;
				// Binds pool slot i to _items[i]. Slots at or past _items.Count get hidden inside
				// ItemDataBind.
				for (Int32 nIter = 0; nIter < _scrollViewItems.Count; nIter++)
				{
					____ET = this._scrollViewItems [nIter];
					this.ItemDataBind (nIter, ____ET);
				}
				this.Reposition();
			
				if (_scrollViewItems.Count != 0)
				{
					// Sizes the scroll bounds for messages.Count rows, then resets the drag amount
					// to zero.
					this._messageScrollView.SetBoundsMinMax(this._messageGrid, 1200.0f, 160.0f, messages.Count);
					this._messageScrollView.SetDragAmount(0.0f, 0.0f, true);
				}
			}
		}

		

		/// <summary>
		/// Returns false only when the view has no GridItemMessage. An in-range index fills in the
		/// subject, a date line (format string 806 with the send date and the expiry) and the gift
		/// count. The closed icon stays while the message is unread or still has an attachment.
		/// Out-of-range indexes just hide the view.
		/// </summary>
		private Boolean ItemDataBind (Int32 itemIdx, UICustomScrollViewItem scrollViewItem) {

			GridItemMessage _GridItemMessage = scrollViewItem.GetComponent<GridItemMessage> ();
			if (_GridItemMessage == null) {
				return false;
			}

			Boolean bIsActive = (0 <= itemIdx &&
			                     itemIdx < this._items.Count);
			if (bIsActive) {
				MessageData data = this._items [itemIdx];
				if(data != null){
					string endTime = GetExpireTime(data.Timestamp,data.VaildTime);
					string dateString = string.Format(DefString.GetString(806),TimeToDate(data.Timestamp),endTime);
					_GridItemMessage.SetText(data.Subject,dateString);
					_GridItemMessage.ShowGift(data.AttachmentsCount);
					if(!data.IsRead || data.HasAttachment)
						_GridItemMessage.SetClosedIcon();
					else
						_GridItemMessage.SetOpenedIcon();

						

				}
				
			} 
			scrollViewItem.gameObject.SetActive(bIsActive);
			return true;
		}
		
		

		private void BulletinBoardBtnOnClick(GameObject go)
		{

			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			if (WndTypeManager.Instance.NowWndType == WndTypeManager.WndType.BulletinBoard) {
				return;
			}
			WndTypeManager.Instance.NowWndType = WndTypeManager.WndType.BulletinBoard;
			this.ShowSheet ();
			}
		/// <summary>
		/// Clicking while already on the Message sheet only plays the sound; it does not rebuild
		/// the list.
		/// </summary>
		private void MessageBtnOnClick (GameObject go)
		{
			//Trace Pointer For Log
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MAIL_SUBTYPE_MAIL);

			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			if (WndTypeManager.Instance.NowWndType == WndTypeManager.WndType.Message) {
				return;
			}
			WndTypeManager.Instance.NowWndType = WndTypeManager.WndType.Message;
			this.ShowSheet ();
		}
		private void MessageGetAllBtnOnClick (GameObject go)
		{
			//Trace Pointer For Log
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MAIL_GETALL_BTN);

			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			this.GetAllMessage ();
			}

		/// <summary>
		/// DeleteAllMessage runs only from the popup's Confirm button; Cancel does nothing.
		/// </summary>
		private void MessageDeleteAllBtnOnClick (GameObject go)
		{
			//Trace Pointer For Log
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MAIL_DETAIL_ALL);

			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			List<PopupBtnData> btnDatas = new List<PopupBtnData>();
			btnDatas.Add(new PopupBtnData(DefString.Confirm, delegate()
			                              {
				this.DeleteAllMessage();
			}));
			btnDatas.Add(new PopupBtnData(DefString.Cancel));
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(808), btnDatas);
			}

		/// <summary>
		/// The view's Index is a data index, not a pool slot, so it selects from _items directly.
		/// IsRead is set locally right away. The opened icon is used only for messages without
		/// attachments, which matches the rule in ItemDataBind.
		/// </summary>
		private void MessageItemOnClick (GameObject go)
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");


			UICustomScrollViewItem _scrollViewItem = go.transform.GetComponentInParent<UICustomScrollViewItem> ();
			int clickItemRealIndex = _scrollViewItem.Index;
			 MessageData data = this._items [clickItemRealIndex];
			this.SetMessageDetailInfo (data);

			//Trace Pointer For Log
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MAIL_OPEN_MAIL,data.MessageFormatId.ToString());
			data.IsRead = true;
			GridItemMessage gridItem = _scrollViewItem.GetComponent<GridItemMessage> (); 
			if (gridItem && (!data.HasAttachment)) {
				gridItem.SetOpenedIcon();
			}

		}
		
		/// <summary>
		/// Clears isGetAllMessage so that this delete's success reply isn't counted as a claim-all
		/// step.
		/// </summary>
		private void MessageDeleteItemOnClick(GameObject go)
		{
			//Trace Pointer For Log
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MAIL_DELETE_MAIL);

			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			UICustomScrollViewItem _scrollViewItem = go.transform.GetComponentInParent<UICustomScrollViewItem>();
			int clickItemRealIndex = _scrollViewItem.Index;
			MessageData data = this._items [clickItemRealIndex];
			this.isGetAllMessage = false;
			this.CheckDeleteMessage(data);
		}
		

		/// <summary>
		/// Called when the grid needs a pooled view for a new index. Indexes outside _items return
		/// false without binding.
		/// </summary>
		private Boolean OnGridDragChange(Int32 idx, UICustomScrollViewItem scrollViewItem)
		{
			if (idx < 0 ||
			    idx >= this._items.Count) {
				return false;
			}
			this.ItemDataBind (idx, scrollViewItem);
			return true;
		}
		
		private void SetBtnUI () {

			this._messageBtnName.text = DefString.GetString(802);
			this._getAllBtnName.text = DefString.GetString(803);
			this._deleteAllBtnName.text = DefString.GetString(807);
			this._messageBtn.normalSprite = "BTN_Paging2";
		}
		/// <summary>
		/// Hides the list and scroll bar. It then shows the placeholder text and a role portrait
		/// picked by character and cloth numbers.
		/// </summary>
		private void SetEmptyMessageUI(Int32 roleId, Int32 clothId)
		{
			this._emptyMessageObj.Info.text = DefString.GetString(804);
			GameFunc.SetMMHalfAtlas(this._emptyMessageObj.Role, roleId, clothId);
			_messageObj.SetActive(false);
			this._scrollBar.gameObject.SetActive(false);
			this._emptyMessageObj.GameObject.SetActive(true);
		}

		/// <summary>
		/// Only the first attachment is shown. Attachment type 5 uses the CaseNo-based icon call,
		/// and other types use the attachment's Icon. Confirming claims through
		/// CheckItemSpaceEnough for messages with attachments, and asks for deletion otherwise.
		/// </summary>
		private void SetMessageDetailInfo(MessageData data)
		{
			_messageDetail = SingletonBase<PanelManager>.Instance.GetPanel("Panel_message_detail") as PanelMessageDetail;
			this.isGetAllMessage = false;
			if (data.HasAttachment) {
				if( data.Attachments[0].Type == 5){
					_messageDetail.ShowWithMMIconMessage(data.Subject, TimeToDate(data.Timestamp), data.Content,data.Attachments[0].CaseNo,data.Attachments[0].Amount.ToString(), delegate() {
						this.CheckItemSpaceEnough(data);}, null);
				}else{
					_messageDetail.ShowWithIconMessage(data.Subject, TimeToDate(data.Timestamp), data.Content,data.Attachments[0].Icon,data.Attachments[0].Amount.ToString(), delegate() {
						this.CheckItemSpaceEnough(data);}, null);
				}
				
			} else {
				_messageDetail.ShowWithoutIconMessage(data.Subject, TimeToDate(data.Timestamp), data.Content,delegate() {
					this.CheckDeleteMessage(data);}, null);
			}

		}

		/// <summary>
		/// Money and stamp attachments skip the backpack space check. For other types, a full
		/// backpack saves the capacity and opens the expansion prompt without sending anything.
		/// Otherwise itemDetailList is cleared so the popup lists only this claim's items.
		/// </summary>
		private void CheckItemSpaceEnough(MessageData data)
		{
			if (data.Attachments[0].Type != Game.Project.Definition.ItemType.Money 
			    && data.Attachments[0].Type != Game.Project.Definition.ItemType.Stamp 
			    && !PlayerData.Instance.Backpack.IsSpaceEnough) {
				this.oldCapacity = PlayerData.Instance.Backpack.Capacity;
				String otherString = DefString.GetString (402);
				String expandString = DefString.GetString (301);
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ExpandAsk.Show (otherString, expandString, "Message");
			}
			else
			{
				this.itemDetailList.Clear ();
				this.ConfirmMessage (data);
			}
		}

		/// <summary>
		/// Confirm sends the same MessageConfirm RPC that claiming uses; the server reply arrives
		/// as a message event.
		/// </summary>
		private void CheckDeleteMessage(MessageData data)
		{
			String dataMessage = DefString.GetString (801);
			
			List<PopupBtnData> btnDatas = new List<PopupBtnData> ();
			btnDatas.Add (new PopupBtnData (DefString.Confirm, delegate() {
				this.ConfirmMessage (data);
			}));
			btnDatas.Add (new PopupBtnData (DefString.Cancel));
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(801, dataMessage, btnDatas);
		}
		

		/// <summary>
		/// One RPC serves both claiming and deleting. Results come back as
		/// ON_DELETE_MESSAGE_SUCCESS, ON_ITEMBOX_IS_FULL or ON_REPLY_MESSAGE_CONFIRM_ERROR.
		/// </summary>
		private void ConfirmMessage(MessageData data)
		{
			RpcSender.MessageConfirm(data.MessageFormatId,data.Uid);
		}
		
		/// <summary>
		/// Sends only the first confirm and dequeues it; OnDeleteMessageSuccess chains the rest.
		/// Example with 3 gift messages: the count is 3; reply one makes it 2 and sends the second;
		/// reply two makes it 1 and sends the third; reply three makes it 0 and falls through to
		/// the popup and refresh.
		/// </summary>
		private void GetAllMessage()
		{
			if (this._itemWithGift == null||this._itemWithGift.Count <= 0) {
				return;
			}
			this.isGetAllMessage = true;
			allGiftMessageCount = this._itemWithGift.Count;
			this.itemDetailList.Clear ();
			this.ConfirmMessage (this._itemWithGift[0]);
			this._itemWithGift.RemoveAt (0);
			SingletonBase<LockManager>.Instance.LockAll("MessageCenterTween");
			SingletonBase<SceneGlobal>.Instance.Loading.Show(1.0f, true);

		}

		/// <summary>
		/// Chains the same way as GetAllMessage, using the no-gift queue and allNoGiftMessageCount.
		/// It clears isGetAllMessage so the replies are counted only against this queue.
		/// </summary>
		private void DeleteAllMessage()
		{
			if (this._itemWithoutGift == null||this._itemWithoutGift.Count <= 0) {
				return;
			}
			this.isGetAllMessage = false;
			this.isDeleteAllMessage = true;
			allNoGiftMessageCount = this._itemWithoutGift.Count;
			this.ConfirmMessage (this._itemWithoutGift[0]);
			this._itemWithoutGift.RemoveAt (0);
			SingletonBase<LockManager>.Instance.LockAll("MessageCenterTween");
			SingletonBase<SceneGlobal>.Instance.Loading.Show(1.0f, true);
		}
		
		/// <summary>
		/// Saves the current capacity for ReplyBackpackExtends before opening the expansion prompt.
		/// </summary>
		private void ItemBoxIsFull()
		{
			this.oldCapacity = PlayerData.Instance.Backpack.Capacity;
			String otherString = DefString.GetString (402);
			String expandString = DefString.GetString (301);
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ExpandAsk.Show(otherString, expandString, "Message");
		}

		/// <summary>
		/// During claim-all, two or more items use the list popup, one item uses the single popup,
		/// and zero shows nothing. Otherwise only itemDetailList[0] is shown, so callers check
		/// Count &gt; 0 first.
		/// </summary>
		private void ShowGetItemPopup(List<ItemDetail> itemDetailList,Action cb = null )
		{
			if (this.isGetAllMessage==true) {
				if (itemDetailList.Count > 1) {
					SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetItem.Show(itemDetailList,cb,true,false);
				} else if (itemDetailList.Count > 0) {
					SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetOneItem.Show(itemDetailList [0],null,cb);
				} 
			} else {
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetOneItem.Show(itemDetailList [0],null,cb);
			}
			
		}

		/// <summary>
		/// Builds year/month/day from the ints, so the month and day are not zero-padded, unlike
		/// GetExpireTime.
		/// </summary>
		String TimeToDate(Int32 timeStamp){
			String date = string.Empty;
			DateTime time = GameTime.instance.UnixTimeStampToDateTime (timeStamp);
			date = time.Year + "/" + time.Month + "/" + time.Day;

			return date;
		}

		/// <summary>
		/// Adds validTime to the timestamp in the same units before converting. For example, 1000 +
		/// 600 gives 1600, formatted with zero-padded month and day and 24-hour time.
		/// </summary>
		String GetExpireTime(Int32 timeStamp,Int32 validTime ){
			String time = string.Empty;
			timeStamp += validTime;
			time = GameTime.instance.UnixTimeStampToDateTime (timeStamp).ToString ("yyyy/MM/dd H:mm:ss");
			return time;

		}
		
		/// <summary>
		/// While a batch is running with replies still expected, this sends the next queued confirm
		/// and returns, keeping the lock. When the last reply arrives, or after a single confirm,
		/// it falls through to show the items, refresh, unlock and hide the loading view.
		/// </summary>
		private void OnDeleteMessageSuccess(MessageEvent evt)
		{
			if (this.isGetAllMessage) {
				this.allGiftMessageCount--;
				if(this.allGiftMessageCount!=0)
				{
					this.ConfirmMessage (this._itemWithGift [0]);
					this._itemWithGift.RemoveAt (0);
					return;
				}
			}
			if (this.isDeleteAllMessage) {
				this.allNoGiftMessageCount--;
				if(this.allNoGiftMessageCount!=0)
				{
					this.ConfirmMessage (this._itemWithoutGift [0]);
					this._itemWithoutGift.RemoveAt (0);
					return;
				}else{
					this.isDeleteAllMessage=false;
				}

			}

			// The popup must come before ShowMessage, because ShowMessage clears itemDetailList.
			if(this.itemDetailList.Count>0)
				this.ShowGetItemPopup(this.itemDetailList);
			ShowMessage ();
			SingletonBase<LockManager>.Instance.UnlockAll("MessageCenterTween");
			SingletonBase<SceneGlobal>.Instance.Loading.Hide();
		}
		
		/// <summary>
		/// During claim-all with replies still expected, this shows the items gathered so far and
		/// then the expansion prompt. No further confirm is sent. In every case the list is
		/// rebuilt, which refills the queues, and the lock is released.
		/// </summary>
		void OnItemBoxIsFull (MessageEvent evt)
		{
			if (this.isGetAllMessage) {
				if (this.allGiftMessageCount != 0) {
					if (this.itemDetailList.Count > 0)
						this.ShowGetItemPopup (this.itemDetailList, delegate() {
							this.ItemBoxIsFull ();
						});
					else
						this.ItemBoxIsFull ();
				} 

			}

			ShowMessage ();
			SingletonBase<LockManager>.Instance.UnlockAll("MessageCenterTween");
			SingletonBase<SceneGlobal>.Instance.Loading.Hide();


		}
		
		/// <summary>
		/// paramsList holds the error code first and the uid second. An error during a batch clears
		/// both batch flags, refreshes and unlocks. An error on a single confirm is only logged.
		/// </summary>
		void OnReplyMessageConfirmError (MessageEvent evt) {
			Int32 errorCode = Convert.ToInt32(evt.paramsList[0]);
			String uid = (String)evt.paramsList[1];
			DebugTracer.Error(DebugTracer.KEY_ERROR, "Reply Message Confirm, unknown error code:{0}, uid:{1}.", errorCode.ToString(), uid);
			if (this.isGetAllMessage || this.isDeleteAllMessage) {
				this.isGetAllMessage = false;
				this.isDeleteAllMessage = false;
				ShowMessage ();
				SingletonBase<LockManager>.Instance.UnlockAll("MessageCenterTween");
				SingletonBase<SceneGlobal>.Instance.Loading.Hide();
			}
		}
		/// <summary>
		/// Collects every item the backpack reports while the panel is enabled, so the popup after
		/// a confirm can list them.
		/// </summary>
		private void NotifyItemAdd(BackpackEvent e)
		{
			ItemDetail itemDetail = (ItemDetail)e.paramsList[0];
			this.itemDetailList.Add (itemDetail);
		}
		
		/// <summary>
		/// paramsList holds the error code first and the new capacity second. A non-zero code shows
		/// the raw number. Otherwise string 403 is formatted with the saved oldCapacity and the new
		/// capacity.
		/// </summary>
		private void ReplyBackpackExtends (BackpackEvent e)
		{
			UInt32 errorCode = (UInt32)e.paramsList [0];
			UInt32 newCapacity = (UInt32)e.paramsList [1];
			String messages = string.Empty;
			List<PopupBtnData> btnDatas = null;
			
			if (errorCode != 0)
			{
				messages = string.Format ("Error:{0}",errorCode);
				btnDatas = new List<PopupBtnData>();
				btnDatas.Add(new PopupBtnData(DefString.Confirm));
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(messages, btnDatas);
				return;
			}
			messages = string.Format(DefString.GetString(403), this.oldCapacity, newCapacity);
			btnDatas = new List<PopupBtnData>();
			btnDatas.Add(new PopupBtnData(DefString.Confirm));
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(403, messages, btnDatas);
		}
		
		/// <summary>
		/// The shared title bar's callbacks are reassigned on each entry. The left button leaves
		/// through the out tween, and the right button does nothing here.
		/// </summary>
		private void SetTitleLink()
		{
			SingletonBase<SceneGlobal>.Instance.PanelTitle.leftBtnCb = this.TitleLeftBtnAction;
			SingletonBase<SceneGlobal>.Instance.PanelTitle.rightBtnCb = this.TitleRightBtnAction;
		}
		
		private void TitleLeftBtnAction()
		{
			PlayLeavingTweenAndSwitchToLobby();
		}

		private void TitleRightBtnAction()
		{
		}
		#endregion
	}
}
