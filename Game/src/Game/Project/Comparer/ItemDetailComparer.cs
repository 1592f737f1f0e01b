/*
 * Sorts ItemDetail objects by a prioritised list of keys. Each ComparerStruct couples a comparison
 * function with an OrderType. Compare stops at the first key that distinguishes the items and
 * reverses its sign for DESC. All ties, or no keys, return 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{

	public class ItemDetailComparer : IComparer<ItemDetail>
    {
		private ComparerStruct[] compareStruct;

		/** 比較型態*/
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
		/// The default null leaves Compare without keys, and it dereferences CompareStruct. Supply
		/// the array here or via the property before any sort.
		/// </summary>
		public ItemDetailComparer(ComparerStruct[] fields = null)
		{
			this.CompareStruct = fields;
		}
		
		/**
		 * Sort Compare Type
		 * */
		public struct ComparerStruct
		{
			public Func<ItemDetail, ItemDetail, int> SortFunc;
			public OrderType Order;
			
			public ComparerStruct(Func<ItemDetail, ItemDetail, int> sortFunc, OrderType order)
			{
				SortFunc = sortFunc;
				Order = order;
			}
		}

        #region IComparer<ItemDetail> Members
        public int Compare(ItemDetail x, ItemDetail y)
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
				/*依照件到的SortFunc做比較*/
				Func<ItemDetail, ItemDetail, int> sortFunc = comparerStruct.SortFunc;
				compareResult = sortFunc(x, y);
				if (compareResult != 0)	//如果比較相同繼續比較下個
				{
					// Example: key {ItemDetailSortFunc.ItemSellAmount, DESC} with amounts 50 and
					// 80 yields a negative value. Negated it becomes positive, so the 80 item is
					// placed first.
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
