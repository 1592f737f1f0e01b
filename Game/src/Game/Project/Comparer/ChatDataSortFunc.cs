/*
 * Key function for ChatDataComparer. It orders two ChatData items by TimeStamp with CompareTo,
 * ascending unless the key is marked DESC.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal  class ChatDataSortFunc
    {
        public ChatDataSortFunc()
        {
        }
        public static int TimeStamp(ChatData x, ChatData y)
        {
            return x.TimeStamp.CompareTo(y.TimeStamp);
        }
    }
}
