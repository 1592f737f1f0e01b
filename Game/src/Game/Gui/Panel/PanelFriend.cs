/*
 * Runs a friend panel with four tabbed pages: friend list, normal invite, Facebook invite and
 * friend activity. A tab click locks everything under "FriendWaitRpc", records the wanted page in
 * _waitingSwitchPage and sends one or more server commands. Replies come back as events on
 * PlayerFriend.Event. Their handlers release the lock and call SwitchPage only when the reply
 * matches the page still being waited for. The normal invite page waits for two replies, counted
 * in _page2RpcReadyCount. On first open with no friends, the panel redirects to the Facebook
 * invite tab. Listeners are added on each Show if absent and removed only on destroy.
 */
using System;
using UnityEngine;
using Game.Core.Common;
using Game.Form.Table;
using Game.RpcImplement;
using Game.Core.Gui.Panel;
using Game.Common;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project;
using Game.Gui.Component;
using Game.Core.Extension;

namespace Game.Gui.Panel
{
    public class PanelFriend : PanelBase 
    {
        #region Constant
        const string BRIGHT_BG = "BTN_Paging2";
        const string DARK_BG = "BTN_Paging1";

        const int PAGE_NONE = -1;
        const int PAGE_FRIEND_LIST = 1;
        const int PAGE_NORMAL_INVITE = 2;
        const int PAGE_FB_INVITE = 3;
        const int PAGE_FRIEND_ACTIVITY = 4;

        /// <summary>
        /// CMD_FRIEND_INVITE_PAGE and CMD_FB_REWARD_DATA are both 11, but they go through different
        /// senders (FriendsServerCmd and FbInviteServerCmd).
        /// </summary>
        const uint CMD_FRIEND_LIST = 1;
        const uint CMD_FRIEND_INVITE_PAGE = 11;
        const uint CMD_FRIEND_RECMD = 13;
        const uint CMD_FRIEND_QUIT_PAGE = 15;
        const uint CMD_FB_MISSION_DATA = 9;
        const uint CMD_FB_REWARD_DATA = 11;

        const int EVENT_MISSION_DATA = 5;
        const int EVENT_REWARD = 6;
        const int EVENT_FRIEND_DATA = 7;
        const int EVENT_INVITATION = 13;
        const int EVENT_RECMD_FRIEND = 14;
        const int EVENT_INVITE_ALL_BTN = 15;

        const int REMIND_INVITATION = 2;
        #endregion
        #region Ui variables
        [SerializeField]
        private UIPlayTween _playTween;
        [SerializeField]
        private UIBtn _friendListBtn;
        [SerializeField]
        private UIBtn _frinedNormalInviteBtn;
        [SerializeField]
        private UIBtn _friendFacebookInviteBtn;
        [SerializeField]
        private UIBtn _friendActivityListBtn;
        [SerializeField]
        private UiFriendList _pageFriendList;
        [SerializeField]
        private UiFriendNormalInvite _pageNormalInvite;
        [SerializeField]
        private UiFriendFacebookInvite _pageFbInvite;
        [SerializeField]
        private UiFriendActivity _pageFriendActivity;
        [SerializeField]
        private UISprite _invitationRemindSprite;        
        #endregion
        #region Logic Variables
        /// <summary>
        /// Holds the page the latest tab click asked for. Reply handlers compare against it, so a
        /// late reply for another tab does not switch the page. It also changes how the invitation
        /// reminder is computed.
        /// </summary>
        private int _waitingSwitchPage = 1;
        /// <summary>
        /// Init sets this flag. It is cleared only when the first friend-data reply finds an empty
        /// friend list and redirects to the Facebook invite tab.
        /// </summary>
        private bool _first_open = false;
        /// <summary>
        /// Counts replies toward the normal invite page, which needs two before it switches.
        /// OnNormalInviteBtnClick resets it to 0.
        /// </summary>
        private int _page2RpcReadyCount = 0;
        #endregion
        #region Life Cycle
        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
        }

