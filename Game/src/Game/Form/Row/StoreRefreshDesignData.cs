/*
 * Holds one row of three integers, refresh_time, sell_type and sell_number, plus the inherited id.
 * DetailParseDesignData reads each from the key of the same name with 0 as the default argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class StoreRefreshDesignData : DesignData
	{
		public int refresh_time;
		public int sell_type;
		public int sell_number;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			refresh_time = GetValueFromJsonRowData<int>(jsonRowData,"refresh_time", 0);
			sell_type = GetValueFromJsonRowData<int>(jsonRowData,"sell_type", 0);
			sell_number = GetValueFromJsonRowData<int>(jsonRowData,"sell_number", 0);
		}
	}
}
