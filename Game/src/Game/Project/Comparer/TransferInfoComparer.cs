/*
 * Orders TransferInfoData entries by a chain of key functions such as those in
 * TransferInfoSortFunc. Compare walks the ComparerStruct array in order and returns the first
 * nonzero key result, negated when that key's Order is DESC.
 */
using System;
using Game.Project.Definition;
using Game.Project.Data;
using System.Collections.Generic;   

namespace Game.Project.Comparer
{
    public class TransferInfoComparer : IComparer<TransferInfoData>
    {
        /// <summary>
        /// Pairs one key function, which returns CompareTo-style signs, with the direction applied
        /// to it.
        /// </summary>
        public struct ComparerStruct
        {
            public Func<TransferInfoData, TransferInfoData, int> SortFunc;
            public OrderType Order;

            public ComparerStruct(Func<TransferInfoData, TransferInfoData, int> sortFunc, OrderType order)
            {
                SortFunc = sortFunc;
                Order = order;
            }
        }

        public TransferInfoComparer(ComparerStruct[] fields = null)
        {
            CompareStruct = fields;
        }

        private ComparerStruct[] compareStruct;

        public ComparerStruct[] CompareStruct
        {
            get { return compareStruct; }
            set { compareStruct = value; }
        }

        /// <summary>
        /// Example: a single key (CreateTime, DESC) comparing times 100 and 200 gets a negative
        /// CompareTo, which is negated to positive, so the record with time 200 sorts first. All
        /// ties return 0.
        /// </summary>
        public int Compare(TransferInfoData x, TransferInfoData y)
        {
            int compareResult = 0;

            //未設定排序值
            if (CompareStruct == null || CompareStruct.Length == 0)
            {

                // Without keys, all entries compare equal.
                return 0;
            }

            for (int compareStructIndex = 0; compareStructIndex < CompareStruct.Length; compareStructIndex++)
            {
                ComparerStruct item = CompareStruct[compareStructIndex];

                var sortFunc = item.SortFunc;
                
                compareResult = sortFunc(x, y);
                if (compareResult != 0) 
                {
                    if (item.Order == OrderType.DESC)
                    {
                        compareResult = -compareResult;
                    }
                    break;
                }
            }


            return compareResult;
        }
    }
}
