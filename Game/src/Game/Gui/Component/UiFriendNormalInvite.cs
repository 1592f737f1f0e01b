/*
 * Shows two scroll lists, incoming friend invitations and recommended players, together with a
 * name search box, and slides them in and out with a tween. Show activates the object under an
 * input lock and runs Init, which fills both lists and the invitation count, wires the search
 * input and buttons, and registers five friend-event handlers. OnDisable removes those handlers. A
 * search sends server command 9 with a JSON name parameter, while an empty search or the refresh
 * button sends command 13. Replies to sent or answered invitations map result codes to message
 * boxes, some of whose confirm buttons send command 11. Server replies then rebuild the lists from
 * PlayerData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.Core.Extension;
using Game.Core.Common;
using Game.Project.Data;
using Game.Project.Player;
using Game.Project;
using Game.Project.Manager;
using Game.Core.Scene;
using Game.RpcImplement;
using Game.Common;

namespace Game.Gui.Component
{
    public class UiFriendNormalInvite : MonoBehaviour
    {
        [SerializeField] private UIPlayTween _playTween;
        [SerializeField] private UjScrollView _requestScrollview;
        [SerializeField] private UjScrollView _recmdScrollview;
        [SerializeField] private UILabel _requestCountLabel;
        [SerializeField] private UILabel _searchInputLabel;
        [SerializeField] private UILabel _noneRequestLabel;
        [SerializeField] private GameObject _refreshBtn;
        [SerializeField] private GameObject _searchBtn;
        [SerializeField] private UIInput _searchInput;
        [SerializeField] private UISprite _mdSprite;

        /// <summary>
        /// Holds the last submitted search text. ResetSearchInput sets it back to empty.
        /// </summary>
        private string _searchInputString;

        public void Show()
        {
            PlayTween(true);
            Init();
        }

        public void Hide()
        {
            // Returns early when the panel is not showing, so no lock is taken and no out-tween
            // callback is queued.
            if (!gameObject.activeInHierarchy)
                return;
            PlayTween(false);
        }

        public void PreloadAsset()
        {
        }

        #region Tween function

        private void PlayTween(bool forward)
        {
            // This key is shared by LockAll and by UnlockAll in the finish callback, so each tween
            // releases exactly the lock it took.
            string wndName = "Friend_NormalIvite" + (forward ? "(in)" : "(out)");
            // Activated first, since components on an inactive object do not run the tween.
            if (forward)
                gameObject.SetActive(true);
            SingletonBase<LockManager>.Instance.LockAll(wndName);
            EventDelegate.Callback OnFinished = delegate()
            {
                SingletonBase<LockManager>.Instance.UnlockAll(wndName);
                if (!forward)
                    gameObject.SetActive(false);
            };
            // Added as one-shot, so the unlock runs once and is dropped, and repeated showings do
            // not stack callbacks.
            EventDelegate.Add(_playTween.onFinished, OnFinished, true);

            // Tween group 0 holds the in-animation and group 1 the out-animation.
            _playTween.tweenGroup = (forward ? 0 : 1);
            _playTween.includeChildren = true;
            _playTween.Play(true);
        }

        #endregion

        #region Init

        /// <summary>
        /// ResetSearchInput runs last, so any text left from an earlier showing is cleared after
        /// everything is wired.
        /// </summary>
        private void Init()
        {
            InitRequestScrollview();
            InitRecmdScrollview();
            InitSearchInput();
            InitButton();
            InitEvent();
            InitCountLabel();
            ResetSearchInput();
        }

        private void InitRequestScrollview()
        {
            if (_requestScrollview == null)
                return;

            _requestScrollview.Reposition(null);
            int count = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendInvitationList.Count;
            _requestScrollview.SetContent<GridItemFriendRequest>(count, (obj, idx) =>
            {
                obj.UpdateItem(idx);
            }, false);

            // With no invitations, string 3366 and the player's own character model fill the empty
            // view. Otherwise both are cleared.
            if (count == 0)
            {
                _noneRequestLabel.text = DefString.GetString(3366);
                GameFunc.SetMMHalfAtlas(_mdSprite, SingletonBase<PlayerData>.Instance.Role.CharNo, SingletonBase<PlayerData>.Instance.Role.ClothNo);
            }
            else
            {
                _noneRequestLabel.text = string.Empty;
                _mdSprite.atlas = null;
            }
        }

        private void InitRecmdScrollview()
        {
            if (_recmdScrollview == null)
                return;

            _recmdScrollview.Reposition(null);
            int count = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendRecmdDataList.Count;
            _recmdScrollview.SetContent<GridItemFriendRecmd>(count, (obj, idx) =>
            {
                // Reads the list afresh for each row and passes null for any index at or past its
                // count. For example, index 3 of a three-item list gives null, so UpdateItem must
                // handle a null row.
                FriendRecmdData data = idx >= SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendRecmdDataList.Count ?
                    null
                    : SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendRecmdDataList[idx];
                obj.UpdateItem(data);
            }, false);
        }

        private void InitSearchInput()
        {
            // With oneShot false the handler stays registered and runs on every submit, not just
            // the first.
            EventDelegate.Add(_searchInput.onSubmit, OnInputSubmit, false);
            // The placeholder is string 3367, and ResetSearchInput sets it again.
            _searchInput.defaultText = DefString.GetString(3367);
        }

        private void InitButton()
        {
            // GetAddComponent reuses or adds the listener. Assigning onClick with = replaces any
            // earlier handler, so running Init again still leaves exactly one handler per button.
            _refreshBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnRefreshClick;
            _searchBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnSearchClick;
        }

        private void InitCountLabel()
        {
            if (_requestCountLabel == null)
                return;
            // Shows the raw invitation count against its limit, so 3 of 20 shows "3/20". Unlike
            // the friend list, nothing is subtracted here.
            int current = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendInvitationList.Count;
            int max = SingletonBase<PlayerData>.Instance.PlayerFriend.MaxInvitationNum;
            string labelStr = string.Format("{0}/{1}", current, max);
            _requestCountLabel.text = labelStr;
        }

        private void InitEvent()
        {
            // Guarded by HasListener because InitEvent runs on every Show. This keeps each of the
            // five handlers registered at most once.
            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.GET_RECMD_LIST_REPLY, OnRecmdList))
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.GET_RECMD_LIST_REPLY, OnRecmdList);

            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.SEND_INVITATION_REPLY, OnSendInvitationReply))
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.SEND_INVITATION_REPLY, OnSendInvitationReply);

            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.REPLY_INVITATION_REPLY, OnReplyInvitationReply))
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.REPLY_INVITATION_REPLY, OnReplyInvitationReply);

            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.FIND_FRIEND_REPLY, OnFindFriendReply))
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.FIND_FRIEND_REPLY, OnFindFriendReply);

            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.GET_INVITATIONS_REPLY, OnGetInvitationReply))
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.GET_INVITATIONS_REPLY, OnGetInvitationReply);
        }


        #endregion

        #region Event function

        /// <summary>
        /// Public, and the search button also calls it. An empty box behaves like the refresh
        /// button. Any other text, whitespace included, is sent as a search: typing Bob sends
        /// {"name":"Bob"} with command 9.
        /// </summary>
        public void OnInputSubmit()
        {
            _searchInputString = _searchInput.value;
            if (_searchInputString.Equals(string.Empty))
            {
                ResetSearchInput();
                RpcSender.FriendsServerCmd(13u, string.Empty);
                return;
            }
            Dictionary<string, object> paramDic = new Dictionary<string, object>();
            paramDic.Add("name", _searchInputString);
            string param = Newtonsoft.Json.JsonConvert.SerializeObject(paramDic);
            RpcSender.FriendsServerCmd(9u, param);
        }

        private void ResetSearchInput()
        {
            // Clears the stored text, the label and the input value, then restores the placeholder
            // string.
            _searchInputString = string.Empty;
            _searchInputLabel.text = string.Empty;
            _searchInput.value = string.Empty;
            _searchInput.defaultText = DefString.GetString(3367);
        }

        private void OnBtnSearchClick(GameObject btn)
        {
            OnInputSubmit();
        }

        private void OnBtnRefreshClick(GameObject btn)
        {
            ResetSearchInput();
            // The same reset-then-command-13 pair as an empty search submit.
            RpcSender.FriendsServerCmd(13u, string.Empty);
        }

        private void OnSendInvitationReply(FriendEvent e)
        {
            // The result code is the first reply parameter, or -1 when there is none. The value -1
            // matches no branch, so nothing is shown.
            int result = e.paramsList.Length > 0 ? Convert.ToInt32(e.paramsList[0]) : -1;
            // Code 0 shows message 3371 and also sends command 13, as refresh does. Codes 6 and 9
            // only show a message. Code 11 shows a message whose confirm sends command 11. Any
            // other code is ignored.
            if (result == 0)
            {
                PopupBtnData btnData = new PopupBtnData(DefString.Confirm);
                QueryData qd = new QueryData();
                qd.Btns.Add(btnData);
                qd.SetContent(DefString.GetString(3371));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(qd);

                RpcSender.FriendsServerCmd(13u, string.Empty);
            }
            else if (result == 6)
            {
                PopupBtnData btnData = new PopupBtnData(DefString.Confirm);
                QueryData qd = new QueryData();
                qd.Btns.Add(btnData);
                qd.SetContent(DefString.GetString(3370));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(qd);
            }
            else if (result == 11)
            {
                // Runs only when the confirm button is pressed, not when the box opens.
                Action okfunc = () =>
                {
                    RpcSender.FriendsServerCmd(11u, string.Empty);
                };

                PopupBtnData btnData = new PopupBtnData(DefString.Confirm, okfunc);
                QueryData qd = new QueryData();
                qd.Btns.Add(btnData);
                qd.SetContent(DefString.GetString(3372));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(qd);
            }
            else if (result == 9)
            {
                PopupBtnData btnData = new PopupBtnData(DefString.Confirm);
                QueryData qd = new QueryData();
                qd.Btns.Add(btnData);
                qd.SetContent(DefString.GetString(3369));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(qd);
            }
        }

        private void OnReplyInvitationReply(FriendEvent e)
        {
            // Uses the same codes as the send reply, with two differences. Code 0 sends command 11
            // straight away without a message, and code 10 adds message 3373, whose confirm also
            // sends command 11.
            int result = e.paramsList.Length > 0 ? Convert.ToInt32(e.paramsList[0]) : -1;
            if (result == 0)
            {
                RpcSender.FriendsServerCmd(11u, string.Empty);
            }
            else if (result == 6)
            {
                PopupBtnData btnData = new PopupBtnData(DefString.Confirm);
                QueryData qd = new QueryData();
                qd.Btns.Add(btnData);
                qd.SetContent(DefString.GetString(3370));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(qd);
            }
            else if (result == 11)
            {
                Action okfunc = () =>
                {
                    RpcSender.FriendsServerCmd(11u, string.Empty);
                };

                PopupBtnData btnData = new PopupBtnData(DefString.Confirm, okfunc);
                QueryData qd = new QueryData();
                qd.Btns.Add(btnData);
                qd.SetContent(DefString.GetString(3372));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(qd);
            }
            else if (result == 9)
            {
                PopupBtnData btnData = new PopupBtnData(DefString.Confirm);
                QueryData qd = new QueryData();
                qd.Btns.Add(btnData);
                qd.SetContent(DefString.GetString(3369));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(qd);
            }
            else if (result == 10)
            {
                Action okfunc = () =>
                {
                    RpcSender.FriendsServerCmd(11u, string.Empty);
                };

                PopupBtnData btnData = new PopupBtnData(DefString.Confirm, okfunc);
                QueryData qd = new QueryData();
                qd.Btns.Add(btnData);
                qd.SetContent(DefString.GetString(3373));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(qd);
            }
        }

        private void OnFindFriendReply(FriendEvent e)
        {
            FriendRecmdData data = e.paramsList[0] as FriendRecmdData;
            // The find reply always fills a single slot. An empty acc_id means nothing was
            // found, so the count is 0 and the list is emptied. This expects paramsList[0] to be a
            // FriendRecmdData.
            int count = (data.acc_id.Equals(string.Empty)) ? 0 : 1;
            // Replaces whatever the recommendation list was showing with the search result, until
            // a recommendation reply rebuilds it.
            _recmdScrollview.Reposition(null);
            _recmdScrollview.SetContent<GridItemFriendRecmd>(count, (obj, idx) =>
            {
                // Every row ignores its index and shows the one found entry. Since count is at
                // most 1, there is a single row or none.
                obj.UpdateItem(data);
            }, false);
        }

        /// <summary>
        /// Rebuilds only the request list and its count label. The recommendation list and the
        /// search box are left as they are.
        /// </summary>
        private void OnGetInvitationReply(FriendEvent e)
        {
            InitRequestScrollview();
            InitCountLabel();
        }

        /// <summary>
        /// Rebuilds the recommendation rows from PlayerData, replacing any search result on
        /// display.
        /// </summary>
        private void OnRecmdList(FriendEvent e)
        {
            InitRecmdScrollview();
        }

        #endregion

        /// <summary>
        /// Removes the five handlers that InitEvent adds, and the next Show registers them again.
        /// The search input and button handlers are not removed here.
        /// </summary>
        private void OnDisable()
        {
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.FIND_FRIEND_REPLY, OnFindFriendReply);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.SEND_INVITATION_REPLY, OnSendInvitationReply);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.REPLY_INVITATION_REPLY, OnReplyInvitationReply);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.GET_INVITATIONS_REPLY, OnGetInvitationReply);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.GET_RECMD_LIST_REPLY, OnRecmdList);
        }
    }
}
