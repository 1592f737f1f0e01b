/*
 * Parses one level row holding experience, name and level-up bonus columns for the plain, gogo and
 * fun variants. id comes from the base type.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class LevelExpDesignData : DesignData
	{
				/// <summary>
				/// lv_exp is read as a string, while gogo_lv_exp and fun_lv_exp are ints. Any
				/// caller that does arithmetic on lv_exp must convert it first.
				/// </summary>
				public string lv_exp;
		public string lv_name;
		public int gogo_lv_exp;
		public string gogo_lv_name;
		public int fun_lv_exp;
		public string fun_lv_name;
		public int gogo_lvup_bonus;
		public int fun_lvup_bonus;


		/// <summary>
		/// Each field is read from the key of the same name, with string.Empty or 0 passed as the
		/// default to match the field's type.
		/// </summary>
		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			lv_exp = GetValueFromJsonRowData<string> (jsonRowData, "lv_exp", string.Empty);
			lv_name = GetValueFromJsonRowData<string> (jsonRowData, "lv_name", string.Empty);
			gogo_lv_exp = GetValueFromJsonRowData<int> (jsonRowData, "gogo_lv_exp", 0);
			gogo_lv_name = GetValueFromJsonRowData<string> (jsonRowData, "gogo_lv_name", string.Empty);
			fun_lv_exp = GetValueFromJsonRowData<int> (jsonRowData, "fun_lv_exp", 0);
			fun_lv_name = GetValueFromJsonRowData<string> (jsonRowData, "fun_lv_name", string.Empty);
			gogo_lvup_bonus = GetValueFromJsonRowData<int> (jsonRowData, "gogo_lvup_bonus", 0);
			fun_lvup_bonus = GetValueFromJsonRowData<int> (jsonRowData, "fun_lvup_bonus", 0);


		}
	}
}
