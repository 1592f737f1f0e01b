/*
 * Drives the gold bank panel: opening and closing it, and switching between a transfer tab, a
 * transfer-success confirmation and a history tab in response to clicks and server replies. Each
 * transition starts several NGUI tweens and child show/hide calls. Their completion callbacks all
 * go to CheckAllTweener, which counts down the shared _tweenFinishCount and runs the next step
 * only when the last expected completion arrives. LockManager locks keyed "GoldBank" and
 * "GoldBankPlayTween" are taken before these chains and released in their final callbacks.
 * Transfer and history results arrive as bank events, registered while the panel is enabled, and
 * _nowTabFlag decides which elements each transition must animate away.
 */
namespace Game.Gui.Panel
{
    using System.Collections.Generic;
    using Game.Common;
    using Game.Core.Common;
    using Game.Core.Scene;
    using Game.Core.Gui.Panel;
    using Game.Gui.Component;
    using Game.Project;
    using Game.Project.Manager;
    using Game.Project.Player.Bank;
    using global::Newtonsoft.Json;
    using UnityEngine;
    using Game.Core.Util;
    using Game.Form.Table;
    using Game.RpcImplement;

    // 金流銀行
    public class PanelGoldBank : PanelBase
    {
        /// <summary>
        /// Hide and the tab handlers use this value to choose which elements to animate out, and
        /// Hide resets it to None.
        /// </summary>
        private enum TabPage
        {
            None = 0,       // 尚未初始化
            Transfer,       // 轉帳
            History,        // 紀錄
            TransferSuccess,// 轉帳成功確認擊
        }

        // ==================首層的control元件============================
        [SerializeField]
        private UiGoldBankInfo _uiGoldBankInfo;                                     // 個人資訊區
        [SerializeField]
        private Game.Gui.Component.UiGoldBankTransferConfirm _uiGoldBankTransferConfirm;
        [SerializeField]
        private UiGoldBankHistory _uiGoldBankHistory;
        [SerializeField]
        private UIButton _enterBtn;
        [SerializeField]
        private UILabel _enterLabel;
        [SerializeField]
        private UIButton _closeBtn;                                                 // 關閉按鈕
        [SerializeField]
        private GameObject _mdTweenObject;                                          // 金流銀行動畫根物件
        [SerializeField]
        private UiGoldBankTabButton _transferBtn;                                   // 切換到轉帳頁
        [SerializeField]
        private UiGoldBankTabButton _historyBtn;                                    // 切換到記錄頁
        [SerializeField]
        private UiGoldBankPopupDirections _uiGoldBankPopupDirections;               // 到使用說明頁
        [SerializeField]
        private UiGoldBankPopupEnterCode _uiGoldBankPopupEnterCode;                 // 到追加碼頁
        [SerializeField]
        private UiGoldBankPopupNotice _uiGoldBankPopupNotice;                       // 顯示是否要有狀態變更收次顯示的通知訊息
        [SerializeField]
        private UiGoldBankPopupTransferConfirm _uiGoldBankPopupTransferConfirm;     // 確認轉帳到某用戶
        [SerializeField]
        private UIPlayTween _uiPlayTweenMd;                                         // 金流銀行出現的動畫
        [SerializeField]
        private UIPlayTween _uiPlayTweenEnterBtn;                                   // 確定按鈕的移動動畫
        [SerializeField]
        private UIPlayTween _uiPlayTweenCloseBtn;                                   // 關閉按鈕的動畫
        [SerializeField]
        private UISprite _uiSpriteMask;                                             // 打開說明視窗與追加碼圖面時顯示的遮罩
        [SerializeField]
        private UISprite _uiSpriteHistoryRemind;                                    // 歷史紀錄位提醒的紅點

        // ======================================================

