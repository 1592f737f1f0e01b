/*
 * Static key function for RankingRewardDataComparer. It orders RankingRewardData by RankStart with
 * CompareTo, ascending unless the key says DESC.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Project.Definition;
using Game.Project.Data;

namespace Game.Project.Comparer
{
    internal static class RankingRewardDataSortFunc
    {
        #region RankingRewardDataComparerFunc Method

        public static int RankStart(RankingRewardData x, RankingRewardData y)
        {
            return x.RankStart.CompareTo(y.RankStart);
        }
        #endregion
    }
}
