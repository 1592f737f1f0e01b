/*
 * Shows the local player's friend list in a scroll view with a count label, sliding in and out
 * with a tween. Show activates the object, locks all input until the in-tween ends, then Init
 * builds one row per friend entry and registers handlers for the delete and friend-data replies.
 * Each friend-data reply runs Init again, which rebuilds the rows. Hide plays the out-tween, which
 * deactivates the object when it ends, and OnDisable then removes both handlers; the next Show
 * adds them again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Project.Player;
using Game.Project;
using Game.Project.Manager;
using Game.RpcImplement;
using Game.Common;

namespace Game.Gui.Component
{
    public class UiFriendList : MonoBehaviour
    {
        /// <summary>
        /// The number of rows allowed above the player's own row when focusing. An own row at index
        /// 2 or lower needs no scroll.
        /// </summary>
        [SerializeField] private const uint _focusparam = 2;
        [SerializeField] private UILabel _friendListNumTitleLabel;
        [SerializeField] private UILabel _friendListNumCountLabel;
        [SerializeField] private UILabel _noneFriendLabel;
        [SerializeField] private UjScrollView _friendListScrollView;
        [SerializeField] private UIPlayTween _playTween;
        [SerializeField] private UISprite _modelSprite;

        /// <summary>
        /// Set to false by FocusOnSelf and never set back, so the view jumps to the player's row
        /// only on the first non-empty build. Later rebuilds keep the scroll position.
        /// </summary>
        private bool _first_time = true;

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

        public void CheckAsset()
        {
        }

        #region TweenFun

        private void PlayTween(bool forward)
        {
            // The same name is used for LockAll and for UnlockAll in the finish callback, so each
            // lock is released by its own tween.
            string wndName = "Friend_friendlist" + (forward ? "(in)" : "(out)");
            // Activated before the tween plays, because components on an inactive object do not
            // run.
            if (forward)
                gameObject.SetActive(true);
            SingletonBase<LockManager>.Instance.LockAll(wndName);
            EventDelegate.Callback OnFinished = delegate()
            {
                SingletonBase<LockManager>.Instance.UnlockAll(wndName);
                if (!forward)
                    gameObject.SetActive(false);
            };
            // Added as one-shot in NGUI, so the callback is removed after it fires once and
            // repeated Show/Hide calls do not stack unlocks.
            EventDelegate.Add(_playTween.onFinished, OnFinished, true);

            // Tween group 0 holds the in-animation and group 1 the out-animation.
            _playTween.tweenGroup = forward ? 0 : 1;
            _playTween.includeChildren = true;
            _playTween.Play(true);
        }

        #endregion

        #region Init

        private void Init()
        {
            InitScrollView();
            OnUpdateFriendCount(SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendDataList.Count,
                    SingletonBase<PlayerData>.Instance.PlayerFriend.MaxFriendListNum);

            // The HasListener checks matter because Init runs again on every friend-data reply.
            // Without them each reply would register one more copy of each handler.
            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.DELETE_FRIEND_REPLY, OnDeleteFriendReply))
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.DELETE_FRIEND_REPLY, OnDeleteFriendReply);

            if (!SingletonBase<PlayerData>.Instance.PlayerFriend.Event.HasListener(FriendEventType.GET_FRIEND_DATA_REPLY, OnGetFriendList))
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.AddListener(FriendEventType.GET_FRIEND_DATA_REPLY, OnGetFriendList);
        }

        private void OnUpdateFriendCount(int count, int max)
        {
            if (_friendListNumCountLabel == null)
                return;
            // The friend list includes the player's own entry (see isMe in FocusOnSelf), so one is
            // subtracted: 5 entries and a max of 50 show "4/50". An empty list shows 0, not -1.
            _friendListNumCountLabel.text = string.Format("{0}/{1}", (count == 0) ? 0 : count - 1, max);
        }

        private void InitScrollView()
        {
            if (_friendListScrollView == null)
                return;

            // Reset before SetContent so a rebuild starts from a clean layout.
            _friendListScrollView.Reposition(null);
            int count = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendDataList.Count;
            // Creates count rows and fills each one by its index through
            // GridItemFriendList.OnUpdateItem.
            _friendListScrollView.SetContent<GridItemFriendList>(count, (obj, idx) =>
            {
                obj.OnUpdateItem(idx);
            }, true);

            // With no entries, string 3352 and the player's own character model fill the empty
            // view. Otherwise both are cleared.
            if (count == 0)
            {
                _noneFriendLabel.text = DefString.GetString(3352);
                GameFunc.SetMMHalfAtlas(_modelSprite, SingletonBase<PlayerData>.Instance.Role.CharNo, SingletonBase<PlayerData>.Instance.Role.ClothNo);
            }
            else
            {
                _noneFriendLabel.text = string.Empty;
                _modelSprite.atlas = null;

                if (_first_time)
                    FocusOnSelf();
            }
        }

        private void FocusOnSelf()
        {
            List<FriendListData> list = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendDataList;
            // GetFriendDataList returns a new copy, sorted here like the rows (GridItemFriendList):
            // level descending and then ownMoney descending on ties, so count is the own row's index.
            list.Sort(delegate (FriendListData x, FriendListData y)
            {
                return (y.level == x.level) ? y.ownMoney.CompareTo(x.ownMoney) : y.level.CompareTo(x.level);
            });

            // Stays 0 when no entry is marked isMe, which is below the threshold, so no scroll
            // happens.
            int count = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].isMe)
                {
                    count = i;
                    break;
                }
            }

            // An example: own row at index 5 with _focusparam 2 gives 3 cells. The transform moves
            // up 3 × cellHeight and the panel's clipOffset moves down by the same amount. NGUI
            // scrolls this way, so the clipped window stays in place on screen while the content
            // shifts under it.
            if (count > _focusparam)
            {
                float y = 0f;
                y = _friendListScrollView.transform.localPosition.y + (count - _focusparam) * _friendListScrollView.cellHeight;
                _friendListScrollView.transform.localPosition = new Vector3(_friendListScrollView.transform.localPosition.x, y, _friendListScrollView.transform.localPosition.z);
                y = _friendListScrollView.GetComponent<UIPanel>().clipOffset.y - (count - _focusparam) * _friendListScrollView.cellHeight;
                _friendListScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(_friendListScrollView.GetComponent<UIPanel>().clipOffset.x, y);
            }

            // Runs even when no scroll was applied, so the scrollbars always match the current
            // position.
            _friendListScrollView.UpdateScrollbars();
            _first_time = false;
        }

        /// <summary>
        /// Only sends server command 1 with an empty argument. The rows themselves are rebuilt when
        /// a GET_FRIEND_DATA_REPLY reaches OnGetFriendList.
        /// </summary>
        private void OnDeleteFriendReply(FriendEvent e)
        {
            RpcSender.FriendsServerCmd(1, string.Empty);
        }

        private void OnGetFriendList(FriendEvent e)
        {
            Init();
        }

        #endregion

        /// <summary>
        /// Pairs with the registration in Init, so a hidden panel does not react to friend events.
        /// </summary>
        private void OnDisable()
        {
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.DELETE_FRIEND_REPLY, OnDeleteFriendReply);
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.RemoveListener(FriendEventType.GET_FRIEND_DATA_REPLY, OnGetFriendList);
        }
    }
}
