/*
 * Holds one text row with two strings, money_text and text, keyed by the inherited int id.
 * DetailParseDesignData reads both from same-named keys, passing string.Empty as the default
 * argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class StringGgZhDesignData : DesignData
	{
		public string money_text;
		public string text;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			money_text = GetValueFromJsonRowData<string>(jsonRowData,"money_text", string.Empty);
			text = GetValueFromJsonRowData<string>(jsonRowData,"text", string.Empty);
		}
	}
}
