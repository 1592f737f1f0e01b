/*
 * Compares CreditRecord entries using an array of key functions, each tagged with an OrderType.
 * Compare walks the array from the front, and the first key that does not return zero decides the
 * order. That result is negated for DESC, which makes this usable as an IComparer<CreditRecord>
 * for multi-key sorts.
 */
using System;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;
namespace Game.Project.Comparer
{
    public class CreditHistoryDataComparer : IComparer<CreditRecord>
    {
        public CreditHistoryDataComparer(ComparerStruct[] fields = null)
        {
            this.CompareStruct = fields;
        }
        /// <summary>
        /// Auto-property with no initializer. It stays null unless the constructor or a caller sets
        /// it, and Compare dereferences it on every call.
        /// </summary>
        public ComparerStruct[] CompareStruct
        {
            get;
            set;
        }

        public struct ComparerStruct
        {
            public Func<CreditRecord, CreditRecord, int> SortFunc;
            public OrderType Order;
            public ComparerStruct(Func<CreditRecord, CreditRecord, int> sortFunc, OrderType order)
            {
                SortFunc = sortFunc;
                Order = order;
            }
        }

        #region IComparer<CreditRecord> Members

        public int Compare(CreditRecord x, CreditRecord y)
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
                    // Only DESC flips the sign; any other OrderType keeps the key function's
                    // ascending result. For example, CreateTimeStamp 10 against 20 becomes
                    // positive under DESC, putting the larger timestamp first.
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
