/*
 * Sorts RoleInfo entries by a configurable series of keys, each a ComparerStruct holding a
 * function and an OrderType. Compare applies them in array order and returns the first nonzero
 * result, negated for DESC. Earlier keys therefore take precedence over later ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Player;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
	    public class RoleComparer : IComparer<RoleInfo>
    {
		private ComparerStruct[] compareStruct;

        public ComparerStruct[] CompareStruct
        {
            get
            {
                return compareStruct;
            }
            set
            {
                compareStruct = value;
            }
        }

		/// <summary>
		/// Omitting fields leaves CompareStruct null, and Compare reads its Length. Keys must be
		/// provided before the comparer is used.
		/// </summary>
		public RoleComparer(ComparerStruct[] fields = null)
		{
			this.CompareStruct = fields;
		}
		
		public struct ComparerStruct
		{
			public Func<RoleInfo, RoleInfo, int> SortFunc;
			public OrderType Order;
			
			public ComparerStruct(Func<RoleInfo, RoleInfo, int> sortFunc, OrderType order)
			{
				SortFunc = sortFunc;
				Order = order;
			}
		}

        #region IComparer<RoleInfo> Members
        public int Compare(RoleInfo x, RoleInfo y)
		{			
			int compareResult = 0;

			if (CompareStruct.Length == 0)
			{
				return 0;
			}

			/// 計算比較的次數
			int compareStructCount = CompareStruct.Length;
			
			for (int i = 0; i < compareStructCount; i++)
			{
				ComparerStruct comparerStruct = CompareStruct[i];

				// 依照件到的SortFunc做比較
				Func<RoleInfo, RoleInfo, int> sortFunc = comparerStruct.SortFunc;
				compareResult = sortFunc(x, y);

				if (compareResult != 0)	// 如果比較相同繼續比較下個
				{
					// Example: keys {RoleUse, DESC} then {RoleListOrder}. When both roles have the
					// same isUseRole value, listOrder 2 against 6 yields a negative value, so the
					// lower listOrder goes first.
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
