/*
 * Parses one row into an inherited id and a single name string, with string.Empty passed as the
 * default.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class NameFilterDesignData : DesignData
	{
				public string name;


		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			name = GetValueFromJsonRowData<string> (jsonRowData, "name", string.Empty);


		}
	}
}
