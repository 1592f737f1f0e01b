/*
 * Orders TableInfo entries by a caller-supplied chain of sort keys, for use with List.Sort or any
 * API that takes an IComparer. Each ComparerStruct pairs a key function with an OrderType. Compare
 * tries the keys in array order, and the first key that differs decides.
 */
using System;
using Game.Project.Definition;
using Game.Project.Manager; using TableInfo = Game.Project.Mj.TableInfo; 
using System.Collections.Generic;   

namespace Game.Project.Comparer
{
    public class TableListsComparer : IComparer<TableInfo>
    {
        /// <summary>
        /// One sort key: SortFunc returns negative, zero or positive like CompareTo, and an Order
        /// of DESC flips that sign.
        /// </summary>
        public struct ComparerStruct
        {
            public Func<TableInfo, TableInfo, int> SortFunc;
            public OrderType Order;

            public ComparerStruct(Func<TableInfo, TableInfo, int> sortFunc, OrderType order)
            {
                SortFunc = sortFunc;
                Order = order;
            }
        }

        public TableListsComparer(ComparerStruct[] fields = null)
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
        /// Example: with keys [(TableBet, ASC), (TableId, DESC)], equal bets fall through to ids 3
        /// and 5. CompareTo gives a negative result, DESC negates it, and x sorts after y. If every
        /// key ties, 0 is returned, and a null SortFunc throws when it is reached.
        /// </summary>
        public int Compare(TableInfo x, TableInfo y)
        {
            int compareResult = 0;

            //未設定排序值
            if (CompareStruct == null || CompareStruct.Length == 0)
            {

                // With no keys, every pair compares equal and the sort applies no key order.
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
