/*
 * Sorts ChatData items by a list of keys. Each ComparerStruct pairs a key function with an
 * OrderType. Compare tries the keys in array order until one tells the two items apart, and flips
 * the sign when that key is DESC. An instance can go to any API that takes an IComparer<ChatData>,
 * such as List<T>.Sort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;
namespace Game.Project.Comparer
{
    public class ChatDataComparer : IComparer<ChatData>
    {
        /// <summary>
        /// fields defaults to null, but Compare reads its Length. An array must be set here or
        /// through CompareStruct before the first comparison.
        /// </summary>
        public ChatDataComparer(ComparerStruct[] fields = null)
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
            public Func<ChatData, ChatData, int> sortFunc;
            public OrderType order;
            public ComparerStruct( Func<ChatData, ChatData, int> sortFunc, OrderType order)
            {
                this.sortFunc = sortFunc;
                this.order = order;
            }
        }

        #region IComparer<ChatData> Members

        public int Compare(ChatData x, ChatData y)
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
                if (compareResult != 0)
                {
                    // Example: with one key {ChatDataSortFunc.TimeStamp, DESC}, x.TimeStamp 5 and
                    // y.TimeStamp 9 give a negative value. Negated it becomes positive, so x sorts
                    // after y.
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