        private TabPage _nowTabFlag;            // 目前是位於那個頁面
        /// <summary>
        /// Every animation chain in this class shares this one countdown. A transition sets it to
        /// the number of completion callbacks it expects, and CheckAllTweener decrements it once
        /// per callback, so only one chain can be counted at a time.
        /// </summary>
        private int _tweenFinishCount;          // 紀錄有按個動畫需要等待
        private int _transferAmount;            // 轉帳金額
        /// <summary>
        /// InitData resets it to 0 on every Show; this class never reads it itself.
        /// </summary>
        public  int TransferAmount
        {
            get
            {
                return _transferAmount;
            }
            set
            {
                _transferAmount = value;
            }
        }

        private string _payeeName = string.Empty;            // 收款人名稱
        /// <summary>
        /// InitData resets it to an empty string on every Show; like TransferAmount, it is only
        /// exposed here.
        /// </summary>
        public string PayeeName
        {
            get
            {
                return _payeeName;
            }
            set
            {
                _payeeName = value;
            }
        }

        /// <summary>
        /// Read-only accessors let other components reach the child popups and the enter button
        /// without the serialized fields.
        /// </summary>
        public UiGoldBankPopupNotice PopupNotice
        {
            get
            {
                return _uiGoldBankPopupNotice;
            }
        }

        public UiGoldBankPopupTransferConfirm PopupTransferConfirm
        {
            get
            {
                return _uiGoldBankPopupTransferConfirm;
            }
        }

        public UiGoldBankPopupDirections PopupDirections
        {
            get
            {
                return _uiGoldBankPopupDirections;
            }
        }

        public UIButton EnterBtn
        {
            get
            {
                return _enterBtn;
            }
        }

        public UiGoldBankPopupEnterCode PopupEnterCode
        {
            get
            {
                return _uiGoldBankPopupEnterCode;
            }
        }

