/*
 * Drives the game lobby panel, which shows one button per platform game and runs a queue of
 * start-up popups; the file also defines an event type that carries photo-panel codes. On each
 * enable, the panel subscribes to platform, popup and bankruptcy events and rebuilds the game
 * buttons from the platform list in the player data. Once the scene has finished loading, it plays
 * the show tween, and the tween's finish builds the popup queue. The queue advances from
 * OnPopupClosed, which clears the manager's Processing flag and calls ProcessQueue again. Game
 * buttons switch the platform, first downloading that game's split asset bundle behind the loading
 * bar when the check reports it is not yet downloaded.
 */
using Game.Common;
using Game.Conf;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.Event;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project.Player.GamePlatform;
using System;
using System.Collections.Generic;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Panel
{
    public sealed class PanelPhotoEvent : EventBase
    {
        /// <summary>
        /// Leaves paramsList null; only the params constructor fills it.
        /// </summary>
        public PanelPhotoEvent()
        {
        }
        /// <summary>
        /// The array is stored as passed, so a caller that calls this with no arguments gets an
        /// empty array rather than null.
        /// </summary>
        public PanelPhotoEvent(params object[] list)
        {
            paramsList = list;
        }
        /// <summary>
        /// Read-only outside the class, so the parameters are fixed once the event is built.
        /// </summary>
        public object[] paramsList
        {
            get;
            private set;
        }

        /// <summary>What the photo scene listens for (PanelPhotoEventType values).</summary>
        public static class EventType
        {
            public const int ZoomIn = PanelPhotoEventType.ROLEZOOMIN;
            public const int ZoomOut = PanelPhotoEventType.ROLEZOOMOUT;
            public const int TurnRight = PanelPhotoEventType.ROLETURNRIGHT;
            public const int TurnLeft = PanelPhotoEventType.ROLETURNLEFT;
            public const int CameraChange = PanelPhotoEventType.CAMERACHANGE;
            public const int TakePic = PanelPhotoEventType.TAKEPIC;
            public const int RoleNext = PanelPhotoEventType.ROLENEXT;
            public const int RolePevious = PanelPhotoEventType.ROLEPREVIOUS;
            public const int Share = PanelPhotoEventType.SHARE;
            public const int Album = PanelPhotoEventType.ALBUM;
            public const int CameraBack = PanelPhotoEventType.CAMERA_BACK;
            public const int InitCamera = PanelPhotoEventType.CAMERA_BTN;
        }

        /// <summary>What the photo panel raises: the camera, its way back, and the camera's buttons, which PanelPhoto
        /// sends in the order of UiPhotoCamera's codes (0 zoom in ... 9 album), so each is the scene's event of that code.</summary>
        public static class Func
        {
            public const int GOTO_PHOTO = EventType.InitCamera;
            public const int CAMERA_BACK = EventType.CameraBack;
            public const int TAKE_PHOTO = EventType.ZoomIn;
            public const int SHOW_UI = EventType.ZoomOut;
            public const int HIDE_UI = EventType.TurnRight;
            public const int RESET_ROTATION = EventType.TurnLeft;
            public const int ADJUST_ROTATION = EventType.CameraChange;
            public const int INITIAL_CAMERA = EventType.TakePic;
            public const int SCREEN_CHANGE = EventType.RoleNext;
            public const int TOOGLE_UI = EventType.RolePevious;
            public const int OPEN_DISTANCE = EventType.Share;
            public const int LIGHT_SWITCH = EventType.Album;
        }
    }

    /// <summary>
    /// 遊戲大廳
    /// </summary>
    public class PanelPlatformLobby: PanelBase
    {
        /// <summary>
        /// The item count the looping rule in InitScrollView compares against: with 2 or fewer
        /// active games, or exactly 3, the scroll view does not loop; with 4 or more, it does.
        /// </summary>
        private const int minItemCount = 4;

        /// <summary>
        /// 可拖至左右各一格，point== 0 大廳遊戲icon會無法顯示
        /// </summary>
        [SerializeField] private UjScrollView _scrollView;

        /// <summary>
        /// Group 0 is played to show the panel and group 1 otherwise; its onFinished list is where
        /// PlayTweener attaches InitPopup and the caller's callback.
        /// </summary>
        [SerializeField] private UIPlayTween _uiPlayTween;
        /// <summary>
        /// Set up in the inspector, one entry per game button; an entry whose button object is
        /// empty is skipped by every loop in this class.
        /// </summary>
        [SerializeField] BtnPlatformGame[] _btnSetting;

        /// <summary>
        /// Receives a countdown reset on every Init and on every bankruptcy-protect reply, and
        /// sends its request while the popup queue is built.
        /// </summary>
        [SerializeField] UiLobbyBankruptcyProtect _uiBankruptcyProtect;

        #region Unity events
        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {

        }

        /// <summary>
        /// Each time the lobby shows: the listeners, the game buttons from the platform data, and
        /// the show tween, which then starts the popup queue and the system notice check. The
        /// enable of the panel's hidden load, while the scene is still loading, is not a show.
        /// </summary>
        protected override void OnPanelEnable()
        {
            // The three listeners added here are removed one for one in OnPanelDisable, so each
            // enable and disable pair stays balanced.
            SingletonBase<PlayerData>.Instance.GamePlatform.Event.AddListener(GamePlatformEventType.UpdatePlatformInfo, OnUpdateGameList);
            SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Event.AddListener(PlatformLobbyPopupEventType.PopupClosed, OnPopupClosed);
            SingletonBase<PlayerData>.Instance.BankruptcyProtect.Event.AddListener(BankruptcyProtectEventType.ReplyBankruptcyProtect, ReplyBankruptcyProtect);

            // The buttons are rebuilt even during the scene's hidden load, so the list is ready
            // before the panel is ever shown.
            Init();
            // Below full progress, the return skips the tween, which means neither the popup queue
            // nor the system notice check runs for this enable.
            if (SingletonBase<SceneManager>.Instance.CurScene.Progress < 1f)
            {
                return;
            }
            // The forward tween first queues InitPopup on finish; the system notice check is added
            // after it, so it runs once the popup queue has been built.
            PlayTweener(true, delegate ()
            {
                SingletonBase<PlayerData>.Instance.SystemNotice.Check();
            });
        }

        protected override void OnPanelDisable()
        {
            // Mirrors the three AddListener calls in OnPanelEnable with the same handlers.
            SingletonBase<PlayerData>.Instance.GamePlatform.Event.RemoveListener(GamePlatformEventType.UpdatePlatformInfo, OnUpdateGameList);
            SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Event.RemoveListener(PlatformLobbyPopupEventType.PopupClosed, OnPopupClosed);
            SingletonBase<PlayerData>.Instance.BankruptcyProtect.Event.RemoveListener(BankruptcyProtectEventType.ReplyBankruptcyProtect, ReplyBankruptcyProtect);
        }

        protected override void OnPanelUpdate()
        {

        }

        protected override void OnPanelDestroy()
        {

        }
        #endregion

        #region InitPopup
        /// <summary>
        /// Builds the queue of start-up popups and then runs it once. The order of the Enqueue
        /// calls below is the order the player sees them: daily reward, store deposit, bankruptcy
        /// aid, VIP certificate, events, PRINODOR deposit, new titles.
        /// </summary>
        private void InitPopup()
        {
            // Read once here; the billing type chooses which of the two deposit branches below can
            // enqueue.
            ConfigBilling billingCfg = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigBilling>();

            //每日簽到
            List<DailyRewardData> sortDailyRewardDatas = SingletonBase<PlayerData>.Instance.DailyReward.GetSortDailyRewardData();

            // An empty reward list logs the year and month and enqueues no daily popup; a
            // non-empty list enqueues one only once the adjusted time reaches NextGetRewardTime.
            if (sortDailyRewardDatas.Count != 0)
            {
                if (GameTime.instance.GetAdjustTime() >= SingletonBase<PlayerData>.Instance.DailyReward.NextGetRewardTime)
                {
                    // Each callback only opens its sub-scene when the queue runs it, not while the
                    // queue is being built.
                    EventDelegate.Callback callback = delegate ()
                    {
                        SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("dailyReward", true);
                    };

                    SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Enqueue(callback);
                }
            }
            else
            {
                Log.Error("Daily reward data is not exist![year:{0}, month:{1}]", SingletonBase<PlayerData>.Instance.DailyReward.Year, SingletonBase<PlayerData>.Instance.DailyReward.Month);
            }

            // The OpenApp flag is set to 1 as soon as the popup is queued, not when it is shown,
            // so later calls in the same install skip it. Because one billing type cannot be both
            // Google/Apple and UJPlatform, at most one of the two deposit branches enqueues per
            // call.
            if (billingCfg.BillingType == BillingType.Google || billingCfg.BillingType == BillingType.Apple)
            {
                //本次遊戲的首次進入活動頁視窗
                if (ClientPrefs.OpenApp == 0)
                {
                    //代表已經有打開過
                    ClientPrefs.OpenApp = 1;

                    // Marks the deposit request as the automatic first-open one before
                    // RequestDeposit runs from the queued callback.
                    SingletonBase<DepositManager>.Instance.IsFirstOpenApp = true;
                    SingletonBase<DepositManager>.Instance.DepositShowType = DepositManager.ShowType.AUTO;

                    EventDelegate.Callback callback = delegate ()
                    {
                        SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PLATFORMLOBBY_SHOW_DEPOSIT, GameRuntime.APKVersion + "." + GameRuntime.ABVersion);
                        SingletonBase<DepositManager>.Instance.RequestDeposit();
                    };

                    SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Enqueue(callback);
                }
            }

            #region 破產保護
            // The request goes out right away while the queue is built; only the switch to the
            // bankruptcy sub-scene waits for its turn in the queue.
            if (GameFunc.CheckBankruptcyProtect())
            {
                _uiBankruptcyProtect.SendRequset();
                EventDelegate.Callback callback = delegate ()
                {
                    SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("bankruptcy", true);
                };
                SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Enqueue(callback);
            }
            #endregion

            //VIP證書
            if (SingletonBase<PlayerData>.Instance.Vip.ShowVipCertificate)
            {
                //頁面做完狀態調整後將旗標清掉
                SingletonBase<PlayerData>.Instance.Vip.ShowVipCertificate = false;

                // The flag was cleared above at queue time, so a second InitPopup before this
                // popup runs will not queue the certificate twice.
                EventDelegate.Callback callback = delegate ()
                {
                    SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("VipCertificate", true);
                };

                SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Enqueue(callback);
            }

            //進遊戲時進入每日活動頁面    
            if (ClientPrefs.OpenAppForEvent == 0)
            {
                // Set on queueing, like OpenApp, so the events page is queued once per stored flag
                // value; its sub-scene switch passes false where the others pass true.
                ClientPrefs.OpenAppForEvent = 1;

                EventDelegate.Callback callback = delegate ()
                {
                    SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("events", false);
                };

                SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Enqueue(callback);
            }

            //UJ儲值
            if (billingCfg.BillingType == BillingType.UJPlatform && ClientPrefs.OpenApp == 0)
            {
                //代表已經有打開過
                ClientPrefs.OpenApp = 1;

                SingletonBase<DepositManager>.Instance.IsFirstOpenApp = true;
                SingletonBase<DepositManager>.Instance.DepositShowType = DepositManager.ShowType.AUTO;

                EventDelegate.Callback callback = delegate ()
                {
                    SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PLATFORMLOBBY_SHOW_DEPOSIT, GameRuntime.APKVersion + "." + GameRuntime.ABVersion);

                    SingletonBase<DepositManager>.Instance.RequestDeposit();
                };

                SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Enqueue(callback);
            }

            // Queued only when the title popup has not been shown today and there is at least one
            // new title.
            if (SingletonBase<PlayerData>.Instance.TitleInfo.IsShowToday == 0 && SingletonBase<PlayerData>.Instance.TitleInfo.PlayerNewTitles.Count > 0)
            {
                EventDelegate.Callback callback = delegate ()
                {
                    SingletonBase<SceneGlobal>.Instance.PanelGetTitle.Show();
                };

                SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Enqueue(callback);
            }

            // Starts the queue after everything is enqueued; later entries are driven by
            // OnPopupClosed.
            SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.ProcessQueue();
        }

        /// <summary>
        /// Clearing Processing before ProcessQueue lets the manager start the next queued callback
        /// after each popup closes.
        /// </summary>
        private void OnPopupClosed(PlatformLobbyPopupEvent e)
        {
            SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Processing = false;
            SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.ProcessQueue();
        }
        #endregion

        private void Init()
        {
            // The buttons are rebuilt before the countdown is reset; OnUpdateGameList reuses this
            // same pair of steps.
            InitScrollView();

            _uiBankruptcyProtect.InitCountdown();
        }

        private void InitScrollView()
        {
            // The scroll view stays disabled while buttons are turned on and off and looping is
            // set, then it is re-enabled at the end.
            _scrollView.enabled = false;

            //平台設定
            List<uint> platform = SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformType();

            for (int i = 0; i < _btnSetting.Length; i++)
            {
                // Entries without a button object keep their old Enable value and are left out of
                // both loops.
                if (_btnSetting[i].BtnObject == null) { continue; }

                // A button is enabled only if its GameID is in the platform list the player data
                // returns; an empty list disables every button.
                if (platform.Contains(_btnSetting[i].GameID))
                {
                    _btnSetting[i].Enable = true;
                }
                else
                {
                    _btnSetting[i].Enable = false;
                }
            }

            #region Init Button
            int activeCnt = 0;
            for (int i = 0; i < _btnSetting.Length; i++)
            {
                if (_btnSetting[i].BtnObject == null) { continue; }

                if (_btnSetting[i].Enable)
                {
                    //顯示按鈕
                    _btnSetting[i].BtnObject.transform.parent.name = _btnSetting[i].BtnName;
                    // The parent holds the button, so hiding or showing the parent controls the
                    // whole card; its name is replaced by BtnName, such as "03_12".
                    _btnSetting[i].BtnObject.transform.parent.gameObject.SetActive(true);
                    _btnSetting[i].UiBehavior.UpdateItem(_btnSetting[i].GameID);
                    // The money-lock handler is set even when the game is closed, so a locked card
                    // can still react through OnMoneyLockClick.
                    _btnSetting[i].UiBehavior.onMoneyLockClick = OnMoneyLockClick;

                    //事件
                    _btnSetting[i].BtnObject.GetAddComponent<UJUIEventListener>().onClick = (_btnSetting[i].UiBehavior.IsOpen) ? _btnSetting[i].Onclick : null;

                    //計數加總
                    activeCnt++;
                }
                else
                {
                    //關閉按鈕
                    _btnSetting[i].BtnObject.transform.parent.gameObject.SetActive(false);

                    //移除事件
                    _btnSetting[i].BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
                }
            }
            #endregion

            #region Set looping
            // The count is compared against minItemCount, which is 4: with 0 to 2 active buttons,
            // 0 + 2 through 2 + 2 are all at most 4, so looping is off.
            if (activeCnt + 2 <= minItemCount)  // -1個開啟、-1（因-2部份玩家影片會跑版）
            {
                _scrollView.looping = false;
            }
            else if(activeCnt + 1 == minItemCount)  //-1個開啟
            {
                _scrollView.looping = false;
            }
            else
            {
                // Looping is on only with 4 or more active buttons.
                _scrollView.looping = true;
            }
            #endregion

            _scrollView.enabled = true;
        }
       
        #region Tween
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Only the forward play queues InitPopup, so the popup queue is built each time the
            // show tween finishes.
            if(isForward)
            {
                //將ui放入event
                EventDelegate.Callback onFinish = delegate ()
                {
                    InitPopup();
                };

                // Registered as one-shot in the NGUI EventDelegate list, so a handler runs on one
                // finish and does not pile up over repeated shows.
                EventDelegate.Add(_uiPlayTween.onFinished, onFinish, true);
            }

            if(finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            // Group 0 is the show tween and group 1 is the other direction; both play forward
            // through Play(true).
            _uiPlayTween.tweenGroup = (isForward) ? 0 : 1;
            _uiPlayTween.Play(true);
        }
        #endregion

        #region Reply
        /// <summary>
        /// Each server reply restarts the bankruptcy countdown from the refreshed player data.
        /// </summary>
        private void ReplyBankruptcyProtect(BankruptcyProtectEvent e)
        {
            _uiBankruptcyProtect.InitCountdown();
        }
        #endregion

        #region Other
        private void OnDownloadSplitAB(string gameName, Action CompleteCb = null)
        {
            // The loading bar covers the whole download. The completion callback runs only after
            // the bar has finished hiding, so the platform switch starts with the bar gone.
            SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.ShowLoading();

            SingletonBase<ABDownloadManager>.Instance.DownloadSplitAB(gameName, () => {

                SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.HideLoading(()=> {
                    if (CompleteCb != null)
                    {
                        CompleteCb();
                    }
                });

            });
        }
        #endregion

        #region Events
        private void OnMoneyLockClick(GameObject btn)
        {
            // The loop does not stop at the first match, so every entry whose QualifiedGroup is
            // the tapped object is handled.
            for (int i = 0; i < _btnSetting.Length; i++)
            {
                if (_btnSetting[i].BtnObject == null) { continue; }

                if (btn == _btnSetting[i].UiBehavior.QualifiedGroup)
                {
                    // A card whose platform info has isItemLimit equal to 1 opens just as a normal
                    // click would; any other value shows the deposit prompt for the missing gold.
                    if (SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(_btnSetting[i].GameID).isItemLimit == 1)
                    {
                        _btnSetting[i].Onclick(btn);
                    }
                    else
                    {
                        long moneyLimit = SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo(_btnSetting[i].GameID).moneyLimit;
                        long currGold = Convert.ToInt64(SingletonBase<PlayerData>.Instance.Info.Gold);
                        // The amount still needed: with a moneyLimit of 50000 and 32000 gold, the
                        // text is formatted with 18000.
                        long spendGold = moneyLimit - currGold;

                        string cotext = string.Format(DefString.GetString(3319), spendGold.ToString());

                        // Confirming the popup calls RequestDeposit directly.
                        SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MdPopup.ShowWithOwnUseMD(DefString.GetString(1103), cotext, SingletonBase<DepositManager>.Instance.RequestDeposit);
                    }
                }
            }
        }

        /// <summary>
        /// 後端判斷卡片是否開啟(開新遊戲 或 達到滿足拉回系統判斷)
        /// </summary>
        /// <param name="notuse"></param>
        private void OnUpdateGameList(object notuse)
        {
            // The event argument is ignored; the whole button list and countdown are rebuilt from
            // the current player data.
            Init();
        }
        #endregion

        #region Btn Events
        /// <summary>
        /// 顯示自己
        /// </summary>
        public void Show()
        {
            //當運行Lua時,不做Close()的動作
            if (ZENROTOR.RunLua)
            {
                return;
            }

            // The panel is activated before the tween plays, so the tween and its finish callbacks
            // run on a visible panel.
            SetActive(true);

            PlayTweener(true, delegate ()
            {
                //檢查系統通知
                SingletonBase<PlayerData>.Instance.SystemNotice.Check();
            });
        }

        /// <summary>
        /// 隱藏自己
        /// </summary>
        public void Hide()
        {
            //當運行Lua時,不做Close()的動作
            if (ZENROTOR.RunLua)
            {
                return;
            }

            SetActive(false);
        }

        public void OnBtnMjClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PLATFORMLOBBY_MJ_BTN_CLICK, null);

            // The switch happens either after the "lobby" bundle finishes downloading or at once
            // if it is already downloaded; the return keeps the switch from running twice.
            if (!SingletonBase<ABDownloadManager>.Instance.CheckIsDownloadSplit("lobby"))
            {
                OnDownloadSplitAB("lobby", delegate ()
                {
                    SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Mahjong);
                });
                return;
            }

            SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Mahjong);
        }

        public void OnBtnCutieSlot()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PLATFORMLOBBY_SLOT1_BTN_CLICK, null);

            Log.Debug("OnBtnCutieSlot");
            // Follows the same download-then-switch pattern as the mahjong button, using the
            // "slot1lobby" bundle and the Slot1 platform.
            if (!SingletonBase<ABDownloadManager>.Instance.CheckIsDownloadSplit("slot1lobby"))
            {
                OnDownloadSplitAB("slot1lobby", delegate ()
                {
                    SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Slot1);
                });
                return;
            }

            SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Slot1);
        }

        public void OnBtnFruitSlot()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PLATFORMLOBBY_SLOT2_BTN_CLICK, null);

            Log.Debug("OnBtnFruitSlot");
            // Follows the same pattern, using the "slot2lobby" bundle and the Slot2 platform.
            if (!SingletonBase<ABDownloadManager>.Instance.CheckIsDownloadSplit("slot2lobby"))
            {
                OnDownloadSplitAB("slot2lobby", delegate ()
                {
                    SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Slot2);
                });
                return;
            }

            SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Slot2);
        }

        public void OnBtnDerbyClick()
        {
            Log.Debug("OnBtnFruitSlot");
            // Follows the same pattern, using the "derbybet" bundle and the Derby platform; this
            // handler adds no trace log.
            if (!SingletonBase<ABDownloadManager>.Instance.CheckIsDownloadSplit("derbybet"))
            {
                OnDownloadSplitAB("derbybet", delegate ()
                {
                    SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Derby);
                });
                return;
            }

            SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Derby);
        }
        #endregion
    }

    /// <summary>
    /// 平台遊戲按鈕設定
    /// </summary>
    [Serializable]
    public class BtnPlatformGame
    {
        /// <summary>
        /// Compared with the platform list from the player data to decide whether the button is
        /// shown.
        /// </summary>
        [SerializeField] uint _gameID;
        /// <summary>
        /// Rewritten by every InitScrollView call, so the inspector value only matters for entries
        /// skipped for having no button object.
        /// </summary>
        [SerializeField] bool _enable;
        [SerializeField] GameObject _btnObject;
        /// <summary>
        /// Padded to two digits in BtnName; for example, a value of 3 with game 12 becomes "03_12".
        /// </summary>
        [SerializeField] uint _sortArg;
        [SerializeField] EventDelegate _onClick;


        public uint GameID
        {
            get { return _gameID; }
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
                
        public uint SortArg
        {
           get { return _sortArg; }
        }

        public string BtnName
        {
            // Values above 99 print with more than two digits.
            get { return string.Format("{0}_{1}", _sortArg.ToString("D2"), _gameID); }
        }

        public GridItemPlatformGame UiBehavior
        {
            // Fetched from the button object on every access, so an entry with no button object
            // must be skipped before reading this.
            get { return _btnObject.GetComponent<GridItemPlatformGame>(); }
        }

        public UJUIEventListener.VoidDelegate Onclick
        {
            // Each read builds a new delegate that ignores the clicked object and runs the
            // serialized EventDelegate.
            get { return (_go) => { _onClick.Execute(); }; }
        }
    }
}
