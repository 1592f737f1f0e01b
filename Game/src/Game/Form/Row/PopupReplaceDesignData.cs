/*
 * Parses one row of eight integer columns into fields of the same name. These are a source type
 * and string id, an item id and amount, a replace type and string id, and a role and cloth id.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class PopupReplaceDesignData : DesignData
	{
				public int srcType;
		public int srcStringId;
		public int itemId;
		public int itemAmount;
		public int replaceType;
		public int replaceStringId;
		public int roleId;
		public int clothId;


		/// <summary>
		/// Unlike the other tables, the keys here are camelCase, such as "srcType" and "itemId". A
		/// column header spelled "src_type" would not match this key.
		/// </summary>
		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			srcType = GetValueFromJsonRowData<int> (jsonRowData, "srcType", 0);
			srcStringId = GetValueFromJsonRowData<int> (jsonRowData, "srcStringId", 0);
			itemId = GetValueFromJsonRowData<int> (jsonRowData, "itemId", 0);
			itemAmount = GetValueFromJsonRowData<int> (jsonRowData, "itemAmount", 0);
			replaceType = GetValueFromJsonRowData<int> (jsonRowData, "replaceType", 0);
			replaceStringId = GetValueFromJsonRowData<int> (jsonRowData, "replaceStringId", 0);
			roleId = GetValueFromJsonRowData<int> (jsonRowData, "roleId", 0);
			clothId = GetValueFromJsonRowData<int> (jsonRowData, "clothId", 0);


		}
	}
}
