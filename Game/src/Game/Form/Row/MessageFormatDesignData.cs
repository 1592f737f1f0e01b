/*
 * Parses one row into a subject and content text plus six integer columns, arg1 to arg6, all read
 * by keys spelled like the fields. Text defaults to string.Empty and numbers to 0.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class MessageFormatDesignData : DesignData
	{
				public string subject;
		public string content;
		/// <summary>
		/// The six arg values are separate fields, not an array, so adding a seventh takes a new
		/// field and a new read with key "arg7".
		/// </summary>
		public int arg1;
		public int arg2;
		public int arg3;
		public int arg4;
		public int arg5;
		public int arg6;


		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			subject = GetValueFromJsonRowData<string> (jsonRowData, "subject", string.Empty);
			content = GetValueFromJsonRowData<string> (jsonRowData, "content", string.Empty);
			arg1 = GetValueFromJsonRowData<int> (jsonRowData, "arg1", 0);
			arg2 = GetValueFromJsonRowData<int> (jsonRowData, "arg2", 0);
			arg3 = GetValueFromJsonRowData<int> (jsonRowData, "arg3", 0);
			arg4 = GetValueFromJsonRowData<int> (jsonRowData, "arg4", 0);
			arg5 = GetValueFromJsonRowData<int> (jsonRowData, "arg5", 0);
			arg6 = GetValueFromJsonRowData<int> (jsonRowData, "arg6", 0);


		}
	}
}
