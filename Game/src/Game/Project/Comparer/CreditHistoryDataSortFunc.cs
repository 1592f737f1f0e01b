/*
 * Static key function for CreditHistoryDataComparer. It orders CreditRecord entries by
 * CreateTimeStamp in ascending order, so pairing it with DESC puts the largest timestamps first.
 */
using System;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal static class CreditHistoryDataSortFunc
    {
        #region CreditHistoryComparerFunc Method

        public static int CreateTimeStamp(CreditRecord x, CreditRecord y)
        {
            return x.CreateTimeStamp.CompareTo(y.CreateTimeStamp);
        }
        #endregion
    }
}
