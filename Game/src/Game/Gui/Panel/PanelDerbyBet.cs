/*
 * Drives the derby betting screen: it shows each single-horse and two-horse bet with its odds and
 * the player's stake, and sends bets and auto-bets to the server as JSON commands. Data lives in
 * the shared DerbyData and player info singletons, and the panel redraws from them in Show and
 * again from the events that RegEvent subscribes to. Show must run InitBetObjectDic before any
 * Update method, because those methods look up labels through the key-to-object dictionary it
 * builds. The round's time state decides the rest of the screen. It switches the waiting overlay
 * and its countdown on or off, allows manual bets only while betting is open, and fires one
 * auto-bet per round. The static bet multiplier and the ranking-shown flag outlive any single
 * panel instance.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui;
using Game.Core.Gui.Component;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.RpcImplement;
using Game.Scene;
using Game.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using Log = TitanUtil.Log;

namespace Game.Gui.Panel
{
    public class PanelDerbyBet : PanelBase
    {

        /// <summary>
        /// Format strings for the bet button paths. With i = 0 the first-win path is
        /// "Group_AllBet/Btn_Bet_1". With i = 0 and j = 1 the double-win path is
        /// "Group_AllBet/Btn_Bet_12". The odd and bet label formats append "/Label_Odd" or
        /// "/Label_BetMoney" to either root.
        /// </summary>
        const string FirstWinBetObjectPath = "Group_AllBet/Btn_Bet_{0}";
        const string DoubleWinBetObjectPath = "Group_AllBet/Btn_Bet_{0}{1}";
        const string OddLabelPath = "{0}/Label_Odd";
        const string BetLabelPath = "{0}/Label_BetMoney";

        const string ChangeBetValueRightBtnPath = "FrontPanel/Group_Bottom/Croup_ChangeBet/Btn_AddBetValue";
        const string ChangeBetValueLeftBtnPath = "FrontPanel/Group_Bottom/Croup_ChangeBet/Btn_ReduceBetValue";
        const string PaymentBtnPath = "FrontPanel/Group_Bottom/Btn_Payment";
        const string BackBtnPath = "FrontPanel/Group_Bottom/Btn_BackLobby";

        const string TotalBetLabelPath = "FrontPanel/Group_Bottom/Croup_ChangeBet/Label_JpMoney";
        const string BetValueSpritePath = "FrontPanel/Group_Bottom/Croup_ChangeBet/Sprite_Icon_Betmoney";
        const string JpMoneyLabelPath = "Group_Jp/Label_JpMoney";
        const string ScrollTextPath = "scrolling_text";
        const string CertificatePath = "FrontPanel/lobby_pop_congrats";

        const string TipBtnPath = "FrontPanel/Group_Bottom/Btn_rank";
        const string MessageBoardBtnPath = "FrontPanel/Group_Bottom/Btn_messageboard";
        const string VipBtnPath = "FrontPanel/Group_Bottom/lobby_player_info/btn_vip";
        const string PlayerinfoBtnPath = "FrontPanel/Group_Bottom/lobby_player_info/btn_player_info";
        const string NicknameLabelPath = "FrontPanel/Group_Bottom/lobby_player_info/Label_nickname";
        const string OwnmoneyLabelPath = "FrontPanel/Group_Bottom/lobby_player_info/Label_money";
        const string AutoBetCountLabelPath = "FrontPanel/Group_Bottom/Btn_OnlineAutoBet/Label_JpMoney";
        const string AddAutoBetBtnPath = "FrontPanel/Group_Bottom/Btn_OnlineAutoBet/Sprite_T_AutoBet_Right";
        const string ReduceAutoBetBtnPath = "FrontPanel/Group_Bottom/Btn_OnlineAutoBet/Sprite_T_AutoBet_Left";

        const string VipLabelPath = "FrontPanel/Group_Bottom/lobby_player_info/btn_vip/Label";
        const string WaitingGroupPath = "Group_Waiting";
        const string WaitingTextLabelPath = "Group_Waiting/Label_text";
        const string WaitingTimeLablePath = "Group_Waiting/Label_text/Label_time";
        const string WaitingHorseSpritePath = "Group_Waiting/Sprite_Horse";

        const string NoticeLabelPath = "FrontPanel/Group_Bottom/Group_NewStake_Msg/Label_Msg";
        const string NoticeHelpSpritePath = "FrontPanel/Group_Bottom/Group_NewStake_Msg/Sprite";
        const string BgSpritePath = "Sprite_bg";

        /// <summary>
        /// Command number passed to RpcSender.DerbyServerCmd for both manual bets and auto-bets.
        /// </summary>
        const int DerbyBetCmd = 4;

        [UnityEngine.SerializeField]
        private UIPlayTween _playTween;

        [UnityEngine.SerializeField]
        private BetObject[] _firstWinBetObject;

        [UnityEngine.SerializeField]
        private BetObject[] _doubleWinBetObject;

        /// <summary>
        /// Divisor applied to the player's gold when a default bet multiplier is picked. With 50, a
        /// player holding 100000 gold budgets 2000 for one bet. A value of 0 here would make
        /// SetDefaultBetValue divide by zero.
        /// </summary>
        [UnityEngine.SerializeField]
        int defaultBetValueRate = 50;

        /// <summary>
        /// Steps that the auto-bet add and reduce buttons move between. The add handler picks the
        /// first entry above the current count, and the reduce handler picks the last entry below
        /// it.
        /// </summary>
        int[] AutoBetCountDefine = { 0, 20, 50, 100, 200, 99999999 };

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _changeBetValueRightBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _changeBetValueLeftBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _paymentBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _backBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _tipBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _msgBoardBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _vipBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _playerInfoBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _addAutoBetBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _reduceAutoBetBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _jpGroupBtn;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _waitingGroup;

        [UnityEngine.SerializeField]
        private UILabel _totalBetLabel;

        [UnityEngine.SerializeField]
        private UILabel _jpMoneyLabel;

        [UnityEngine.SerializeField]
        private UILabel _nickNameLabel;

        [UnityEngine.SerializeField]
        private UILabel _ownMoneyLabel;

        [UnityEngine.SerializeField]
        private UILabel _autoBetCountLabel;

        [UnityEngine.SerializeField]
        private UILabel _vipLabel;

        [UnityEngine.SerializeField]
        private UILabel _waitingTextLabel;

        [UnityEngine.SerializeField]
        private UILabel _waitingTimeLabel;

        [UnityEngine.SerializeField]
        private UILabel _noticeLabel;

        [UnityEngine.SerializeField]
        private UISprite _betValueSprite;

        [UnityEngine.SerializeField]
        private UISprite _waitingHorseSprite;

        [UnityEngine.SerializeField]
        private UISprite _bg;

        [UnityEngine.SerializeField]
        private UiMarquee _scollText;

        [UnityEngine.SerializeField]
        private UiLobbyCertificate _certificate;

        [UnityEngine.SerializeField]
        private UiChatMessage _uiChatMessage;

        /// <summary>
        /// Maps a bet key, either a horse number or a combined pair key, to its button object. Show
        /// rebuilds it, and every odd and stake update looks keys up here and skips any key it
        /// lacks.
        /// </summary>
        private Dictionary<string, BetObject> _betKey2BetObjectDic;
        private int _replyProfileRpcCount;
        /// <summary>
        /// Cached leave permission, so the back-button sprites are recoloured only when the value
        /// actually flips.
        /// </summary>
        private bool _canLeave = true;
        /// <summary>
        /// Set once the jackpot number reels start, so that later total-bet updates in the same
        /// panel do not restart them.
        /// </summary>
        private bool _isJpScrolling;
        /// <summary>
        /// Lock key held by the tween now running, or null when none is running. PlayTween uses it
        /// to release a lock that an unfinished tween never cleared.
        /// </summary>
        private string _tweenLockKey;
        /// <summary>
        /// Round stamp of the last auto-bet. It starts at int.MinValue so that the first betting
        /// phase seen always differs from it and triggers an auto-bet.
        /// </summary>
        private int _autoBetRoundStamp = int.MinValue;

        /// <summary>
        /// Static, so the ranking popup is requested at most once across every instance of this
        /// panel for the life of the process.
        /// </summary>
        static bool _openedRank;

        /// <summary>
        /// Editor context-menu action that fills the serialized fields by finding children at the
        /// fixed paths above. Any missing child makes FindChild return null, and the chained
        /// GetComponent call then throws. Each bet button's progress sprites are taken from its
        /// first child, or its first two children for a pair.
        /// </summary>
        [UnityEngine.ContextMenu("InitVariable")]
        public void InitVariable()
        {
            _firstWinBetObject = new BetObject[DerbyData.FirstWinCount];
            for (int i = 0; i < DerbyData.FirstWinCount; ++i)
            {
                string pathRoot = string.Format(FirstWinBetObjectPath, (i + 1));

                string oddLabelPath = string.Format(OddLabelPath, pathRoot);
                UILabel oddLabel = base.transform.FindChild(oddLabelPath).GetComponent<UILabel>();

                string betLabelPath = string.Format(BetLabelPath, pathRoot);
                UILabel betLabel = base.transform.FindChild(betLabelPath).GetComponent<UILabel>();

                string BtnPath = pathRoot;
                var betButton = base.transform.FindChild(BtnPath).gameObject;

                var progress = base.transform.FindChild(pathRoot).GetChild(0).GetComponent<UISprite>();

                var betKey = (i + 1).ToString();
                _firstWinBetObject[i] = new BetObject(betKey, betButton, oddLabel, betLabel, new UISprite[] { progress });
            }

            // The pair loop below writes one entry for every unordered pair i < j. DoubleWinCount
            // must therefore equal FirstWinCount * (FirstWinCount - 1) / 2. For example, 6 horses
            // give 15 pairs. A smaller array throws on index, and a larger one leaves null entries
            // that InitBetObjectDic would dereference.
            int count = DerbyData.DoubleWinCount;
            _doubleWinBetObject = new BetObject[count];

            // Running write index into the flat pair array, filled in the order (1,2), (1,3), and
            // so on up to the last pair.
            int point = 0;
            for (int i = 0; i < DerbyData.FirstWinCount; ++i)
            {
                for (int j = i + 1; j < DerbyData.FirstWinCount; ++j)
                {
                    string pathRoot = string.Format(DoubleWinBetObjectPath, (i + 1), (j + 1));

                    string oddLabelPath = string.Format(OddLabelPath, pathRoot);
                    UILabel oddLabel = base.transform.FindChild(oddLabelPath).GetComponent<UILabel>();

                    string betLabelPath = string.Format(BetLabelPath, pathRoot);
                    UILabel betLabel = base.transform.FindChild(betLabelPath).GetComponent<UILabel>();

                    string BtnPath = pathRoot;
                    var betButton = base.transform.FindChild(BtnPath).gameObject;

                    var firstHorseProgress = base.transform.FindChild(pathRoot).GetChild(0).GetComponent<UISprite>();
                    var secondHorseProgress = base.transform.FindChild(pathRoot).GetChild(1).GetComponent<UISprite>();

                    var betKey = DerbyData.CombineKey(i + 1, j + 1);
                    _doubleWinBetObject[point] = new BetObject(betKey, betButton, oddLabel, betLabel, new UISprite[] { firstHorseProgress, secondHorseProgress });
                    ++point;
                }
            }

            _changeBetValueRightBtn = base.transform.FindChild(ChangeBetValueRightBtnPath).gameObject;
            _changeBetValueLeftBtn = base.transform.FindChild(ChangeBetValueLeftBtnPath).gameObject;
            _paymentBtn = base.transform.FindChild(PaymentBtnPath).gameObject;
            _backBtn = base.transform.FindChild(BackBtnPath).gameObject;

            _totalBetLabel = base.transform.FindChild(TotalBetLabelPath).GetComponent<UILabel>();
            _betValueSprite = base.transform.FindChild(BetValueSpritePath).GetComponent<UISprite>();
            _jpMoneyLabel = base.transform.FindChild(JpMoneyLabelPath).GetComponent<UILabel>();
            _scollText = base.transform.FindChild(ScrollTextPath).GetComponent<UiMarquee>();
            _certificate = base.transform.FindChild(CertificatePath).GetComponent<UiLobbyCertificate>();

            _tipBtn = base.transform.FindChild(TipBtnPath).gameObject;
            _msgBoardBtn = base.transform.FindChild(MessageBoardBtnPath).gameObject;
            _vipBtn = base.transform.FindChild(VipBtnPath).gameObject;
            _playerInfoBtn = base.transform.FindChild(PlayerinfoBtnPath).gameObject;
            _nickNameLabel = base.transform.FindChild(NicknameLabelPath).GetComponent<UILabel>();
            _ownMoneyLabel = base.transform.FindChild(OwnmoneyLabelPath).GetComponent<UILabel>();
            _autoBetCountLabel = base.transform.FindChild(AutoBetCountLabelPath).GetComponent<UILabel>();
            _addAutoBetBtn = base.transform.FindChild(AddAutoBetBtnPath).gameObject;
            _reduceAutoBetBtn = base.transform.FindChild(ReduceAutoBetBtnPath).gameObject;

            _vipLabel = base.transform.FindChild(VipLabelPath).GetComponent<UILabel>();
            _waitingGroup = base.transform.FindChild(WaitingGroupPath).gameObject;
            _waitingTextLabel = base.transform.FindChild(WaitingTextLabelPath).GetComponent<UILabel>();
            _waitingTimeLabel = base.transform.FindChild(WaitingTimeLablePath).GetComponent<UILabel>();
            _waitingHorseSprite = base.transform.FindChild(WaitingHorseSpritePath).GetComponent<UISprite>();

            _noticeLabel = base.transform.FindChild(NoticeLabelPath).GetComponent<UILabel>();
            _jpGroupBtn = base.transform.FindChild(NoticeHelpSpritePath).gameObject;

            _bg = base.transform.FindChild(BgSpritePath).GetComponent<UISprite>();
        }

        /// <summary>
        /// Controls whether the back button works. OnPanelUpdate polls it every frame from
        /// SceneDerbyBet.CheckCanBackToLobby. A change tints every UISprite under the back button,
        /// inactive ones included, grey when leaving is blocked and white when it is allowed.
        /// OnBtnBackClick reads it to ignore clicks.
        /// </summary>
        public bool CanLeave
        {
            get { return _canLeave; }
            set {
                if (_canLeave != value)
                {
                    _canLeave = value;
                    if (!_canLeave)
                    {
                        UISprite[] sprites = _backBtn.GetComponentsInChildren<UISprite>(true);
                        for(int i = 0; i < sprites.Length; ++i)
                            sprites[i].color = Color.grey;
                    }
                    else
                    {
                        UISprite[] sprites = _backBtn.GetComponentsInChildren<UISprite>(true);
                        for (int i = 0; i < sprites.Length; ++i)
                            sprites[i].color = Color.white;
                    }
                    
                }
            }
        }

        protected override void OnPanelAwake()
        {
            
        }

        protected override void OnPanelStart()
        {
            
        }

        protected override void OnPanelEnable()
        {
            
        }

        protected override void OnPanelUpdate()
        {
            CanLeave = SceneDerbyBet.CheckCanBackToLobby();
        }

        /// <summary>
        /// Drops the data-event subscriptions so that a disabled panel stops redrawing, and hides
        /// the marquee, certificate and chat widgets that Show opened.
        /// </summary>
        protected override void OnPanelDisable()
        {
            UnregEvent();

            _scollText.Hide();
            _certificate.Hide();
            _uiChatMessage.Hide();
        }

        protected override void OnPanelDestroy()
        {
            
        }

        /// <summary>
        /// Opens the panel and brings every widget up to date from the current data. The dictionary
        /// has to be built first because UpdateOdd and UpdateBet resolve labels through it. The
        /// default multiplier is computed only while the static _betOnce is still 0, so a value the
        /// player chose survives later shows until ResetDefaultBetValue clears it. Event and button
        /// registration come after the first full redraw. Both are guarded or assign rather than
        /// add, so calling Show repeatedly does not stack handlers.
        /// </summary>
        public void Show()
        {
            InitBetObjectDic();

            PlayTween(true);
            if (_betOnce == 0)
            {
                SetDefaultBetValue();
            }
            UpdateOdd();
            UpdateBet();
            UpdateTotalBet();
            UpdateBetValue();
            UpdateJpMoney();
            UpdateNickname();
            UpdateOwnMoney();
            UpdateAutoBetCount();
            UpdateNoticeLabel();
            UpdateBg();
            OnTimeStateChange();
            RefreshVip();

            RegEvent();
            RegButton();
            _scollText.Show();
            _certificate.Show();
            _uiChatMessage.Show();

            // Throttles the deposit initialisation request, sending it only when at least
            // DepositCheckCD seconds have passed since the last one recorded in SceneGlobal.
            if (Time.time > SceneGlobal.DepositCheckTimer + SceneGlobal.DepositCheckCD)
            {
                SingletonBase<BillingManager>.Instance.RequestInitDeposit();
                SceneGlobal.DepositCheckTimer = Time.time;
            }

            if (SingletonBase<PlayerData>.Instance.Evaluation.CheckShow())
            {
                ShowEvaluation();
            }

            // Requests ranking popup data only the first time any instance is shown, because
            // ShowRanking sets the static flag.
            if (!_openedRank)
            {
                ShowRanking();
            }
        }

        /// <summary>
        /// Closes the panel with the reverse tween. The GameObject is deactivated only when that
        /// tween finishes, or at once if no tween is assigned. The chat widget is not hidden here,
        /// unlike in OnPanelDisable.
        /// </summary>
        public void Hide()
        {
            UnregEvent();
            _scollText.Hide();
            _certificate.Hide();

            PlayTween(false);
        }

        /// <summary>
        /// Bet multiplier, taken from BetData.AccessBetValueList. The amount actually staked is
        /// BetData.betValue * _betOnce. Zero means no multiplier has been chosen yet.
        /// </summary>
        static int _betOnce = 0;

        /// <summary>
        /// Clears the static multiplier so that the next Show recomputes a default from the
        /// player's gold.
        /// </summary>
        public static void ResetDefaultBetValue()
        {
            _betOnce = 0;
        }

        #region Private Member Function

        /// <summary>
        /// Plays the in or out animation and calls cb when it is done. When no tween is assigned it
        /// switches active state and calls cb at once. The forward case activates the panel first
        /// so the animation is visible, while the reverse case deactivates only in the finish
        /// callback. A LockManager lock named after the direction is held for the whole tween and
        /// released in that callback.
        /// </summary>
        private void PlayTween(bool isForward, Action cb = null)
        {
            if (null == _playTween)
            {
                SetActive(isForward);
                if (null != cb)
                {
                    cb();
                }
                return;
            }
            if ( isForward )
            {
                SetActive( true );
            }
            string lockKey = "DerbyUiTween" + (isForward ? "(in)" : "(out)");
            EventDelegate.Callback tweenCB = () =>
            {
                if ( false == isForward )
                {
                    SetActive( false );
                }
                if (null != cb)
                {
                    cb();
                }

                SingletonBase<LockManager>.Instance.UnlockAll(lockKey);
                _tweenLockKey = null;
            };
            // The finish callback replaces any earlier one, and a lock still held by an unfinished
            // tween is released first.
            EventDelegate.Set(_playTween.onFinished, tweenCB);
            // Tween group 0 holds the opening animation and group 1 the closing one on the shared
            // UIPlayTween.
            _playTween.tweenGroup = isForward ? 0 : 1;
            _playTween.includeChildren = true;

            if (null != _tweenLockKey)
            {
                SingletonBase<LockManager>.Instance.UnlockAll(_tweenLockKey);
            }
            _tweenLockKey = lockKey;
            SingletonBase<LockManager>.Instance.LockAll(lockKey);

            _playTween.Play(true);
        }

        /// <summary>
        /// Subscribes the redraw handlers to derby data and player info events. Each subscription
        /// is guarded by HasListener so that repeated Show calls do not add duplicates. UPDATE_BET
        /// drives three handlers: stakes, total and the notice text. KICK also refreshes the notice
        /// text.
        /// </summary>
        private void RegEvent()
        {
            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(DerbyDataEvent.UPDATE_BET, new Action<DerbyDataEvent>(UpdateBet)))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(DerbyDataEvent.UPDATE_BET, new Action<DerbyDataEvent>(UpdateBet));
            }

            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(DerbyDataEvent.UPDATE_BET, new Action<DerbyDataEvent>(UpdateTotalBet)))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(DerbyDataEvent.UPDATE_BET, new Action<DerbyDataEvent>(UpdateTotalBet));
            }

            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(DerbyDataEvent.UPDATE_BET, new Action<DerbyDataEvent>(UpdateNoticeLabel)))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(DerbyDataEvent.UPDATE_BET, new Action<DerbyDataEvent>(UpdateNoticeLabel));
            }

            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(DerbyDataEvent.UPDATE_ODDS, new Action<DerbyDataEvent>(UpdateOdd)))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(DerbyDataEvent.UPDATE_ODDS, new Action<DerbyDataEvent>(UpdateOdd));
            }

            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(DerbyDataEvent.UPDATE_JP_MONEY, new Action<DerbyDataEvent>(UpdateJpMoney)))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(DerbyDataEvent.UPDATE_JP_MONEY, new Action<DerbyDataEvent>(UpdateJpMoney));
            }

            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(DerbyDataEvent.UPDATE_AUTO_BET_COUNT, new Action<DerbyDataEvent>(UpdateAutoBetCount)))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(DerbyDataEvent.UPDATE_AUTO_BET_COUNT, new Action<DerbyDataEvent>(UpdateAutoBetCount));
            }

            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(DerbyDataEvent.UPDATE_TIME_STATE, new Action<DerbyDataEvent>(OnTimeStateChange)))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(DerbyDataEvent.UPDATE_TIME_STATE, new Action<DerbyDataEvent>(OnTimeStateChange));
            }

            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(DerbyDataEvent.KICK, new Action<DerbyDataEvent>(UpdateNoticeLabel)))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(DerbyDataEvent.KICK, new Action<DerbyDataEvent>(UpdateNoticeLabel));
            }

            if (!SingletonBase<PlayerData>.Instance.Info.Event.HasListener(InfoEventType.RefreshGold, new Action<InfoEvent>(UpdateOwnMoney)))
            {
                SingletonBase<PlayerData>.Instance.Info.Event.AddListener(InfoEventType.RefreshGold, new Action<InfoEvent>(UpdateOwnMoney));
            }
            if (!SingletonBase<PlayerData>.Instance.Info.Event.HasListener(InfoEventType.RefreshVip, new Action<InfoEvent>(RefreshVip)))
            {
                SingletonBase<PlayerData>.Instance.Info.Event.AddListener(InfoEventType.RefreshVip, new Action<InfoEvent>(RefreshVip));
            }
        }

        /// <summary>
        /// Removes every subscription that RegEvent adds, plus the ranking reply listener, in case
        /// the panel is disabled before the ranking reply arrives. It relies on delegates built
        /// from the same method and target comparing equal.
        /// </summary>
        private void UnregEvent()
        {
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(DerbyDataEvent.UPDATE_BET, new Action<DerbyDataEvent>(UpdateBet));
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(DerbyDataEvent.UPDATE_BET, new Action<DerbyDataEvent>(UpdateTotalBet));
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(DerbyDataEvent.UPDATE_BET, new Action<DerbyDataEvent>(UpdateNoticeLabel));
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(DerbyDataEvent.UPDATE_ODDS, new Action<DerbyDataEvent>(UpdateOdd));
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(DerbyDataEvent.UPDATE_JP_MONEY, new Action<DerbyDataEvent>(UpdateJpMoney));
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(DerbyDataEvent.UPDATE_AUTO_BET_COUNT, new Action<DerbyDataEvent>(UpdateAutoBetCount));
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(DerbyDataEvent.UPDATE_TIME_STATE, new Action<DerbyDataEvent>(OnTimeStateChange));
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(DerbyDataEvent.KICK, new Action<DerbyDataEvent>(UpdateNoticeLabel));

            SingletonBase<PlayerData>.Instance.Info.Event.RemoveListener(InfoEventType.RefreshGold, new Action<InfoEvent>(UpdateOwnMoney));
            SingletonBase<PlayerData>.Instance.Info.Event.RemoveListener(InfoEventType.RefreshVip, new Action<InfoEvent>(RefreshVip));

            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.RemoveListener(RankingEvent.UPDATE_RANKING_POPUPDATA, new Action<RankingEvent>(OnReplyGetPopupData));
        }

        /// <summary>
        /// Assigns the click handlers rather than adding them, so calling this again replaces the
        /// handlers instead of doubling them. Both change-bet buttons share one handler, which
        /// tells them apart by GameObject name.
        /// </summary>
        private void RegButton()
        {
            _changeBetValueRightBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnChangeBetValueClick;
            _changeBetValueLeftBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnChangeBetValueClick;
            _paymentBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnPaymentClick;
            _backBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnBackClick;
            _playerInfoBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnPlayerInfoClick;
            _vipBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnVipClick;
            _msgBoardBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnMessageBoardClick;
            _tipBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnTipClick;
            _addAutoBetBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnAddAutoBetClick;
            _reduceAutoBetBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnReduceAutoBetClick;
            _jpGroupBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnJpClick;
        }

        /// <summary>
        /// Rebuilds the key lookup from the serialized single and pair arrays and wires each button
        /// to OnBtnBetClick. A repeated key overwrites the earlier entry through the indexer
        /// instead of throwing.
        /// </summary>
        private void InitBetObjectDic()
        {
            _betKey2BetObjectDic = new Dictionary<string, BetObject>();
            for (int i = 0; i < _firstWinBetObject.Length; ++i)
            {
                _betKey2BetObjectDic[_firstWinBetObject[i].betKey] = _firstWinBetObject[i];

                _betKey2BetObjectDic[_firstWinBetObject[i].betKey].InitBtnClick(OnBtnBetClick);
            }
            for (int i = 0; i < _doubleWinBetObject.Length; ++i)
            {
                _betKey2BetObjectDic[_doubleWinBetObject[i].betKey] = _doubleWinBetObject[i];

                _betKey2BetObjectDic[_doubleWinBetObject[i].betKey].InitBtnClick(OnBtnBetClick);
            }
        }

        /// <summary>
        /// Picks the starting multiplier as the largest allowed value that does not exceed the
        /// affordable count, gold / defaultBetValueRate / betValue. For example, 100000 gold, rate
        /// 50 and betValue 100 give 2000 / 100 = 20. From the sorted list [1, 5, 10, 50] that
        /// yields 10. If the affordable count is below every entry, the i == 0 branch falls back to
        /// the smallest value. An empty list leaves _betOnce unchanged.
        /// </summary>
        private void SetDefaultBetValue()
        {
            // A betValue of 0 would divide by zero below, so the method returns and _betOnce stays
            // 0.
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.betValue == 0)
            {
                return;
            }
            long gold = System.Convert.ToInt64(SingletonBase<PlayerData>.Instance.Info.Gold);
            long betMoney = gold / defaultBetValueRate;
            // Convert.ToInt32 throws OverflowException if the affordable count exceeds
            // int.MaxValue.
            int curBetValue = System.Convert.ToInt32(betMoney / SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.betValue);
            // Copies the list before sorting, so the order of AccessBetValueList itself, which the
            // change-bet buttons step through, is left as it is.
            List<int> betValueList = new List<int>(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AccessBetValueList);
            betValueList.Sort((int x, int y) =>
            {
                return x.CompareTo(y);
            });

            for (int i = 0; i < betValueList.Count; ++i)
            {
                if (curBetValue >= betValueList[i])
                {
                    _betOnce = betValueList[i];
                }
                else
                {
                    if (i == 0)
                    {
                        _betOnce = betValueList[i];
                    }
                }
            }
        }

        /// <summary>
        /// Event entry point. When the event carries a parameter it is treated as a single bet key
        /// to refresh. Otherwise every odd is redrawn.
        /// </summary>
        private void UpdateOdd(DerbyDataEvent e)
        {
            if (e.paramsList != null && e.paramsList.Length > 0)
            {
                UpdateOdd(e.paramsList[0].ToString());
            }
            else
            {
                UpdateOdd();
            }
        }

        /// <summary>
        /// A null key redraws all single-horse keys "1" to FirstWinCount, then every CombineKey(i,
        /// j) pair with i &lt; j. That is the same key scheme InitVariable assigns. A key with no
        /// odds entry shows 0 as "0.00", and F2 rounds 3.456 to "3.46". Keys absent from the lookup
        /// are skipped without error.
        /// </summary>
        private void UpdateOdd(string betKey = null)
        {
            if (betKey == null)
            {
                for (int i = 0; i < DerbyData.FirstWinCount; ++i)
                {
                    string key = (i + 1).ToString();
                    bool containsKey = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds.ContainsKey(key);
                    float odd = containsKey ? SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds[key] : 0f;

                    if (_betKey2BetObjectDic.ContainsKey(key))
                    {
                        _betKey2BetObjectDic[key].oddLabel.text = odd.ToString("F2");
                    }
                }

                for (int i = 0; i < DerbyData.FirstWinCount; ++i)
                {
                    for (int j = i + 1; j < DerbyData.FirstWinCount; ++j)
                    {
                        int firstNum = i + 1;
                        int secondNum = j + 1;
                        string key = DerbyData.CombineKey(firstNum, secondNum);
                        bool containsKey = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds.ContainsKey(key);
                        float odd = containsKey ? SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds[key] : 0f;

                        if (_betKey2BetObjectDic.ContainsKey(key))
                        {
                            _betKey2BetObjectDic[key].oddLabel.text = odd.ToString("F2");
                        }
                    }
                }
            }
            else
            {
                bool containsKey = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds.ContainsKey(betKey);
                float odd = containsKey ? SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds[betKey] : 0f;

                if (_betKey2BetObjectDic.ContainsKey(betKey))
                {
                    _betKey2BetObjectDic[betKey].oddLabel.text = odd.ToString("F2");
                }
            }
        }

        /// <summary>
        /// Same dispatch as the UpdateOdd event overload: a first parameter names one bet key, and
        /// no parameter means redraw every stake.
        /// </summary>
        private void UpdateBet(DerbyDataEvent e)
        {
            if (e.paramsList != null && e.paramsList.Length > 0)
            {
                UpdateBet(e.paramsList[0].ToString());
            }
            else
            {
                UpdateBet();
            }
        }

        /// <summary>
        /// Shows the player's stake on each bet from BetKey2PlayerBet. It walks keys the same way
        /// as UpdateOdd, and a key with no stake shows "0".
        /// </summary>
        private void UpdateBet(string betKey = null)
        {
            if (betKey == null)
            {
                for (int i = 0; i < DerbyData.FirstWinCount; ++i)
                {
                    int horseNum = i + 1;
                    string key = horseNum.ToString();
                    bool containsKey = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet.ContainsKey(key);
                    int bet = containsKey ? SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet[key] : 0;

                    if (_betKey2BetObjectDic.ContainsKey(key))
                    {
                        _betKey2BetObjectDic[key].betLabel.text = bet.ToString();
                    }
                }

                for (int i = 0; i < DerbyData.FirstWinCount; ++i)
                {
                    for (int j = i + 1; j < DerbyData.FirstWinCount; ++j)
                    {
                        int firstNum = i + 1;
                        int secondNum = j + 1;
                        string key = DerbyData.CombineKey(firstNum, secondNum);
                        bool containsKey = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet.ContainsKey(key);
                        int bet = containsKey ? SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet[key] : 0;

                        if (_betKey2BetObjectDic.ContainsKey(key))
                        {
                            _betKey2BetObjectDic[key].betLabel.text = bet.ToString();
                        }
                    }
                }
            }
            else
            {
                bool containsKey = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet.ContainsKey(betKey);
                int bet = containsKey ? SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet[betKey] : 0;

                if (_betKey2BetObjectDic.ContainsKey(betKey))
                {
                    _betKey2BetObjectDic[betKey].betLabel.text = bet.ToString();
                }
            }
        }

        /// <summary>
        /// Shows the sum from CaculateTotalBet, then re-checks whether enough has been bet to start
        /// the jackpot reels.
        /// </summary>
        private void UpdateTotalBet(DerbyDataEvent e = null)
        {
            if (null == _totalBetLabel) { return; }
            long totalBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.CaculateTotalBet();
            _totalBetLabel.text = totalBet.ToString();

            CheckJpScrolling();
        }

        /// <summary>
        /// Picks a sprite named after the real stake. betValue 100 times _betOnce 10 gives
        /// "money1000", so the atlas needs a sprite for every reachable product, including "money0"
        /// while no multiplier is set.
        /// </summary>
        private void UpdateBetValue(DerbyDataEvent e = null)
        {
            if (null == _betValueSprite) { return; }
            int realBetValue = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.betValue * _betOnce;
            _betValueSprite.spriteName = string.Format("money{0}", realBetValue);
        }

        /// <summary>
        /// The first fill, while the label is still empty, writes the value directly with "N"
        /// formatting, which adds group separators and two decimals. Later updates animate towards
        /// the new value through a TurnScrollValue component added on demand.
        /// </summary>
        private void UpdateJpMoney(DerbyDataEvent e = null)
        {
            if (null == _jpMoneyLabel) { return; }
            long jpMoney = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.jpMoney;
            if (_jpMoneyLabel.text == string.Empty)
            {
                _jpMoneyLabel.text = jpMoney.ToString("N");
            }
            else
            {
                _jpMoneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue(Convert.ToDouble(jpMoney));
            }
        }

        /// <summary>
        /// Shows the player's gold converted to a whole number.
        /// </summary>
        private void UpdateOwnMoney(InfoEvent e = null)
        {
            if (null == _ownMoneyLabel) { return; }
            long ownMoney = System.Convert.ToInt64(SingletonBase<PlayerData>.Instance.Info.Gold);
            _ownMoneyLabel.text = ownMoney.ToString();
        }

        /// <summary>
        /// Pads the remaining auto-bet count to at least three digits, so 20 becomes "020". Longer
        /// values such as the top step are shown in full.
        /// </summary>
        private void UpdateAutoBetCount(DerbyDataEvent e = null)
        {
            if (null == _autoBetCountLabel) { return; }
            int autoBetCount = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AutoBetCount;
            _autoBetCountLabel.text = autoBetCount.ToString("D3");
        }

        /// <summary>
        /// Chooses one of three notice texts. The first applies when the ticket count equals
        /// DerbyData.defaultTicketCount. The second applies while the total stake is still below
        /// betValue * hasTicketBetCount, and shows the shortfall. The third applies once the
        /// threshold is reached. For example, betValue 100, hasTicketBetCount 5 and total 300 give
        /// a shortfall of 500 - 300 = 200.
        /// </summary>
        private void UpdateNoticeLabel(DerbyDataEvent e = null)
        {
            int betOdd = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.betValue;
            int ticketBetCount = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.hasTicketBetCount;
            long totalBetCount = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.CaculateTotalBet();

            long minOdd = betOdd * ticketBetCount;
            long diff = minOdd - totalBetCount;

            if (ticketBetCount == DerbyData.defaultTicketCount)
            {
                _noticeLabel.text = DefString.GetString(1422);
            }
            else if (diff > 0)
            {
                _noticeLabel.text = string.Format(DefString.GetString(3658), diff);
            }
            else
            {
                _noticeLabel.text = DefString.GetString(3659);
            }
        }

        /// <summary>
        /// Takes the background from a Lua call that returns "atlas,sprite". Both parts must be
        /// non-empty, otherwise the background is left unchanged. The atlas path gains a
        /// "/derby/bg" suffix only when assets are not loaded from bundles.
        /// </summary>
        private void UpdateBg()
        {
            object[] bgInfo = HLUA.CallMethod("ZENROTOR/player/derby/PlayerDerby.lua", "PlayerDerby", "get_bet_bg_name", new object[0]);
            string bgName = GlobalFunc.AryObjtoT<string>(bgInfo, 0);
            string[] splitParam = bgName.Split(',');
            string atlasName = splitParam.Length > 0 ? splitParam[0] : string.Empty;
            string spriteName = splitParam.Length > 1 ? splitParam[1] : string.Empty;
            if (atlasName == string.Empty || spriteName == string.Empty)
            {
                return;
            }
            string path = GameRuntime.LoadFromAbd ? GuiPathDefine.ATLASROOT : GuiPathDefine.ATLASROOT + "/derby/bg";
            AssignAtlasCtrl control = _bg.gameObject.GetAddComponent<AssignAtlasCtrl>();
            AssignAtlasData assignAtlasData = new AssignAtlasData();
            assignAtlasData.atlasName = atlasName;
            assignAtlasData.spriteName = spriteName;
            assignAtlasData.path = path;

            control.SetAtlas(assignAtlasData);
        }

        private void UpdateNickname()
        {
            if (null == _nickNameLabel) { return; }
            _nickNameLabel.text = SingletonBase<PlayerData>.Instance.Info.Nickname;
        }

        /// <summary>
        /// Shows the VIP rank with the "D" format.
        /// </summary>
        private void RefreshVip(InfoEvent evt = null)
        {
            _vipLabel.text = SingletonBase<PlayerData>.Instance.Info.VipRank.ToString("D");
        }

        /// <summary>
        /// Reacts to the round's time state. The in-game state shows the waiting overlay, starts
        /// the horse sprite animation at 12 frames per second, and polls UpdateWaitingTimer every
        /// 0.25 s after 0.5 s. The betting state hides the overlay and stops the polling. It also
        /// schedules DoAutoBet once per round, keyed by TimeStampIngameEnd. Every other state just
        /// hides the overlay and stops the polling. The string names passed to Invoke and
        /// CancelInvoke must match the method names, or the calls silently do nothing.
        /// </summary>
        private void OnTimeStateChange(object notuse = null)
        {
            int state = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().TimeState;

            if (state == DerbyData.TimeStateIngameStart)
            {
                _waitingGroup.SetActive(true);
                _waitingHorseSprite.gameObject.GetAddComponent<UISpriteAnimation>().RebuildSpriteList();
                _waitingHorseSprite.gameObject.GetAddComponent<UISpriteAnimation>().Snap = false;
                _waitingHorseSprite.gameObject.GetAddComponent<UISpriteAnimation>().framesPerSecond = 12;
                _waitingHorseSprite.gameObject.GetAddComponent<UISpriteAnimation>().Play();

                InvokeRepeating("UpdateWaitingTimer", 0.5f, 0.25f);
            }
            else if (state == DerbyData.TimesStateBet)
            {
                _waitingGroup.SetActive(false);
                CancelInvoke("UpdateWaitingTimer");

                // Comparing the round stamp keeps repeated betting-state events in one round from
                // auto-betting more than once.
                int roundStamp = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().TimeStampIngameEnd;
                if (roundStamp != _autoBetRoundStamp)
                {
                    _autoBetRoundStamp = roundStamp;
                    Invoke("DoAutoBet", 0.5f);
                }
            }
            else
            {
                _waitingGroup.SetActive(false);
                CancelInvoke("UpdateWaitingTimer");
            }
        }

        /// <summary>
        /// Rejects the click with a message box unless betting is open. Otherwise it sends one bet
        /// of betValue * _betOnce on the clicked key. With key "3", betValue 100 and _betOnce 10
        /// the payload is {"bet":{"3":1000}}. The displayed stake changes only when the data raises
        /// UPDATE_BET, not here.
        /// </summary>
        private void OnBtnBetClick(string betKey)
        {
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().TimeState != DerbyData.TimesStateBet)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3657));
                return;
            }
            int realBetValue = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.betValue * _betOnce;
            Dictionary<string, int> k2b = new Dictionary<string, int>();
            k2b.Add(betKey, realBetValue);

            Dictionary<string, object> content = new Dictionary<string, object>();
            content.Add("bet", k2b);
            string jsonString = JsonConvert.SerializeObject(content);

            RpcSender.DerbyServerCmd(DerbyBetCmd, jsonString);

            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_addBet");
        }
        /// <summary>
        /// Moves _betOnce one position along AccessBetValueList in its stored order. The direction
        /// comes from whether the button name contains "add", which holds for "Btn_AddBetValue" and
        /// not for "Btn_ReduceBetValue". At either end of the list the value stays put. If _betOnce
        /// is not in the list, 0 for example, nothing changes.
        /// </summary>
        private void OnBtnChangeBetValueClick(GameObject btn)
        {
            var reqBetList = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AccessBetValueList;
            bool add = btn.name.ToLower().Contains("add");

            for (int i = 0; i < reqBetList.Count; ++i)
            {
                if (_betOnce == reqBetList[i])
                {
                    if (add && i + 1 < reqBetList.Count)
                    {
                        _betOnce = reqBetList[i + 1];
                    }
                    else if (!add && i - 1 >= 0)
                    {
                        _betOnce = reqBetList[i - 1];
                    }

                    break;
                }
            }
            UpdateBetValue();

            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_normalButton");

        }
        /// <summary>
        /// Does nothing while leaving is blocked. With any stake already placed it asks for
        /// confirmation before calling the Lua leave_game function. With no stake it leaves at
        /// once.
        /// </summary>
        private void OnBtnBackClick(GameObject btn)
        {
            if (!CanLeave) {
                return;
            }

            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.CaculateTotalBet() > 0)
            {
                var queryData = new QueryData();
                queryData.SetBtn(new List<PopupBtnData> {
                    new PopupBtnData(DefString.Confirm, 
                        delegate() { HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "leave_game", new object[0]); }
                    ),
                    new PopupBtnData(DefString.Cancel)
                });
                queryData.SetContent(DefString.GetString(3656));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(queryData);
            }
            else
            {
                HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "leave_game", new object[0]);
            }
        }
        /// <summary>
        /// Plays both click sounds before anything else. If LoginManager reports a new asset bundle
        /// holder and switches to pre-login, no deposit request is made.
        /// </summary>
        private void OnBtnPaymentClick(GameObject btn)
        {
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_normalButton");
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }
            SingletonBase<DepositManager>.Instance.RequestDeposit();
        }
        /// <summary>
        /// Switches the current scene to its "ranking" sub-scene.
        /// </summary>
        private void OnBtnTipClick(GameObject btn)
        {
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_normalButton");
            SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("ranking", false);
        }

        private void OnBtnMessageBoardClick(GameObject btn)
        {
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_normalButton");
            SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("messageBoard", false);
        }
        private void OnBtnPlayerInfoClick(GameObject btn)
        {
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_normalButton");
            SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("playerinfo", false);
        }
        private void OnBtnVipClick(GameObject btn)
        {
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_normalButton");
            SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("viplist", false);
        }

        /// <summary>
        /// Raises the auto-bet count to the next larger step: 0 goes to 20, 35 goes to 50. At or
        /// above the last step the count is stored back unchanged.
        /// </summary>
        private void OnBtnAddAutoBetClick(GameObject btn)
        {
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_normalButton");
            int curAutoBetCount = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AutoBetCount;
            for (int i = 0; i < AutoBetCountDefine.Length; ++i)
            {
                if (curAutoBetCount < AutoBetCountDefine[i])
                {
                    curAutoBetCount = AutoBetCountDefine[i];
                    break;
                }
            }

            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AutoBetCount = curAutoBetCount;
        }

        /// <summary>
        /// Lowers the auto-bet count to the next smaller step, searching from the top: 50 goes to
        /// 20, 35 goes to 20. A count of 0 has nothing below it and stays 0.
        /// </summary>
        private void OnBtnReduceAutoBetClick(GameObject btn)
        {
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_normalButton");
            int curAutoBetCount = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AutoBetCount;
            for (int i = AutoBetCountDefine.Length - 1; i >= 0; --i)
            {
                if (curAutoBetCount > AutoBetCountDefine[i])
                {
                    curAutoBetCount = AutoBetCountDefine[i];
                    break;
                }
            }
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AutoBetCount = curAutoBetCount;
        }

        /// <summary>
        /// Shows two jackpot info strings, left-aligned in a scrollable message box with a single
        /// close button.
        /// </summary>
        private void OnBtnJpClick(GameObject btn)
        {
            string jpInfo = string.Format("{0}\n\n{1}", DefString.GetString(3639), DefString.GetString(3640));
            QueryData queryData = new QueryData();
            queryData.SetContent(jpInfo, NGUIText.Alignment.Left);
            queryData.SetBtn(new List<PopupBtnData>()
            {
                new PopupBtnData(DefString.Close)

            });
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithScrollBar(queryData);
        }

        /// <summary>
        /// Runs half a second after a new betting phase begins. While auto-bets remain, it spends
        /// one and resends last round's stakes as they are. An empty betKey2LastPlayerBet still
        /// sends {"bet":{}}. The count is decremented before the command is sent.
        /// </summary>
        private void DoAutoBet()
        {
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AutoBetCount <= 0)
            {
                return;
            }
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AutoBetCount -= 1;
            Dictionary<string, int> k2b = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.betKey2LastPlayerBet;

            Dictionary<string, object> content = new Dictionary<string, object>();
            content.Add("bet", k2b);
            string jsonString = JsonConvert.SerializeObject(content);

            RpcSender.DerbyServerCmd(DerbyBetCmd, jsonString);
        }

        /// <summary>
        /// Starts the jackpot reels once the number of whole tickets bought reaches
        /// hasTicketBetCount, and only while betting is open. Tickets are counted as totalBet /
        /// betValue with integer division, so 450 / 100 gives 4. When betValue is 0 the count stays
        /// 0.
        /// </summary>
        private void CheckJpScrolling()
        {
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().TimeState != DerbyData.TimesStateBet)
            {
                return;
            }

            long totalBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.CaculateTotalBet();
            int betValue = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.betValue;
            long ticketBetCount = 0;
            if (betValue > 0)
            {
                ticketBetCount = totalBet / betValue;
            }

            if (ticketBetCount >= SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.hasTicketBetCount && _isJpScrolling == false)
            {
                StartJpScrolling();
                _isJpScrolling = true;
            }
        }

        /// <summary>
        /// Starts the six reel slots. Each sprite's position tween is enabled and given a finish
        /// callback that rerolls it through DoJpScrolling, which keeps the reel cycling. The number
        /// sprites are reset to "0". Each iteration declares its own _jptween, so every callback
        /// captures its own slot.
        /// </summary>
        private void StartJpScrolling()
        {
            string spriteRootPath = "Group_Jp/ScrollView_Jp/Sprite_Jp_show_";
            string numberRootPath = "Group_Jp/ScrollView_Jp/Sprite_Jp_Number_";

            for (int i = 1; i <= 6; ++i)
            {
                string spritePath = string.Format("{0}{1}", spriteRootPath, i);
                string numberPath = string.Format("{0}{1}", numberRootPath, i);

                TweenPosition _jptween = base.transform.FindChild(spritePath).GetComponent<TweenPosition>();
                _jptween.enabled = true;
                EventDelegate.Add(_jptween.onFinished, () => { DoJpScrolling(_jptween.gameObject); });
                UISprite _scrollingNumber = base.transform.FindChild(numberPath).GetComponent<UISprite>();
                _scrollingNumber.spriteName = "0";
            }
        }

        /// <summary>
        /// Called each time a slot's tween finishes. Until ticketNum holds FirstWinCount entries it
        /// shows a random face from 1 to 6, because Random.Range with int arguments excludes the
        /// upper bound. It then restarts the tween so the callback fires again.
        /// </summary>
        private void DoJpScrolling(GameObject obj)
        {
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.ticketNum.Count == DerbyData.FirstWinCount)
            {
                StopJpScrolling();
                return;
            }

            int scrollingNum = UnityEngine.Random.Range(1, 7);
            obj.GetComponent<UISprite>().spriteName = string.Format("number_{0}", scrollingNum);
            obj.GetComponent<TweenPosition>().enabled = true;
            obj.GetComponent<TweenPosition>().ResetToBeginning();
        }

        /// <summary>
        /// Writes the drawn ticket numbers into the six number sprites as "number_{n}" and enables
        /// their tweens. It reads ticketNum[0] to ticketNum[5], so the list must hold at least six
        /// entries.
        /// </summary>
        private void StopJpScrolling()
        {
            string numberRootPath = "Group_Jp/ScrollView_Jp/Sprite_Jp_Number_";
            for (int i = 1; i <= 6; ++i)
            {
                string numberPath = string.Format("{0}{1}", numberRootPath, i);
                UISprite numberSprite = base.transform.FindChild(numberPath).GetComponent<UISprite>();

                TweenPosition _jptween = base.transform.FindChild(numberPath).GetComponent<TweenPosition>();

                numberSprite.spriteName = string.Format("number_{0}", SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.ticketNum[i - 1]);
                _jptween.enabled = true;
            }
        }

        /// <summary>
        /// Polled by InvokeRepeating while the race runs. It shows the seconds left until
        /// TimeStampIngameEnd against the server-adjusted clock, padded to two digits, so 7 shows
        /// as "07" and -7 as "-07".
        /// </summary>
        private void UpdateWaitingTimer()
        {
            if(null == _waitingTimeLabel) { return; }
            int time = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().TimeStampIngameEnd - GameTime.instance.GetAdjustTime();
            _waitingTextLabel.text = _waitingTextLabel.text;
            _waitingTimeLabel.text = time.ToString("D2");

        }

        /// <summary>
        /// Records a trace point, then opens the evaluation sub-scene only if the current scene has
        /// one.
        /// </summary>
        private void ShowEvaluation()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MJLOBBY_SHOW_EVALUATION, null);
            if (null != SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("evaluation"))
            {
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("evaluation", true);
            }
        }

        /// <summary>
        /// Subscribes for the ranking reply before sending the request, so a fast reply is not
        /// missed. The static flag is set immediately, which means the request is not repeated even
        /// if no reply ever comes.
        /// </summary>
        private void ShowRanking()
        {
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.AddListener(RankingEvent.UPDATE_RANKING_POPUPDATA, new Action<RankingEvent>(OnReplyGetPopupData));
            PanelRanking.SetForOpenPopupInDerbyBet();
            PanelRanking.RequestRankingPopupData();

            _openedRank = true;
        }
        /// <summary>
        /// One-shot reply handler. It releases the "RankingRpc" lock and unsubscribes itself, then
        /// opens the ranking sub-scene, or logs a warning when the current scene has none.
        /// </summary>
        private void OnReplyGetPopupData(RankingEvent e)
        {
            SingletonBase<LockManager>.Instance.UnlockAll("RankingRpc");

            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.RemoveListener(RankingEvent.UPDATE_RANKING_POPUPDATA, new Action<RankingEvent>(OnReplyGetPopupData));

            if (null != SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("ranking"))
            {
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("ranking", true);
            }
            else
            {
                Log.Warn("scene({0}) doesn't have subscene({1})", SingletonBase<SceneManager>.Instance.CurScene.SceneName, "ranking");
            }
        }

        #endregion Private Member Function

    }
}
