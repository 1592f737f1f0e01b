/*
 * Turns one design-table row, given as a map from column name to text, into typed public fields.
 * The DetailParseDesignData override of the base DesignData does the filling and reads each column
 * by a key spelled exactly like its field. The row holds a name, a count and fifteen numbered
 * pairs, so slot n always comes from the keys itemn and item_numn.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	/// <summary>
	/// The attribute lets serializers that honour it store the public fields. Renaming a field
	/// changes what a name-based serializer writes, but it does not change the column key, because
	/// that key is a separate string literal in the parse method.
	/// </summary>
	[System.Serializable]
	public class ItemBagDesignData : DesignData
	{
				/// <summary>
				/// The fields are name and count, then the item and item_num pairs 1 to 15. Count
				/// is read on its own column, and nothing here ties it to how many pairs hold
				/// non-zero values.
				/// </summary>
				public string name;
		public int count;
		public int item1;
		public int item_num1;
		public int item2;
		public int item_num2;
		public int item3;
		public int item_num3;
		public int item4;
		public int item_num4;
		public int item5;
		public int item_num5;
		public int item6;
		public int item_num6;
		public int item7;
		public int item_num7;
		public int item8;
		public int item_num8;
		public int item9;
		public int item_num9;
		public int item10;
		public int item_num10;
		public int item11;
		public int item_num11;
		public int item12;
		public int item_num12;
		public int item13;
		public int item_num13;
		public int item14;
		public int item_num14;
		public int item15;
		public int item_num15;


		/// <summary>
		/// Each column is read through GetValueFromJsonRowData, with 0 passed as the default for
		/// numbers and string.Empty for text. id is not declared in this class, so it is the field
		/// inherited from DesignData. Adding a sixteenth pair takes two new fields plus two new
		/// reads with matching keys, "item16" and "item_num16".
		/// </summary>
		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			name = GetValueFromJsonRowData<string> (jsonRowData, "name", string.Empty);
			count = GetValueFromJsonRowData<int> (jsonRowData, "count", 0);
			item1 = GetValueFromJsonRowData<int> (jsonRowData, "item1", 0);
			item_num1 = GetValueFromJsonRowData<int> (jsonRowData, "item_num1", 0);
			item2 = GetValueFromJsonRowData<int> (jsonRowData, "item2", 0);
			item_num2 = GetValueFromJsonRowData<int> (jsonRowData, "item_num2", 0);
			item3 = GetValueFromJsonRowData<int> (jsonRowData, "item3", 0);
			item_num3 = GetValueFromJsonRowData<int> (jsonRowData, "item_num3", 0);
			item4 = GetValueFromJsonRowData<int> (jsonRowData, "item4", 0);
			item_num4 = GetValueFromJsonRowData<int> (jsonRowData, "item_num4", 0);
			item5 = GetValueFromJsonRowData<int> (jsonRowData, "item5", 0);
			item_num5 = GetValueFromJsonRowData<int> (jsonRowData, "item_num5", 0);
			item6 = GetValueFromJsonRowData<int> (jsonRowData, "item6", 0);
			item_num6 = GetValueFromJsonRowData<int> (jsonRowData, "item_num6", 0);
			item7 = GetValueFromJsonRowData<int> (jsonRowData, "item7", 0);
			item_num7 = GetValueFromJsonRowData<int> (jsonRowData, "item_num7", 0);
			item8 = GetValueFromJsonRowData<int> (jsonRowData, "item8", 0);
			item_num8 = GetValueFromJsonRowData<int> (jsonRowData, "item_num8", 0);
			item9 = GetValueFromJsonRowData<int> (jsonRowData, "item9", 0);
			item_num9 = GetValueFromJsonRowData<int> (jsonRowData, "item_num9", 0);
			item10 = GetValueFromJsonRowData<int> (jsonRowData, "item10", 0);
			item_num10 = GetValueFromJsonRowData<int> (jsonRowData, "item_num10", 0);
			item11 = GetValueFromJsonRowData<int> (jsonRowData, "item11", 0);
			item_num11 = GetValueFromJsonRowData<int> (jsonRowData, "item_num11", 0);
			item12 = GetValueFromJsonRowData<int> (jsonRowData, "item12", 0);
			item_num12 = GetValueFromJsonRowData<int> (jsonRowData, "item_num12", 0);
			item13 = GetValueFromJsonRowData<int> (jsonRowData, "item13", 0);
			item_num13 = GetValueFromJsonRowData<int> (jsonRowData, "item_num13", 0);
			item14 = GetValueFromJsonRowData<int> (jsonRowData, "item14", 0);
			item_num14 = GetValueFromJsonRowData<int> (jsonRowData, "item_num14", 0);
			item15 = GetValueFromJsonRowData<int> (jsonRowData, "item15", 0);
			item_num15 = GetValueFromJsonRowData<int> (jsonRowData, "item_num15", 0);


		}
	}
}
