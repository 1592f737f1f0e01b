/*
 * Shows the private conversation with the player currently chosen in ChatManager as a scrolling
 * list of message rows, and sends new private messages to that player. ShowMessageBoardChat
 * subscribes to the private-table update event, activates the panel, sets the label texts,
 * collects the row templates under the table and fills them. HideMessageBoardChat unsubscribes and
 * deactivates the panel. Rows are pooled: clones of the first row are added when there are more
 * messages than rows, and surplus rows are hidden rather than destroyed. Sending is gated by a
 * per-player cooldown and a message check, and a successful send stores the next allowed time on
 * ChatManager.
 */
using System;
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Project.Manager;
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// 訊息面板聊天
    /// </summary>
    public class UiMessageBoardChat : MonoBehaviour
    {
        #region Field
        [SerializeField]
        private UIButton _sendBtn;

        [SerializeField]
        private UIInput _uiInput;

        [SerializeField]
        private UIScrollView _chatScrollView;

        /// <summary>
        /// Messages last shown, replaced on every SetChatMessageList call; it is an empty list when
        /// no player is chosen.
        /// </summary>
        private List<ChatData> _chatData;

        /// <summary>
        /// Row pool in table order, where row i displays _chatData[i]. It is rebuilt from the
        /// table's children, inactive ones included, on every show, so clones made earlier are
        /// found again.
        /// </summary>
        private List<TableChatMessage> _uiMessages;
        private UITable _chatUITable;
        /// <summary>
        /// Summed row height above which the list is pinned to its bottom instead of its top.
        /// </summary>
        private int _chatDisplayHeight = 520;
        #endregion

        #region Function
        private void Awake()
        {
            _sendBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = SendBtnOnClick;
        }

        /// <summary>
        /// 顯示私聊訊息面板
        /// </summary>
        public void ShowMessageBoardChat()
        {
            // Subscribed on show and removed in HideMessageBoardChat, so update events refresh the
            // list only between those two calls.
            SingletonBase<ChatManager>.Instance.Event.AddListener((int) ChatEventType.UPDATE_PRIVATE_TABLE, UpdateChatTable);

            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            // InitChat must run before SetChatMessageList, which reads _uiMessages and
            // _chatUITable; RefreshMessageBoardChat relies on an earlier show for the same reason.
            InitLabel();
            InitChat();
            SetChatMessageList();
        }

        /// <summary>
        /// 隱藏私聊訊息面板
        /// </summary>
        public void HideMessageBoardChat()
        {
            SingletonBase<ChatManager>.Instance.Event.RemoveListener((int) ChatEventType.UPDATE_PRIVATE_TABLE, UpdateChatTable);
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 刷新私聊佈告欄
        /// </summary>
        public void RefreshMessageBoardChat()
        {
            SetChatMessageList();
        }

        private void InitLabel()
        {
            _sendBtn.gameObject.GetComponentInChildren<UILabel>().text = DefString.GetString(3256);
            _uiInput.defaultText = DefString.GetString(3257);
        }

        private void InitChat()
        {
            _chatUITable = _chatScrollView.GetComponentInChildren<UITable>();
            var messages = _chatUITable.GetComponentsInChildren<TableChatMessage>(true);
            _uiMessages = new List<TableChatMessage>();
            for (var i = 0; i < messages.Length; i++)
            {
                _uiMessages.Add(messages[i]);
            }

        }

        private void SetChatMessageList()
        {
            // A missing player or an empty nickname yields an empty list, which hides every row
            // below.
            if (SingletonBase<ChatManager>.Instance.ChoosePlayerInfo == null ||
            SingletonBase<ChatManager>.Instance.ChoosePlayerInfo.NickName == string.Empty
                )
            {
               _chatData = new List<ChatData>();
            }
            else
            {
                _chatData = SingletonBase<ChatManager>.Instance.PrivateChatList(
                             SingletonBase<ChatManager>.Instance.ChoosePlayerInfo.NickName);
            }
            if (_chatData == null)
            {
                return;
            }
            int totalHeight = 0;

            // Grows the pool by cloning the first row, so the table must hold at least one
            // TableChatMessage. Example: with 3 rows and 5 messages, 2 clones are added; a later
            // call with 2 messages hides rows 2 to 4.
            while (_uiMessages.Count < _chatData.Count)
            {
                GameObject messageGO = Instantiate(_uiMessages[0].gameObject) as GameObject;
                messageGO.transform.parent = _chatUITable.transform;
                messageGO.transform.localScale = Vector3.one;
                TableChatMessage chatMessage = messageGO.GetComponent<TableChatMessage>();
                _uiMessages.Add(chatMessage);
            }

            for (int i = 0; i < _uiMessages.Count; i++)
            {
                
                if (i < _chatData.Count)
                {
                    ChatData chatData = _chatData[i];

                    // Private entries are shown with the local player's nickname as sender, and
                    // private notices with no sender, before the row is filled.
                    if (chatData.IsPrivate)
                    {
                        chatData.From = SingletonBase<Project.PlayerData>.Instance.Info.Nickname;
                    }
                    if (chatData.Type == (int)ChatType.PRIVATE_NOTICE)
                    {
                        chatData.From = string.Empty;
                    }
                    _uiMessages[i].SetChat(chatData);
                    _uiMessages[i].gameObject.SetActive(true);
                    // Only filled, visible rows count toward the height compared below.
                    totalHeight += _uiMessages[i].UIHeight;
                }
                else
                {
                    _uiMessages[i].gameObject.SetActive(false);
                }
            }
            //移動滾軸
            if (totalHeight > _chatDisplayHeight)
            {
                // Content taller than the view is anchored bottom-left, so after ResetPosition the
                // last rows are in view; shorter content is anchored at the top.
                _chatScrollView.contentPivot = UIWidget.Pivot.BottomLeft;
            }
            else
            {
                _chatScrollView.contentPivot = UIWidget.Pivot.TopLeft;
            }
            // Reposition lays out the rows with their new heights and visibility before the scroll
            // view resets against that layout.
            _chatUITable.Reposition();
            _chatScrollView.ResetPosition();
        }
        /// <summary>
        /// 發送訊息
        /// </summary>
        public void SendBtnOnClick(GameObject go)
        {
            // Without a chosen player a message box is shown and nothing is sent, even if text was
            // typed.
            if (SingletonBase<ChatManager>.Instance.ChoosePlayerInfo == null)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(
                    DefString.GetString(3278));
                return;
            }
            string privateChatName = SingletonBase<ChatManager>.Instance.ChoosePlayerInfo.NickName;
            ChatPlayerInfo playerInfo = SingletonBase<ChatManager>.Instance.GetPlayerInfo(privateChatName);
            // Empty input does nothing, not even the click sound.
            if (!string.IsNullOrEmpty(_uiInput.value))
            {
                SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
                // The cooldown is tracked per chosen player. When it has not passed, or the text
                // fails CheckMessageLimit, a notice is added to that player's conversation and the
                // input is kept.
                if (!SingletonBase<ChatManager>.Instance.CheckPrivateCDTime(playerInfo))
                {
                    SingletonBase<ChatManager>.Instance.AddPrivateNoticeMessage(
                        3279, privateChatName);
                    return;
                }
                if (!SingletonBase<ChatManager>.Instance.CheckMessageLimit(_uiInput.value))
                {
                    SingletonBase<ChatManager>.Instance.AddPrivateNoticeMessage(3272, privateChatName);
                    return;
                }
                RpcImplement.RpcSender.SendChat((uint)ChatType.PRIVATE, privateChatName, _uiInput.value);

                // The next allowed send time is the adjusted current time plus the private chat
                // cooldown. It is stored for this player only after the request is sent, and the
                // input is cleared only on this path.
                int chooseCDTime = GameTime.instance.GetAdjustTime()
                    + SingletonBase<Project.Definition.DefineValue>.Instance.GetPrivateChatCDTime();
                SingletonBase<ChatManager>.Instance.SetChooseCDTime(playerInfo, chooseCDTime);
                _uiInput.value = string.Empty;
            }
        }
        #endregion

        #region Event
        private void UpdateChatTable(ChatEvent e)
        {
            // The first event parameter is taken as the nickname whose conversation changed;
            // updates for any other player are ignored.
            string privateChatName = e.ParamsList[0].ToString();
            if (SingletonBase<ChatManager>.Instance.ChoosePlayerInfo != null &&
                privateChatName == SingletonBase<ChatManager>.Instance.ChoosePlayerInfo.NickName)
            {
                SetChatMessageList();
            }
        }
        #endregion
    }
}
