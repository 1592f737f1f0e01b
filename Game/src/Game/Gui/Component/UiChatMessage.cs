/*
 * Scrolls queued chat messages one at a time across a clipped panel. Show starts a repeating poll
 * that dequeues from ChatManager. When a message arrives, the poll stops, the label text is set,
 * and a position tween moves the label from the panel's right edge until it has crossed the whole
 * panel. When the tween finishes, it calls the same poll method, so the next message starts at
 * once or polling resumes. Hide stops polling and detaches that finish handler.
 */
using Game.Common;
using Game.Core.Common;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Project.Manager;
using System;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiChatMessage : MonoBehaviour
    {
        /// <summary>
        /// Despite its name, this value is the InvokeRepeating interval, so an empty queue is
        /// checked every 10 seconds.
        /// </summary>
        private const float _CHAT_MESSAGE_SPEED_PIEXL_PER_SECOND = 10f;
        /// <summary>
        /// Despite its name, this value is the scroll speed in pixels per second that sets the
        /// tween duration.
        /// </summary>
        private const float _CHECK_CHAT_MESSAGE_PER_SECOND = 60f;

        [SerializeField]
        private UILabel _scrollText;

        [SerializeField]
        private TweenPosition _tweenScrollText;

        private bool _chatMessageProcessing;

        private float _panelScrollTextClippingWidth;
        private float _labelScrollTextX;

        private void Awake()
        {
            // Caches the visible width of the UIPanel on the label's parent, and that panel's
            // right edge (parent x plus half the width), where each message starts.
            _panelScrollTextClippingWidth = ((UnityEngine.Component)_scrollText.parent).transform.GetComponent<UIPanel>().GetViewSize().x;
            _labelScrollTextX = ((UnityEngine.Component)_scrollText.parent).transform.localPosition.x + _panelScrollTextClippingWidth / 2f;
        }

        public void Show()
        {
            StartChatMessageCrontab();
        }

        public void Hide()
        {
            StopChatMessageCrontab();
            // Detaching the handler stops a tween that is still running from restarting the poll
            // after the view is hidden.
            EventDelegate.Remove(_tweenScrollText.onFinished, ChatMessageCrontab);
        }

        private void StartChatMessageCrontab()
        {
            if (_chatMessageProcessing)
            {
                return;
            }

            _chatMessageProcessing = true;
            InvokeRepeating("ChatMessageCrontab", 0f, _CHAT_MESSAGE_SPEED_PIEXL_PER_SECOND);
        }

        private void StopChatMessageCrontab()
        {
            if (IsInvoking("ChatMessageCrontab"))
            {
                CancelInvoke("ChatMessageCrontab");
            }

            _chatMessageProcessing = false;
        }

        private void ChatMessageCrontab()
        {
            ChatData chatData = SingletonBase<ChatManager>.Instance.Dequeue();
            if (chatData == null)
            {
                // When the tween's finish handler calls this, the flag is false, so 10-second
                // polling resumes; when the repeating poll calls it, it returns at once and the
                // repeat goes on.
                StartChatMessageCrontab();
                return;
            }

            StopChatMessageCrontab();

            _scrollText.enabled = true;
            if (chatData.Type == ENUM_CHAT_TYPE.ENUM_CHAT_TYPE_BULLETIN_BOARD)
            {
                _scrollText.text = chatData.Message;
            }
            else
            {
                int chatLimit = SingletonBase<DefineValue>.Instance.GetMessageBoardStringLimit();
                if (chatData.Message.Length > chatLimit)
                {
                    // A message longer than the limit is cut to that many characters and formatted
                    // with its sender through string 3270; bulletin board messages are shown whole
                    // and with no sender.
                    _scrollText.text = string.Format(DefString.GetString(3270), chatData.From, chatData.Message.Substring(0, chatLimit));
                }
                else
                {
                    _scrollText.text = string.Format("{0}：{1}", chatData.From, chatData.Message);
                }
            }

            // 跑馬燈的起點
            EventDelegate.Add(_tweenScrollText.onFinished, new EventDelegate(ChatMessageCrontab));
            // Moves the label back to the tween's start position before the end point and duration
            // are changed.
            _tweenScrollText.ResetToBeginning();

            // 結束的X座標位置
            float toPos = _labelScrollTextX - (_panelScrollTextClippingWidth + _scrollText.width);

            // 總共要跑多遠
            float runTotalPiexl = Math.Abs(_labelScrollTextX - toPos);

            // 總共跑幾秒鐘
            float runSeconds = runTotalPiexl / _CHECK_CHAT_MESSAGE_PER_SECOND;

            // The end point is the start minus the panel width plus the label width, so the run is
            // that sum: a 400-pixel panel and a 200-pixel label give 600 pixels, which takes 600 /
            // 60 = 10 seconds.
            _tweenScrollText.to = new Vector3(toPos, 0f, 0f);
            _tweenScrollText.duration = runSeconds;
            _tweenScrollText.PlayForward();
        }
    }
}
