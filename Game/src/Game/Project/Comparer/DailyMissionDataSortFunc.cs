/*
 * Key functions for DailyMissionDataComparer, each ordering DailyMissionData by one member with
 * CompareTo: GroupId, IsFinishAndIsGot or IsFinishAndNotGot. Listed as several ComparerStruct
 * entries, later ones break ties left by earlier ones, for example status first and then GroupId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal  class DailyMissionDataSortFunc
    {
        public DailyMissionDataSortFunc()
        {
        }

        public static int GroupId(DailyMissionData x, DailyMissionData y)
        {
            return x.GroupId.CompareTo(y.GroupId);
        }

        public static int IsFinishAndIsGot(DailyMissionData x, DailyMissionData y)
        {
            return x.IsFinishAndIsGot.CompareTo(y.IsFinishAndIsGot);
        }

        public static int IsFinishAndNotGot(DailyMissionData x, DailyMissionData y)
        {
            return x.IsFinishAndNotGot.CompareTo(y.IsFinishAndNotGot);
        }
    }
}
