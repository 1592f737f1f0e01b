/*
 * Drives the title bar panel. It shows the player's nickname, gold and VIP rank, lays out and
 * wires the top, bottom and extra buttons, and keeps each button's remind badge current. Show
 * builds a name-to-button dictionary through Init and InitButtons. It then refreshes reminders,
 * starts the lucky-deposit and phone-verification countdowns, and plays the in tween after an
 * optional delay, while Hide plays the out tween. While the panel is enabled it listens to
 * player-data, chat, backpack, mission and friend events and routes them to the label setters or
 * to UpdateAllRemind. When ZENROTOR.RunLua is set, Show and Hide hand off to an HLuaBehaviour, and
 * the enable and disable hooks return early.
 */
using System.Collections.Generic;
using com.telveza.mars;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Player;
using UnityEngine;
using Game.Gui.Component;

namespace Game.Gui.Panel
{
    /// <summary>
    /// Show must run before any button lookup: _titleBarBtnDic is only created in InitButtons,
    /// which Show reaches through Init, and SetBtnEnable and UpdateAllRemind both read it.
    /// </summary>
    public class PanelTitleBar : PanelBase
    {
        #region Designer

        [SerializeField]
        private UILabel                _nickNameLabel;
        [SerializeField]
        private UILabel                _moneyLable;
        [SerializeField]
        private UILabel                _luckyDepositLabel;
        [SerializeField]
        private UILabel                _phoneIdentifyLable;
        [SerializeField]
        private UILabel                _vipLabel;

        [SerializeField]
        private GameObject             _phoneIdentifyTimer;
        [SerializeField]
        private GameObject             _friendshipGroup;
        
        [SerializeField]
        private UIPlayTween            _uiPlayTween;
        [SerializeField]
        private UIGrid                 _topGrid;
        [SerializeField]
        private UIGrid                 _bottomGrid;
        [SerializeField]
        private UISprite               _icon;

        [SerializeField]
        private UITitleBarBtn          _btnLuckyDeposit;
        [SerializeField]
        private UITitleBarBtn          _btnEventLink;
        [SerializeField]
        private UITitleBarBtn          _btnPhoneIdentify;
        [SerializeField]
        private UITitleBarBtn          _btnHome;

        /// <summary>
        /// _topBtns are laid out by _topGrid and switched per scene by the matching _btnSetting
        /// entry. Their BtnName values, like those of _bottomBtns, _otherBtns and _btnHome, must
        /// all differ, because InitButtons adds them to one dictionary with Add, which throws on a
        /// repeated key.
        /// </summary>
        [SerializeField]
        private UITitleBarBtn[]        _topBtns;
        [SerializeField]
        private UITitleBarBtn[]        _bottomBtns;
        /// <summary>
        /// _otherBtns get no grid layout; InitButtons shows or hides each one from its own Enable
        /// flag alone.
        /// </summary>
        [SerializeField]
        private UITitleBarBtn[]        _otherBtns;

        [SerializeField]
        private UiMarquee               _uiMarquee;
        [SerializeField]
        private UiLobbyCertificate      _uiLobbyCertificate;
        [SerializeField]
        private UiChatMessage           _uiChatMessage;

        /// <summary>
        /// One entry per scene name. SortTopButtons uses the first entry whose SceneName equals the
        /// current scene, and that entry's Enables list decides which top buttons stay on. A scene
        /// with no entry keeps each top button's existing Enable value.
        /// </summary>
        [SerializeField]
        private TopBtnShowSetting[]     _btnSetting;

        [SerializeField]
        private UISprite                _eventLinkIcon;

        [SerializeField]
        private GameObject              _titleObj;
        [SerializeField]
        private UISprite                _titleIcon;
        
        #endregion

        /// <summary>
        /// Name-to-button lookup, rebuilt on every Show. It holds the top, bottom and other buttons
        /// plus _btnHome, so the lucky-deposit, event-link and phone buttons are reached through
        /// their own fields unless they also appear in one of the arrays.
        /// </summary>
        private Dictionary<string, UITitleBarBtn> _titleBarBtnDic;
        /// <summary>
        /// Seconds left. Each PhoneIdentifyCountdown tick lowers it by one, and
        /// StopPhoneIdentifyCountdown resets it to 0.
        /// </summary>
        private int _phoneIdentifyCountdown = 0; //手機驗證碼倒數時間

        /// <summary>
        /// awake
        /// </summary>
        protected override void OnPanelAwake()
        {
        }

        /// <summary>
        /// start
        /// </summary>
        protected override void OnPanelStart()
        {
        }

