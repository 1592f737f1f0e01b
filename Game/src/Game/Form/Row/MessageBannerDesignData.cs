/*
 * Parses one row into an integer target and a url string, reading each from the column key of the
 * same name.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class MessageBannerDesignData : DesignData
	{
				public int target;
		public string url;


		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			target = GetValueFromJsonRowData<int> (jsonRowData, "target", 0);
			url = GetValueFromJsonRowData<string> (jsonRowData, "url", string.Empty);


		}
	}
}
