/*
 * Key function for DailyRewardDataComparer. It compares two DailyRewardData entries by BoxId with
 * CompareTo, in ascending order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal  class DailyRewardDataSortFunc
    {
        public DailyRewardDataSortFunc()
        {
        }
        public static int BoxId(DailyRewardData x, DailyRewardData y)
        {
            return x.BoxId.CompareTo(y.BoxId);
        }

    }
}
