/*
 * Shows a timed offer popup for the LuckyDeposit offer. Show activates the panel, fills the labels
 * from the LuckyDeposit design data and the gold price table, starts a once-per-second countdown
 * to LuckyDeposit.EndTime, plays the in tween and holds UI locks keyed "LuckyDepositPopup". The
 * buy button locks all input under "LuckyDepositRpc" and passes the SDK product id to
 * BillingManager. The reply comes back as a DepositManager event, which is subscribed only while
 * the panel is enabled; it releases that lock and shows a confirm box. When the offer runs out,
 * the status is requested from the server and a message box closes the sub-scene. Hide plays the
 * out tween, then ClosePanel stops the timer, releases the popup locks and tells the current scene
 * the popup closed.
 */
using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Form;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Row;
using Game.Form.Table;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using UnityEngine;
using Game.RpcImplement;
using Game.Common;

namespace Game.Gui.Panel
{
    public class PanelLuckyDeposit : PanelBase
    {
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UILabel _getGoldIconText;

        [SerializeField]
        private UILabel _infoText;

        [SerializeField]
        private UILabel _getGoldText;

        [SerializeField]
        private UILabel _depositGoldText;

        [SerializeField]
        private UILabel _timerText;

        [SerializeField]
        private UILabel _timer;

        [SerializeField]
        private UILabel _btnName;

        [SerializeField]
        private UIButton _btn;

        [SerializeField]
        private UIButton _closeBtn;

        /// <summary>
        /// Fetched again on every enable and read by GetGoldAmount, so it must be loaded before
        /// SetInfo runs.
        /// </summary>
        private GoldpriceSetupDesignTable _goldpriceSetupDesignTable;

        /// <summary>
        /// Seconds left in the offer: set from EndTime minus the adjusted game time, decremented
        /// once per tick by LuckyDepositCountdown, and reset to 0 whenever the timer stops.
        /// </summary>
        private int _countdown;

        #region SystemMethod
        protected override void OnPanelAwake()
        {
            InitPanel();
        }

        protected override void OnPanelStart()
        {

        }

        protected override void OnPanelUpdate()
        {

        }

        protected override void OnPanelEnable()
        {
            _goldpriceSetupDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<GoldpriceSetupDesignTable>();
            // The listener lives only between enable and disable, so a hidden panel ignores
            // purchase replies; RemoveListener in OnPanelDisable must pass the same method group
            // to detach it.
            SingletonBase<DepositManager>.Instance.Event.AddListener(DepositEvent.ReplyBuyLuckyDeposit, ReplyBuyLuckyDeposit);
        }

        protected override void OnPanelDisable()
        {
            SingletonBase<DepositManager>.Instance.Event.RemoveListener(DepositEvent.ReplyBuyLuckyDeposit, ReplyBuyLuckyDeposit);
        }

        protected override void OnPanelDestroy()
        {

        }
        #endregion

        #region Method
        public void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The in and out keys differ, so an out tween started while an in tween runs takes its
            // own lock, and each closure releases exactly the key it locked.
            string lockKeyString = "JoinBoardTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            // 避免使用者又按開啟，因此每次重新註冊tween finish會執板的callback
            EventDelegate.Callback onTweenFinished = delegate ()
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };
            // The true argument registers the handler as one-shot, so it drops itself after firing
            // and repeated plays do not stack unlock callbacks.
            EventDelegate.Add(_uiPlayTween.onFinished, onTweenFinished, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            // Group 0 holds the show tweens and group 1 the hide tweens; Play(true) runs the
            // chosen group forward.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }

        public void Show()
        {
            // Returning while visible keeps a second Show from restarting the countdown and taking
            // the popup locks again.
            if (this.IsActive)
            {
                return;
            }

            if (!this.IsActive)
            {
                SetActive(true);
            }

            SetInfo();
            StartLuckyDepositCountdown();
            PlayTweener(true);
            // Both locks are released only in ClosePanel, which runs after the out tween started
            // by Hide finishes.
            SingletonBase<LockManager>.Instance.LockUI("LuckyDepositPopup");
            SingletonBase<LockManager>.Instance.LockSystemUI("LuckyDepositPopup");
        }

        public void Hide()
        {
            if (!this.IsActive)
            {
                return;
            }

            // ClosePanel is the tween's finish callback, so the panel stays active until the out
            // animation completes.
            PlayTweener(false, ClosePanel);
        }

        private void InitPanel()
        {
            // Assigning onClick rather than adding to it means each button has exactly one click
            // handler.
            _btn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
            _closeBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickCloseButton;
        }

        /// <summary>
        /// 設定文字資訊
        /// </summary>
        private void SetInfo()
        {
            _btnName.text = DefString.GetString(950);
            // The format string's placeholder is filled with a single space.
            _infoText.text = string.Format(DefString.GetString(951), " ");
            _timerText.text = string.Format(DefString.GetString(952), " ");
            GetGoldAmount();
        }

        /// <summary>
        /// 計算兌換的金幣數量
        /// </summary>
        private void GetGoldAmount()
        {
            int productId = SingletonBase<LuckyDeposit>.Instance.DesignData.product_id;
            int preferentialPercent = SingletonBase<LuckyDeposit>.Instance.DesignData.preferential_percent;

            GoldpriceSetupDesignData goldData = _goldpriceSetupDesignTable.GetDesignData(productId);
            // Integer maths truncates the bonus: gold 1000 at 15% gives 1000 + 15000/100 = 1150,
            // while gold 999 gives 999 + 14985/100 = 999 + 149 = 1148.
            int getGoldAmount = goldData.gold + goldData.gold * preferentialPercent / 100;
            _getGoldIconText.text = getGoldAmount.ToString();
            _getGoldText.text = getGoldAmount.ToString();
            _depositGoldText.text = goldData.NTD.ToString();
        }

        private void ClosePanel()
        {
            // Logs the close to the trace pointer before any state is torn down.
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_LUCKYDEPOSIT_CLOSE);
            StopLuckyDepositCountdown();
            SetActive(false);
            SingletonBase<LockManager>.Instance.UnlockUI("LuckyDepositPopup");
            SingletonBase<LockManager>.Instance.UnlockSystemUI("LuckyDepositPopup");
            
            // The close notice goes to the popup manager of the current lobby, and only if that
            // lobby's panel exists; any other scene receives it through the Lua events script.
            if (SceneManager.Instance.CurScene.SceneName == "lobby")
            {
                // In this lobby the notice is sent only when the popup was shown with
                // ShowStatusAuto.
                if (SingletonBase<LuckyDeposit>.Instance.ShowUIStatus == LuckyDeposit.ShowStatusAuto)
                {
                    if (SingletonBase<PanelManager>.Instance.PanelIsExist("panel_lobby"))
                    {
                        SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.Dispatch(Game.Project.Player.MjLobbyPopupEventType.PopupClosed);
                    }
                }
            }
            else if(SceneManager.Instance.CurScene.SceneName == "slot1lobby")
            {
                if (SingletonBase<PanelManager>.Instance.PanelIsExist("panel_slot1_lobby"))
                {
                    SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Event.Dispatch(Game.Project.Player.Slot1LobbyPopupEventType.PopupClosed);
                }
            }
            else if(SceneManager.Instance.CurScene.SceneName == "slot2lobby")
            {
                if (SingletonBase<PanelManager>.Instance.PanelIsExist("panel_slot2_lobby"))
                {
                    SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.Event.Dispatch(Game.Project.Player.Slot2LobbyPopupEventType.PopupClosed);
                }
            }
            else
            {
                HLUA.CallMethod("events.lua", "events", "NoCorutineBrocast", "PopupClosed");
            }
        }

