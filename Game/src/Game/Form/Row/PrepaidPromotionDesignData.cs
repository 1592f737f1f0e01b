/*
 * Parses one row into two product ids and an integer preferential_percent. These are the first
 * three columns LuckyDepositDesignData also reads, under the same keys.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class PrepaidPromotionDesignData : DesignData
	{
				public int sdk_product_id;
		public int product_id;
		public int preferential_percent;


		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			sdk_product_id = GetValueFromJsonRowData<int> (jsonRowData, "sdk_product_id", 0);
			product_id = GetValueFromJsonRowData<int> (jsonRowData, "product_id", 0);
			preferential_percent = GetValueFromJsonRowData<int> (jsonRowData, "preferential_percent", 0);


		}
	}
}
