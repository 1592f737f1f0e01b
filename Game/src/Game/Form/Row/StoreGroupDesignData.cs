/*
 * Holds one row of group_id, item_id, item_number, ratio, sell_type and sell_number integers plus
 * the inherited id. DetailParseDesignData reads each from the key of the same name, passing 0 as
 * the default argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class StoreGroupDesignData : DesignData
	{
		public int group_id;
		public int item_id;
		public int item_number;
		public int ratio;
		public int sell_type;
		public int sell_number;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			group_id = GetValueFromJsonRowData<int>(jsonRowData,"group_id", 0);
			item_id = GetValueFromJsonRowData<int>(jsonRowData,"item_id", 0);
			item_number = GetValueFromJsonRowData<int>(jsonRowData,"item_number", 0);
			ratio = GetValueFromJsonRowData<int>(jsonRowData,"ratio", 0);
			sell_type = GetValueFromJsonRowData<int>(jsonRowData,"sell_type", 0);
			sell_number = GetValueFromJsonRowData<int>(jsonRowData,"sell_number", 0);
		}
	}
}
