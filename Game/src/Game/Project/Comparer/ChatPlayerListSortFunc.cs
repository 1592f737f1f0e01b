/*
 * Key functions for ChatPlayerListComparer, each comparing one ChatPlayerInfo member with
 * CompareTo. TimeStamp reads LastChatTime, and IsRead reads IsRead. Both are ascending, and the
 * comparer's DESC flag reverses them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal  class ChatPlayerListSortFunc
    {
        public ChatPlayerListSortFunc()
        {
        }
        public static int TimeStamp(ChatPlayerInfo x, ChatPlayerInfo y)
        {
            return x.LastChatTime.CompareTo(y.LastChatTime);
        }
        public static int IsRead(ChatPlayerInfo x, ChatPlayerInfo y)
        {
            return x.IsRead.CompareTo(y.IsRead);
        }
    }
}
