/*
 * Key functions for MessageDataComparer, each ordering MessageData by one member with CompareTo:
 * Timestamp, Type or MessageFormatId. Combined as keys, for example Type then Timestamp, they
 * group messages by type and order each group by time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal  class MessageDataSortFunc
    {
        public MessageDataSortFunc()
        {
        }
        #region MessageComparerFunc Method

        public static int MessageTimestamp(MessageData x, MessageData y)
        {
            return x.Timestamp.CompareTo(y.Timestamp);
        }

        public static int MessageType(MessageData x, MessageData y)
        {
            return x.Type.CompareTo(y.Type);
        }

        public static int MessageFormatId(MessageData x, MessageData y)
        {
            return x.MessageFormatId.CompareTo(y.MessageFormatId);
        }

        #endregion
    }
}
