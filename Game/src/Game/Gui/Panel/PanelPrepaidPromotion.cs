/*
 * Shows a prepaid gold promotion popup with its bonus percentage, gold amounts and a countdown to
 * the promotion's reset time. Show fills the labels from the player's promotion design data and
 * the gold price table, starts a once-per-second countdown, plays the opening tween and locks the
 * UI. Hide plays the closing tween, and ClosePanel then stops the countdown and releases the lock;
 * for an automatic showing it also tells the current lobby's popup manager that the popup closed.
 * A banner click starts a purchase and keeps input locked until the deposit reply handler,
 * subscribed only while the panel is enabled, unlocks it, confirms and logs the buy.
 */
using Game.Common;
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
using Game.RpcImplement;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Game.Gui.Panel {
    public class PanelPrepaidPromotion : PanelBase
    {

        #region Data
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UISprite _mdSprite;

        [SerializeField]
        private UIBtn _closeBtn;

        [SerializeField]
        private UIBtn _buyBtn;

        [SerializeField]
        private UILabel _content;

        [SerializeField]
        private UILabel _extraPercent;

        [SerializeField]
        private UILabel _gold;

        [SerializeField]
        private UILabel _extraGold;

        [SerializeField]
        private UILabel _timer;

        [SerializeField]
        private UILabel _buyLabel;

        [SerializeField]
        private UILabel _depositGold;

        /// <summary>
        /// Fetched once in Init; SetPrepaidPromotionUI looks up the promotion's product_id in it.
        /// </summary>
        private GoldpriceSetupDesignTable _goldpriceSetupDesignTable;   

        /// <summary>
        /// Seconds left until reset, lowered by one on each repeating invoke and set back to 0
        /// whenever the countdown stops.
        /// </summary>
        private int _countdown;

        /// <summary>
        /// Promotion type captured at banner click, so the BUY log reports the type that was bought
        /// rather than one read when the reply arrives.
        /// </summary>
        private int _type;

        /// <summary>
        /// Action codes passed as the second argument of RpcSender.PrepaidPromotionLog.
        /// </summary>
        enum LogType : int
        {
            SHOW = 1,
            CLICK = 2,
            BUY = 3,
        }

        /// <summary>
        /// Button set up in the inspector: its enable flag, object and the delegates run on click
        /// and on remind.
        /// </summary>
        [Serializable]
        public class UIBtn
        {
            [SerializeField]
            private string _btnName;
            [SerializeField]
            private bool _enable;
            [SerializeField]
            private GameObject _btnObject;
            [SerializeField]
            private EventDelegate _onClick;			
			[SerializeField]
			private EventDelegate _onRemind;

            public string BtnName
            {
                get { return _btnName; }
            }
            public bool Enable
            {
                get { return _enable; }
                set { _enable = value; }
            }
            public GameObject BtnObject
            {
                get { return _btnObject; }
            }

			public void OnRemind()
			{
				// The remind delegate runs only when the button is enabled and a delegate is
				// assigned.
				if (_enable && _onRemind!= null)
				{
					_onRemind.Execute();
				}
			}

            /// <summary>
            /// Wraps the click delegate in the listener signature; Init assigns it only to buttons
            /// whose Enable flag is set.
            /// </summary>
            public UJUIEventListener.VoidDelegate OnClick
            {
                get
                {
                    return (go) =>
                    {
                        _onClick.Execute();
                    };
                }
            }
        }

        #endregion

        #region
        protected override void OnPanelAwake()
        {
            Init();
        }

        protected override void OnPanelStart()
        {

        }

        protected override void OnPanelUpdate()
        {

        }
        
        protected override void OnPanelEnable()
        {
            // Subscribed only while the panel is enabled, so a purchase reply arriving while it is
            // hidden is not handled here.
            DepositManager.Instance.Event.AddListener(DepositEvent.ReplyBuyPrepaidPromotion, ReplyBuyPrepaidPromotion);
        }

        protected override void OnPanelDisable()
        {
            DepositManager.Instance.Event.RemoveListener(DepositEvent.ReplyBuyPrepaidPromotion, ReplyBuyPrepaidPromotion);
        }

        protected override void OnPanelDestroy()
        {

        }
        #endregion

        public void Show()
        {
            // A second Show would restart the countdown, lock the UI again and send another SHOW
            // log, so an active panel returns early.
            if (IsActive)
            {
                return;
            }

            if (!IsActive)
            {
                SetActive(true);
            }
            // The same type drives both the labels and the SHOW log.
            int showType = PlayerData.Instance.PrepaidPromotion.GetShowType();
            SetPrepaidPromotionUI(showType);
            StartPrepaidPromotionCountdown();
            PlayTweener(true);
            // Released in ClosePanel under the same key.
            LockManager.Instance.LockUI("PrepaidPromotion");
            // GetShowStatus only casts, so the raw ShowUIStatus is logged.
            int showStatus = (int)GetShowStatus(PlayerData.Instance.PrepaidPromotion.ShowUIStatus);
            RpcSender.PrepaidPromotionLog((uint)showStatus, (uint)LogType.SHOW, (uint)showType);
        }

        public void Hide()
        {
            if (!IsActive)
            {
                return;
            }
            // Deactivation waits for the closing tween, with ClosePanel as its finish callback.
            PlayTweener(false, ClosePanel);
        }

        private void ClosePanel()
        {
            StopPrepaidPromotionCountdown();
            SetActive(false);
            // Unlocks only while the key is still held.
            if (LockManager.Instance.ContainKey("PrepaidPromotion"))
            {
                LockManager.Instance.UnlockUI("PrepaidPromotion");
            }
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_PREPAIDPROMOTION_CLOSE);

            // Only an automatically shown promotion chains to the next popup of the lobby that
            // queued it (mahjong, slot1 or slot2). A panel opened some other way just closes.
            if (PlayerData.Instance.PrepaidPromotion.ShowUIStatus == Game.Project.Player.PrepaidPromotion.ShowStatusAuto)
            {
                string sceneName = SingletonBase<SceneManager>.Instance.CurScene.SceneName;
                if (sceneName == "lobby")
                    PlayerData.Instance.MjLobbyPopupManager.Event.Dispatch(Game.Project.Player.MjLobbyPopupEventType.PopupClosed);
                else if (sceneName == "slot1lobby")
                    PlayerData.Instance.Slot1LobbyPopupManager.Event.Dispatch(Game.Project.Player.Slot1LobbyPopupEventType.PopupClosed);
                else if (sceneName == "slot2lobby")
                    PlayerData.Instance.Slot2LobbyPopupManager.Event.Dispatch(Game.Project.Player.Slot2LobbyPopupEventType.PopupClosed);
            }
        }

        /// <summary>
        /// If either lookup returns null the method returns early, leaving the labels and sprite as
        /// the previous showing set them.
        /// </summary>
        private void SetPrepaidPromotionUI(int type)
        {
            PrepaidPromotionDesignData ppd = PlayerData.Instance.PrepaidPromotion.GetDesignData(type);
            if (ppd == null)
            {
                return;
            }
            GoldpriceSetupDesignData gd = _goldpriceSetupDesignTable.GetDesignData(ppd.product_id);
            if (gd == null)
            {
                return;
            }
            
            _extraPercent.text = string.Format("{0}%", ppd.preferential_percent);
            _gold.text = gd.gold.ToString("N0");
            // Multiplying before dividing: 10000 gold at 20 percent gives 10000 * 20 / 100 = 2000.
            _extraGold.text = (gd.gold * ppd.preferential_percent / 100).ToString("N0");
            // String 927 is a format whose slot receives the NTD price with group separators.
            _depositGold.text = string.Format(DefString.GetString(927), gd.NTD.ToString("N0"));

            _mdSprite.spriteName = GetMMSpriteName();
        }

        private string GetMMSpriteName()
        {
            System.Random rand = new System.Random();
            // Next excludes its upper bound, so index is 1 to 5 and each showing picks one of the
            // five sprites.
            int index = rand.Next(1, 6);
            string spriteName = string.Empty;
            switch (index)
            {
                case 1:
                    spriteName = "ed_sprite_md01";
                    break;
                case 2:
                    spriteName = "ed_sprite_md02";
                    break;
                case 3:
                    spriteName = "ed_sprite_md03";
                    break;
                case 4:
                    spriteName = "ed_sprite_md04";
                    break;
                case 5:
                    spriteName = "ed_sprite_md05";
                    break;
                default:
                    spriteName = "ed_sprite_md01";
                    break;
            }
            return spriteName;
        }

        /// <summary>
        /// Runs once at awake: caches the table and wires each button by its Enable flag, hiding
        /// disabled buttons and clearing their click handler.
        /// </summary>
        private void Init()
        {
            _goldpriceSetupDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<GoldpriceSetupDesignTable>();
            if (_closeBtn.Enable)
            {
                _closeBtn.BtnObject.SetActive(true);
                _closeBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _closeBtn.OnClick;
                _closeBtn.BtnObject.GetComponent<UIButton>().enabled = true;
            }
            else
            {
                _closeBtn.BtnObject.SetActive(false);
                _closeBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
                _closeBtn.BtnObject.GetComponent<UIButton>().enabled = false;
            }

            if (_buyBtn.Enable)
            {
                _buyBtn.BtnObject.SetActive(true);
                _buyBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _buyBtn.OnClick;
                _buyBtn.BtnObject.GetComponent<UIButton>().enabled = true;
            }
            else
            {
                _buyBtn.BtnObject.SetActive(false);
                _buyBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
                _buyBtn.BtnObject.GetComponent<UIButton>().enabled = false;
            }
            // String 926 is formatted with a single space in its slot.
            _content.text = string.Format(DefString.GetString(926), " ");

            _buyLabel.text = DefString.GetString(928);
        }

        private void StartPrepaidPromotionCountdown()
        {
            // Cancels any invoke left from an earlier showing so two countdowns never run
            // together.
            StopPrepaidPromotionCountdown();
            _countdown = CalculatePrepaidPromotionCountdown();

            // A reset time already reached shows zeros instead of starting the repeat.
            if (_countdown <= 0)
            {
                StopPrepaidPromotionCountdown();
                ResetTimerShow();
                return;
            }
            // Invoke is by method name, so this string must match PrepaidPromotionCountdown; the
            // first call comes at once, then one every second.
            this.InvokeRepeating("PrepaidPromotionCountdown", 0, 1);
        }

        private void StopPrepaidPromotionCountdown()
        {
            if (this.IsInvoking("PrepaidPromotionCountdown"))
            {
                this.CancelInvoke("PrepaidPromotionCountdown");
            }
            _countdown = 0;
        }

        private int CalculatePrepaidPromotionCountdown()
        {
            // Reset time minus the adjusted current time gives the seconds remaining.
            int countdown = (Convert.ToInt32(PlayerData.Instance.PrepaidPromotion.ResetTime - GameTime.instance.GetAdjustTime()));
            return countdown;
        }

        private void PrepaidPromotionCountdown()
        {
            // Decrements before display: a countdown of 5 shows 4, 3, 2, 1, 0 on the first five
            // ticks, then the sixth reaches -1, stops and shows zeros.
            _countdown = _countdown - 1;
            if (_countdown < 0)
            {
                StopPrepaidPromotionCountdown();
                ResetTimerShow();
                return;
            }

            _timer.text = GameTime.instance.SecConvertToTimeString(_countdown, GameTime.TimeFormat.HH_MM_SS);
        }

        private void ResetTimerShow()
        {
            _timer.text = "00:00:00";
        }

        private uint GetShowStatus(int status)
        {
            return (uint)status;
        }

        #region Tween
        /// <summary>
        /// Locks all input under a key that differs for opening and closing, for the length of the
        /// tween.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            string lockKeyString = "PrepaidPromotion" + (isForward ? "(in)" : "(out)");
            LockManager.Instance.LockAll(lockKeyString);
            EventDelegate.Callback unlockTween = () => {
                LockManager.Instance.UnlockAll(lockKeyString);
            };
            // Added as one-shot delegates, so the unlock and the finish callback each fire once
            // per play and do not accumulate across showings.
            EventDelegate.Add(_uiPlayTween.onFinished, unlockTween, true);

            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            // Group 0 is played for opening and group 1 for closing.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
        #endregion

        #region ButtonClickEvent

        public void OnCloseBtnClick()
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // Closes through the scene's sub-scene handling rather than by calling Hide.
            SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
        }

        public void OnBannerClick()
        {
            // Held until ReplyBuyPrepaidPromotion unlocks the same key.
            LockManager.Instance.LockAll("PrepaidPromotion");
            int type = PlayerData.Instance.PrepaidPromotion.GetShowType();
            _type = type;
            int sdkProductId = PlayerData.Instance.PrepaidPromotion.GetDesignData(type).sdk_product_id;
            BillingManager.Instance.PurchasePrepaidPromotion(sdkProductId);
            int showStatus = (int)GetShowStatus(PlayerData.Instance.PrepaidPromotion.ShowUIStatus);
            RpcSender.PrepaidPromotionLog((uint)showStatus, (uint)LogType.CLICK, (uint)type);
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_PREPAIDPROMOTION_CLICK);
        }
        #endregion

        #region ReceiveMessage

        private void ReplyBuyPrepaidPromotion(DepositEvent e)
        {
            // Confirm closes the current sub-scene, the same path the close button takes.
            var popBtnDatas = new List<PopupBtnData>()
            {
                new PopupBtnData(DefString.Confirm, () => { SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene(); })
            };

            LockManager.Instance.UnlockAll("PrepaidPromotion");

            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(916, DefString.GetString(916), popBtnDatas, null);

            int showStatus = (int)GetShowStatus(PlayerData.Instance.PrepaidPromotion.ShowUIStatus);
            // Uses the type stored at click time, not the current show type.
            RpcSender.PrepaidPromotionLog((uint)showStatus, (uint)LogType.BUY, (uint)_type);
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_PREPAIDPROMOTION_BUY_SUCCESS);
        }

        #endregion
    }
}
