/*
 * Holds one row of two string columns, type and msg, keyed by the inherited int id.
 * DetailParseDesignData reads both with string.Empty as the default argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class StringZhDesignData : DesignData
	{
		public string type;
		public string msg;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			type = GetValueFromJsonRowData<string>(jsonRowData,"type", string.Empty);
			msg = GetValueFromJsonRowData<string>(jsonRowData,"msg", string.Empty);
		}
	}
}
