/*
 * Holds one text row, a single string keyed by the inherited int id. DetailParseDesignData reads
 * it with string.Empty as the default argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class StringItemDesignData : DesignData
	{
		public string text;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			text = GetValueFromJsonRowData<string>(jsonRowData,"text", string.Empty);
		}
	}
}
