/*
 * Parses one row into an inherited id, a type and a msg. Here type is read as a string, unlike the
 * integer type columns of other tables, so callers compare it as text.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class PreloadStringZhDesignData : DesignData
	{
				public string type;
		public string msg;


		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			type = GetValueFromJsonRowData<string> (jsonRowData, "type", string.Empty);
			msg = GetValueFromJsonRowData<string> (jsonRowData, "msg", string.Empty);


		}
	}
}
