/*
 * Compares ItemCompositeData using caller-configured keys, each a function and an OrderType held
 * in a ComparerStruct. Compare runs the keys in array order and takes the first nonzero result. It
 * negates that result when the key is DESC, so the array's order sets key priority.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
	    public class ItemCompositeComparer : IComparer<ItemCompositeData>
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
		/// fields may be omitted, which leaves CompareStruct null. Compare then fails on reading
		/// Length, so keys must be assigned before the comparer is used.
		/// </summary>
		public ItemCompositeComparer(ComparerStruct[] fields = null)
		{
			this.CompareStruct = fields;
		}
		
		public struct ComparerStruct
		{
			public Func<ItemCompositeData, ItemCompositeData, int> SortFunc;
			public OrderType Order;
			
			public ComparerStruct(Func<ItemCompositeData, ItemCompositeData, int> sortFunc, OrderType order)
			{
				SortFunc = sortFunc;
				Order = order;
			}
		}

        #region IComparer<ItemCompositeData> Members
        public int Compare(ItemCompositeData x, ItemCompositeData y)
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
				Func<ItemCompositeData, ItemCompositeData, int> sortFunc = comparerStruct.SortFunc;
				compareResult = sortFunc(x, y);

				if (compareResult != 0)	// 如果比較相同繼續比較下個
				{
					// Only DESC negates. For example, x.ID 12 and y.ID 4 under
					// ItemCompositeSortFunc.ItemId give a positive value, and DESC turns it
					// negative so x comes first.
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
