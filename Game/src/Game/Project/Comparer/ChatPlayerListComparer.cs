/*
 * Orders ChatPlayerInfo entries by a caller-chosen sequence of keys, each a comparison function
 * plus an OrderType. Compare asks each key in turn and stops at the first nonzero answer. It
 * negates that answer for DESC, so earlier keys win and later keys only break ties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;
namespace Game.Project.Comparer
{
    public class ChatPlayerListComparer : IComparer<ChatPlayerInfo>
    {
        /// <summary>
        /// With the default null argument, Compare fails on reading Length. Callers must supply the
        /// key array here or assign CompareStruct before sorting.
        /// </summary>
        public ChatPlayerListComparer(ComparerStruct[] fields = null)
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
            public Func<ChatPlayerInfo, ChatPlayerInfo, int> sortFunc;
            public OrderType order;
            public ComparerStruct( Func<ChatPlayerInfo, ChatPlayerInfo, int> sortFunc, OrderType order)
            {
                this.sortFunc = sortFunc;
                this.order = order;
            }
        }

        #region IComparer<ChatPlayerInfo> Members

        public int Compare(ChatPlayerInfo x, ChatPlayerInfo y)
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
                // A zero result moves on to the next key. When every key ties, the 0 from the last
                // one is returned, and an empty array also returns 0.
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
