/*
 * Shows the players the local player has chatted with, plus the currently chosen partner, and lets
 * the user pick one from the list or search by name. Picking a player sets
 * ChatManager.ChoosePlayerInfo. A player already marked read refreshes the list and runs the list
 * callback at once, while an unread one triggers UpdateChatPlayerList. A search that matches no
 * one in the list sends a player-info request under a lock, and ReplySearchPlayeInfo releases the
 * lock and runs the search callback on success. Both callbacks come from the owner through the
 * setters and must be set before they can run.
 */
using System;
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Project.Data;
using Game.Project.Manager;
using Game.RpcImplement;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiMessageBoardPlayerList : MonoBehaviour
    {

        [SerializeField]
        private UIButton _searchBtn;

        [SerializeField]
        private UIInput _searchInput;

        [SerializeField]
        private UjScrollView _playerListScrollView;

        /// <summary>
        /// Read from ChatManager.ChoosePlayerInfo on each refresh.
        /// </summary>
        private ChatPlayerInfo _choosePlayerInfo;

        /// <summary>
        /// Players last fetched from ChatManager; the list items' Idx values and the search loop
        /// index into it.
        /// </summary>
        private List<ChatPlayerInfo> _playerInfoList;

        /// <summary>
        /// Item showing the current partner, found in Awake at the child path playerlist/choose.
        /// </summary>
        private GridItemMessageBoardPlayerList nowTalkPlayerInfo;

        private System.Action _searchBtnCB;

        private System.Action _playerListBtnCB;

        private void Awake()
        {
            _searchBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = SearchBtnOnClick;
            nowTalkPlayerInfo = base.gameObject.transform.Find("playerlist/choose").GetComponent<GridItemMessageBoardPlayerList>();
        }

        /// <summary>
        /// 顯示佈告欄玩家列表
        /// </summary>
        public void ShowMessageBoardPlayerList()
        {
            // Removed in HideMessageBoardPlayerList. UiMessageBoardInfo also handles this reply
            // event and uses the same lock key.
            SingletonBase<ChatManager>.Instance.Event.AddListener((int)ChatEventType.CHANGE_PLAYERTABLE, ReplySearchPlayeInfo);
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            InitLabel();
            SetPlayerListScrollView();
        }

        /// <summary>
        /// 隱藏佈告欄玩家列表
        /// </summary>
        public void HideMessageBoardPlayerList()
        {
            SingletonBase<ChatManager>.Instance.Event.RemoveListener((int)ChatEventType.CHANGE_PLAYERTABLE, ReplySearchPlayeInfo);
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 刷新佈告欄玩家列表
        /// </summary>
        public void RefreshMessageBoardPlayerList()
        {
            SetPlayerListScrollView();
        }

        /// <summary>
        /// 設定搜尋按鈕點擊回呼
        /// </summary>
        public void SetSearchBtnCB(System.Action searchBtnCB)
        {
            _searchBtnCB = searchBtnCB;
        }

        /// <summary>
        /// 設定玩家列表按鈕點擊回呼
        /// </summary>
        public void SetPlayerListBtnCB(System.Action playerListBtnCB)
        {
            _playerListBtnCB = playerListBtnCB;
        }

        private void InitLabel()
        {
            _searchBtn.gameObject.GetComponentInChildren<UILabel>().text = DefString.GetString(3259);
            _searchInput.defaultText = DefString.GetString(3258);
        }

        private void SetPlayerListScrollView()
        {
            _playerInfoList = SingletonBase<ChatManager>.Instance.ChatPlayerList();

            int count = _playerInfoList.Count;
            _playerListScrollView.Reposition();
            // SetContent is given the item count and calls SetPlayerListInfo to fill each item
            // with its index.
            _playerListScrollView.SetContent<GridItemMessageBoardPlayerList>(count, (obj, idx) =>
            {
                SetPlayerListInfo(obj, idx);
            });
            _choosePlayerInfo = SingletonBase<ChatManager>.Instance.ChoosePlayerInfo;
            // The partner row is hidden when no player is chosen, the nickname is empty or the
            // role id is 0.
            if (_choosePlayerInfo == null || 
                _choosePlayerInfo.NickName == string.Empty||
                _choosePlayerInfo.RoleId == 0
                )
            {
                nowTalkPlayerInfo.gameObject.SetActive(false);
            }
            else
            {
                nowTalkPlayerInfo.gameObject.SetActive(true);
                nowTalkPlayerInfo.SetPlayerInfo(_choosePlayerInfo);
                // An unread partner triggers a list update request on every refresh while IsRead
                // stays false.
                if (!_choosePlayerInfo.IsRead)
                {
                    RpcSender.UpdateChatPlayerList(_choosePlayerInfo.NickName);
                }
            }
        }

        private void SetPlayerListInfo(GridItemMessageBoardPlayerList gridItemMessageBoardPlayerList, int idx)
        {
            // The click handler is assigned rather than added, so reused items do not collect
            // duplicates. Idx is stored so PlayerListBtnOnClick can find the player again.
            gridItemMessageBoardPlayerList.gameObject.AddMissingComponent<UIEventListener>().onClick = PlayerListBtnOnClick;
            ChatPlayerInfo playerinfo = _playerInfoList[idx];
            gridItemMessageBoardPlayerList.Idx = idx;
            gridItemMessageBoardPlayerList.SetPlayerInfo(playerinfo);
        }

        private void SearchBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // The click sound plays even for empty input, which then does nothing.
            if (string.IsNullOrEmpty(_searchInput.value))
            {
                return;
            }
            // An invalid name, or the local player's own name, shows a message box and clears the
            // input without sending a request.
            if (!GameFunc.CheckName(_searchInput.value))
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3274, DefString.GetString(3274));
                _searchInput.value = string.Empty;
                return;
            }
            if (GameFunc.IsNameEqual(_searchInput.value, SingletonBase<Project.PlayerData>.Instance.Info.Nickname))
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3276, DefString.GetString(3276));
                _searchInput.value = string.Empty;
                return;
            }
            //搜尋列表上是否已經有玩家
            for (int i = 0; i < _playerInfoList.Count; i++)
            {
                // Names already in the list are compared with GameFunc.IsNameEqual and switched to
                // locally, with no request.
                string searchName = _playerInfoList[i].NickName;
                if (GameFunc.IsNameEqual(_searchInput.value, searchName))
                {
                    ChangeChatPlayer(_playerInfoList[i]);
                    _searchInput.value = string.Empty;
                    return;
                }
            }
            // The lock is released in ReplySearchPlayeInfo when the reply event arrives.
            SingletonBase<LockManager>.Instance.LockAll("PlatformMessageBoardRpc");
            RpcSender.GetChatPlayerInfo(_searchInput.value);
        }

        private void PlayerListBtnOnClick(GameObject go)
        {
            GridItemMessageBoardPlayerList gridItemList = go.gameObject.GetComponent<GridItemMessageBoardPlayerList>();
            int idx = gridItemList.Idx;
            ChatPlayerInfo chatPlayerInfo = _playerInfoList[idx];
            ChangeChatPlayer(chatPlayerInfo);
        }

        private void ChangeChatPlayer(ChatPlayerInfo playerInfo)
        {
            SingletonBase<ChatManager>.Instance.ChoosePlayerInfo = playerInfo;
            // A read player refreshes the list and runs _playerListBtnCB immediately. An unread
            // one only sends UpdateChatPlayerList here, and this method does not refresh the list.
            if (playerInfo.IsRead)
            {
                SetPlayerListScrollView();
                _playerListBtnCB();
            }
            else
            {
                RpcSender.UpdateChatPlayerList(playerInfo.NickName);
            }
        }

        private void ReplySearchPlayeInfo(ChatEvent e)
        {
            //解除Lock
            SingletonBase<LockManager>.Instance.UnlockAll("PlatformMessageBoardRpc");
            // The first parameter is a result code. The lock is released and the input cleared
            // whatever its value, and the search callback runs only for 0.
            uint result = (uint)e.ParamsList[0];
            if (result == 0)
            {
                _searchBtnCB();
            }
            _searchInput.value = string.Empty;
        }
    }
}
