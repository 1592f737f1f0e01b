/*
 * Drives the slot lobby screen, which shows two jackpot amounts, a horizontal strip of machines
 * with a slider and arrow buttons, and a button that either resumes a kept machine or asks for
 * automatic seating. Enabling the panel runs Init, which caches the Slot1Data, draws everything
 * once and subscribes to its events; disabling runs End, which unsubscribes them. The slider
 * writes the static CurrentMachineNo, and OnPanelUpdate turns a change of it into at most one
 * machine page request per second. Entering a game goes through a Lua call with a JSON sign-in
 * message, and lobby popups are shown one at a time through a shared queue.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using TitanUtil;
using Newtonsoft.Json;
using Game.Common;
using Game.RpcImplement;
using Game.Project;
using Game.Project.Player;
using Game.Project.Manager;
using Game.Form.Table;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Asset;
using Game.Core.Util;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Gui.Component;
using Game.Project.Definition;

/// <summary>
/// PanelSlot1Lobby主要功能：
///     1. slot1的入口介面，包含jp的顯示以及選台的入口。
///     
///     預設這個Panel內的UI 皆為互動UI，並不做 EnableLock & DisableLock
/// </summary>
namespace Game.Gui.Panel
{
    public class PanelSlot1Lobby : PanelBase
    {
        /// <summary>
        /// Machine the strip points at. OnUpdateMachineNumber writes it, and PanelSlot1MachineInfo
        /// also reads it to place its list. A value of 0 keeps OnPanelUpdate from requesting any
        /// page.
        /// </summary>
        public static int CurrentMachineNo = 1;

        const string BTN_BG_BLUE = "btn_1";
        const string BTN_BG_PURPLE = "btn_2";
        /// <summary>
        /// Minimum number of seconds between two page requests in OnPanelUpdate.
        /// </summary>
        const float _sendInterval = 1.0f;

        #region 預設欄位
        [SerializeField]
        private UIPlayTween _playTween = null;
        [SerializeField]
        private UjScrollView _scrollView = null;
        [SerializeField]
        private UILabel _jp1MoneyLabel = null;
        [SerializeField]
        private UILabel _jp2MoneyLabel = null;
        [SerializeField]
        private UILabel _machineNumberLabel = null;
        [SerializeField]
        private UILabel _matchLabel = null;
        [SerializeField]
        private UIButton _autoMatchBtn = null;
        [SerializeField]
        private UIButton _scrollLeftBtn = null;
        [SerializeField]
        private UIButton _scrollRightBtn = null;
        [SerializeField]
        private UISlider _scrollValue = null;

        /// <summary>
        /// Outline colours for the match label: the first for the automatic seating text, the
        /// second while a machine is kept.
        /// </summary>
        Color BTN_AUTO_MATCH_EFFECT_COLOR = new Color(0.196f, 0.04f, 0.42f);
        Color BTN_KEEP_EFFECT_COLOR = new Color(0.04f, 0.247f, 0.839f);

        /// <summary>
        /// Cached in Init. End removes listeners from this same instance, so it must be set before
        /// End runs.
        /// </summary>
        Slot1Data _dataBase;

        #endregion

        #region 建構子
        public PanelSlot1Lobby()
        {
        }
        #endregion

        #region PanelBase Methods
        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
            Init();
        }

        protected override void OnPanelDisable()
        {
            End();
        }

        /// <summary>
        /// Time of the last throttle pass. Init sets it to now, so the first page request comes at
        /// least one second after the panel opens.
        /// </summary>
        float _lastSendTime;
        /// <summary>
        /// Machine number of the last page request, so the same position is not requested twice in
        /// a row.
        /// </summary>
        int _oldMachineNo;
        protected override void OnPanelUpdate()
        {
            // The check runs at most once per interval. A change made in between is picked up on
            // the next pass.
            if (_lastSendTime + _sendInterval < Time.time)
            {
                // A request goes out only when the strip has moved to a different machine since
                // the last one. With the starting values 1 and 0, the first pass sends a request.
                if (CurrentMachineNo != 0 && CurrentMachineNo != _oldMachineNo)
                {
                    int perPage = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().CountPerPage;
                    // Pages are counted from 1. With 20 per page, machines 1 to 20 give page 1 and
                    // machine 21 gives page 2, because machine numbers are counted from 1 before
                    // integer division.
                    int page = (CurrentMachineNo - 1) / perPage + 1;

                    // 請求機台前，先更新舊值做比對
                    _oldMachineNo = CurrentMachineNo;

                    RpcSender.MachineDataList((uint)page);
                }

                // The timer restarts on every pass, whether or not a request was sent.
                _lastSendTime = Time.time;
            }
        }

        protected override void OnPanelDestroy()
        {
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Plays the forward tween. cb runs once the tween has finished.
        /// </summary>
        public void Show(Action cb = null)
        {
            PlayTween(true, cb);
        }

        public void Hide(Action cb = null)
        {
            PlayTween(false, cb);
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Plays the show (group 0) or hide (group 1) tweens of one UIPlayTween. The finish
        /// callback is added as one-shot, so each call leaves at most one callback behind. On hide,
        /// that callback deactivates the panel before it calls finishCb.
        /// </summary>
        private void PlayTween(bool forward, Action finishCb = null)
        {
            if (_playTween == null)
            {
                Log.Warn("_playTween is null.");
                return;
            }

            _playTween.tweenGroup = forward ? 0 : 1;

            if (finishCb != null)
            {
                EventDelegate.Add(_playTween.onFinished, new EventDelegate.Callback(() =>
                {
                    if (!forward)
                    {
                        SetActive(false);
                    }
                    finishCb();
                }), true);
            }

            if (forward)
            {
                // The panel is activated before the tween starts, so the show tween plays on an
                // active object.
                SetActive(true);
            }

            _playTween.Play(true);
        }

        /// <summary>
        /// Queues the lobby popups and then starts the queue. Lucky deposit is queued first when
        /// CheckLuckyDeposit holds, and ranking second.
        /// </summary>
        void InitPopup()
        {
            // check: lucky depisit
            if (SingletonBase<LuckyDeposit>.Instance.CheckLuckyDeposit())
            {
                EventDelegate.Callback ecb = delegate ()
                {
                    // 若 lucky deposit有開啟，即為開啟中，否則(內部判斷)為停用狀態。皆不做handle處理.
                    SingletonBase<LuckyDeposit>.Instance.ShowLuckyDeposit();
                };
                SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Enqueue(ecb);
            }
            // check: ranking
            if (!PanelRanking.Slot1Showed && SingletonBase<DefineValue>.Instance.GetRankingEnabled())
            {
                // The flag is set when the popup is queued, not when it is shown. While the flag
                // stays true, reopening the lobby never queues ranking again.
                PanelRanking.Slot1Showed = true;
                EventDelegate.Callback ecb = delegate ()
                {
                    ShowRanking();
                };
                SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Enqueue(ecb);
            }

            // ProcessQueue shows the queued popups. OnPopupClosed clears Processing and calls it
            // again to move on to the next popup.
            SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.ProcessQueue();
        }

        /// <summary>
        /// This handler is subscribed in Init and removed in End, so the queue only advances while
        /// the lobby is enabled.
        /// </summary>
        void OnPopupClosed(Slot1LobbyPopupEvent e)
        {
            SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Processing = false;
            SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.ProcessQueue();
        }

        private void ShowRanking()
        {
            // The listener is added before the request so the reply is not missed.
            // OnReplyGetPopupData removes it again.
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.AddListener((int)RankingEventType.GetPopupData, OnReplyGetPopupData);
            PanelRanking.SetForOpenPopupInSlot1Lobby();
            PanelRanking.RequestRankingPopupData();
        }

        /// <summary>
        /// Builds the sign-in message for the Lua scene call. Type 1 with machine 12 gives
        /// {"sign_in_type":1,"machine_no":12}. Any other type carries no machine number, for
        /// example {"sign_in_type":2}.
        /// </summary>
        void SignIn(int signInType, int machineNo = 0)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("sign_in_type", signInType);
            if (signInType == 1)
            {//keeping
                values.Add("machine_no", machineNo);
            }
            string signJson = JsonConvert.SerializeObject(values);
            HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "enter_game", signJson);
        }

        /// <summary>
        /// return true is complete.
        /// </summary>
        /// <returns></returns>
        bool ShowUseTicketMsg()
        {
            // Returns true when the player holds a ticket with spins left. In that case a message
            // box is shown, and ShowTicketMsgOrPopup skips the popups.
            Slot1Data slot1 = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>();
            if (slot1.Ticket != null && slot1.Ticket.spinTimes > 0)
            {
                string msg = DefString.GetString(3069);
                Action okCb = delegate ()
                {
                    // The keeping state is read when OK is pressed, not when the box opens. A
                    // keeping that runs out in between therefore leads to a type 2 sign-in.
                    if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().KeepingData.endTime > GameTime.instance.GetAdjustTime())
                    {//有keeping，進keeping機台
                        SignIn(1, SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().KeepingData.machineID);
                    }
                    else
                    {//沒keeping，從第一台開始進機台
                        SignIn(2);
                    }
                };
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(msg, 2.0f, okCb);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The ticket message takes precedence. Popups run only when no ticket message was shown.
        /// </summary>
        public void ShowTicketMsgOrPopup()
        {
            bool successA = ShowUseTicketMsg();
            if (!successA)
            {
                InitPopup();
            }
        }

        #region Init & Ends
        /// <summary>
        /// Order matters here: _dataBase must be set before the jackpot and button refreshes read
        /// it. Each event subscription is guarded by HasListener, so repeated enable cycles never
        /// register a handler twice.
        /// </summary>
        void Init()
        {
            _dataBase = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>();

            _lastSendTime = Time.time;

            InitScrollView();
            OnUpdateJp1Money();
            OnUpdateJp2Money();
            OnUpdateMatchButton();
            // onClick is assigned, not added, so running Init again replaces the handler. End sets
            // it back to null.
            _autoMatchBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnEnterClick;
            _scrollLeftBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnScrollLeftClick;
            _scrollRightBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnScrollRightClick;

            if (!_dataBase.Event.HasListener((int)Slot1EventType.UpdateJpToLobby, OnUpdateJp1Money))
            {
                _dataBase.Event.AddListener((int)Slot1EventType.UpdateJpToLobby, OnUpdateJp1Money);
            }
            if (!_dataBase.Event.HasListener((int)Slot1EventType.UpdateJp2ToLobby, OnUpdateJp2Money))
            {
                _dataBase.Event.AddListener((int)Slot1EventType.UpdateJp2ToLobby, OnUpdateJp2Money);
            }

            // The auto-match event refreshes both the button and the strip, so this event also
            // rebuilds the machine list.
            if (!_dataBase.Event.HasListener((int)Slot1EventType.UpdateAutoMatchBtn, OnUpdateMatchButton))
            {
                _dataBase.Event.AddListener((int)Slot1EventType.UpdateAutoMatchBtn, OnUpdateMatchButton);
            }

            if (!_dataBase.Event.HasListener((int)Slot1EventType.UpdateAutoMatchBtn, InitScrollView))
            {
                _dataBase.Event.AddListener((int)Slot1EventType.UpdateAutoMatchBtn, InitScrollView);
            }

            if (!_dataBase.Event.HasListener((int)Slot1EventType.LobbyReconnect, OnLobbyReconnect))
            {
                _dataBase.Event.AddListener((int)Slot1EventType.LobbyReconnect, OnLobbyReconnect);
            }

            if (!_dataBase.Event.HasListener((int)Slot1EventType.SwitchRoom, OnLobbySwitchRoom))
            {
                _dataBase.Event.AddListener((int)Slot1EventType.SwitchRoom, OnLobbySwitchRoom);
            }

            // End never removes this slider handler, so the empty-list check keeps it to one
            // registration.
            if (_scrollValue.onChange.Count == 0)
            {
                EventDelegate.Add(_scrollValue.onChange, OnUpdateMachineNumber);
            }
            
            // Depsoit init
            if (Time.time > SceneGlobal.DepositCheckTimer + SceneGlobal.DepositCheckCD)
            {
                // The static SceneGlobal timer throttles this request across panels. It is sent
                // only when DepositCheckCD seconds have passed since the last one.
                SingletonBase<BillingManager>.Instance.RequestInitDeposit();
                SceneGlobal.DepositCheckTimer = Time.time;
            }

            // add listener (用以觸發跳窗, i.e. lucky deposit)
            if (!SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Event.HasListener((int)Slot1LobbyPopupEventType.PopupClosed, OnPopupClosed))
            {
                SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Event.AddListener((int)Slot1LobbyPopupEventType.PopupClosed, OnPopupClosed);
            }
        }

        /// <summary>
        /// Undoes the subscriptions and click handlers that Init set up. The popup listener is
        /// removed only if it is present.
        /// </summary>
        void End()
        {
            _dataBase.Event.RemoveListener((int)Slot1EventType.UpdateJpToLobby, OnUpdateJp1Money);
            _dataBase.Event.RemoveListener((int)Slot1EventType.UpdateJp2ToLobby, OnUpdateJp2Money);
            _dataBase.Event.RemoveListener((int)Slot1EventType.UpdateAutoMatchBtn, OnUpdateMatchButton);
            _dataBase.Event.RemoveListener((int)Slot1EventType.UpdateAutoMatchBtn, InitScrollView);
            _dataBase.Event.RemoveListener((int)Slot1EventType.LobbyReconnect, OnLobbyReconnect);
            _dataBase.Event.RemoveListener((int)Slot1EventType.SwitchRoom, OnLobbySwitchRoom);
            _autoMatchBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
            _scrollLeftBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
            _scrollRightBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;

            if (SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Event.HasListener((int)Slot1LobbyPopupEventType.PopupClosed, OnPopupClosed))
            {
                SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Event.RemoveListener((int)Slot1LobbyPopupEventType.PopupClosed, OnPopupClosed);
            }
        }
        #endregion

        private void OnLobbyReconnect(Slot1Event e = null)
        {
            Log.Debug("LobbyReconnect.");
        }

        /// <summary>
        /// On a room switch the panel slides in again and, after the tween, shows the ticket
        /// message or the popups.
        /// </summary>
        private void OnLobbySwitchRoom(Slot1Event e = null)
        {
            Show(ShowTicketMsgOrPopup);
        }
        #region Scrollview相關

        /// <summary>
        /// Set after the first build. From then on InitScrollView rebuilds the content without
        /// shifting the strip to the focus machine.
        /// </summary>
        bool _scrollviewReady = false;
        private void InitScrollView(Slot1Event e = null)
        {
            if (_scrollView == null)
            {
                return;
            }

            _scrollView.Reposition(null);
            int focusId = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().FocusMachineID;
            // ScrollView item注入方法，且最前面兩顆須是空物件
            if (focusId < 3)
            {
                focusId = 3;
            }
            // Move to focusMachineID
            if (!_scrollviewReady)
            {
                // Moves the content left and the clip window right by the same distance of
                // (focusId - 3) cells, so focusId 3 means no shift. For example, focusId 7 with
                // cellWidth 200 moves the content 800 to the left and the clip offset 800 to the
                // right.
                float move = _scrollView.transform.localPosition.x - (focusId - (3)) * _scrollView.cellWidth;
                _scrollView.transform.localPosition = new Vector3(move, _scrollView.transform.localPosition.y, _scrollView.transform.localPosition.z);

                move = _scrollView.panel.clipOffset.x + (focusId - (3)) * _scrollView.cellWidth;
                _scrollView.panel.clipOffset = new Vector2(move, _scrollView.panel.clipOffset.y);
            }
            // Creates one item per machine, and each item fills itself from its index.
            _scrollView.SetContent<GridItemSlot1Machine>(SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().MachineSum, (obj, idx) =>
            {
                obj.OnUpdateItem(idx);
            }, true/*is reset to zero*/);

            _scrollviewReady = true;
        }
        #endregion

        #region 更新

        /// <summary>
        /// 更新大獎金額
        /// </summary>
        private void OnUpdateJp1Money(Slot1Event e = null)
        {
            if (_jp1MoneyLabel == null)
            {
                Log.Warn("_jp1MoneyLabel is null.");
                return;
            }

            // The long amount is converted to double for TurnScrollValue, which animates the label
            // towards it over 2 seconds.
            long currentJp1Money = _dataBase.Jp1Money;
            double number = Convert.ToDouble(currentJp1Money);
            _jp1MoneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue(number, 2.0f, true);
        }

        /// <summary>
        /// 更新小獎金額
        /// </summary>
        private void OnUpdateJp2Money(Slot1Event e = null)
        {
            if (_jp2MoneyLabel == null)
            {
                Log.Warn("_jp2MoneyLabel is null.");
                return;
            }

            // Same as the first jackpot, applied to the second amount.
            long currentJp2Money = _dataBase.Jp2Money;
            double number = Convert.ToDouble(currentJp2Money);
            _jp2MoneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue(number, 2.0f, true);
        }

        /// <summary>
        /// 更新自动配台按钮
        /// </summary>
        private void OnUpdateMatchButton(Slot1Event e = null)
        {
            if (_autoMatchBtn == null)
            {
                Log.Warn("_autoMatchBtn is null.");
                return;
            }

            // Every child sprite of the button gets the same background.
            UISprite[] sprites = _autoMatchBtn.GetComponentsInChildren<UISprite>();
            // While keeping is active, the label counts down: OnUpdateMatchLabel is invoked by
            // name every second. Renaming that method stops the countdown without any compile
            // error.
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().KeepingData.endTime > GameTime.instance.GetAdjustTime())
            {
                // 更换背景颜色
                for (int i = 0; i < sprites.Length; i++)
                {
                    sprites[i].spriteName = BTN_BG_BLUE;
                }

                // 時間改變
                InvokeRepeating("OnUpdateMatchLabel", 1.0f, 1.0f);
            }
            else
            {
                // 更换背景颜色
                for (int i = 0; i < sprites.Length; i++)
                {
                    sprites[i].spriteName = BTN_BG_PURPLE;
                }

                //// 既未keep, 則button不進行timer運作.
                CancelInvoke("OnUpdateMatchLabel");
            }

            // Updates the label at once, without waiting for the first repeat.
            OnUpdateMatchLabel();
        }

        private void OnUpdateMatchLabel()
        {
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().KeepingData.endTime > GameTime.instance.GetAdjustTime())
            {
                slot1_keeping_data keepingData = _dataBase.KeepingData;

                // 转换时间
                int adjustTime = GameTime.instance.GetAdjustTime();
                // Remaining seconds until the keeping ends. For example, an end time of 1000 and
                // an adjusted time of 940 give 60, which SecConvertToTimeString then formats.
                int lastTime = (int)keepingData.endTime - adjustTime;
                string remainingTime = GameTime.instance.SecConvertToTimeString(lastTime, 3);

                // 顯示keeping文字
                _matchLabel.effectColor = BTN_KEEP_EFFECT_COLOR;
                // The text format takes the kept machine number and the remaining time.
                _matchLabel.text = string.Format(DefString.GetString((int)eText.Btn_keepinf), keepingData.machineID, remainingTime);
            }
            else
            {
                // 顯示配台文字
                _matchLabel.effectColor = BTN_AUTO_MATCH_EFFECT_COLOR;
                _matchLabel.text = string.Format(DefString.GetString((int)eText.BtnAutoMatch));
            }
        }

		#region 机台移动显示


        /// <summary>
        /// 更新右下角机台编号
        /// </summary>
        private void OnUpdateMachineNumber()
        {
            if (_machineNumberLabel == null)
            {
                return;
            }
            // Maps the slider value 0..1 to a position. With 25 machines the range is 20 steps of
            // 0.05, so a value of 0.525 gives ceil(10.5) + 1 = 12, and a value of 0 gives 1. With
            // 5 or fewer machines the step is 1, so the result is only 1 or 2.
            int tmpMacNum = 1;

            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().MachineSum > 5)
            {
                tmpMacNum = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().MachineSum - 5;
            }

            float fTmpMacNum = (float)1 / (float)tmpMacNum;
            int floorNum = Mathf.CeilToInt(_scrollValue.value / fTmpMacNum) + 1;
            _machineNumberLabel.text = string.Format(DefString.GetString((int)eText.Slot1MachineNoXX), floorNum, SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().MachineSum);

            // Stores a number two above the shown position. In the example above CurrentMachineNo
            // becomes 14, and OnPanelUpdate turns that into a page request.
            CurrentMachineNo = floorNum + 2;

            // Check Value.
            if (_scrollValue.value == 0)
            {
                // The arrows hide at the ends of the slider: left at value 0, right at value 1,
                // and both are shown in between.
                _scrollLeftBtn.gameObject.SetActive(false);
                _scrollRightBtn.gameObject.SetActive(true);
            }
            else if (_scrollValue.value == 1)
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

		#endregion
        #endregion
        #endregion

        #region 點擊事件 && 手勢方向
        /// <summary>
        /// Static, so it reads all state through singletons. It logs a trace point, then sends the
        /// same message SignIn builds for the current keeping state.
        /// </summary>
        private static void OnBtnEnterClick(GameObject go)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_SLOT1LOBBY_AUTO_ENTER_BTN);

            Dictionary<string, object> values = new Dictionary<string, object>();
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().KeepingData.endTime > GameTime.instance.GetAdjustTime())
            {//有keeping，進keeping機台
                int machine = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().KeepingData.machineID;
                values.Add("sign_in_type", 1);
                values.Add("machine_no", machine);
            }
            else
            {//沒keeping，從第一台開始進機台
                values.Add("sign_in_type", 2);
            }
            string signJson = JsonConvert.SerializeObject(values);
            HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "enter_game", signJson);
        }

        /// <summary>
        /// 向左捲動
        /// </summary>
        /// <param name="go"></param>
        void OnBtnScrollLeftClick(GameObject go)
        {
            // The left and right arrows scroll by the same amount in opposite directions.
            _scrollView.Scroll(-10.573999f);
        }

        void OnBtnScrollRightClick(GameObject go)
        {
            _scrollView.Scroll(10.573999f);
        }

        /// <summary>
        /// Ranking Popup
        /// </summary>
        void OnReplyGetPopupData(RankingEvent e)
        {
            // recover ui lock
            SingletonBase<LockManager>.Instance.UnlockAll("RankingRpc");

            // Removing the listener here makes each ShowRanking call handle exactly one reply.
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.RemoveListener((int)RankingEventType.GetPopupData, OnReplyGetPopupData);
            // Switches to the ranking sub-scene only if the current scene has one. Otherwise it
            // logs a warning and shows nothing.
            if (SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("ranking") != null)
            {
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("ranking", true);
            }
            else
            {
                Log.Warn("scene({0}) doesn't have subscene({1})", SingletonBase<SceneManager>.Instance.CurScene.SceneName, "ranking");
            }
        }
        #endregion

        #region Function for Lua
        public object Lua_VarGetter(string varName)
        {
            // Exposes no variables to Lua; every name yields null.
            return null;
        }

        public void Lua_FuncCall(string funcName, params object[] obj)
        {
        }
        #endregion
    }
}
