/*
 * Provides IComparer<DailyMissionData> built from an ordered array of ComparerStruct keys. Compare
 * evaluates the keys in sequence, returns the first nonzero result, and reverses its sign when
 * that key's order is DESC. Ties on every key yield 0, leaving the sort free to place the two
 * items either way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;
namespace Game.Project.Comparer
{
    public class DailyMissionDataComparer : IComparer<DailyMissionData>
    {
        /// <summary>
        /// The key array is stored as given, with no copy or null check. Compare needs it non-null,
        /// and later edits to the array's elements change how this comparer orders.
        /// </summary>
        public DailyMissionDataComparer(ComparerStruct[] fields = null)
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
            /// <summary>
            /// Must return negative, zero or positive in the IComparer sense for (x, y). A default
            /// ComparerStruct leaves this null, and invoking it in Compare then throws.
            /// </summary>
            public Func<DailyMissionData, DailyMissionData, int> sortFunc;
            public OrderType order;

            public ComparerStruct(Func<DailyMissionData, DailyMissionData, int> sortFunc, OrderType order)
            {
                this.sortFunc = sortFunc;
                this.order = order;
            }
        }

        #region IComparer<DailyMissionData> Members

        public int Compare(DailyMissionData x, DailyMissionData y)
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
                // Example: keys {IsFinishAndNotGot, DESC} then {GroupId, DESC}. If both items have
                // the same status, the first key returns 0. GroupId 2 against 5 then gives a
                // negative value, turned positive, so x sorts after y.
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
