/*
 * Compares RaceData through a caller-defined list of keys. Each ComparerStruct holds a function
 * returning negative, zero or positive, plus an OrderType. Compare returns the first nonzero key
 * result, sign-flipped for DESC, and 0 when all keys tie or the list is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;
namespace Game.Project.Comparer
{
    public class RaceDataComparer : IComparer<RaceData>
    {
        /// <summary>
        /// The key array is kept by reference and may be null by default. Compare reads its Length,
        /// so it must be set before use.
        /// </summary>
        public RaceDataComparer(ComparerStruct[] fields = null)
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
            public Func<RaceData, RaceData, int> sortFunc;
            public OrderType order;

            public ComparerStruct(Func<RaceData, RaceData, int> sortFunc, OrderType order)
            {
                this.sortFunc = sortFunc;
                this.order = order;
            }
        }

        #region IComparer<RaceData> Members

        public int Compare(RaceData x, RaceData y)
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
                // Example: keys {IsStartRace, DESC} then {StartTimeStamp}. Two races with the same
                // IsStartRace value fall through to the start times, and an earlier StartTime
                // sorts first unless that key is DESC.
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