        protected override void OnPanelAwake()
        {
            // AddMissingComponent reuses a listener already on the object, so assigning onClick
            // replaces any earlier handler instead of adding a second one.
            NGUITools.AddMissingComponent<UJUIEventListener>(_closeBtn.gameObject).onClick = OnCloseBtnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_transferBtn.gameObject).onClick = OnTabTransferBtnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_historyBtn.gameObject).onClick = OnTabHistoryBtnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_enterBtn.gameObject).onClick = OnEnterBtnClick;

            // All four popups and the mask start hidden and are shown only on demand.
            _uiGoldBankPopupDirections.gameObject.SetActive(false);
            _uiGoldBankPopupEnterCode.gameObject.SetActive(false);
            _uiGoldBankPopupNotice.gameObject.SetActive(false);
            _uiGoldBankPopupTransferConfirm.gameObject.SetActive(false);
            HidePopupMask();
        }

        protected override void OnPanelStart()
        {

        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelEnable()
        {
            // The child pages are deactivated on enable so each opening starts blank, and Show or
            // the tab handlers then reveal the right page through their tweens.
            _uiGoldBankTransferConfirm.gameObject.SetActive(false);
            _uiGoldBankHistory.gameObject.SetActive(false);
            _uiGoldBankInfo.gameObject.SetActive(false);
            // 設定字樣
            _transferBtn.SetTabEnabled();
            _historyBtn.SetTabDisabled();
            // 註冊函式
            PlayerData.Instance.Bank.Event.AddListener(1, this.ReplyTransfer);
            PlayerData.Instance.Bank.Event.AddListener(2, this.ReplyTransferHistory);
        }

        protected override void OnPanelDisable()
        {
            _uiGoldBankInfo.gameObject.SetActive(false);
            PlayerData.Instance.Bank.Event.RemoveListener(1, this.ReplyTransfer);
            PlayerData.Instance.Bank.Event.RemoveListener(2, this.ReplyTransferHistory);
        }

        protected override void OnPanelDestroy()
        {

        }

        /// <summary>
        /// Public toggles for the mask sprite; within this class only HidePopupMask is called, at
        /// awake.
        /// </summary>
        public void ShowPopupMask()
        {
            _uiSpriteMask.gameObject.SetActive(true);
        }
        public void HidePopupMask()
        {
            _uiSpriteMask.gameObject.SetActive(false);
        }

        // 打開金流銀行
        public void Show(string name = null, EventDelegate.Callback finishCb = null)
        {
            // Only Hide's unlock callback releases this UI lock, so every Show needs a matching
            // Hide.
            LockManager.Instance.LockUI("GoldBank", true);
            // InitData runs before the panel is activated, so the tab state is already Transfer
            // when the counted tweens finish.
            InitData();
            
            // The red dot follows the bank's updated flag, and OnTabHistoryBtnClick clears both.
            bool showHistoryRemind = PlayerData.Instance.Bank.TransferHistoryUpdated;
            _uiSpriteHistoryRemind.gameObject.SetActive(showHistoryRemind);
            
            _enterLabel.text = DefString.GetString(3121);  // 進行轉帳
            
            gameObject.SetActive(true);

            // 先把所有按鈕都掉上去, 避免按了會縮回來
            LockManager.Instance.LockAll("GoldBankPlayTween");

            // 所有動畫做完的動作
            EventDelegate.Callback allDoneCb = delegate()
            {
                // 開啟功能預告的區域
                ShowTransferList();

                // 解掉已經將按鈕的移動鎖定
                LockManager.Instance.UnlockAll("GoldBankPlayTween");
                // 呼叫完成函式
                if (finishCb != null)
                {
                    finishCb.Invoke();
                }
                
                // DontRequireReceiver lets scenes without a SetPanelActive handler ignore the
                // message. Hide sends true to reverse this.
                SceneManager.Instance.CurScene.SendMessage("SetPanelActive", false,SendMessageOptions.DontRequireReceiver);
            };

            EventDelegate.Callback checkCb = delegate()
            {
                CheckAllTweener(allDoneCb);
            };

            // Four completions are expected: the Md tween, the close button tween, the enter
            // button tween and the info section's Show callback. ShowTransferList and the unlock
            // therefore run only after the last of the four.
            _tweenFinishCount = 4;
            // Each onFinished callback is added as one-shot, so it is removed after it fires and
            // repeated openings do not pile up handlers.
            EventDelegate.Add(_uiPlayTweenMd.onFinished, checkCb, true);
            // Group 0 played forward is the slide-in. Hide plays group 1 forward for the buttons
            // and group 0 in reverse for Md.
            _uiPlayTweenMd.tweenGroup = 0;
            _uiPlayTweenMd.Play(true);

            EventDelegate.Add(_uiPlayTweenCloseBtn.onFinished, checkCb, true);
            _uiPlayTweenCloseBtn.tweenGroup = 0;
            _uiPlayTweenCloseBtn.Play(true);

            // The enter button is reactivated because the history and confirm transitions
            // deactivate it.
            _enterBtn.gameObject.SetActive(true);
            EventDelegate.Add(_uiPlayTweenEnterBtn.onFinished, checkCb, true);
            _uiPlayTweenEnterBtn.tweenGroup = 0;
            _uiPlayTweenEnterBtn.Play(true);
            // 開啟在轉帳時的資訊頁
            _uiGoldBankInfo.Show(name, checkCb);
        }

        /// <summary>
        /// Works like Show in reverse. The elements animated out depend on the current tab, and the
        /// final callback deactivates the panel and releases both locks before calling finishCb.
        /// </summary>
        public void Hide(EventDelegate.Callback finishCb = null)
        {
            // 先把所有按鈕都掉上去, 避免按了會縮回來
            LockManager.Instance.LockAll("GoldBankPlayTween");
            // 所有動畫做完的動作
            EventDelegate.Callback unlockCb = delegate()
            {
                LockManager.Instance.UnlockUI("GoldBank", true);
                LockManager.Instance.UnlockAll("GoldBankPlayTween");
                // 呼叫完成函式
                if (finishCb != null)
                {
                    finishCb.Invoke();
                }
            };
            
            EventDelegate.Callback allDoneCb = delegate()
            {
                gameObject.SetActive(false);

                // Derby scenes unlock at once and close the current sub scene. Otherwise, unless
                // ZENROTOR.RunLua is set, the title bar is shown first and unlocking waits for its
                // completion callback.
                if (SceneManager.Instance.CurScene.SceneName.Contains("derby"))
                {
                    unlockCb.Invoke();
                    SceneManager.Instance.CurScene.CloseCurSubScene();
                }
                else if (!ZENROTOR.RunLua)
                {
                    // 這裡在關閉金流銀行後需要重新顯示上方的標題資訊條(類似動畫撥放速度差的問題)
                    SceneGlobal.Instance.PanelTitleBar.Show(0, unlockCb);
                }
                else unlockCb.Invoke();
                // Reverses the SetPanelActive(false) sent at the end of Show.
                SceneManager.Instance.CurScene.SendMessage("SetPanelActive", true, SendMessageOptions.DontRequireReceiver);
            };

            EventDelegate.Callback checkCb = delegate()
            {
                CheckAllTweener(allDoneCb);
            };

            // On the Transfer tab, four completions are counted: Md reversing, both buttons
            // playing group 1, and the info section hiding.
            if (_nowTabFlag == TabPage.Transfer)
            {
                _tweenFinishCount = 4;
                EventDelegate.Add(_uiPlayTweenMd.onFinished, checkCb, true);
                _uiPlayTweenMd.tweenGroup = 0;
                _uiPlayTweenMd.Play(false);

                EventDelegate.Add(_uiPlayTweenCloseBtn.onFinished, checkCb, true);
                _uiPlayTweenCloseBtn.tweenGroup = 1;
                _uiPlayTweenCloseBtn.Play(true);

                EventDelegate.Add(_uiPlayTweenEnterBtn.onFinished, checkCb, true);
                _uiPlayTweenEnterBtn.tweenGroup = 1;
                _uiPlayTweenEnterBtn.Play(true);

                _uiGoldBankInfo.Hide(checkCb);
            }
            else if (_nowTabFlag == TabPage.History)
            {
                // On the History tab, Md is not played, so only three completions are counted: the
                // close button, the history Hide and the enter button.
                _tweenFinishCount = 3;
                EventDelegate.Add(_uiPlayTweenCloseBtn.onFinished, checkCb, true);
                _uiPlayTweenCloseBtn.tweenGroup = 1;
                _uiPlayTweenCloseBtn.Play(true);

                _uiGoldBankHistory.Hide(checkCb);

                EventDelegate.Add(_uiPlayTweenEnterBtn.onFinished, checkCb, true);
                _uiPlayTweenEnterBtn.tweenGroup = 1;
                _uiPlayTweenEnterBtn.Play(true);
            }
            else if (_nowTabFlag == TabPage.TransferSuccess)
            {
                // Four completions come back here: the close and enter buttons sliding away,
                // _uiGoldBankTransferConfirm.Hide and Md reversing.
                _tweenFinishCount = 4;
                EventDelegate.Add(_uiPlayTweenCloseBtn.onFinished, checkCb, true);
                _uiPlayTweenCloseBtn.tweenGroup = 1;
                _uiPlayTweenCloseBtn.Play(true);

                EventDelegate.Add(_uiPlayTweenEnterBtn.onFinished, checkCb, true);
                _uiPlayTweenEnterBtn.tweenGroup = 1;
                _uiPlayTweenEnterBtn.Play(true);

                _uiGoldBankTransferConfirm.Hide(checkCb);
                EventDelegate.Add(_uiPlayTweenMd.onFinished, checkCb, true);
                _uiPlayTweenMd.tweenGroup = 0;
                _uiPlayTweenMd.Play(false);
            }
            else
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "unknown tab status");
            }

            // The reset happens as soon as the tweens start, not when they finish; none of the
            // callbacks above read this field.
            _nowTabFlag = TabPage.None; // 因關閉則重設為尚未初始化的狀態
            // Pending payee deletions are sent when closing begins, not after the animations end.
            CheckUpdateTransferPayeeList();
        }

        /// <summary>
        /// Maps a server result code to a localized string. Codes 1, 2 and 3 share one string and
        /// eight other codes have their own. Any other code, for example 7, is passed as the format
        /// argument to string 3113.
        /// </summary>
        public static string GetErrorMsg(int code)
        {
            string str;
            switch (code)
            {
                case 1:
                case 2:
                case 3:
                str = DefString.GetString(3111);
                break;

                case 4:
                str = DefString.GetString(3147);
                break;

                case 13:
                str = DefString.GetString(3112);
                break;

                case 19:
                str = DefString.GetString(3148);
                break;

                case 20:
                str = DefString.GetString(3104);
                break;

                case 21:
                str = DefString.GetString(3156);
                break;

                case 22:
                str = DefString.GetString(3157);
                break;

                case 23:
                str = DefString.GetString(3158);
                break;

                case 26:
                str = DefString.GetString(3167);
                break;

                default:
                str = string.Format(DefString.GetString(3113), code);
                break;
            }
            return str;
        }

        #region 按鈕事件
        /// <summary>
        /// These public click handlers are not bound in OnPanelAwake. Each one logs its trace point
        /// and plays the click sound before acting.
        /// </summary>
        public void OnClickVipLvBtn(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_BANK_VIP_LV_BTN);
            SceneGlobal.Instance.PlaySound("game_click");
            SceneGlobal.Instance.PanelVipList.Show();
        }

        public void OnClickVipBtn(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_BANK_VIP_BTN);
            SceneGlobal.Instance.PlaySound("game_click");
            // A second trace point records that the deposit request is being made.
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_BANK_SHOW_DEPOSIT);
            DepositManager.Instance.RequestDeposit();
        }

        public void OnClickMobileBtn(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_BANK_GO_PHONE_IDENTIFY);
            SceneGlobal.Instance.PlaySound("game_click");
            // The phone identify flow is passed to Hide as its finish callback, so it starts only
            // after the bank has animated out and both locks are released.
            EventDelegate.Callback cb = delegate ()
            {
                SceneGlobal.Instance.PanelTitleBar.OnBtnPhoneIdentifyClick();
            };
            Hide(cb);
        }
        
        // 關閉按鈕
        void OnCloseBtnClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_BANK_CLOSE_BTN);
            SceneGlobal.Instance.PlaySound("game_click");
            Hide();
        }

        // 點選轉帳頁面按鈕
        void OnTabTransferBtnClick(GameObject obj = null)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_BANK_TAB_TRANSFER_BTN);
            SceneGlobal.Instance.PlaySound("game_click");
            // Already being on Transfer leaves nothing to animate, and this return comes before
            // any lock is taken.
            if (_nowTabFlag == TabPage.Transfer)
                return;

            // Released in allDoneCb once the counted transition has finished.
            LockManager.Instance.LockAll("GoldBank");

            // 所有動畫做完的動作
            EventDelegate.Callback allDoneCb = delegate()
            {
                // 開啟功能預告的區域
                ShowTransferList();
                LockManager.Instance.UnlockAll("GoldBank");
            };

            EventDelegate.Callback checkCb = delegate()
            {
                 CheckAllTweener(allDoneCb);
            };

            _transferBtn.SetTabEnabled();
            _historyBtn.SetTabDisabled();
            // The previous tab is kept because the switch below needs to know what to animate out
            // after _nowTabFlag has already moved to Transfer.
            TabPage oldTabFlag = _nowTabFlag;
            _nowTabFlag = TabPage.Transfer;

            switch (oldTabFlag)
            {
                case TabPage.History:
                    // The count is set before History.Hide, whose callback is afterInfoShowCb and
                    // not checkCb. Only the three completions started inside that callback are
                    // counted: Md, the enter button and the info Show.
                    _tweenFinishCount = 3;
                    EventDelegate.Callback afterInfoShowCb = delegate ()
                    {
                        EventDelegate.Add(_uiPlayTweenMd.onFinished, checkCb, true);
                        _uiPlayTweenMd.tweenGroup = 0;
                        _uiPlayTweenMd.Play(true);

                        _enterBtn.gameObject.SetActive(true);
                        EventDelegate.Add(_uiPlayTweenEnterBtn.onFinished, checkCb, true);
                        _uiPlayTweenEnterBtn.tweenGroup = 0;
                        _uiPlayTweenEnterBtn.Play(true);
                        _uiGoldBankInfo.Show(null, checkCb);
                    };
                    _uiGoldBankHistory.Hide(afterInfoShowCb);
                    break;
                case TabPage.TransferSuccess:
                    // Here the count is set inside the callback, after the confirm page has
                    // hidden, to the same three completions.
                    EventDelegate.Callback afterConfirmHideCb = delegate ()
                    {
                        _tweenFinishCount = 3;
                        EventDelegate.Add(_uiPlayTweenMd.onFinished, checkCb, true);
                        _uiPlayTweenMd.tweenGroup = 0;
                        _uiPlayTweenMd.Play(true);

                        _enterBtn.gameObject.SetActive(true);
                        EventDelegate.Add(_uiPlayTweenEnterBtn.onFinished, checkCb, true);
                        _uiPlayTweenEnterBtn.tweenGroup = 0;
                        _uiPlayTweenEnterBtn.Play(true);
                        _uiGoldBankInfo.Show(null, checkCb);
                    };
                    _uiGoldBankTransferConfirm.Hide(afterConfirmHideCb);
                    break;
            }
        }

        // 點選紀錄頁面按鈕
        void OnTabHistoryBtnClick(GameObject obj)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_BANK_TAB_HISTORY_BTN);
            SceneGlobal.Instance.PlaySound("game_click");

            // The actual switch to History happens in ReplyTransferHistory when the server
            // answers. This handler only locks, clears the reminder and sends the request.
            if (_nowTabFlag == TabPage.History)
                return;

            LockManager.Instance.LockAll("GoldBank");
            // The flag is cleared before the request, so the red dot stays off on the next Show
            // even if the reply is an error.
            PlayerData.Instance.Bank.TransferHistoryUpdated = false;
            _uiSpriteHistoryRemind.gameObject.SetActive(false);
            RpcSender.BankGetTransferHistory();
        }
        
        // 點選確定按鈕
        // 用於點完轉帳之後, 將狀態改成確認狀態的東西
        void OnEnterBtnClick(GameObject obj)
        {
            // Delegates to the transfer tab handler. On the Transfer tab that handler returns
            // early after logging, so this button changes the page only from TransferSuccess,
            // where it leads back to the transfer form.
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_BANK_OK_BTN);
            SceneGlobal.Instance.PlaySound("game_click");
            OnTabTransferBtnClick(obj);
        }
        #endregion

        // 初始化資料
        private void InitData()
        {
            // Clears any amount and payee left over from a previous opening.
            TransferAmount = 0;
            PayeeName = string.Empty;
            _nowTabFlag = TabPage.Transfer; // 目前的頁面狀態為轉帳頁面
        }

        // 開啟功能預告的區域
        private void ShowTransferList()
        {
            // The notice popup opens only when the bank reports a non-empty transfer list; with a
            // count of 0, nothing is shown.
            int transferListCount = PlayerData.Instance.Bank.GetTransferListCount();
            if (transferListCount > 0)
            {
                _uiGoldBankPopupNotice.Show();
            }
        }

        // 轉帳流程回來
        private void ReplyTransfer(BankEvent e)
        {
            // The first event parameter is the server result code: 0 means success, and any other
            // value goes to GetErrorMsg.
            int errorcode = (int)e.paramsList[0];

            if (errorcode == 0)
            {
                // A success that arrives while another tab is showing is logged and ignored, and
                // the current page is left unchanged.
                if (_nowTabFlag != TabPage.Transfer)
                {
                    DebugTracer.Error(DebugTracer.KEY_ERROR, "must be in transfer tab");
                    return;
                }

                // The state changes before the animations start, so the next Hide or tab switch
                // animates out the confirm page.
                _nowTabFlag = TabPage.TransferSuccess;

                // 所有動畫做完的動作
                EventDelegate.Callback allDoneCb = delegate ()
                {
                    // Because AddMissingComponent reuses the existing listener, this sets the same
                    // OnEnterBtnClick handler that awake assigned.
                    NGUITools.AddMissingComponent<UJUIEventListener>(_enterBtn.gameObject).onClick = OnEnterBtnClick;
                };

                EventDelegate.Callback checkConfirmShowCb = delegate ()
                {
                    CheckAllTweener(allDoneCb);
                };

                // The success transition has two counted phases of three completions each. The
                // first is the info Hide, Md reversing and the enter button sliding out. The
                // second is Md and the enter button sliding back in, together with the confirm
                // page's Show.
                EventDelegate.Callback afterInfoTabHideCb = delegate ()
                {
                    _tweenFinishCount = 3;
                    _enterBtn.gameObject.SetActive(false);  // 在確認畫面不需要此按鈕(之後會用不同功能按鈕呈現)
                    _mdTweenObject.SetActive(false);        // 找出金流銀行Mesh的按鈕, 因為在確認畫面不需要此去背畫面
                    EventDelegate.Add(_uiPlayTweenMd.onFinished, checkConfirmShowCb, true);
                    _uiPlayTweenMd.tweenGroup = 0;
                    _uiPlayTweenMd.Play(true);
                    _enterBtn.gameObject.SetActive(true);       // 不重新開啟無法正確移動按鈕(按鈕在解開上層物件顯示時會強制將按鈕實體開啟)

                    EventDelegate.Add(_uiPlayTweenEnterBtn.onFinished, checkConfirmShowCb, true);
                    _uiPlayTweenEnterBtn.tweenGroup = 0;
                    _uiPlayTweenEnterBtn.Play(true);

                    // 開啟轉帳頁面資訊
                    _uiGoldBankTransferConfirm.Show(checkConfirmShowCb);
                };

                EventDelegate.Callback checkCb = delegate()
                {
                    CheckAllTweener(afterInfoTabHideCb);
                };

                // Counter for phase one; when it reaches 0, afterInfoTabHideCb resets it to 3 for
                // phase two.
                _tweenFinishCount = 3;
                _uiGoldBankInfo.Hide(checkCb);

                EventDelegate.Add(_uiPlayTweenMd.onFinished, checkCb, true);
                _uiPlayTweenMd.tweenGroup = 0;
                _uiPlayTweenMd.Play(false);

                EventDelegate.Add(_uiPlayTweenEnterBtn.onFinished, checkCb, true);
                _uiPlayTweenEnterBtn.tweenGroup = 1;
                _uiPlayTweenEnterBtn.Play(true);
            }
            else
            {
                // 有錯誤訊息
                string msg = GetErrorMsg(errorcode);
                // The log id adds 100000 to the code, so error 13 is logged as 100013.
                SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(100000 + errorcode, msg);
            }
        }

        // 轉帳紀錄回來
        private void ReplyTransferHistory(BankEvent e)
        {
            int errorcode = (int)e.paramsList[0];

            // The history tab handler locked GoldBank before sending the request, so an error
            // reply must release that lock here.
            if (errorcode != 0)
            {
                // 有錯誤訊息
                string msg = GetErrorMsg(errorcode);
                SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(100000 + errorcode, msg);
                LockManager.Instance.UnlockAll("GoldBank");
                return;
            }
			
			// 設定字樣
            _transferBtn.SetTabDisabled();
            _historyBtn.SetTabEnabled();

            TabPage oldTabFlag = _nowTabFlag;  // 暫存前一次儲存下來的tab狀態
            _nowTabFlag = TabPage.History;

            // The lock is released only after the history page reports that it has finished
            // showing.
            EventDelegate.Callback afterAllShowCb = delegate()
            {
                // 解除鎖定
                LockManager.Instance.UnlockAll("GoldBank");
            };

            EventDelegate.Callback afterAllHideCb = delegate()
            {
                _enterBtn.gameObject.SetActive(false);
                _mdTweenObject.SetActive(false);    // 找出金流銀行Mesh的按鈕, 因為在確認畫面不需要此去背畫面
                _uiGoldBankHistory.Show(afterAllShowCb);
                // 目前是所有畫面都關掉了, 因此不需要重新顯示訊息說明(TabPage)
            };
            EventDelegate.Callback checkCb = delegate ()
            {
                CheckAllTweener(afterAllHideCb);
            };

            // From Transfer or TransferSuccess, three completions are counted: the current page
            // hiding, Md reversing and the enter button sliding out. afterAllHideCb then
            // deactivates the enter button and the Md object and shows the history page.
            switch (oldTabFlag)
            {
                case TabPage.Transfer:
                    _tweenFinishCount = 3;
                    _uiGoldBankInfo.Hide(checkCb);

                    EventDelegate.Add(_uiPlayTweenMd.onFinished, checkCb, true);
                    _uiPlayTweenMd.tweenGroup = 0;
                    _uiPlayTweenMd.Play(false);

                    EventDelegate.Add(_uiPlayTweenEnterBtn.onFinished, checkCb, true);
                    _uiPlayTweenEnterBtn.tweenGroup = 1;
                    _uiPlayTweenEnterBtn.Play(true);
                    break;
                case TabPage.TransferSuccess:
                    _tweenFinishCount = 3;
                    _uiGoldBankTransferConfirm.Hide(checkCb);
                    EventDelegate.Add(_uiPlayTweenMd.onFinished, checkCb, true);
                    _uiPlayTweenMd.tweenGroup = 0;
                    _uiPlayTweenMd.Play(false);

                    EventDelegate.Add(_uiPlayTweenEnterBtn.onFinished, checkCb, true);
                    _uiPlayTweenEnterBtn.tweenGroup = 1;
                    _uiPlayTweenEnterBtn.Play(true);
                    break;
            }
        }

        private void CheckAllTweener(EventDelegate.Callback finishCb = null)
        {
            // The count is decremented before the check, so the callback fires exactly at zero.
            // With a count of 3, the third call runs finishCb, and a fourth call would drop the
            // count to -1 without firing. A null finishCb still uses up a count.
            _tweenFinishCount--;
            if (_tweenFinishCount == 0 && finishCb != null)
            {
                finishCb.Invoke();
            }
        }

        // 關閉此面板時, 確認常用轉帳清單是否有受到更動
        private void CheckUpdateTransferPayeeList()
        {
            // The flag is cleared before sending. The deleted names go to the server as a single
            // JSON array, so two deleted names become a two-element string array, and the local
            // list is emptied only after the RPC call has been made.
            if (PlayerData.Instance.Bank.GetPayeeListModifiedFlag() == true)
            {
                // 移除此旗標
                PlayerData.Instance.Bank.SetPayeeListModifiedFlag(false);
                // 告知server有哪些被刪掉了
                List<string> deletedList = PlayerData.Instance.Bank.GetDeletedPayeeList();
                string msg = JsonConvert.SerializeObject(deletedList);
                RpcSender.BankUpdateTransferPayeeList(msg);
                // 把這些清掉
                PlayerData.Instance.Bank.ClearDeletedPayeeList();
            }
        }
    }
}
