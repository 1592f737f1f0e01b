using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Project.Manager;
using Game.RpcImplement;
using Game.Gui.Component;
using UnityEngine;

namespace Game.Gui.Panel
{
    /// <summary>
    /// Platform message board, one global panel with two pages beside the list of chat players:
    /// the public wall and the private chat with the chosen player. A searched player (by name
    /// in the list, or by a click on a name on the wall) opens the player popup, whose chat button
    /// opens the private chat with that player and whose bank button opens a transfer to them.
    /// </summary>
    public class PanelPlatformMessageBoard : PanelBase
    {
        private enum Page
        {
            None,
            Public,
            Private,
        }

        [SerializeField]
        private UIPlayTween _playTween;
        [SerializeField]
        private UIButton _closeBtn;
        [SerializeField]
        private UIButton _publicBtn;
        [SerializeField]
        private UIButton _privateBtn;
        [SerializeField]
        private UiMessageBoardInfo _uiInfo;
        [SerializeField]
        private UiMessageBoardChat _uiChat;
        [SerializeField]
        private UiMessageBoardPlayerList _uiPlayerList;
        [SerializeField]
        private UiMessageBoardSearchFriend _uiSearchFriend;

        private Page _page = Page.None;
        /// <summary>
        /// Player whose private chat opens once the server has put them in the chat list.
        /// </summary>
        private string _pendingChatName;

        protected override void OnPanelAwake()
        {
            _closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnCloseBtnClick;
            if (_publicBtn != null)
            {
                _publicBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnPublicBtnClick;
            }
            if (_privateBtn != null)
            {
                _privateBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnPrivateBtnClick;
            }
            _uiInfo.SetPlayerInfoBtnCB(ShowSearchFriend);
            _uiPlayerList.SetSearchBtnCB(ShowSearchFriend);
            _uiPlayerList.SetPlayerListBtnCB(() => ShowPage(Page.Private));
        }

        public void Show()
        {
            if (IsActive)
            {
                return;
            }
            SetActive(true);
            SingletonBase<ChatManager>.Instance.Event.AddListener(ChatEventType.UpdateChatPlayerList, OnUpdateChatPlayerList);
            _uiPlayerList.ShowMessageBoardPlayerList();
            ShowPage(Page.Public);
            PlayTweener(true, null);
        }

        /// <summary>
        /// Plays the closing animation, then turns every page off and runs finishCb.
        /// </summary>
        public void Hide(EventDelegate.Callback finishCb)
        {
            if (!IsActive)
            {
                if (finishCb != null)
                {
                    finishCb();
                }
                return;
            }
            SingletonBase<ChatManager>.Instance.Event.RemoveListener(ChatEventType.UpdateChatPlayerList, OnUpdateChatPlayerList);
            _pendingChatName = null;
            PlayTweener(false, () =>
            {
                _uiSearchFriend.HideMessageBoardSearchFriend();
                ShowPage(Page.None);
                _uiPlayerList.HideMessageBoardPlayerList();
                SetActive(false);
                if (finishCb != null)
                {
                    finishCb();
                }
            });
        }

        private void ShowPage(Page page)
        {
            if (page == _page)
            {
                // the same page again: its rows are drawn again for the chosen player
                if (page == Page.Private)
                {
                    _uiChat.RefreshMessageBoardChat();
                    _uiPlayerList.RefreshMessageBoardPlayerList();
                }
                return;
            }
            if (_page == Page.Public)
            {
                _uiInfo.HideMessageBoard();
            }
            else if (_page == Page.Private)
            {
                _uiChat.HideMessageBoardChat();
            }
            _page = page;
            if (page == Page.Public)
            {
                _uiInfo.ShowMessageBoard();
            }
            else if (page == Page.Private)
            {
                _uiChat.ShowMessageBoardChat();
                _uiPlayerList.RefreshMessageBoardPlayerList();
            }
        }

        private void ShowSearchFriend()
        {
            _uiSearchFriend.ShowMessageBoardSearchFriend(ChatWithSearchedPlayer, TransferToSearchedPlayer);
        }

        /// <summary>
        /// A player already in the chat list is chosen at once; otherwise the server is asked to
        /// add them and the chat opens when the updated list arrives.
        /// </summary>
        private void ChatWithSearchedPlayer()
        {
            ChatManager chat = SingletonBase<ChatManager>.Instance;
            string name = chat.SearchPlayerName;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            if (chat.CheckPlayerInList(name))
            {
                chat.ChoosePlayerInfo = chat.GetPlayerInfo(name);
                ShowPage(Page.Private);
                return;
            }
            _pendingChatName = name;
            RpcSender.UpdateChatPlayerList(name);
        }

        private void TransferToSearchedPlayer()
        {
            string name = SingletonBase<ChatManager>.Instance.SearchPlayerName;
            Hide(() =>
            {
                SingletonBase<SceneGlobal>.Instance.PanelGoldBank.Show(name);
            });
        }

        private void OnUpdateChatPlayerList(ChatEvent e)
        {
            ChatManager chat = SingletonBase<ChatManager>.Instance;
            if (_pendingChatName != null && chat.CheckPlayerInList(_pendingChatName))
            {
                chat.ChoosePlayerInfo = chat.GetPlayerInfo(_pendingChatName);
                _pendingChatName = null;
                ShowPage(Page.Private);
                return;
            }
            _uiPlayerList.RefreshMessageBoardPlayerList();
            if (_page == Page.Private)
            {
                _uiChat.RefreshMessageBoardChat();
            }
        }

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb)
        {
            string lockKey = LockKey.PLATFORM_MESSAGEBOARD_TWEEN + (isForward ? "(in)" : "(out)");
            if (_playTween == null)
            {
                if (finishCb != null)
                {
                    finishCb();
                }
                return;
            }
            SingletonBase<LockManager>.Instance.LockAll(lockKey);
            EventDelegate.Add(_playTween.onFinished, () =>
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKey);
            }, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_playTween.onFinished, finishCb, true);
            }
            _playTween.tweenGroup = isForward ? (int)PlayTweenGroup.Forward : (int)PlayTweenGroup.Backward;
            _playTween.Play(true);
        }

        private void OnCloseBtnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // In a derby scene the board is the current sub-scene, which hides it on closing;
            // elsewhere the title bar hidden on opening comes back.
            if (SingletonBase<SceneManager>.Instance.CurScene.SceneName.Contains("derby"))
            {
                SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
                return;
            }
            Hide(() =>
            {
                SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Show(0, null);
            });
        }

        private void OnPublicBtnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            ShowPage(Page.Public);
        }

        private void OnPrivateBtnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            ShowPage(Page.Private);
        }
    }
}
