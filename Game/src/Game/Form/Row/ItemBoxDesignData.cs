/*
 * Parses one row of a smaller table with the same shape as ItemBagDesignData: an inherited id, a
 * count and a name, then item and item_num pairs numbered 1 to 5.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class ItemBoxDesignData : DesignData
	{
				public int count;
		public string name;
		public int item1;
		public int item_num1;
		public int item2;
		public int item_num2;
		public int item3;
		public int item_num3;
		public int item4;
		public int item_num4;
		public int item5;
		public int item_num5;


		/// <summary>
		/// Keys match the field names exactly, and every read passes 0 or string.Empty as its
		/// default. Each pair n is read from itemn and item_numn, so a sixth pair needs both fields
		/// and both reads added.
		/// </summary>
		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			count = GetValueFromJsonRowData<int> (jsonRowData, "count", 0);
			name = GetValueFromJsonRowData<string> (jsonRowData, "name", string.Empty);
			item1 = GetValueFromJsonRowData<int> (jsonRowData, "item1", 0);
			item_num1 = GetValueFromJsonRowData<int> (jsonRowData, "item_num1", 0);
			item2 = GetValueFromJsonRowData<int> (jsonRowData, "item2", 0);
			item_num2 = GetValueFromJsonRowData<int> (jsonRowData, "item_num2", 0);
			item3 = GetValueFromJsonRowData<int> (jsonRowData, "item3", 0);
			item_num3 = GetValueFromJsonRowData<int> (jsonRowData, "item_num3", 0);
			item4 = GetValueFromJsonRowData<int> (jsonRowData, "item4", 0);
			item_num4 = GetValueFromJsonRowData<int> (jsonRowData, "item_num4", 0);
			item5 = GetValueFromJsonRowData<int> (jsonRowData, "item5", 0);
			item_num5 = GetValueFromJsonRowData<int> (jsonRowData, "item_num5", 0);


		}
	}
}
