/*
 * Implements IComparer<LeaderboardRowData> over an array of ComparerStruct keys. Each key pairs a
 * comparison function with an OrderType. Compare applies the keys in order and returns the first
 * nonzero result, negated for DESC. Later keys therefore only decide between rows that tie on
 * every earlier key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;
namespace Game.Project.Comparer
{
    public class LeaderboardRowDataComparer : IComparer<LeaderboardRowData>
    {
        /// <summary>
        /// Keys are optional here, but Compare reads CompareStruct.Length directly. A non-null
        /// array must be in place before the comparer is handed to a sort.
        /// </summary>
        public LeaderboardRowDataComparer(ComparerStruct[] fields = null)
        {
            this.CompareStruct = fields;
        }
        public ComparerStruct[] CompareStruct
        {
            get
            {
                return _compareStruct;
            }
            set
            {
                _compareStruct = value;
            }
        }
        private ComparerStruct[] _compareStruct;

        public struct ComparerStruct
        {
            public Func<LeaderboardRowData, LeaderboardRowData, int> sortFunc;
            public OrderType order;

            public ComparerStruct(Func<LeaderboardRowData, LeaderboardRowData, int> sortFunc, OrderType order)
            {
                this.sortFunc = sortFunc;
                this.order = order;
            }
        }

        #region IComparer<LeaderboardRowData> Members

        public int Compare(LeaderboardRowData x, LeaderboardRowData y)
        {
            int compareResult = 0;
            int compareStructNum = CompareStruct.Length;
            if (compareStructNum == 0)
            {
                return 0;
            }

            for (int i = 0; i < compareStructNum; i++)
            {
                ComparerStruct comparerStruct = CompareStruct[i];
                compareResult = comparerStruct.sortFunc(x, y);
                // Example: with key {LeaderboardRowDataSortFunc.Rank} and any order other than
                // DESC, ranks 1 and 3 give a negative value, so the rank-1 row sorts first. Under
                // DESC the sign flips and rank 3 comes first.
                if (compareResult != 0)
                {
                    if (comparerStruct.order == OrderType.DESC)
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
