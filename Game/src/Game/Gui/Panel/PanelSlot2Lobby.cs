/*
 * Runs the lobby panel for the second slot game: it shows jackpot amounts, the machine list and
 * the reserved-machine state, and sends the player into a game through a Lua call. Activation asks
 * for a deposit refresh, reads current values from Slot2Data, subscribes to its events and plays
 * the show tween. Deactivation unsubscribes and plays the hide tween. Slot2Data on the PlayerData
 * singleton is shared state: moving the slider writes CurrentMachineNo, and OnPanelUpdate polls it
 * once a second to request that machine's page. Popups go into Slot2LobbyPopupManager's queue and
 * show one at a time, and the Closed event moves on to the next.
 */
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Component;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Common;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Definition;
using Game.Project.Manager;
using Game.Project.Player;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Gui.Panel
{
	public class PanelSlot2Lobby : PanelBase
	{
		/// <summary>
		/// Seconds between checks of CurrentMachineNo in OnPanelUpdate.
		/// </summary>
		const float _sendInterval = 1f;
		/// <summary>
		/// Distance passed to Scroll for each arrow click; the left button negates it.
		/// </summary>
		const float _btnOffset = 10.573999f;
		/// <summary>
		/// Subtracted from MachineSum in OnUpdateMachineNumber to get the number of slider steps;
		/// separate from Slot2Data.CountPerPage, which is used for server paging.
		/// </summary>
		const int _countPerPage = 5;
		/// <summary>
		/// Unity finds Invoke targets by name, so this string must stay identical to the
		/// OnUpdateReserveInfo method name.
		/// </summary>
		private const string _INVOKE_METHOD_NAME = "OnUpdateReserveInfo";
		/* Designer Binding */
		[SerializeField]
		UIPlayTween _playTween;
		[SerializeField]
		UjScrollView _scrollView;
		[SerializeField]
		UISlider _scrollValue;
		[SerializeField]
		UILabel _jp1MoneyLabel;
		[SerializeField]
		UILabel _jp2MoneyLabel;
		[SerializeField]
		UILabel _machineNumberLabel;
		[SerializeField]
		UILabel _reserveMachineNumberLabel;
		[SerializeField]
		UILabel _reserveMachineCooldownLabel;
		[SerializeField]
		GameObject _goBackMachineBtn;
		[SerializeField]
		GameObject _autoMatchBtn;
		[SerializeField]
		GameObject _scrollLeftBtn;
		[SerializeField]
		GameObject _scrollRightBtn;
		[SerializeField]
		GameObject _bgParticle;
		/// <summary>
		/// Set after the first SetMachineList places the view, so later rebuilds keep the user's
		/// scroll position.
		/// </summary>
		private bool _scrollviewReady = false;
		private float _lastSendTime = 0f;
		/// <summary>
		/// Machine whose page was last requested; 0 means none, so the first nonzero
		/// CurrentMachineNo always triggers a request.
		/// </summary>
		private int _oldMachineNo = 0;

		protected override void OnPanelAwake()
		{
		}

		protected override void OnPanelStart()
		{
		}

		protected override void OnPanelEnable()
		{
			// Returns early only when the panel is inactive but already ready; OnPanelDisable uses
			// the mirror condition.
			if (IsActive == false && IsReady)
				return;

			UIEventListenerEnabled(true);
		}

		protected override void OnPanelDisable()
		{
			if (IsActive && IsReady)
				return;

			UIEventListenerEnabled(false);
		}

		protected override void OnPanelUpdate()
		{
			// _lastSendTime is updated whether or not a request goes out, so the check runs at
			// most once per interval.
			if (_lastSendTime + _sendInterval < Time.time)
			{
				int curMachineNo = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().CurrentMachineNo;

				if (curMachineNo != 0 && curMachineNo != _oldMachineNo)
				{
					int countPerPage = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().CountPerPage;
					// Integer division maps a machine number to a 1-based page: with 20 per page,
					// machine 45 gives 44/20+1 = page 3 and machine 40 page 2. A CountPerPage of
					// zero would throw here.
					int curPageNo = (curMachineNo - 1) / countPerPage + 1;
					// Recorded here so the following polls send nothing until the slider reaches a
					// different machine.
					_oldMachineNo = curMachineNo;
					RpcImplement.RpcSender.MachineDataList((uint)curPageNo);
				}

				_lastSendTime = Time.time;
			}
		}

		protected override void OnPanelDestroy()
		{
		}

		protected override void OnSetActive(bool active)
		{
			if (active)
			{
                // Resetting the timer delays the first page poll by one interval after activation.
                _lastSendTime = Time.time;
                InitDeposit();
				// UI is filled from current data before subscribing, so it is correct even if no
				// update event arrives.
				InitUI();
				ServerRpcListenerEnabled(true);
				Show();
			}
			else
			{
				ServerRpcListenerEnabled(false);
				Hide();
			}
		}

		public void Show(System.Action cb = null)
		{
			PlayTween(true, cb);
		}

		public void Hide()
		{
			PlayTween(false);
		}

		/// <summary>
		/// Scale is set at once to full or zero before the tween plays; group 0 is the show tween
		/// and group 1 the hide. _bgParticle is switched without a null check.
		/// </summary>
		void PlayTween(bool forward, System.Action finishCb = null)
		{
			if (_playTween == null)
			{
				TitanUtil.Log.Warn("_playTween is null.");
				return;
			}

			transform.localScale = forward == true ? Vector3.one : Vector3.zero;
			_bgParticle.SetActive(forward);
			_playTween.tweenGroup = forward == true ? 0 : 1;

			if (finishCb != null)
			{
				// Added as a one-shot delegate, so the callback runs only after this play
				// finishes.
				EventDelegate.Add(_playTween.onFinished, () => {
					finishCb();
				}, true);
			}

			_playTween.Play(true);
		}

		/// <summary>
		/// Type 1 enters a given machine and also sends machine_no; any other type sends only the
		/// type. Builds the same JSON as OnBtnEnterClick.
		/// </summary>
		void SignIn(int signInType, int machineNo = 0)
		{
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("sign_in_type", signInType);

			if (signInType == 1)
				param.Add("machine_no", machineNo);

			string json = JsonConvert.SerializeObject(param);
			HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "enter_game", new object[] { json });
		}

		/// <summary>
		/// Returns true only when a ticket with spins left exists and the message box was shown. On
		/// confirm it enters the kept machine if the reservation ends strictly after the adjusted
		/// time, and otherwise signs in with type 2.
		/// </summary>
		private bool ShowUseTicketMsg()
		{
			Slot2Data.TicketData ticket = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().Ticket;

			if (ticket != null && ticket.SpinTimes > 0)
			{
				string str = DefString.GetString(3069);
				System.Action callback = () => {
					if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().KeepingMachine.EndTime > GameTime.instance.GetAdjustTime())
						SignIn(1, SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().KeepingMachine.MachineID);
					else
						SignIn(2);
				};

				SingletonBase<Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(str, 2f, callback);

				return true;
			}

			return false;
		}

		/// <summary>
		/// The ticket message and the popup queue are exclusive: popups are queued only when no
		/// ticket message was shown.
		/// </summary>
		public void ShowTicketMsgOrPopup()
		{
			bool isShowed = ShowUseTicketMsg();

			if (isShowed == false)
				InitPopup();
		}

		/// <summary>
		/// The timer lives in static SceneGlobal fields, so the cooldown is shared with any other
		/// code that reads them. A request is sent only once DepositCheckCD seconds have passed
		/// since the last one.
		/// </summary>
		static void InitDeposit()
		{
			if (Time.time > SceneGlobal.DepositCheckTimer + SceneGlobal.DepositCheckCD)
			{
				SingletonBase<BillingManager>.Instance.RequestInitDeposit();
				SceneGlobal.DepositCheckTimer = Time.time;
			}
		}

        /// <summary>
        /// Calls the event handlers with null so they read the current Slot2Data values directly.
        /// </summary>
        private void InitUI()
		{
			OnUpdateJp1Money(null);
			OnUpdateJp2Money(null);
			OnUpdateKeepingData(null);
		}

		/// <summary>
		/// Each call rebuilds the content with MachineSum items. Only the first call also shifts
		/// the view toward FocusMachineID.
		/// </summary>
		private void SetMachineList()
		{
			if (_scrollView == null) {
				TitanUtil.Log.Warn("_scrollView is null.");
				return;
			}

			_scrollView.Reposition();

			if (_scrollviewReady == false) //20150916 邏輯修改成只有在第一次初始化ScrollView設定位置 , 第二次之後都是user 滑動的結果 , 都不用再改變位置了
			{
				int focusMachineId = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().FocusMachineID;
				// IDs below 3 clamp to 3, giving no shift; for example, focus 7 moves the view by
				// 4 cell widths.
				focusMachineId = focusMachineId < 3 ? 3 : focusMachineId;

				float offsetX = _scrollView.transform.localPosition.x - ((focusMachineId - 3) * _scrollView.cellWidth);
				_scrollView.transform.localPosition = new Vector3(offsetX, _scrollView.transform.localPosition.y, _scrollView.transform.localPosition.z);

				// The clip offset moves by the same amount the other way, so the clipped window
				// stays put on screen while the content slides, as NGUI scrolling does.
				offsetX = _scrollView.panel.clipOffset.x + ((focusMachineId - 3) * _scrollView.cellWidth);
				_scrollView.panel.clipOffset = new Vector2(offsetX, _scrollView.panel.clipOffset.y);

				_scrollviewReady = true;
			}

			_scrollView.SetContent<GridItemSlot2Machine>(SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().MachineSum, (obj, idx) => {
				obj.OnUpdateItem(idx);
			}, true);
		}

		private void SetJp1Money(double money)
		{
			if (_jp1MoneyLabel == null) {
				TitanUtil.Log.Warn("_jp1MoneyLabel is null.");
				return;
			}

			// GetAddComponent reuses the label's TurnScrollValue or adds one; the value animates
			// over 2 seconds.
			_jp1MoneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue(money, 2d, true);
		}

		private void SetJp2Money(double money)
		{
			if (_jp2MoneyLabel == null) {
				TitanUtil.Log.Warn("_jp2MoneyLabel is null.");
				return;
			}

			_jp2MoneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue(money, 2d, true);
		}

		private void SetAutoMatchBtn(bool isEnabled)
		{
			if (_autoMatchBtn == null) {
				TitanUtil.Log.Warn("_autoMatchBtn is null.");
				return;
			}

            // Calls SetActive only when the state actually changes.
            if (_autoMatchBtn.activeInHierarchy != isEnabled)
                _autoMatchBtn.SetActive(isEnabled);
		}

		/// <summary>
		/// Shows the go-back button while a reservation is active and fills its machine number and
		/// countdown labels.
		/// </summary>
		private void SetGoBackMachineBtn(bool isEnabled, int machineNo, int countdown)
		{
			if (_goBackMachineBtn == null) {
				TitanUtil.Log.Warn("_goBackMachineBtn is null.");
				return;
			}

            if (_goBackMachineBtn.activeInHierarchy != isEnabled)
                _goBackMachineBtn.SetActive(isEnabled);

			//隨時間持續更新
			if (isEnabled == false)
				return;

			if (_reserveMachineCooldownLabel != null) {
				_reserveMachineCooldownLabel.text = GameTime.instance.SecConvertToTimeString(countdown, 3);
			} else {
				TitanUtil.Log.Warn("_reserveMachineCooldownLabel is null.");
			}

			if (_reserveMachineNumberLabel != null) {
				_reserveMachineNumberLabel.text = string.Format("【{0}】", machineNo);
			} else {
				TitanUtil.Log.Warn("_reserveMachineNumberLabel is null.");
			}
		}

		/// <summary>
		/// Queues the lucky-deposit popup when its check passes and the ranking popup once, then
		/// starts processing. The enqueue order decides the display order.
		/// </summary>
		private void InitPopup()
		{
			if (SingletonBase<LuckyDeposit>.Instance.CheckLuckyDeposit())
			{
				EventDelegate.Callback showLuckyDepositCb = () => {//幸運儲值活動彈窗
					SingletonBase<LuckyDeposit>.Instance.ShowLuckyDeposit();
				};

				SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.Enqueue(showLuckyDepositCb);
			}

			if (PanelRanking.Slot2Showed == false && SingletonBase<DefineValue>.Instance.GetRankingEnabled()) //排行榜彈窗
			{
				// The static flag is set before queueing, so later calls in the same session never
				// queue the ranking again.
				PanelRanking.Slot2Showed = true;

				EventDelegate.Callback showRankingCb = () => {
					ShowRanking();
				};

				SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.Enqueue(showRankingCb);
			}

			SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.ProcessQueue();
		}

		void OnPopupClosed (Slot2LobbyPopupEvent e) //彈窗關閉時
		{
			// Processing is cleared so ProcessQueue can show the next queued popup.
			SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.Processing = false;
			SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.ProcessQueue();
		}

		private void ShowRanking()
		{
			// The listener is attached before the request, so the reply cannot arrive unheard.
			SingletonBase<PlayerData>.Instance.PlayerRanking.Event.AddListener(RankingEvent.ReplyGetPopupData, OnReplyGetPopupData);
			PanelRanking.SetForOpenPopupInSlot2Lobby();
			PanelRanking.RequestRankingPopupData();
		}

		private void OnReplyGetPopupData(RankingEvent e)
		{
			SingletonBase<LockManager>.Instance.UnlockAll("RankingRpc");
			// Removes itself, so each ShowRanking gets one reply.
			SingletonBase<PlayerData>.Instance.PlayerRanking.Event.RemoveListener(RankingEvent.ReplyGetPopupData, OnReplyGetPopupData);

			//將PanelRanking加入前景
			if (SingletonBase<Core.Scene.SceneManager>.Instance.CurScene.GetSubScene("ranking") != null)
			{
				SingletonBase<Core.Scene.SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("ranking", true);
			}
			else
			{
				TitanUtil.Log.Warn("scene({0}) doesn't have subscene({1})", SingletonBase<Core.Scene.SceneManager>.Instance.CurScene.SceneName, "ranking");
			}
		}

		public void ServerRpcListenerEnabled(bool enabled)
		{
            // Picks an add or remove action and applies it to the same five handlers, so both
            // directions always cover the same set. Adding is guarded by HasListener, so repeated
            // activation does not subscribe twice.
            Action<int, Action<Slot2Event>> listenerInvoke;

			if (enabled) {
				listenerInvoke = (mjEventTypeId, slot2EventAction) => {
					if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().Event.HasListener(mjEventTypeId, slot2EventAction) == false)
					{
						SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().Event.AddListener(mjEventTypeId, slot2EventAction);
					}
				};
			} else {
				listenerInvoke = (mjEventTypeId, slot2EventAction) => {
					SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().Event.RemoveListener(mjEventTypeId, slot2EventAction);
				};
			}

			listenerInvoke(Slot2Event.Jp1MoneyUpdate, OnUpdateJp1Money);
			listenerInvoke(Slot2Event.Jp2MoneyUpdate, OnUpdateJp2Money);
			listenerInvoke(Slot2Event.KeepingDataUpdate, OnUpdateKeepingData);
			listenerInvoke(Slot2Event.OnLobbyReconnect, OnLobbyReconnect);
			listenerInvoke(Slot2Event.OnLobbySwitchRoom, OnLobbySwitchRoom);
		}

		private void OnUpdateJp1Money(Slot2Event e = null)
		{
			double curJp1Money = Convert.ToDouble(SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().Jp1Money);
			SetJp1Money(curJp1Money);
		}

		private void OnUpdateJp2Money(Slot2Event e = null)
		{
			double curJp2Money = Convert.ToDouble(SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().Jp2Money);
			SetJp2Money(curJp2Money);
		}

		private void StopUpdateReserveInfoInvoke()
		{
			if (IsInvoking(_INVOKE_METHOD_NAME))
			{
				CancelInvoke(_INVOKE_METHOD_NAME);
			}
		}

		private void StartUpdateReserveInfoInvoke()
		{
			if (!IsInvoking(_INVOKE_METHOD_NAME))
			{
				// First run after 1 second, then every second; the IsInvoking guard keeps it from
				// stacking.
				InvokeRepeating(_INVOKE_METHOD_NAME, 1f, 1f);
			}
		}

		/// <summary>
		/// Starts the one-second timer while the reservation has not expired and stops it
		/// otherwise. It then rebuilds the list and refreshes the reserve UI at once, without
		/// waiting for the timer.
		/// </summary>
		private void OnUpdateKeepingData(Slot2Event e = null)
		{
			Slot2Data.KeepingMachineData keepingMachine = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().KeepingMachine;

			if (keepingMachine.EndTime >= GameTime.instance.GetAdjustTime())
			{
				StartUpdateReserveInfoInvoke();
			}
			else
			{
				StopUpdateReserveInfoInvoke();
			}

			SetMachineList();
			OnUpdateReserveInfo();
		}

		/// <summary>
		/// Runs from the timer each second. When the reservation expires it swaps the go-back
		/// button for auto-match and stops its own timer. The countdown label shows
		/// keepingMachine.Cooldown as stored.
		/// </summary>
		private void OnUpdateReserveInfo()
		{
			Slot2Data.KeepingMachineData keepingMachine = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().KeepingMachine;
			int machineNo = keepingMachine.MachineID;
			int machineCountdown = keepingMachine.Cooldown;
			bool interactable = keepingMachine.EndTime >= GameTime.instance.GetAdjustTime();//是否預約
			SetGoBackMachineBtn(interactable, machineNo, machineCountdown);
			SetAutoMatchBtn(!interactable);

			if (!interactable)
			{
				StopUpdateReserveInfoInvoke();
			}
		}

		private void OnLobbyReconnect(Slot2Event e = null)
		{
			TitanUtil.Log.Debug("LobbyReconnect.");
		}

		/// <summary>
		/// Replays the show tween, and only when it finishes shows the ticket message or the
		/// popups.
		/// </summary>
		private void OnLobbySwitchRoom(Slot2Event e = null)
		{
			Show(() => {
				ShowTicketMsgOrPopup();
			});
		}

		/// <summary>
		/// onClick is assigned, not added, and EventDelegate.Set replaces the list, so repeated
		/// enabling never stacks handlers. Both enter buttons share one handler, which chooses the
		/// sign-in type.
		/// </summary>
		public void UIEventListenerEnabled(bool enabled)
		{
			if (enabled) {
				_autoMatchBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnEnterClick;
				_goBackMachineBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnEnterClick;
				_scrollLeftBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnScrollLeftClick;
				_scrollRightBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnScrollRightClick;
				EventDelegate.Set(_scrollValue.onChange, OnUpdateMachineNumber);

				if (SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.Event.HasListener(Slot2LobbyPopupEvent.Closed, OnPopupClosed) == false)
				{
					SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.Event.AddListener(Slot2LobbyPopupEvent.Closed, OnPopupClosed);
				}
			} else {
				_autoMatchBtn.GetAddComponent<UJUIEventListener>().onClick = null;
				_goBackMachineBtn.GetAddComponent<UJUIEventListener>().onClick = null;
				_scrollLeftBtn.GetAddComponent<UJUIEventListener>().onClick = null;
				_scrollRightBtn.GetAddComponent<UJUIEventListener>().onClick = null;
				EventDelegate.Remove(_scrollValue.onChange, OnUpdateMachineNumber);

				if (SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.Event.HasListener(Slot2LobbyPopupEvent.Closed, OnPopupClosed) == true)
				{
					SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.Event.RemoveListener(Slot2LobbyPopupEvent.Closed, OnPopupClosed);
				}
			}
		}

		static void OnBtnEnterClick(GameObject go)
		{
			SingletonBase<Core.Util.TracePointer>.Instance.AddLog(global::Game.Form.Table.TracePointDesignTable.PANEL_SLOT1LOBBY_AUTO_ENTER_BTN);

			Dictionary<string, object> param = new Dictionary<string, object>();

			// A reservation counts only if it ends strictly after the adjusted time; otherwise
			// type 2 is sent without a machine number.
			if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().KeepingMachine.EndTime > GameTime.instance.GetAdjustTime())
			{
				int machineNo = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().KeepingMachine.MachineID;
				param.Add("sign_in_type", 1);
				param.Add("machine_no", machineNo);
			}
			else
			{
				param.Add("sign_in_type", 2);
			}

			string json = JsonConvert.SerializeObject(param);
			HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "enter_game", new object[] { json });
		}

		void OnBtnScrollLeftClick(GameObject go)
		{
			_scrollView.Scroll(-_btnOffset);
		}

		void OnBtnScrollRightClick(GameObject go)
		{
			_scrollView.Scroll(_btnOffset);
		}

		/// <summary>
		/// Splits the 0..1 slider into MachineSum minus 5 steps, or 1 step when MachineSum is 5 or
		/// fewer. Example: MachineSum 9 gives 4 steps with a gap of 0.25; a value of 0.5 gives
		/// ceil(2)+1 = index 3, and CurrentMachineNo becomes 5.
		/// </summary>
		void OnUpdateMachineNumber()
		{
			if (_machineNumberLabel == null)
				return;

			int countPerPageDivisor = 1;

			if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().MachineSum > _countPerPage)
			{
				countPerPageDivisor = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().MachineSum - _countPerPage;
			}

			float valueGap = 1f / countPerPageDivisor;
			int index = Mathf.CeilToInt(_scrollValue.value / valueGap) + 1;
			_machineNumberLabel.text = string.Format(DefString.GetString(3023), index, SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().MachineSum);
			// OnPanelUpdate reads this value, sitting two above index, to request a page.
			SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().CurrentMachineNo = index + 2;

			// An arrow is hidden at the end it points to, and both show in between.
			if (_scrollValue.value == 0f)
			{
				_scrollLeftBtn.gameObject.SetActive(false);
				_scrollRightBtn.gameObject.SetActive(true);
			}
			else if (_scrollValue.value == 1f)
			{
				_scrollLeftBtn.gameObject.SetActive(true);
				_scrollRightBtn.gameObject.SetActive(false);
			}
			else
			{
				_scrollLeftBtn.gameObject.SetActive(true);
				_scrollRightBtn.gameObject.SetActive(true);
			}
		}
	}
}
