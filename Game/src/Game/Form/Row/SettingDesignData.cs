/*
 * Holds one row of design data as public fields and fills them from a dictionary that maps column
 * names to string values. The protected override DetailParseDesignData reads each column through
 * the inherited GetValueFromJsonRowData. It asks for an int or a string and passes 0 or
 * string.Empty as the default argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class SettingDesignData : DesignData
	{
		public int CharCode;
		public string name_str;
		public int Sex;
		public int Public;
		public int buy_U;
		public int buy_P;
		public int buy_M;
		/// <summary>
		/// The eight cloth slots 0 to 7 and the eight position slots below are separate fields, not
		/// arrays, so each has its own line in DetailParseDesignData; adding a slot needs both a
		/// new field and a new parse line.
		/// </summary>
		public int cloth_0_var;
		public int cloth_1_var;
		public int cloth_2_var;
		public int cloth_3_var;
		public int cloth_4_var;
		public int cloth_5_var;
		public int cloth_6_var;
		public int cloth_7_var;
		public int position_0;
		public int position_1;
		public int position_2;
		public int position_3;
		public int position_4;
		public int position_5;
		public int position_6;
		public int position_7;
		/// <summary>
		/// Every key string equals its field's name, so renaming a field leaves the column key
		/// unchanged unless the string literal is edited too.
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			// id is not declared in this class; it comes from DesignData and is read first from
			// the id column, like the other fields.
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			CharCode = GetValueFromJsonRowData<int>(jsonRowData,"CharCode", 0);
			name_str = GetValueFromJsonRowData<string>(jsonRowData,"name_str", string.Empty);
			Sex = GetValueFromJsonRowData<int>(jsonRowData,"Sex", 0);
			Public = GetValueFromJsonRowData<int>(jsonRowData,"Public", 0);
			buy_U = GetValueFromJsonRowData<int>(jsonRowData,"buy_U", 0);
			buy_P = GetValueFromJsonRowData<int>(jsonRowData,"buy_P", 0);
			buy_M = GetValueFromJsonRowData<int>(jsonRowData,"buy_M", 0);
			cloth_0_var = GetValueFromJsonRowData<int>(jsonRowData,"cloth_0_var", 0);
			cloth_1_var = GetValueFromJsonRowData<int>(jsonRowData,"cloth_1_var", 0);
			cloth_2_var = GetValueFromJsonRowData<int>(jsonRowData,"cloth_2_var", 0);
			cloth_3_var = GetValueFromJsonRowData<int>(jsonRowData,"cloth_3_var", 0);
			cloth_4_var = GetValueFromJsonRowData<int>(jsonRowData,"cloth_4_var", 0);
			cloth_5_var = GetValueFromJsonRowData<int>(jsonRowData,"cloth_5_var", 0);
			cloth_6_var = GetValueFromJsonRowData<int>(jsonRowData,"cloth_6_var", 0);
			cloth_7_var = GetValueFromJsonRowData<int>(jsonRowData,"cloth_7_var", 0);
			position_0 = GetValueFromJsonRowData<int>(jsonRowData,"position_0", 0);
			position_1 = GetValueFromJsonRowData<int>(jsonRowData,"position_1", 0);
			position_2 = GetValueFromJsonRowData<int>(jsonRowData,"position_2", 0);
			position_3 = GetValueFromJsonRowData<int>(jsonRowData,"position_3", 0);
			position_4 = GetValueFromJsonRowData<int>(jsonRowData,"position_4", 0);
			position_5 = GetValueFromJsonRowData<int>(jsonRowData,"position_5", 0);
			position_6 = GetValueFromJsonRowData<int>(jsonRowData,"position_6", 0);
			position_7 = GetValueFromJsonRowData<int>(jsonRowData,"position_7", 0);
		}
	}
}