        /// <summary>
        /// enable
        /// </summary>
        protected override void OnPanelEnable()
        {
            // With ZENROTOR.RunLua set, no listeners are registered here. This matches the early
            // return in OnPanelDisable, so adds and removes stay paired.
            if (ZENROTOR.RunLua)
            {
                return;
            }
            
            // Outside play mode the singletons below are not touched at all.
            if (!Application.isPlaying)
            {
                return;
            }

            //註冊事件
            SingletonBase<PlayerData>.Instance.Info.Event.AddListener(InfoEventType.RefreshGold, RefreshGold);
            // Gold, bonus and VIP events only update labels. Every reminder-related event below
            // goes to UpdateAllRemind, whose unused optional parameter lets one method serve as
            // the listener for all these event types.
            SingletonBase<PlayerData>.Instance.Info.Event.AddListener(InfoEventType.RefreshBonus, RefreshBonus);
            SingletonBase<PlayerData>.Instance.Info.Event.AddListener(InfoEventType.RefreshVip, RefreshVip);
            SingletonBase<PlayerData>.Instance.Info.Event.AddListener(InfoEventType.TitleMenu, OpenTilteMenu);
            SingletonBase<PlayerData>.Instance.Role.Event.AddListener(RoleEventType.CLOTHES_CHANGE, UpdateAllRemind);
            SingletonBase<PlayerData>.Instance.Message.Event.AddListener(MessageEventType.CountChange, UpdateAllRemind);
            SingletonBase<ChatManager>.Instance.Event.AddListener(ChatEventType.UpdatePrivateChatMessage, UpdateAllRemind);

            SingletonBase<PlayerData>.Instance.Backpack.Event.AddListener(Game.Project.Player.Backpack.BackpackEventType.NotifyItemAdd, UpdateAllRemind);
            SingletonBase<PlayerData>.Instance.DailyMission.Event.AddListener(DailyMissionEventType.MISSISON_COMPLETE, UpdateAllRemind);
            // The two friend reply listeners are added only when not already present, so repeated
            // enables do not register UpdateAllRemind twice for these events. The registrations
            // above have no such check.
            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.GET_REMIND_FLAG_REPLY, UpdateAllRemind))
            {
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.GET_REMIND_FLAG_REPLY, UpdateAllRemind);
            }
            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.GET_INVITATION_REMIND_REPLY, UpdateAllRemind))
            {
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.GET_INVITATION_REMIND_REPLY, UpdateAllRemind);
            }

            // Called after the friend reply listeners are attached, so if this leads to a
            // GET_INVITATION_REMIND_REPLY event, the badge refresh runs.
            SingletonBase<PlayerData>.Instance.PlayerFriend.CheckFriendInvitationRemind();

            // The marquee, lobby certificate and chat message widgets follow the panel's enable
            // state; OnPanelDisable hides them again.
            _uiMarquee.Show();
            _uiLobbyCertificate.Show();
            _uiChatMessage.Show();
        }

        /// <summary>
        /// disable
        /// </summary>
        protected override void OnPanelDisable()
        {
            // Mirrors the two early returns in OnPanelEnable, so listeners are removed only in the
            // cases where they were registered.
            if (ZENROTOR.RunLua)
            {
                return;
            }
            
            if (!Application.isPlaying)
            {
                return;
            }

            //註銷事件
            SingletonBase<PlayerData>.Instance.Info.Event.RemoveListener(InfoEventType.RefreshGold, RefreshGold);
            SingletonBase<PlayerData>.Instance.Info.Event.RemoveListener(InfoEventType.RefreshBonus, RefreshBonus);
            SingletonBase<PlayerData>.Instance.Info.Event.RemoveListener(InfoEventType.RefreshVip, RefreshVip);
            SingletonBase<PlayerData>.Instance.Info.Event.RemoveListener(InfoEventType.TitleMenu, OpenTilteMenu);
            SingletonBase<PlayerData>.Instance.Role.Event.RemoveListener(RoleEventType.CLOTHES_CHANGE, UpdateAllRemind);
            SingletonBase<PlayerData>.Instance.Message.Event.RemoveListener(MessageEventType.CountChange, UpdateAllRemind);
            SingletonBase<ChatManager>.Instance.Event.RemoveListener(ChatEventType.UpdatePrivateChatMessage, UpdateAllRemind);
            SingletonBase<PlayerData>.Instance.Backpack.Event.RemoveListener(Game.Project.Player.Backpack.BackpackEventType.NotifyItemAdd, UpdateAllRemind);

            // Removed without a HasListener check, which pairs with the guarded adds in
            // OnPanelEnable.
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.GET_REMIND_FLAG_REPLY, UpdateAllRemind);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.GET_INVITATION_REMIND_REPLY, UpdateAllRemind);

            SingletonBase<PlayerData>.Instance.DailyMission.Event.RemoveListener(DailyMissionEventType.MISSISON_COMPLETE, UpdateAllRemind);

            _uiMarquee.Hide();
            _uiLobbyCertificate.Hide();
            _uiChatMessage.Hide();
        }

        /// <summary>
        /// update
        /// </summary>
        protected override void OnPanelUpdate()
        {
            if (!Application.isPlaying)
            {
            }
        }

        /// <summary>
        /// panel destroy
        /// </summary>
        protected override void OnPanelDestroy()
        {                   
        }

        /// <summary>
        /// init player data
        /// </summary>
        private void Init()
        {
            // Labels are refilled from current player data on every Show, so values that changed
            // while the panel was hidden still appear. Later changes arrive through RefreshGold
            // and RefreshVip.
            SetNickname(SingletonBase<PlayerData>.Instance.Info.Nickname);
            SetMoney(SingletonBase<PlayerData>.Instance.Info.Gold);
            SetVip(SingletonBase<PlayerData>.Instance.Info.VipRank);

            InitButtons();
        }

        [ContextMenu("SortTopButton")]
        private void SortTopButtons()
        {
            // When run from the context menu outside play mode, only the grid is repositioned, and
            // the scene and server lookups below are skipped.
            if (!Application.isPlaying)
            {
                _topGrid.Reposition();
                return;
            }
            
            // Only the first setting that matches the current scene applies, because the break
            // ends the search. Example: if the match lists "store" and "item", every other top
            // button gets Enable false.
            for (int index = 0; index < _btnSetting.Length; index++)
            {
                if (_btnSetting[index].SceneName == SingletonBase<SceneManager>.Instance.CurScene.SceneName)
                {
                    for (int i = 0; i < _topBtns.Length; i++)
                    {
                        if (_btnSetting[index].Enables.Contains(_topBtns[i].BtnName))
                        {
                            _topBtns[i].Enable = true;
                        }
                        else
                        {
                            _topBtns[i].Enable = false;
                        }
                    }
                    break;
                }
            }
            // Server switches override the per-scene choice, but only when the server supplied
            // that key. The dictionary must hold buttons named "photo" and "friendship", or the
            // indexer throws.
            if (GameRuntime.ContainServerEnable(ServerEnableKey.Photo))
            {
                _titleBarBtnDic["photo"].Enable = GameRuntime.GetServerEnable(ServerEnableKey.Photo);
            }
            if (GameRuntime.ContainServerEnable(ServerEnableKey.Social))
            {
                _titleBarBtnDic["friendship"].Enable = GameRuntime.GetServerEnable(ServerEnableKey.Social);
            }
            
            // Each top button is then either shown and given its OnClick, or hidden with its click
            // handler cleared, before the grid repositions the visible ones.
            for (int j = 0; j < _topBtns.Length; j++)
            {
                if (_topBtns[j].Enable)
                {
                    _topBtns[j].BtnObject.SetActive(true);
                    _topBtns[j].BtnObject.GetAddComponent<UJUIEventListener>().onClick = _topBtns[j].OnClick;
                }
                else
                {
                    _topBtns[j].BtnObject.SetActive(false);
                    _topBtns[j].BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
                }
            }

            _topGrid.Reposition();
        }

        [ContextMenu("SortBottomButton")]
        private void SortBottomButtuns()
        {
            // As in the top row, server switches apply only when present. The phone button is
            // updated through its field here, and this must happen before InitButtons checks
            // _btnPhoneIdentify.Enable further down.
            if (GameRuntime.ContainServerEnable(ServerEnableKey.Transfer))
            {
                _titleBarBtnDic["transfer"].Enable = GameRuntime.GetServerEnable(ServerEnableKey.Transfer);
            }
            if (GameRuntime.ContainServerEnable(ServerEnableKey.PhoneIdentify))
            {
                _btnPhoneIdentify.Enable = GameRuntime.GetServerEnable(ServerEnableKey.PhoneIdentify);
            }
            
            for (int i = 0; i < _bottomBtns.Length; i++)
            {
                if (_bottomBtns[i].Enable)
                {
                    _bottomBtns[i].BtnObject.SetActive(true);
                    _bottomBtns[i].BtnObject.GetAddComponent<UJUIEventListener>().onClick = _bottomBtns[i].OnClick;
                    
                    // Enabled bottom buttons also get their UIButton turned on and every child
                    // UISprite color set to white, replacing any other color set on them
                    // elsewhere.
                    _bottomBtns[i].BtnObject.GetComponent<UIButton>().enabled = true;
                    var sprites = _bottomBtns[i].BtnObject.GetComponentsInChildren<UISprite>();
                    foreach (var sprite in sprites)
                    {
                        sprite.color = Color.white;
                    }
                }
                else
                {
                    _bottomBtns[i].BtnObject.SetActive(false);
                    _bottomBtns[i].BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
                }
            }

            _bottomGrid.Reposition();
        }

        /// <summary>
        /// in order hide button by deploy
        /// </summary>
        private void InitButtons()
        {
            // A new dictionary is built on each call, so calling Show again does not collide with
            // keys from the previous build; duplicates within a single build still throw.
            _titleBarBtnDic = new Dictionary<string, UITitleBarBtn>();
            foreach (UITitleBarBtn titleBarBtn in _topBtns)
            {
                _titleBarBtnDic.Add(titleBarBtn.BtnName, titleBarBtn);
            }
            foreach (UITitleBarBtn titleBarBtn in _bottomBtns)
            {
                _titleBarBtnDic.Add(titleBarBtn.BtnName, titleBarBtn);
            }

            foreach (UITitleBarBtn titlebarbtn in _otherBtns)
            {
                _titleBarBtnDic.Add(titlebarbtn.BtnName, titlebarbtn);
                if (titlebarbtn.Enable)
                {
                    titlebarbtn.BtnObject.SetActive(true);
                    titlebarbtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = titlebarbtn.OnClick;
                }
                else
                {
                    titlebarbtn.BtnObject.SetActive(false);
                    titlebarbtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
                }
            }
            // _btnHome goes into the dictionary so UpdateAllRemind also reaches it; its visibility
            // is decided separately below.
            _titleBarBtnDic.Add(_btnHome.BtnName, _btnHome);

            // Both sort methods read _titleBarBtnDic, so they must run after the dictionary is
            // complete.
            SortTopButtons();
            SortBottomButtuns();
            
            // Home is shown only outside the "platformlobby" scene and only when enabled.
            // Otherwise _icon takes its place, so exactly one of the two is visible.
            if (SingletonBase<SceneManager>.Instance.CurScene.SceneName != "platformlobby" && _btnHome.Enable)
            {
                _btnHome.BtnObject.SetActive(true);
                _btnHome.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _btnHome.OnClick;
                _icon.gameObject.SetActive(false);
            }
            else
            {
                _btnHome.BtnObject.SetActive(false);
                _btnHome.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
                _icon.gameObject.SetActive(true);
            }
            
            // The lucky-deposit, event-link and phone buttons get their first visibility here.
            // StartLuckyDepositCountdown, SetDepositEvntLink and StartPhoneIdentifyCountdown,
            // called later from Show, may hide or show them again.
            if (_btnLuckyDeposit.Enable)
            {
                _btnLuckyDeposit.BtnObject.SetActive(true);
                _btnLuckyDeposit.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _btnLuckyDeposit.OnClick;
            }
            else
            {
                _btnLuckyDeposit.BtnObject.SetActive(false);
                _btnLuckyDeposit.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            if (_btnEventLink.Enable)
            {
                _btnEventLink.BtnObject.SetActive(true);
                _btnEventLink.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _btnEventLink.OnClick;
            }
            else
            {
                _btnEventLink.BtnObject.SetActive(false);
                _btnEventLink.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            if (_btnPhoneIdentify.Enable)
            {
                _btnPhoneIdentify.BtnObject.SetActive(true);
                _btnPhoneIdentify.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _btnPhoneIdentify.OnClick;
            }
            else
            {
                _btnPhoneIdentify.BtnObject.SetActive(false);
                _btnPhoneIdentify.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }
        }

        /// <summary>
        /// Only the stored flag changes. Nothing appears or disappears until the sort and
        /// InitButtons logic runs on the next Show. Unknown names are ignored, but the dictionary
        /// must already exist.
        /// </summary>
        public void SetBtnEnable(string btnName, bool enable)
        {
            if (_titleBarBtnDic.ContainsKey(btnName))
            {
                _titleBarBtnDic[btnName].Enable = enable;
            }
        }

        /// <summary>
        /// show lobbytitlebar
        /// </summary>
        /// <param name="finishCb"></param>
        public void Show(float delaySec = 0, EventDelegate.Callback finishCb = null)
        {
            // In Lua mode only finishCb is forwarded; delaySec is not passed on, and nothing below
            // runs.
            if (ZENROTOR.RunLua)
            {
                var lua = this.GetComponent<HLuaBehaviour>();
                if (lua != null)
                {
                    lua.CallMethod("Show", finishCb);
                }
                return;
            }

            // An open friendship group is closed whenever the bar is shown or hidden.
            if (_friendshipGroup.activeInHierarchy)
            {
                _friendshipGroup.SetActive(false);
            }

            // Scale is set to zero before activation, so the bar stays invisible during the delay;
            // DelayShow sets it back to one just before the in tween.
            transform.localScale = Vector3.zero;
            SetActive(true);
            // Init must come before UpdateAllRemind, which walks the dictionary that Init builds.
            // StartLuckyDepositCountdown runs before SetDepositEvntLink because the event link is
            // hidden whenever the lucky-deposit button is active.
            Init();
            UpdateAllRemind();
            StartLuckyDepositCountdown();
            StartPhoneIdentifyCountdown();

            // The empty DoNothing invoke only keeps IsInvoking() true for delaySec. PlayTweener's
            // out callback checks it, so a hide that finishes during a pending show delay does not
            // deactivate the panel.
            Invoke("DoNothing", delaySec);
            StartCoroutine(DelayShow(delaySec, finishCb));
            SetDepositEvntLink();
            SetTitle();
        }

        /// <summary>
        /// Waits delaySec, then restores the scale and plays the forward tween, passing on the
        /// caller's callback.
        /// </summary>
        private System.Collections.IEnumerator DelayShow(float delaySec = 0, EventDelegate.Callback finishCb = null)
        {
            yield return new WaitForSeconds(delaySec);
            transform.localScale = Vector3.one;
            PlayTweener(true, finishCb);
        }

        /// <summary>
        /// Target of the delayed Invoke in Show; only its pending state matters, not its body.
        /// </summary>
        private void DoNothing()
        {

        }

        /// <summary>
        /// hide lobbytitlebar
        /// </summary>
        /// <param name="finishCb"></param>
        public void Hide(EventDelegate.Callback finishCb = null)
        {
            if (ZENROTOR.RunLua)
            {
                var lua = this.GetComponent<HLuaBehaviour>();
                if (lua != null)
                {
                    lua.CallMethod("Hide", finishCb);
                }
                return;
            }

            if (_friendshipGroup.activeInHierarchy)
            {
                _friendshipGroup.SetActive(false);
            }

            // Only the lucky-deposit countdown stops on hide; the phone countdown keeps its
            // repeating invoke.
            StopLuckyDepositCountdown();
            PlayTweener(false, finishCb);
        }

        /// <summary>
        /// play tween
        /// </summary>
        /// <param name="isForward"></param>
        /// <param name="finishCb"></param>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The in and out directions use separate lock keys, such as "LobbyTween(in)", so each
            // tween's unlock releases only its own LockAll.
            string lockKeyString = "LobbyTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            // Runs when the tween finishes. It releases the lock and, for the out direction,
            // deactivates the panel only if no Invoke is pending on this component. IsInvoking()
            // without a name also counts a running LuckyDepositCountdown or PhoneIdentifyCountdown
            // repeat, and in those cases the panel stays active after hiding.
            EventDelegate.Callback newFinishCb = () =>
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);

                if (!isForward && !IsInvoking())
                {
                    SetActive(false);
                }
            };

            // Both callbacks are added with oneShot true, so each fires once and is then removed.
            // The unlock callback is added first and runs before the caller's finishCb.
            EventDelegate.Add(_uiPlayTween.onFinished, newFinishCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            // Group 0 is played when showing and group 1 when hiding; Play(true) runs the chosen
            // group forward.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }

        public void UpdateAllRemind(object notUse = null)
        {
            if (ZENROTOR.RunLua)
            {
                return;
            }
            
            // Events can arrive while the panel is inactive. Reminders are skipped then and
            // refreshed by Show instead.
            if (!IsActive)
            {
                return;
            }

            // OnRemind is called on every registered button. The public Remind methods below each
            // take a badge sprite and set its visibility from player data.
            Dictionary<string, UITitleBarBtn>.ValueCollection.Enumerator itr = _titleBarBtnDic.Values.GetEnumerator();
            while (itr.MoveNext())
            {
                UITitleBarBtn titleBarBtn = itr.Current;
                titleBarBtn.OnRemind();
            }
        }

        #region Clickable
        /// <summary>
        /// Unlike most handlers, this one logs no trace point, plays no sound and skips the
        /// HasNewABHolderAndSwitchToPrelogin check. A missing subscene only produces a warning.
        /// </summary>
        public void OnBtnRankingClick()
        {
            if (SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("ranking") != null)
            {
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("ranking", false);
            }
            else
            {
                TitanUtil.Log.Warn("scene({0}) doesn't have subscene({1})", SingletonBase<SceneManager>.Instance.CurScene.SceneName, "ranking");
            }
        }

        /// <summary>
        /// Pattern shared by most handlers: log the trace point and play the click sound first,
        /// stop if HasNewABHolderAndSwitchToPrelogin returns true, and only then open the target.
        /// </summary>
        public void OnBtnMissionClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_MISSION_BTN, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            if (SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("mission") != null)
            {
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("mission", false);
            }
            else
            {
                TitanUtil.Log.Warn("scene({0}) doesn't have subscene({1})", SingletonBase<SceneManager>.Instance.CurScene.SceneName, "mission");
            }
        }

        public void OnBtnPhotoClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_PHOTO_BTN, null);
            TitanUtil.Log.Debug("OnBtnPhotoClick");
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            // The window type, sound and SwitchScene run inside the Hide callback, so they wait
            // for the out tween to finish. The current scene name is passed as SwitchScene's third
            // argument.
            Hide(() =>
                {
                    SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.Photo;
                    SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
                    SingletonBase<SceneManager>.Instance.SwitchScene("photo", true, SingletonBase<SceneManager>.Instance.CurScene.SceneName);
                }
            );
        }

        public void OnBtnStoreClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_STORE_BTN, null);
            TitanUtil.Log.Debug("OnBtnStoreClick");
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            // A missing "store" subscene is ignored silently here, while the ranking and mission
            // handlers log a warning.
            if (SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("store") != null)
            {
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("store", false);
                SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            }
        }

        public void OnBtnItemClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_ITEM_BTN, null);
            TitanUtil.Log.Debug("OnBtnItemClick");
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            if (SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("item") != null)
            {
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("item", false);
                SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            }
        }

        public void OnBtnActivitiesClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.EVENT_UI_OPEN, null);
            TitanUtil.Log.Debug("OnBtnActivitiesClick");
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            if (SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("events") != null)
            {
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("events", false);
                SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            }
        }

        public void OnBtnTransferClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_BANK_BTN, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // No HasNewABHolderAndSwitchToPrelogin check here; the bank panel opens straight away.
            SingletonBase<PlayerData>.Instance.Bank.ShowPanel();
        }

        public void OnBtnPrepaidClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_DEPOSIT_BTN, null);
            TitanUtil.Log.Debug("OnBtnPrepaidClick");
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            SingletonBase<DepositManager>.Instance.RequestDeposit();
        }

        public void OnBtnMessageBoardClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_MESSAGE_BOARD_BTN, null);
            TitanUtil.Log.Debug("OnBtnMessageBoardClick");
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            // The message board opens only after the out tween completes.
            Hide(() =>
                {
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.PlatformMessageBoard.Show();
                }
            );
        }

        public void OnBtnHomeClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_HOME_BTN, null);
            TitanUtil.Log.Debug("OnBtnHomeClick");

            // Plays no click sound; going back to the lobby is left to the game-platform switch.
            SingletonBase<PlayerData>.Instance.GamePlatform.SwitchingGamePlatform(Game.Project.Player.GamePlatform.GamePlatformEnum.Lobby);
        }

        public void OnBtnPlayerInfoClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_PERSONAL_INFO_BTN, null);
            TitanUtil.Log.Debug("OnBtnPlayerInfoClick");
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            // The GetSubScene result is used directly as the condition here, while the other
            // handlers compare it with null.
            if (SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("playerinfo"))
            {
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("playerinfo", false);
                SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            }
        }
        /// <summary>
        /// 選單
        /// </summary>
        public void OnBtnMenuClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_MENU_BTN, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            SingletonBase<SceneGlobal>.Instance.PanelMenu.Show();
        }
        /// <summary>
        /// VIP 列表
        /// </summary>
        public void OnBtnVipClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_VIP_BTN, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // Opens the VIP list without the HasNewABHolderAndSwitchToPrelogin check.
            SingletonBase<SceneGlobal>.Instance.PanelVipList.Show();
        }
        /// <summary>
        /// 手機驗證
        /// </summary>
        public void OnBtnPhoneIdentifyClick()
        {
            // In Lua mode the popup opens at once, with no trace log, no sound and no hiding of
            // the bar. Otherwise it opens after the out tween.
            if (ZENROTOR.RunLua)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.PhoneIdentify.Show();
                return;
            }
            
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_PHONE_IDENTIFY_BTN, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            Hide(() =>
                {
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.PhoneIdentify.Show();
                }
            );
        }
        /// <summary>
        /// 每日簽到
        /// </summary>
        public void OnBtnDailyRewardClick()
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            // No trace point and no check that the subscene exists before switching to
            // "dailyReward".
            SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("dailyReward", false);
        }

        public void OnBtnMailClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_MAIL_BTN, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            // Closes the friendship group before switching to mail.
            if (_friendshipGroup.activeInHierarchy)
            {
                _friendshipGroup.SetActive(false);
            }
            SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("mail", false);
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
        }

        public void OnBtnLuckyDepositClick()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_MESSAGE_LUCKY_DEPOSIT_BTN, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            
            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }
            
            // NowType selects the request. None does nothing. LuckyDeposit marks the display as
            // manual and requests a lucky deposit. PrepaidPromotion does the same through
            // PrepaidPromotion. Any other value falls through with no effect.
            if (SingletonBase<LuckyDeposit>.Instance.NowType == LuckyDeposit.ShowType.None)
            {
                return;
            }
            
            if (SingletonBase<LuckyDeposit>.Instance.NowType == LuckyDeposit.ShowType.LuckyDeposit)
            {
                SingletonBase<LuckyDeposit>.Instance.ShowUIStatus = LuckyDeposit.ShowStatusManually;
                SingletonBase<BillingManager>.Instance.RequestLuckyDeposit();
            }
            else if (SingletonBase<LuckyDeposit>.Instance.NowType == LuckyDeposit.ShowType.PrepaidPromotion)
            {
                SingletonBase<PlayerData>.Instance.PrepaidPromotion.ShowUIStatus = PrepaidPromotion.ShowStatusmanually;
                SingletonBase<BillingManager>.Instance.RequestPrepaidPromotion();
            }
        }

        public void OnBtnSlotMachineInfoClick()
        {
            int machineInfoTrace = 0;
            string machineInfoGUI = string.Empty;
            // Maps the loaded lobby scene to a trace point and a subscene. Any scene other than
            // "slot1lobby" or "slot2lobby" leaves trace 0 and an empty name.
            switch (GameRuntime.LoadedSceneName)
            {
                case "slot1lobby":
                    machineInfoTrace = TracePointDesignTable.PANEL_TITLEBAR_SLOT1_MACHINE_INFO_CLICK;
                    machineInfoGUI = "slot1machineinfo";
                    break;
                case "slot2lobby":
                    machineInfoTrace = TracePointDesignTable.PANEL_TITLEBAR_SLOT2_MACHINE_INFO_CLICK;
                    machineInfoGUI = "slot2machineinfo";
                    break;
            }
            // The trace is logged even when no mapping matched, so an unknown scene logs trace 0
            // before the warning below.
            SingletonBase<TracePointer>.Instance.AddLog(machineInfoTrace, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            if (string.IsNullOrEmpty(machineInfoGUI))
            {
                TitanUtil.Log.Warn("sceneName is null.");
                return;
            }
            SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene(machineInfoGUI, false);
        }

        public void OnBtnSlotBigWinListClick()
        {
            int bigWinListTrace = 0;
            string bigWinListGUI = string.Empty;
            // Same mapping as OnBtnSlotMachineInfoClick, pointing at the award record subscenes,
            // with the same trace-0 and warning path for other scenes.
            switch (GameRuntime.LoadedSceneName)
            {
                case "slot1lobby":
                    bigWinListTrace = TracePointDesignTable.PANEL_TITLEBAR_SLOT1_BIG_WIN_LIST_CLICK;
                    bigWinListGUI = "slot1awardrecord";
                    break;
                case "slot2lobby":
                    bigWinListTrace = TracePointDesignTable.PANEL_TITLEBAR_SLOT2_BIG_WIN_LIST_CLICK;
                    bigWinListGUI = "slot2awardrecord";
                    break;
            }
            SingletonBase<TracePointer>.Instance.AddLog(bigWinListTrace, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            if (string.IsNullOrEmpty(bigWinListGUI))
            {
                TitanUtil.Log.Warn("sceneName is null.");
                return;
            }
            SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene(bigWinListGUI, false);
        }

        public void OnBtnFriendShipClick()
        {
            // Toggles the friendship group. Show, Hide, OnBtnMailClick, OnBtnFriendClick and
            // OnBtnBgFriendShipClick only ever close it.
            if (_friendshipGroup.activeInHierarchy)
            {
                _friendshipGroup.SetActive(false);
            }
            else
            {
                _friendshipGroup.SetActive(true);
            }
        }

        public void OnBtnFriendClick()
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("friend", false);

            // The group closes after the switch is requested, and only when the
            // HasNewABHolderAndSwitchToPrelogin check passed.
            if (_friendshipGroup.activeInHierarchy)
            {
                _friendshipGroup.SetActive(false);
            }
        }

        public void OnBtnBgFriendShipClick()
        {
            if (_friendshipGroup.activeInHierarchy)
            {
                _friendshipGroup.SetActive(false);
            }
        }
        #endregion

        #region Remind

        public void RemindStore(UISprite remindSprite)
        {
            // Badge is visible exactly when StoreDiscountStatue is true.
            bool remindFlag = SingletonBase<PlayerData>.Instance.Info.StoreDiscountStatue;
            remindSprite.gameObject.SetActive(remindFlag);
        }

        /// <summary>
        /// Remind menu button has events
        /// </summary>
        /// <param name="remindSprite"></param>
        public void RemindMenu(UISprite remindSprite)
        {
            // Same condition as RemindMission: visible when IsOneFinish reports a finished daily
            // mission.
            bool remindFlag = SingletonBase<PlayerData>.Instance.DailyMission.IsOneFinish();
            remindSprite.gameObject.SetActive(remindFlag);
        }

        /// <summary>
        /// remind the mission btn has not claim mission rewards
        /// </summary>
        /// <param name="remindSprite"></param>
        public void RemindMission(UISprite remindSprite)
        {
            bool remindFlag = SingletonBase<PlayerData>.Instance.DailyMission.IsOneFinish();
            remindSprite.gameObject.SetActive(remindFlag);
        }

        /// <summary>
        /// remind the daily reward btn has not claim rewards
        /// </summary>
        public void RemindDailyReward(UISprite remindSprite)
        {
            // Visible once the adjusted game time reaches NextGetRewardTime; an exactly equal time
            // already counts.
            bool remindFlag = GameTime.instance.GetAdjustTime() >= SingletonBase<PlayerData>.Instance.DailyReward.NextGetRewardTime;
            remindSprite.gameObject.SetActive(remindFlag);
        }

        public void RemindMail(UISprite remindSprite)
        {
            // Any message count other than zero shows the badge.
            bool remindFlag = SingletonBase<PlayerData>.Instance.Message.Count != 0;
            remindSprite.gameObject.SetActive(remindFlag);
        }

        /// <summary>
        /// try to show vip icon but none UI Design
        /// </summary>
        public void RemindVipRank(UISprite remindSprite)
        {
            // Always hidden, whatever the VIP rank.
            remindSprite.gameObject.SetActive(false);
        }

        public void RemindTransfer(UISprite remindSprite)
        {
            bool remindFlag = false;

            // Shown when the transfer history was updated or when a transfer is waiting to be
            // accepted.
            if (SingletonBase<PlayerData>.Instance.Bank.TransferHistoryUpdated || SingletonBase<PlayerData>.Instance.Bank.HasTransferToAccept())
            {
                remindFlag = true;
            }
            remindSprite.gameObject.SetActive(remindFlag);
        }

        
        public void RemindChat(UISprite remindSprite)
        {
            // A true result from CheckPlayerAllIsRead means nothing is unread, so the badge uses
            // its negation. The sound plays at most once per setting of PlaySoundFlag because the
            // flag is cleared first, so later UpdateAllRemind calls stay silent.
            bool remindFlag = SingletonBase<ChatManager>.Instance.CheckPlayerAllIsRead();
            remindSprite.gameObject.SetActive(!remindFlag);
            if(remindFlag == false && SingletonBase<ChatManager>.Instance.PlaySoundFlag)
            {
                SingletonBase<ChatManager>.Instance.PlaySoundFlag = false;
                SingletonBase<SceneGlobal>.Instance.PlaySound("sys_get_chat");
            }
        }

        public void RemindItem(UISprite remindSprite)
        {
            // GetUseableItemList is fetched on every refresh; the badge shows when the list has at
            // least one entry.
            bool remindFlag = SingletonBase<PlayerData>.Instance.Backpack.GetUseableItemList().Count > 0;
            remindSprite.gameObject.SetActive(remindFlag);
        }

        public void RemindEvent(UISprite remindSprite)
        {
            bool remindFlag = SingletonBase<PlayerData>.Instance.EventInfo.RemindCount > 0;
            remindSprite.gameObject.SetActive(remindFlag);
        }

        public void RemindFriendShip(UISprite remindSprite)
        {
            // Combines the mail count with the friend flag, so unread mail also marks the
            // friendship button.
            bool remindFlag = SingletonBase<PlayerData>.Instance.Message.Count > 0 || SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendBtnRemindFlag();
            remindSprite.gameObject.SetActive(remindFlag);
        }

        public void RemindFriend(UISprite remindSprite)
        {
            bool remindFlag = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendBtnRemindFlag();
            remindSprite.gameObject.SetActive(remindFlag);
        }
        
        public void RemindRanking(UISprite remindSprite)
        {
            bool remindFlag = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRemindFlag();
            remindSprite.gameObject.SetActive(remindFlag);
        }

        /// <summary>
        /// Takes no sprite; it reruns the event-link visibility check instead of toggling a badge.
        /// </summary>
        public void RemindEventLink()
        {
            SetDepositEvntLink();
        }

        public void RemindGetTitle(UISprite remindSprite)
        {
            // Shown while at least one new title is waiting in PlayerNewTitles.
            bool remindFlag = SingletonBase<PlayerData>.Instance.TitleInfo.PlayerNewTitles.Count > 0;
            remindSprite.gameObject.SetActive(remindFlag);
        }
        #endregion

        /// <summary>
        /// The event argument is unused; the gold value is read from player data.
        /// </summary>
        private void RefreshGold(InfoEvent evt)
        {
            SetMoney(SingletonBase<PlayerData>.Instance.Info.Gold);
        }

        private void RefreshVip(InfoEvent evt)
        {
            SetVip(SingletonBase<PlayerData>.Instance.Info.VipRank);
        }

        private void RefreshBonus(InfoEvent evt)
        {
            // Bonus changes refresh the money label, which always shows the current gold.
            SetMoney(SingletonBase<PlayerData>.Instance.Info.Gold);
        }  

        /// <summary>
        /// A TitleMenu event acts as a click on the player-info button, including its trace log,
        /// sound and checks.
        /// </summary>
        private void OpenTilteMenu(InfoEvent evt)
        {
            OnBtnPlayerInfoClick();
        }

        /// <summary>
        /// set player's nickname
        /// </summary>
        /// <param name="nickName"></param>
        private void SetNickname(string nickName)
        {
            _nickNameLabel.text = nickName;
        }

        /// <summary>
        /// set player's money
        /// </summary>
        /// <param name="money"></param>
        private void SetMoney(double money)
        {
            // Formatting of the amount is left to GetMoneyString.
            _moneyLable.text = SingletonBase<PlayerData>.Instance.Info.GetMoneyString(money);
        }

        /// <summary>
        /// set player's vip rank
        /// </summary>
        /// <param name="rank"></param>
        private void SetVip(int rank)
        {
            _vipLabel.text = rank.ToString();
        }

        /// <summary>
        /// 開始 luckyDeposit倒數
        /// </summary>
        private void StartLuckyDepositCountdown()
        {
            // The button is hidden and no countdown starts when there is nothing to show: no type,
            // a LuckyDeposit type with Id 0, or a PrepaidPromotion that
            // CheckShowPrepaidPromotion(false) rejects.
            if (SingletonBase<LuckyDeposit>.Instance.NowType == LuckyDeposit.ShowType.None
                || (SingletonBase<LuckyDeposit>.Instance.NowType == LuckyDeposit.ShowType.LuckyDeposit && SingletonBase<LuckyDeposit>.Instance.Id == 0)
                || (SingletonBase<LuckyDeposit>.Instance.NowType == LuckyDeposit.ShowType.PrepaidPromotion && !SingletonBase<PlayerData>.Instance.PrepaidPromotion.CheckShowPrepaidPromotion(false)))
            {
                _btnLuckyDeposit.BtnObject.SetActive(false);
                return;
            }

            // The guard keeps repeated Show calls from stacking repeats. The first tick runs at
            // once, then one follows every second.
            if (!IsInvoking("LuckyDepositCountdown"))
            {
                InvokeRepeating("LuckyDepositCountdown", 0.0f, 1.0f);
            }
        }

        /// <summary>
        /// 關閉 luckyDeposit 倒數
        /// </summary>
        private void StopLuckyDepositCountdown()
        {
            if (IsInvoking("LuckyDepositCountdown"))
            {
                CancelInvoke("LuckyDepositCountdown");
            }
        }

        private void LuckyDepositCountdown()
        {
            // Any value of zero or more updates the label; a negative value ends the countdown.
            // Example: a value of 0 still shows the time, and the button disappears on the next
            // tick, when the value is below zero.
            int luckyDepositCountdown = SingletonBase<LuckyDeposit>.Instance.CalculateLuckyDepositCountdown();
            if (luckyDepositCountdown < 0)
            {
                // Stopping first prevents further ticks while the status is queried again. Only
                // the LuckyDeposit type triggers GetLuckyDepositStatus.
                StopLuckyDepositCountdown();

                // 啟動倒數關閉時，如果是 LuckyDeposit 模式則進行一次重查 以確認能否繼續關閉
                if (SingletonBase<LuckyDeposit>.Instance.NowType == LuckyDeposit.ShowType.LuckyDeposit)
                {
                    SingletonBase<LuckyDeposit>.Instance.GetLuckyDepositStatus();
                }

                // The button is hidden, but SetDepositEvntLink is not called here, so the event
                // link changes only on its next call.
                _btnLuckyDeposit.BtnObject.SetActive(false);
                return;
            }

            _luckyDepositLabel.text = GameTime.instance.SecConvertToTimeString(luckyDepositCountdown, 3);
        }

        /// <summary>
        /// 開始 手機驗證倒數
        /// </summary>
        private void StartPhoneIdentifyCountdown()
        {
            // A disabled phone button skips everything, including hiding the timer.
            if (!_btnPhoneIdentify.Enable)
            {
                return;
            }
            
            // Once the phone is bound, the countdown stops and both the button and its timer are
            // hidden.
            bool isIdentified = TelephoneVerifyPlatform.Instance().IsBind();
            if (isIdentified)
            {
                StopPhoneIdentifyCountdown();
                _btnPhoneIdentify.BtnObject.SetActive(false);
                _phoneIdentifyTimer.SetActive(false);
                return;
            }

            _btnPhoneIdentify.BtnObject.SetActive(true);
            // Any earlier repeat is cancelled before recalculating, so only one
            // PhoneIdentifyCountdown schedule exists.
            StopPhoneIdentifyCountdown();
            _phoneIdentifyCountdown = CalculatePhoneIdentifyCountdown();
            // A non-positive expiry leaves the button visible without starting the timer; the
            // timer object's active state is not changed on this path.
            if (_phoneIdentifyCountdown <= 0)
            {
                StopPhoneIdentifyCountdown();
                return;
            }

            _phoneIdentifyTimer.SetActive(true);

            // First tick after 0.1 s, then one every second. Example: an expiry of 3 shows 2, 1
            // and 0 on successive ticks, and the fourth tick drops to -1, stops and hides the
            // timer. Until the first tick the label keeps its earlier text.
            InvokeRepeating("PhoneIdentifyCountdown", 0.1f, 1.0f);
        }

        /// <summary>
        /// 關閉 手機驗證倒數
        /// </summary>
        private void StopPhoneIdentifyCountdown()
        {
            if (IsInvoking("PhoneIdentifyCountdown"))
            {
                CancelInvoke("PhoneIdentifyCountdown");
            }

            // Reset to 0 even when no repeat was pending.
            _phoneIdentifyCountdown = 0;
        }

        private int CalculatePhoneIdentifyCountdown()
        {
            int phoneCountdown = 0;
            // The expiry seconds come straight from the platform and are also written to the debug
            // trace.
            phoneCountdown = TelephoneVerifyPlatform.Instance().GetVerifyCodeExpiryTime();
            DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY,"CalculatePhoneIdentifyCountdown():"+phoneCountdown);
            return phoneCountdown;
        }

        /// <summary>
        /// 每秒更新 手機驗證倒數
        /// </summary>
        private void PhoneIdentifyCountdown()
        {
            // The value is lowered before the check, so the starting value itself is never
            // displayed.
            _phoneIdentifyCountdown = _phoneIdentifyCountdown - 1;

            if (_phoneIdentifyCountdown < 0)
            {
                StopPhoneIdentifyCountdown();
                ClosePhoneIdentifyUI();
                return;
            }

            // The label is written only when both objects exist; ClosePhoneIdentifyUI also checks
            // the timer for null.
            if (_phoneIdentifyTimer != null && _phoneIdentifyLable != null)
            {
                _phoneIdentifyLable.text = GameTime.instance.SecConvertToTimeString(_phoneIdentifyCountdown, 2);
            }
        }

        private void ClosePhoneIdentifyUI()
        {
            if (_phoneIdentifyTimer != null)
            {
                _phoneIdentifyTimer.SetActive(false);
            }
        }

        private void SetDepositEvntLink()
        {
            // When the event-link button is disabled, its current state is left untouched.
            if (!_btnEventLink.Enable)
            {
                return;
            }

            // The lucky-deposit button takes priority: while it is active in the hierarchy, the
            // event link is hidden.
            if (_btnLuckyDeposit.BtnObject.activeInHierarchy)
            {
                _btnEventLink.BtnObject.SetActive(false);
                return;
            }

            if (SingletonBase<PlayerData>.Instance.EventInfo.GetEventLinkRemindFlag())
            {
                // The icon sprite is updated only on the path that shows the button.
                _eventLinkIcon.spriteName = SingletonBase<PlayerData>.Instance.EventInfo.GetEventLinkIconSpriteName();
                _btnEventLink.BtnObject.SetActive(true);
            }
            else
            {
                _btnEventLink.BtnObject.SetActive(false);
            }
        }

        private void SetTitle()
        {
            int titleID = SingletonBase<PlayerData>.Instance.TitleInfo.GetInUseTitleId();
            // An id of 0 hides the title object. Any other id sets the icon through SetTileIcon
            // and then shows the object.
            if (titleID == 0)
            {
                _titleObj.SetActive(false);
            }
            else
            {
                SingletonBase<PlayerData>.Instance.TitleInfo.SetTileIcon(titleID, _titleIcon, true);
                _titleObj.SetActive(true);
            }
        }
    }
}
