/*
 * Parses one row into an integer type and three text columns, arg1 to arg3. Here the args are
 * strings, unlike the integer args of MessageFormatDesignData.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class NameAutoDesignData : DesignData
	{
				public int type;
		public string arg1;
		public string arg2;
		public string arg3;


		/// <summary>
		/// Each column is read by the key spelled like its field, with string.Empty as the text
		/// default.
		/// </summary>
		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			type = GetValueFromJsonRowData<int> (jsonRowData, "type", 0);
			arg1 = GetValueFromJsonRowData<string> (jsonRowData, "arg1", string.Empty);
			arg2 = GetValueFromJsonRowData<string> (jsonRowData, "arg2", string.Empty);
			arg3 = GetValueFromJsonRowData<string> (jsonRowData, "arg3", string.Empty);


		}
	}
}
