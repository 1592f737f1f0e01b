/*
 * Key function for LeaderboardRowDataComparer. It orders LeaderboardRowData by Rank with
 * CompareTo, ascending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal  class LeaderboardRowDataSortFunc
    {
        public LeaderboardRowDataSortFunc()
        {
        }
        public static int Rank(LeaderboardRowData x, LeaderboardRowData y)
        {
            return x.Rank.CompareTo(y.Rank);
        }

    }
}
