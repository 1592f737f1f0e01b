/*
 * Parses one row of ten integer columns: two product ids, preferential percent and count, an upper
 * and lower cost, and day, percent, reset and buy values. The override copies each column into the
 * field of the same name.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class LuckyDepositDesignData : DesignData
	{
				public int sdk_product_id;
		public int product_id;
		/// <summary>
		/// Percent columns are ints, so they hold whole numbers only.
		/// </summary>
		public int preferential_percent;
		public int preferential_count;
		/// <summary>
		/// Nothing here checks that upper_cost is at least lower_cost, or that any value is
		/// non-negative.
		/// </summary>
		public int upper_cost;
		public int lower_cost;
		public int no_deposit_day;
		public int show_percent;
		public int reset_time;
		public int buy_time;


		/// <summary>
		/// Every read passes 0 as its default. id is the field inherited from DesignData.
		/// </summary>
		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			sdk_product_id = GetValueFromJsonRowData<int> (jsonRowData, "sdk_product_id", 0);
			product_id = GetValueFromJsonRowData<int> (jsonRowData, "product_id", 0);
			preferential_percent = GetValueFromJsonRowData<int> (jsonRowData, "preferential_percent", 0);
			preferential_count = GetValueFromJsonRowData<int> (jsonRowData, "preferential_count", 0);
			upper_cost = GetValueFromJsonRowData<int> (jsonRowData, "upper_cost", 0);
			lower_cost = GetValueFromJsonRowData<int> (jsonRowData, "lower_cost", 0);
			no_deposit_day = GetValueFromJsonRowData<int> (jsonRowData, "no_deposit_day", 0);
			show_percent = GetValueFromJsonRowData<int> (jsonRowData, "show_percent", 0);
			reset_time = GetValueFromJsonRowData<int> (jsonRowData, "reset_time", 0);
			buy_time = GetValueFromJsonRowData<int> (jsonRowData, "buy_time", 0);


		}
	}
}