        protected override void OnPanelDisable()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
            // Listeners are removed only here, not in Hide, so the reply handlers still run while
            // the panel is hidden.
            UninitEvent();
        }
        #endregion

        public void Show()
        {
            // The tween runs before Init, so the tab buttons and data requests are set up while
            // the panel animates in.
            this.PlayTween(true);
            Init();
            ClientPrefs.OpenedFriendPanel = 1;
        }

        public void Hide()
        {
            this.PlayTween(false);
            // The quit-page command goes out as the closing tween starts, not after it finishes.
            RpcSender.FriendsServerCmd(CMD_FRIEND_QUIT_PAGE, string.Empty);
        }

        public void Preload()
        {
        }

        /// <summary>
        /// The "in" direction activates the GameObject first so the tween can play. The "out"
        /// direction deactivates it only in the finish callback, after the animation.
        /// </summary>
        private void PlayTween(bool forward)
        {
            // Per-direction keys such as "Friendtitle(out)" keep the opening and closing locks
            // separate.
            string key = "Friendtitle" + (forward ? "(in)" : "(out)");

            if (forward)
            {
                this.gameObject.SetActive(true);
            }
            SingletonBase<LockManager>.Instance.LockAll(key);

            EventDelegate.Callback unlock = delegate()
            {
                SingletonBase<LockManager>.Instance.UnlockAll(key);

                if (!forward)
                {
                    this.gameObject.SetActive(false);
                }
            };
            // The callback is one-shot, so each tween fires only its own unlock and deactivation.
            EventDelegate.Add(_playTween.onFinished, unlock, true);

            //panel tween
            _playTween.tweenGroup = forward ? 0 : 1;
            _playTween.includeChildren = true;
            _playTween.Play(true);
        }        

        private void Init()
        {
            _first_open = true;
            this.InitButton();
            this.InitEvent();
            // Every Show starts on the friend list by requesting its data. The button argument is
            // unused, so null is fine.
            OnFriendListBtnClick(null);
            // At this point _waitingSwitchPage is PAGE_FRIEND_LIST, so the reminder uses the raw
            // flag without the invitation-count check.
            OnUpdateInvitationRemind();
        }

        private void InitButton()
        {
            // Each tab follows the same rule. When Enable is set, the button is shown and its
            // listener calls the serialized click delegate. Otherwise it is hidden and the
            // listener is cleared. Because onClick is assigned, not added to, repeated shows do
            // not stack handlers.
            if (_friendListBtn.Enable)
            {
                _friendListBtn.BtnObject.SetActive(true);
                _friendListBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _friendListBtn.OnClick;
            }
            else
            {
                _friendListBtn.BtnObject.SetActive(false);
                _friendListBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }

            if (_frinedNormalInviteBtn.Enable)
            {
                _frinedNormalInviteBtn.BtnObject.SetActive(true);
                _frinedNormalInviteBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _frinedNormalInviteBtn.OnClick;
            }
            else
            {
                _frinedNormalInviteBtn.BtnObject.SetActive(false);
                _frinedNormalInviteBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }

            if (_friendFacebookInviteBtn.Enable)
            {
                _friendFacebookInviteBtn.BtnObject.SetActive(true);
                _friendFacebookInviteBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _friendFacebookInviteBtn.OnClick;
            }
            else
            {
                _friendFacebookInviteBtn.BtnObject.SetActive(false);
                _friendFacebookInviteBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }

            if (_friendActivityListBtn.Enable)
            {
                _friendActivityListBtn.BtnObject.SetActive(true);
                _friendActivityListBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _friendActivityListBtn.OnClick;
            }
            else
            {
                _friendActivityListBtn.BtnObject.SetActive(false);
                _friendActivityListBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }
        }

        private void InitEvent()
        {
            // Each HasListener check keeps repeated Show calls from registering the same handler
            // twice on the shared PlayerData event.
            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(
                    EVENT_MISSION_DATA, OnReplyMissionData))
            {
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(
                    EVENT_MISSION_DATA, OnReplyMissionData);
            }

            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(
                    EVENT_REWARD, OnReplyRewardData))
            {
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(
                    EVENT_REWARD, OnReplyRewardData);
            }

            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(
                    EVENT_FRIEND_DATA, OnReplyFriendData))
            {
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(
                    EVENT_FRIEND_DATA, OnReplyFriendData);
            }

            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(
                    EVENT_RECMD_FRIEND, OnReplyRecmdFriend))
            {
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(
                    EVENT_RECMD_FRIEND, OnReplyRecmdFriend);
            }

            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(
                    EVENT_INVITATION, OnReplyInvitation))
            {
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(
                    EVENT_INVITATION, OnReplyInvitation);
            }

            // EVENT_INVITATION gets two handlers: one counts toward the invite-page switch and one
            // refreshes the reminder sprite.
            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(
                    EVENT_INVITATION, OnUpdateInvitationRemind))
            {
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(
                    EVENT_INVITATION, OnUpdateInvitationRemind);
            }
            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(
                    EVENT_INVITE_ALL_BTN, OnUpdateInvitationRemind))
            {
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(
                    EVENT_INVITE_ALL_BTN, OnUpdateInvitationRemind);
            }
        }

        private void UninitEvent()
        {
            // Removal is unconditional and mirrors every listener InitEvent may have added.
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(
                        EVENT_MISSION_DATA, OnReplyMissionData);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(
                        EVENT_REWARD, OnReplyRewardData);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(
                        EVENT_FRIEND_DATA, OnReplyFriendData);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(
                        EVENT_RECMD_FRIEND, OnReplyRecmdFriend);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(
                        EVENT_INVITATION, OnReplyInvitation);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(
                        EVENT_INVITATION, OnUpdateInvitationRemind);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(
                        EVENT_INVITE_ALL_BTN, OnUpdateInvitationRemind);
        }

        /// <summary>
        /// Can be called with no argument or as an event listener. The argument is ignored.
        /// </summary>
        private void OnUpdateInvitationRemind(object notuse = null)
        {
            if (_invitationRemindSprite == null)
                return;

            var showRemind = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendBtnRemindFlag(REMIND_INVITATION);
            // On the normal invite page, the reminder also needs at least one entry in the
            // invitation dictionary. For example, flag true with 0 invitations hides it, and flag
            // true with 2 invitations shows it.
            if (_waitingSwitchPage == PAGE_NORMAL_INVITE)
            {
                showRemind = showRemind && SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendInvitationDic.Count > 0;
            }
            _invitationRemindSprite.gameObject.SetActive(showRemind);
        }

        private void SwitchPage(int page)
        {
            // Each case shows one page, hides the other three and sets the matching tab's sprite
            // to BRIGHT_BG and the rest to DARK_BG. PAGE_NONE hides every page and darkens every
            // tab. Any unknown value falls back to the friend list layout.
            switch (page)
            {
                case PAGE_NONE:
                    _pageFriendList.Hide();
                    _pageNormalInvite.Hide();
                    _pageFbInvite.Hide();
                    _pageFriendActivity.Hide();
                    // This relies on each tab's first child holding the UISprite used as its
                    // background.
                    _friendListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _frinedNormalInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _friendFacebookInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _friendActivityListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    break;
                case PAGE_FRIEND_LIST:
                    _pageFriendList.Show();
                    _pageNormalInvite.Hide();
                    _pageFbInvite.Hide();
                    _pageFriendActivity.Hide();
                    _friendListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = BRIGHT_BG;
                    _frinedNormalInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _friendFacebookInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _friendActivityListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    break;
                case PAGE_NORMAL_INVITE:
                    _pageFriendList.Hide();
                    _pageNormalInvite.Show();
                    _pageFbInvite.Hide();
                    _pageFriendActivity.Hide();
                    _friendListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _frinedNormalInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = BRIGHT_BG;
                    _friendFacebookInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _friendActivityListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    break;
                case PAGE_FB_INVITE:
                    _pageFriendList.Hide();
                    _pageNormalInvite.Hide();
                    _pageFbInvite.Show();
                    _pageFriendActivity.Hide();
                    _friendListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _frinedNormalInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _friendFacebookInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = BRIGHT_BG;
                    _friendActivityListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    break;
                case PAGE_FRIEND_ACTIVITY:
                    _pageFriendList.Hide();
                    _pageNormalInvite.Hide();
                    _pageFbInvite.Hide();
                    _pageFriendActivity.Show();
                    _friendListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _frinedNormalInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _friendFacebookInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _friendActivityListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = BRIGHT_BG;
                    break;
                default:
                    _pageFriendList.Show();
                    _pageNormalInvite.Hide();
                    _pageFbInvite.Hide();
                    _pageFriendActivity.Hide();
                    _friendListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = BRIGHT_BG;
                    _frinedNormalInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _friendFacebookInviteBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    _friendActivityListBtn.BtnObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = DARK_BG;
                    break;
            }
        }

        public void OnFriendListBtnClick(GameObject btn)
        {
            // All four tabs share the "FriendWaitRpc" key. It stays locked until a matching reply
            // handler unlocks it.
            SingletonBase<LockManager>.Instance.LockAll("FriendWaitRpc");            
            _waitingSwitchPage = PAGE_FRIEND_LIST;            
            RpcSender.FriendsServerCmd(CMD_FRIEND_LIST, string.Empty);
        }

        public void OnNormalInviteBtnClick(GameObject btn)
        {
            SingletonBase<LockManager>.Instance.LockAll("FriendWaitRpc");
            _waitingSwitchPage = PAGE_NORMAL_INVITE;            
            // The counter is reset before the two commands go out, so only replies to this click
            // count toward the required two.
            _page2RpcReadyCount = 0;
            RpcSender.FriendsServerCmd(CMD_FRIEND_INVITE_PAGE, string.Empty);
            RpcSender.FriendsServerCmd(CMD_FRIEND_RECMD, string.Empty);
        }

        public void OnFbInviteBtnClick(GameObject btn)
        {
            SingletonBase<LockManager>.Instance.LockAll("FriendWaitRpc");
            _waitingSwitchPage = PAGE_FB_INVITE;
            RpcSender.FbInviteServerCmd(CMD_FB_MISSION_DATA, string.Empty);
        }

        public void OnFriendActivityBtnClick(GameObject btn)
        {
            SingletonBase<LockManager>.Instance.LockAll("FriendWaitRpc");            
            _waitingSwitchPage = PAGE_FRIEND_ACTIVITY;            
            //Get Mission Data
            for (int i = 1; i <= 3; ++i) {
                var data = SingletonBase<PlayerData>.Instance.PlayerFriend.GetMissionDataByStep(i);
                if (data == null) {
                    RpcSender.FbInviteServerCmd(CMD_FB_MISSION_DATA, string.Empty);
                    break;
                }
            }
            //Get Reward Data
            RpcSender.FbInviteServerCmd(CMD_FB_REWARD_DATA, string.Empty);
        }

        private void OnReplyFriendData(FriendEvent e)
        {
            // The lock is released before the paramsList check, so a reply carrying parameters
            // frees the UI without switching pages.
            SingletonBase<LockManager>.Instance.UnlockAll("FriendWaitRpc");

            if (e.paramsList != null && e.paramsList.Length > 0)
                return;
            // If this is the first reply since opening and the friend list is empty, the panel
            // goes to the Facebook invite tab instead. OnFbInviteBtnClick takes the lock again for
            // that request.
            if(_first_open && SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendDataList.Count == 0) {
                _first_open = false;
                OnFbInviteBtnClick(null);
                return;
            }

            if (_waitingSwitchPage == PAGE_FRIEND_LIST)
            {
                SwitchPage(PAGE_FRIEND_LIST);
            }
        }
        
        private void OnReplyMissionData(FriendEvent e)
        {            
            // This also fires for mission requests from the activity tab. In that case it unlocks
            // but does not switch, because _waitingSwitchPage is PAGE_FRIEND_ACTIVITY.
            SingletonBase<LockManager>.Instance.UnlockAll("FriendWaitRpc");

            if (e.paramsList != null && e.paramsList.Length > 0)
                return;

            if (_waitingSwitchPage == PAGE_FB_INVITE)
            {
                SwitchPage(PAGE_FB_INVITE);
            }
        }

        private void OnReplyRewardData(FriendEvent e)
        {
            SingletonBase<LockManager>.Instance.UnlockAll("FriendWaitRpc");

            if (e.paramsList != null && e.paramsList.Length > 0)
                return;

            if (_waitingSwitchPage == PAGE_FRIEND_ACTIVITY)
            {
                SwitchPage(PAGE_FRIEND_ACTIVITY);
            }
        }

        private void OnReplyInvitation(FriendEvent e) {
            // The count rises even for replies with parameters, which then return early. For
            // example, an invitation reply with parameters (count 1) followed by a plain recommend
            // reply (count 2) still unlocks and switches.
            _page2RpcReadyCount++;

            if (e.paramsList != null && e.paramsList.Length > 0)
                return;

            // Only the second of the two replies unlocks and switches, whichever arrives first.
            // The count then goes back to 0.
            if (_page2RpcReadyCount == 2 &&
                _waitingSwitchPage == PAGE_NORMAL_INVITE)
            {
                SingletonBase<LockManager>.Instance.UnlockAll("FriendWaitRpc");
                SwitchPage(PAGE_NORMAL_INVITE);
                _page2RpcReadyCount = 0;
            }
        }

        private void OnReplyRecmdFriend(FriendEvent e)
        {
            // Mirrors OnReplyInvitation. Both handlers share the counter, so arrival order does
            // not matter.
            _page2RpcReadyCount++;

            if (e.paramsList != null && e.paramsList.Length > 0)
                return;

            if (_page2RpcReadyCount == 2 &&
                _waitingSwitchPage == PAGE_NORMAL_INVITE)
            {
                SingletonBase<LockManager>.Instance.UnlockAll("FriendWaitRpc");
                SwitchPage(PAGE_NORMAL_INVITE);
                _page2RpcReadyCount = 0;
            }
        }
    }
    #region Assistant Class
    /// <summary>
    /// Holds serialized inspector settings for one tab button: its object, enabled flag and click
    /// and remind delegates.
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
            get {
                // When the button object is set, its current name is copied into _btnName.
                // Otherwise the last stored name is returned.
                if (_btnObject == null)
                {
                    return _btnName;
                }
                else
                {   
                    _btnName = _btnObject.name;
                    return _btnName;
                }
            }
        }
        
        public bool Enable
        {
            set { _enable = value; }
            get { return _enable; }
        }

        public GameObject BtnObject
        {
            get { return _btnObject; }
        }

        public void OnRemind()
        {
            // The remind delegate runs only when the button is enabled and a delegate has been
            // assigned.
            if(_enable == true)
            {
                if (_onRemind != null)
                {
                    _onRemind.Execute();
                }
            }
        }

        public UJUIEventListener.VoidDelegate OnClick
        {
            // Each read returns a new wrapper that ignores the clicked GameObject and runs the
            // serialized _onClick delegate.
            get { return delegate(GameObject go) {
                this._onClick.Execute();
            }; }
        }

    }
    #endregion

}
