/*
 * Parses one item row into a name, a numeric type, case_no, a sell target (id and amount), an
 * explanation text and an icon string. Text columns default to string.Empty and numbers to 0.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class ItemDesignData : DesignData
	{
				public string item_name;
		public int item_type;
		public int case_no;
		public int sell_item_id;
		public int sell_item_amount;
		public string item_explain;
		public string item_icon;


		/// <summary>
		/// Keys match the field names exactly. item_icon is kept as the raw string from the row,
		/// and nothing here resolves it further.
		/// </summary>
		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			item_name = GetValueFromJsonRowData<string> (jsonRowData, "item_name", string.Empty);
			item_type = GetValueFromJsonRowData<int> (jsonRowData, "item_type", 0);
			case_no = GetValueFromJsonRowData<int> (jsonRowData, "case_no", 0);
			sell_item_id = GetValueFromJsonRowData<int> (jsonRowData, "sell_item_id", 0);
			sell_item_amount = GetValueFromJsonRowData<int> (jsonRowData, "sell_item_amount", 0);
			item_explain = GetValueFromJsonRowData<string> (jsonRowData, "item_explain", string.Empty);
			item_icon = GetValueFromJsonRowData<string> (jsonRowData, "item_icon", string.Empty);


		}
	}
}
