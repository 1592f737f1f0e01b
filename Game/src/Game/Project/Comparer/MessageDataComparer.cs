/*
 * Orders MessageData by an array of ComparerStruct keys, each a comparison function plus an
 * OrderType. Compare tries the keys from first to last and keeps the first nonzero result. That
 * result is negated when the key is DESC, so key order sets priority.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;
namespace Game.Project.Comparer
{
	public class MessageDataComparer : IComparer<MessageData>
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
		/// Passing nothing stores null, and Compare reads CompareStruct.Length on every call. Keys
		/// must be assigned before sorting.
		/// </summary>
		public MessageDataComparer(ComparerStruct[] fields = null)
		{
			this.CompareStruct = fields;
		}
		
		/**
		 * Sort Compare Type
		 * */
		public struct ComparerStruct
		{
			public Func<MessageData, MessageData, int> SortFunc;
			public OrderType Order;
			
			public ComparerStruct(Func<MessageData, MessageData, int> sortFunc, OrderType order)
			{
				SortFunc = sortFunc;
				Order = order;
			}
		}

        #region IComparer<MessageData> Members

        public int Compare(MessageData x, MessageData y)
		{
			int compareResult = 0;
			// 排序設定
			if (CompareStruct.Length == 0)
			{
				return 0;
			}

			/// 計算比較的次數
			int compareStructCount = CompareStruct.Length;
			
			for(int i=0;i<compareStructCount;i++){
				ComparerStruct comparerStruct = CompareStruct[i];
				/*依照件到的SortFunc做比較*/
				Func<MessageData, MessageData, int> sortFunc = comparerStruct.SortFunc;
				compareResult = sortFunc(x, y);
				if(compareResult != 0)	//如果比較相同繼續比較下個
				{
					// Example: key {MessageDataSortFunc.MessageTimestamp, DESC} with timestamps
					// 100 and 200 gives a negative value. It is negated to positive, so the
					// newer-stamped message sorts ahead.
					if(comparerStruct.Order == OrderType.DESC)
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
