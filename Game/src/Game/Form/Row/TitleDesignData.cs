/*
 * Holds one title row of five strings and one int, duration, plus the inherited id.
 * DetailParseDesignData reads the strings with string.Empty and duration with 0 as the default
 * argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class TitleDesignData : DesignData
	{
		public string title_name;
		public string icon_name;
		public int duration;
		public string description;
		/// <summary>
		/// Unlike the snake_case columns above, these two keys are camelCase, and the key strings
		/// copy that casing exactly.
		/// </summary>
		public string atlasColorName;
		public string atlasBwName;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			title_name = GetValueFromJsonRowData<string>(jsonRowData,"title_name", string.Empty);
			icon_name = GetValueFromJsonRowData<string>(jsonRowData,"icon_name", string.Empty);
			duration = GetValueFromJsonRowData<int>(jsonRowData,"duration", 0);
			description = GetValueFromJsonRowData<string>(jsonRowData,"description", string.Empty);
			atlasColorName = GetValueFromJsonRowData<string>(jsonRowData,"atlasColorName", string.Empty);
			atlasBwName = GetValueFromJsonRowData<string>(jsonRowData,"atlasBwName", string.Empty);
		}
	}
}
