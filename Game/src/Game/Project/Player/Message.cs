/*
 * Keeps a player's messages in two stages: ReceiveMessages gathers incoming batches into a staging
 * dictionary, and SetMessages swaps that staged set in as the visible one. Reads return a freshly
 * sorted copy. DeleteMessage resets Count to the number of messages left and raises events on the
 * shared dispatcher.
 */
using System.Collections.Generic;
using Game.Core.Event;
using Game.Project.Data;
using Game.Project.Comparer;
using System;
using Game.Project.Definition;

namespace Game.Project.Player
{
    public sealed class Message
    {
        private uint _count;

        private Dictionary<string, MessageData> _messages;
        private Dictionary<string, MessageData> _messagesTemp;

        public Message()
        {
            Count = 0;
            _messages = new Dictionary<string, MessageData>();
            _messagesTemp = new Dictionary<string, MessageData>();
            Event = new EventDispatcher<MessageEvent>();
        }

        public EventDispatcher<MessageEvent> Event { get; private set; }

        public uint Count
        {
            get { return _count; }
            set
            {
                // The setter notifies only on an actual change, so assigning the current value
                // raises no CountChange event.
                var countNotify = value != _count ? true : false;
                _count = value;
                if (countNotify)
                {
                    Event.Dispatch((int)MessageEventType.CountChange, new MessageEvent(new object[] {value}));
                }
            }
        }

        public void ReceiveMessages(Dictionary<string, MessageData> list)
        {
            foreach (var item in list)
            {
                // Dictionary.Add throws on a key that is already staged, so the same message uid
                // must not arrive twice before SetMessages empties the stage.
                _messagesTemp.Add(item.Key, item.Value);
            }
        }

        public void SetMessages()
        {
            // The visible set is replaced wholesale, not merged with what was there.
            _messages.Clear();
            foreach (var item in _messagesTemp)
            {
                _messages.Add(item.Key, item.Value);
            }
            _messagesTemp.Clear();
        }

        public List<MessageData> GetMessages()
        {
            var list = GetMessageBySort();
            return list;
        }

        //SELECT * FROM `message` ORDER BY `timestamp` DESC, `format_id` DESC, `type` ASC
        public List<MessageData> GetMessageBySort()
        {
            // Messages equal on all three keys may come out in either order, because List.Sort is
            // not stable.
            List<MessageData> resultList = new List<MessageData>();
            resultList.AddRange(_messages.Values);
            var comparerArr = new MessageDataComparer.ComparerStruct[]
            {
                new MessageDataComparer.ComparerStruct(MessageDataSortFunc.MessageTimestamp, OrderType.DESC),
                new MessageDataComparer.ComparerStruct(MessageDataSortFunc.MessageFormatId, OrderType.DESC),
                new MessageDataComparer.ComparerStruct(MessageDataSortFunc.MessageType, OrderType.ASC),
            };
            var itemDetailComparer = new MessageDataComparer(comparerArr);
            resultList.Sort(itemDetailComparer);
            return resultList;
        }

        public bool DeleteMessage(string messageUid)
        {
            // An unknown uid returns false and raises no event.
            var result = _messages.Remove(messageUid);
            if (result)
            {
                // Count is assigned before the Delete event, so listeners get a CountChange (when
                // the total moved) ahead of the Delete notification.
                Count = (uint)_messages.Count;
                Event.Dispatch((int)MessageEventType.Delete, new MessageEvent(new object[] {messageUid}));
            }
            return result;
        }
    }

    public static class MessageEventType
    {
        public const int ReplyMessageList = 1, Delete = 3, ReplyMessageConfirmError = 5, CountChange = 6;
        /// <summary>
        /// The ON_ names alias the shorter ones, so a listener registered under
        /// ON_DELETE_MESSAGE_SUCCESS receives the Delete dispatch from DeleteMessage.
        /// </summary>
        public const int ON_DELETE_MESSAGE_SUCCESS = Delete, ON_ITEMBOX_IS_FULL = 4, ON_REPLY_MESSAGE_CONFIRM_ERROR = ReplyMessageConfirmError;
    }

    public class MessageEvent : EventBase
    {
        public MessageEvent()
        { }

        public MessageEvent(params object[] list)
        {
            paramsList = list;
        }

        public object[] paramsList { get; private set; }
    }
}