        /// <summary>
        /// 開始倒數計時
        /// </summary>
        private void StartLuckyDepositCountdown()
        {
            // Stopping first cancels any earlier InvokeRepeating, so only one timer ticks.
            StopLuckyDepositCountdown();
            _countdown = CalculateLuckyDepositCountdown();
            // If EndTime is at or before the adjusted time, for example remaining is -5, no timer
            // starts and the expiry message shows at once.
            if (_countdown <= 0) //時間小於0不算倒數
            {
                StopLuckyDepositCountdown();
                ShowCloseMsgbox();
                return;
            }
            // The first tick runs immediately and then every second. InvokeRepeating finds the
            // method by its string name, so renaming LuckyDepositCountdown stops the timer without
            // any compile error.
            InvokeRepeating("LuckyDepositCountdown", 0f, 1f);
        }

        private void StopLuckyDepositCountdown()
        {
            if(IsInvoking("LuckyDepositCountdown"))
                CancelInvoke("LuckyDepositCountdown");

            _countdown = 0;
        }

        private int CalculateLuckyDepositCountdown()
        {
            // Convert.ToInt32 throws OverflowException if the difference does not fit in an int.
            int remainingTime = Convert.ToInt32(SingletonBase<LuckyDeposit>.Instance.EndTime - GameTime.instance.GetAdjustTime());
            return remainingTime;
        }

        private void LuckyDepositCountdown()
        {
            // With _countdown = 3, the immediate first tick shows 2, the next two show 1 and 0,
            // and the fourth reaches -1 and ends the offer.
            _countdown--;

            if (_countdown < 0) //倒數結束
            {
                StopLuckyDepositCountdown();
                ShowCloseMsgbox();
                return;
            }
            _timer.text = GameTime.instance.SecConvertToTimeString(_countdown, 3);
        }

        
        private void ShowCloseMsgbox()
        {
            uint id = SingletonBase<LuckyDeposit>.Instance.Id;
            // Asks the server for this offer's current status before the expiry message is shown.
            RpcSender.GetLuckyDepositStatus(id);

            List<PopupBtnData> btns = new List<PopupBtnData>()
            {
                new PopupBtnData(DefString.Confirm, () =>
                {
                    // Confirming closes the current sub-scene instead of calling Hide.
                    SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
                }),
            };
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(953,
                DefString.GetString(953), btns);
        }
        #endregion

        #region RpcReply
        private void ClickButton(GameObject go)
        {
            // This lock is released only in ReplyBuyLuckyDeposit, when the purchase reply event
            // arrives.
            SingletonBase<LockManager>.Instance.LockAll("LuckyDepositRpc");
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            // Billing uses sdk_product_id, while GetGoldAmount uses product_id for the gold table
            // lookup.
            int sdkProductId = SingletonBase<LuckyDeposit>.Instance.DesignData.sdk_product_id;
            SingletonBase<BillingManager>.Instance.PurchaseLuckyDeposit(sdkProductId);
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_LUCKYDEPOSIT_CLICK);
        }

        private void ClickCloseButton(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
        }

        private void ReplyBuyLuckyDeposit(DepositEvent e)
        {
            List<PopupBtnData> btns = new List<PopupBtnData>()
            {
                new PopupBtnData(DefString.Confirm, () =>
                {
                    SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
                }),
            };
            // The RPC lock is released before the message box opens, so the box can take input.
            SingletonBase<LockManager>.Instance.UnlockAll("LuckyDepositRpc");
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(916,
                DefString.GetString(916), btns);
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_LUCKYDEPOSIT_BUY_SUCCESS);
        }
        #endregion
    }
}
