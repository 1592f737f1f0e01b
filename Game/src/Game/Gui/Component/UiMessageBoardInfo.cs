/*
 * Shows the public message board as a pooled list of message rows and sends public messages.
 * ShowMessageBoard subscribes to the public-table update and player-info reply events, collects
 * the row templates, sets labels and fills the rows from ChatManager.PublicChatList;
 * HideMessageBoard unsubscribes and deactivates the panel. Each non-notice row gets click handlers
 * on its credit widgets, which open a credit history panel, and on its sender name, which requests
 * that player's information behind a lock released when the reply event arrives. Clicks are mapped
 * back to messages through an index written into a row object's name. The send button is
 * configured through the serialized UIMessageBoardBtn and wired once in Awake.
 */
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Project.Manager;
using Game.RpcImplement;
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// 訊息佈告欄
    /// </summary>
    public class UiMessageBoardInfo : MonoBehaviour
    {
        #region Field
        /// <summary>
        /// Prefix of the name given to each row's Id object; GetIdxFromObjectName reads the text
        /// after it back as the row index.
        /// </summary>
        private const string PREFIX_TALK_OBJ = "id_";

        [SerializeField]
        private UIMessageBoardBtn _sendBtn;

        [SerializeField]
        private UIInput _uiInput;

        [SerializeField]
        private UIScrollView _chatScrollView;
        /// <summary>
        /// Public messages last displayed. The click handlers index this list, so it has to line up
        /// with the rows named id_&lt;index&gt;.
        /// </summary>
        private List<ChatData> _messageBoardData;

        private List<TableChatMessage> _uiMessages;
        private UITable _chatUITable;
        /// <summary>
        /// Run when a player-info reply reports success, so it must be set through
        /// SetPlayerInfoBtnCB before such a reply arrives.
        /// </summary>
        private System.Action _playerInfoBtnCB;
        /// <summary>
        /// Summed row height above which the list is pinned to its bottom.
        /// </summary>
        private int _chatDisplayHeight = 526;

        #region Class UIMessageBoardBtn
        /// <summary>
        /// Inspector-configured button. InitButton uses Enable to decide whether the object is
        /// shown and wired, and the two EventDelegates hold the actions run on click and on remind.
        /// </summary>
        [System.Serializable]
        public class UIMessageBoardBtn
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
                get
                {
                    return _btnName;
                }
            }

            public bool Enable
            {
                get
                {
                    return _enable;
                }

                set
                {
                    _enable = value;
                }
            }

            public GameObject BtnObject
            {
                get
                {
                    return _btnObject;
                }
            }

            /// <summary>
            /// Runs the remind action only when the button is enabled and an action is assigned.
            /// </summary>
            public void OnRemind()
            {
                if (_enable && _onRemind != null)
                {
                    _onRemind.Execute();
                }
            }

            /// <summary>
            /// Each read returns a new listener that ignores the clicked object and executes the
            /// serialized click delegate.
            /// </summary>
            public UJUIEventListener.VoidDelegate OnClick
            {
                get
                {
                    return (go) =>
                    {
                        _onClick.Execute();
                    };
                }
            }
        }
        #endregion Class UIMessageBoardBtn
        #endregion Field

        #region Function
        private void Awake()
        {
            // InitButton reads Enable once here, so the send button's visibility and wiring are
            // set when the component awakes.
            InitButton();
        }

        /// <summary>
        /// 顯示訊息面板
        /// </summary>
        public void ShowMessageBoard()
        {
            SingletonBase<ChatManager>.Instance.Event.AddListener((int) ChatEventType.UPDATE_TABLE, UpdateMessageTable);
            // UiMessageBoardPlayerList also handles this event; here it answers a name click made
            // on this board.
            SingletonBase<ChatManager>.Instance.Event.AddListener((int)ChatEventType.CHANGE_PLAYERTABLE, ReplySearchPlayerInfo);
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);

            }
            // Row templates must be collected before SetMessageBoard uses _uiMessages and
            // _chatUITable.
            InitMessageBoard();
            InitLabel();
            SetMessageBoard();
        }

        /// <summary>
        /// 隱藏訊息面板
        /// </summary>
        public void HideMessageBoard()
        {
            SingletonBase<ChatManager>.Instance.Event.RemoveListener((int) ChatEventType.UPDATE_TABLE, UpdateMessageTable);
            SingletonBase<ChatManager>.Instance.Event.RemoveListener((int)ChatEventType.CHANGE_PLAYERTABLE, ReplySearchPlayerInfo);
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 設定使用者個人訊息按鈕點選回呼
        /// </summary>
        public void SetPlayerInfoBtnCB(System.Action playerInfoCB)
        {
            _playerInfoBtnCB = playerInfoCB;
        }

        private void InitMessageBoard()
        {
            _chatUITable = _chatScrollView.GetComponentInChildren<UITable>();
            var messages = _chatUITable.GetComponentsInChildren<TableChatMessage>(true);
            _uiMessages = new List<TableChatMessage>();
            for (var i = 0; i < messages.Length; i++)
            {
                _uiMessages.Add(messages[i]);
            }

        }

        private void InitButton()
        {
            if (_sendBtn.Enable)
            {
                _sendBtn.BtnObject.SetActive(true);
                _sendBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = _sendBtn.OnClick;
                _sendBtn.BtnObject.GetComponent<UIButton>().enabled = true;
            }
            else
            {
                // A disabled button is hidden, its click listener is cleared and its UIButton is
                // disabled.
                _sendBtn.BtnObject.SetActive(false);
                _sendBtn.BtnObject.GetAddComponent<UJUIEventListener>().onClick = null;
                _sendBtn.BtnObject.GetComponent<UIButton>().enabled = false;
            }
        }
        private void InitLabel()
        {
            _sendBtn.BtnObject.GetComponentInChildren<UILabel>().text = DefString.GetString(3256);
            _uiInput.defaultText = DefString.GetString(3257);
        }

        private void SetMessageBoard()
        {
            _messageBoardData = SingletonBase<ChatManager>.Instance.PublicChatList;
            // A null list from ChatManager leaves the rows as they are.
            if (_messageBoardData == null)
            {
                return;
            }
            int totalHeight = 0;

            // Clones the first row until there is one row per message, so the table must hold at
            // least one TableChatMessage. The pool only grows, and surplus rows are hidden.
            while (_uiMessages.Count < _messageBoardData.Count)
            {
                GameObject messageGO = Instantiate(_uiMessages[0].gameObject) as GameObject;
                messageGO.transform.parent = _chatUITable.transform;
                messageGO.transform.localScale = Vector3.one;
                TableChatMessage chatMessage = messageGO.GetComponent<TableChatMessage>();
                _uiMessages.Add(chatMessage);
            }
            for (int i = 0; i < _uiMessages.Count; i++)
            {
                if (i < _messageBoardData.Count)
                {
                    // The row is activated before SetMessage and its height is added afterwards,
                    // so only filled, visible rows count toward totalHeight.
                    _uiMessages[i].gameObject.SetActive(true);
                    _uiMessages[i].SetMessage(_messageBoardData[i]);
                    totalHeight += _uiMessages[i].UIHeight;
                    // Public and private notices get no click handlers and no index name.
                    if (_messageBoardData[i].Type != (int)ChatType.PUBLIC_NOTICE &&
                        _messageBoardData[i].Type != (int)ChatType.PRIVATE_NOTICE)
                    {
                        _uiMessages[i].Credit.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnCreitClick;
                        _uiMessages[i].CreditIcon.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnCreitClick;
                        // Example: the row at index 4 gets its Id object named id_4, which
                        // GetIdxFromObjectName turns back into 4.
                        _uiMessages[i].Id.name = PREFIX_TALK_OBJ + i;

                        // A missing OPEN_PRIVATE_CHAT key counts as enabled. Only a key that is
                        // present and set to false leaves the name without a handler.
                        if (!GameRuntime.ContainServerEnable(ServerEnableKey.OPEN_PRIVATE_CHAT) || 
                            GameRuntime.GetServerEnable(ServerEnableKey.OPEN_PRIVATE_CHAT))
                        {
                            _uiMessages[i].Name.gameObject.GetAddComponent<UJUIEventListener>().onClick = PlayerOnClick;
                        }
                    }
                }
                else
                {
                    _uiMessages[i].gameObject.SetActive(false);
                }
            }
            //移動滾軸
            if (totalHeight > _chatDisplayHeight)
            {
                // Taller content is anchored bottom-left so ResetPosition shows the last rows;
                // shorter content stays anchored at the top.
                _chatScrollView.contentPivot = UIWidget.Pivot.BottomLeft;
            }
            else
            {
                _chatScrollView.contentPivot = UIWidget.Pivot.TopLeft;
            }
            // Layout is recomputed before the scroll view resets its position against it.
            _chatUITable.Reposition();
            _chatScrollView.ResetPosition();
        }

        /// <summary>
        /// 發送訊息
        /// </summary>
        public void SendBtnOnClick()
        {
            // Empty input does nothing. On a failed cooldown or CheckMessageLimit, a public notice
            // is added and the text is kept.
            if (!string.IsNullOrEmpty(_uiInput.value))
            {
                SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
                if (!SingletonBase<ChatManager>.Instance.CheckPublicCDTime())
                {
                    SingletonBase<ChatManager>.Instance.AddPublicNoticeMessage(3263);
                    return;
                }
                if (!SingletonBase<ChatManager>.Instance.CheckMessageLimit(_uiInput.value))
                {
                    SingletonBase<ChatManager>.Instance.AddPublicNoticeMessage(3272);
                    return;
                }
                // The text is logged, then sent as a public message with no target name. The
                // shared public cooldown end is then set to the adjusted time plus the chat
                // cooldown.
                SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MESSAGE_BOARD_SEND, _uiInput.value);
                RpcSender.SendChat((uint)ChatType.PUBLIC, string.Empty, _uiInput.value);
                SingletonBase<ChatManager>.Instance.PublicCDTime = GameTime.instance.GetAdjustTime()
                    + SingletonBase<DefineValue>.Instance.GetChatCDTime();
                _uiInput.value = string.Empty;
            }
        }

        private void PlayerOnClick(GameObject go)
        {
            // Returns without a request when the key is present and false; a name handler attached
            // earlier still passes through this check.
            if (GameRuntime.ContainServerEnable(ServerEnableKey.OPEN_PRIVATE_CHAT) &&
                !GameRuntime.GetServerEnable(ServerEnableKey.OPEN_PRIVATE_CHAT))
            {
                return;
            }

            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // The index is read from the name of the clicked object's parent and points into the
            // current _messageBoardData.
            int idx = GetIdxFromObjectName(go);
            ChatData messageBoardChatData = _messageBoardData[idx];

            if (messageBoardChatData != null)
            {
                // Clicking one's own message sends no request.
                if (messageBoardChatData.From != SingletonBase<Project.PlayerData>.Instance.Info.Nickname)
                {
                    // The lock stays held until ReplySearchPlayerInfo unlocks the same key.
                    SingletonBase<LockManager>.Instance.LockAll("PlatformMessageBoardRpc");
                    RpcSender.GetChatPlayerInfo(messageBoardChatData.From);
                }
            }
        }

        private static int GetIdxFromObjectName(GameObject go)
        {
            // Strips the prefix from the parent object's name and converts the rest to a number,
            // so "id_12" gives 12.
            return System.Convert.ToInt16((go.transform.parent.name.Replace(PREFIX_TALK_OBJ, string.Empty)));
        }

        private void OnCreitClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            int idx = GetIdxFromObjectName(go);
            ChatData messageBoardChatData = _messageBoardData[idx];
            if (messageBoardChatData != null)
            {
                // Opens the credit history for the message's sender and player UID.
                SingletonBase<SceneGlobal>.Instance.PanelCreditHistory.Show(
                    messageBoardChatData.From,
                    messageBoardChatData.PlayerUid,
                    false);
            }
        }


        #endregion Function

        #region Event
        private void UpdateMessageTable(ChatEvent e)
        {
            SetMessageBoard();
        }

        private void ReplySearchPlayerInfo(ChatEvent e)
        {
            //解除Lock
            SingletonBase<LockManager>.Instance.UnlockAll("PlatformMessageBoardRpc");
            // The first event parameter is a result code. The lock is released whatever its value,
            // and the callback runs only for 0.
            uint result = (uint)e.ParamsList[0];
            if (result == 0)
            {
                _playerInfoBtnCB();
            }
        }
        #endregion
    }
}
