/*
 * Provides a multi-key IComparer<RankingRewardData>. Each ComparerStruct holds a comparison
 * function and an OrderType. Compare runs the keys in array order, stops at the first nonzero
 * result and negates it for DESC. Equal results on all keys give 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Project.Definition;
using Game.Project.Data;

namespace Game.Project.Comparer
{
    public class RankingRewardDataComparer : IComparer<RankingRewardData>
    {
        public RankingRewardDataComparer(ComparerStruct[] fields = null)
        {
            this.CompareStruct = fields;
        }
        /// <summary>
        /// Auto-property with no initializer, null unless the constructor argument or a caller sets
        /// it. Compare dereferences it, so an array is required before sorting.
        /// </summary>
        public ComparerStruct[] CompareStruct
        {
            get;
            set;
        }

        public struct ComparerStruct
        {
            public Func<RankingRewardData, RankingRewardData, int> SortFunc;
            public OrderType Order;
            public ComparerStruct(Func<RankingRewardData, RankingRewardData, int> sortFunc, OrderType order)
            {
                SortFunc = sortFunc;
                Order = order;
            }
        }

        #region IComparer<RankingRewardData> Members

        public int Compare(RankingRewardData x, RankingRewardData y)
        {
            int compareResult = 0;
            if (CompareStruct.Length == 0)
            {
                return 0;
            }
            int compareStructCount = CompareStruct.Length;
            for (int i = 0; i < compareStructCount; i++)
            {
                ComparerStruct comparerStruct = CompareStruct[i];
                var sortFunc = comparerStruct.SortFunc;
                compareResult = sortFunc(x, y);
                if (compareResult != 0)
                {
                    // Example: key {RankingRewardDataSortFunc.RankStart, DESC} with RankStart 1
                    // and 11 returns a negative value. Negation makes it positive, so the
                    // RankStart 11 entry comes first.
                    if (comparerStruct.Order == OrderType.DESC)
                    {
                        compareResult = -compareResult;
                    }
                    break;
                }
            }
            return compareResult;
        }
        #endregion
    }
}
