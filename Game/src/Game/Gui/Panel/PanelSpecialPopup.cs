/*
 * A pop-up panel that presents one of three monthly card views: a purchase offer, a daily gold
 * reward claim, or the card's expiry date. Each Show method stores a close callback, fills its
 * labels, switches on its own child view and plays the in tween. Hide plays the out tween; when
 * that finishes, it runs the stored callback and then deactivates every view and the panel itself.
 * While a tween plays, LockManager locks everything under a key for that direction, and the
 * tween's finish event releases it. Button handlers are bound once, in OnPanelAwake.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Definition;
using Game.Project.Manager;
using Game.RpcImplement;
using JetBrains.Annotations;
using UnityEngine;

namespace Game.Gui.Panel
{
    public class PanelSpecialPopup: PanelBase
    {
        [SerializeField, UsedImplicitly]
        private UIPlayTween _uiPlayTween;

        // member
        [SerializeField]
        private GameObject _buyMonthlyCard;

        [SerializeField]
        private GameObject _getMonthlyCard;

        [SerializeField]
        private GameObject _monthlyCardInfo; 


        //GetMonthlyCard
        [SerializeField]
        private UILabel _goldText;


        //Title
        [SerializeField]
        private UILabel _title;

        [SerializeField]
        private UILabel _title2;

        [SerializeField]
        private UILabel _title3;


        //Content
        [SerializeField]
        private UILabel _content;

        [SerializeField]
        private UILabel _content2;


        [SerializeField]
        private UIButton _rightBtn;

        [SerializeField]
        private UILabel _rightBtnText;

        [SerializeField]
        private UIButton _middleBtn;

        [SerializeField]
        private UILabel _middleBtnText;

        [SerializeField]
        private UIButton _middleBtn2;

        [SerializeField]
        private UILabel _middleBtn2Text;

        [SerializeField]
        private UIButton _leftBtn;

        [SerializeField]
        private UILabel _leftBtnText;



        // properties
        public bool IsDone
        {
            // True when the panel's object is inactive in the hierarchy, as it is after
            // ClosePanel, and also when a parent object is inactive.
            get { return !this.gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// Each Show method sets this, and a Show call returns early while the panel is active with
        /// a non-null callback, so an open popup keeps its first caller's callback.
        /// </summary>
        public System.Action CloseCb { get; private set; }

        // functions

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
        }

        protected override void OnPanelDisable()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Each direction has its own key, and the unlock closure captures the same key string
            // that was locked, so the unlock always matches its lock.
            var lockKeyString = "MonthCardPopupTween" + (isForward ? "(in)" : "(out)");

            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            EventDelegate.Callback unlockCb = () => SingletonBase<LockManager>.Instance.UnlockAll( lockKeyString );
            // The true argument registers a one-shot delegate, so handlers don't pile up over
            // repeated plays; the unlock is added first, so it fires before finishCb.
            EventDelegate.Add(_uiPlayTween.onFinished, unlockCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            // Group 0 holds the in tweens and group 1 the out tweens; Play(true) runs the chosen
            // group forward.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }

        public void ShowBuyMonthlyCard(System.Action closeCb)
        {
            // A null callback doesn't block this guard, so an active popup shown with null can be
            // replaced by another Show call.
            if (IsActive == true && CloseCb != null)
                return;

            CloseCb = closeCb;

            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");

            _title.text = DefString.GetString( 901 );
            _content.text = DefString.GetString(902);

            _buyMonthlyCard.SetActive( true );

            PlayTweener(true);
        }

        public void ShowGetMonthlyCard(string msg, System.Action closeCb)
        {
            if (IsActive == true && CloseCb != null)
                return;

            CloseCb = closeCb;

            _title2.text = msg;
            // The gold amount comes from DefineValue's configured daily monthly card gold, not
            // from the player's data.
            _goldText.text = SingletonBase<DefineValue>.Instance.GetMonthlyCardDailyGold().ToString();

            _getMonthlyCard.SetActive( true );

            PlayTweener(true);
        }

        public void ShowMonthlyCardInfo(System.Action closeCb)
        {
            if (IsActive == true && CloseCb != null)
                return;

            CloseCb = closeCb;

            var endTime = SingletonBase<PlayerData>.Instance.Info.MonthCardEndTime;
            endTime -= 86400; //正常週月(兩個月變成一個月)的月卡都是存加30天到期, 
                        //所以暫時多減一天防止客戶誤會掛兩個月還是兩個月, 另外如果客戶正好剩一天購買則檢查在原本時間加30天
            
            var date = new System.DateTime(1970, 1, 1).ToLocalTime().AddSeconds(endTime);

            // The end time counts seconds from the epoch shifted to local time, so after the
            // one-day subtraction a stored 2,678,400 becomes 2,592,000 and shows as 1970/01/31
            // under UTC+0.
            string endDate = string.Format("{0:yyyy/MM/dd}", date);

            _title3.text = DefString.GetString(905);

            // String 906 must hold a {0} placeholder, which receives the formatted date.
            _content2.text = string.Format(DefString.GetString(906), endDate);

            _monthlyCardInfo.SetActive(true);

            PlayTweener(true);
        }

        public void Hide()
        {
            if (IsActive == false )
                return;

            // The callback runs before ClosePanel, so the caller is notified while the views are
            // still active.
            PlayTweener(false, () => 
            {
                if( CloseCb != null )
                {
                    CloseCb();
                }
                ClosePanel();
            });
        }

        private void BuyMonthlyCard(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // The UI is locked under "MonthCardRPC" before the purchase starts, and the popup
            // hides at once without waiting for the result.
            SingletonBase<LockManager>.Instance.LockUI("MonthCardRPC", true);

            SingletonBase<BillingManager>.Instance.PurchaseMonthlyCard();

            Hide();
        }

        private void GetCardReward(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            SingletonBase<LockManager>.Instance.LockUI("MonthCardRPC", true);

            // Same lock key as the purchase path; the reward request is sent and the popup closes
            // right away.
            RpcSender.GetMonthlyCardReward();

            Hide();
        }

        private void CloseButton(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            Hide();
        }

        void CloseAllCompent()
        {
            _buyMonthlyCard.SetActive(false);
            _getMonthlyCard.SetActive(false);
            _monthlyCardInfo.SetActive(false);
        }

        private void InitPanel( )
        {
            // The right button buys, the middle button claims the reward, and the left and second
            // middle buttons both just close; assigning with = replaces any earlier onClick
            // handler.
            _rightBtn.gameObject.GetAddComponent<UIEventListener>().onClick = BuyMonthlyCard;
            _leftBtn.gameObject.GetAddComponent<UIEventListener>().onClick = CloseButton;

            _middleBtn.gameObject.GetAddComponent<UIEventListener>().onClick = GetCardReward;
            _middleBtn2.gameObject.GetAddComponent<UIEventListener>().onClick = CloseButton;

            // All views start hidden, so only the one a Show method turns on is visible.
            CloseAllCompent();
        }

        private void ClosePanel( )
        {
            CloseAllCompent();
            SetActive( false );
        }

    }
}
