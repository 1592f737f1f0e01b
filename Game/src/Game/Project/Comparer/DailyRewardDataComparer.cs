/*
 * Orders DailyRewardData by a list of weighted keys. Each ComparerStruct holds a comparison
 * function and an OrderType. Compare consults them front to back and returns the first nonzero
 * answer, negated if that key is DESC. Identical results on all keys, or an empty key array, give
 * 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;
namespace Game.Project.Comparer
{
    public class DailyRewardDataComparer : IComparer<DailyRewardData>
    {
        /// <summary>
        /// Null is the default here, but Compare reads CompareStruct.Length without a check. A
        /// non-null key array is a precondition for sorting.
        /// </summary>
        public DailyRewardDataComparer(ComparerStruct[] fields = null)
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
            public Func<DailyRewardData, DailyRewardData, int> sortFunc;
            public OrderType order;

            public ComparerStruct(Func<DailyRewardData, DailyRewardData, int> sortFunc, OrderType order)
            {
                this.sortFunc = sortFunc;
                this.order = order;
            }
        }

        #region IComparer<DailyRewardData> Members

        public int Compare(DailyRewardData x, DailyRewardData y)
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
                // Example: key {DailyRewardDataSortFunc.BoxId, DESC} with BoxId 3 against 7
                // returns a negative value. It is negated to positive, so the box with Id 7 comes
                // first.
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
