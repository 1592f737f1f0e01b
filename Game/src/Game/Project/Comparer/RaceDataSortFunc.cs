/*
 * Key functions for RaceDataComparer. RaceType, StartTimeStamp and EndTimeStamp compare the
 * RaceType, StartTime and EndTimeStamp members; StartTimeStamp reads StartTime. IsStartRace calls
 * IsStartRace() on both items, so its value is recomputed every time the sort compares a pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal  class RaceDataSortFunc
    {
        public RaceDataSortFunc()
        {
        }

        public static int RaceType(RaceData x, RaceData y)
        {
            return x.RaceType.CompareTo(y.RaceType);
        }

        public static int StartTimeStamp(RaceData x, RaceData y)
        {
            return x.StartTime.CompareTo(y.StartTime);
        }

        public static int EndTimeStamp(RaceData x, RaceData y)
        {
            return x.EndTimeStamp.CompareTo(y.EndTimeStamp);
        }

        public static int IsStartRace(RaceData x, RaceData y)
        {
            return x.IsStartRace().CompareTo(y.IsStartRace());
        }
    }
}
