/*
 * Parses one row that links a result item_id and item_amount to up to four numbered material id
 * and amount pairs. It also holds an active flag and a start and end moment. The override copies
 * each column into a field of the same name, with 0 passed as every default.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class ItemCompositeDesignData : DesignData
	{
				/// <summary>
				/// composite_active is kept as a plain int, and no values are checked here. All
				/// columns in this table are numeric.
				/// </summary>
				public int composite_active;
		public int item_id;
		public int item_amount;
		/// <summary>
		/// Materials follow the pattern material_idn with material_amountn for n from 1 to 4, read
		/// from keys of the same spelling.
		/// </summary>
		public int material_id1;
		public int material_amount1;
		public int material_id2;
		public int material_amount2;
		public int material_id3;
		public int material_amount3;
		public int material_id4;
		public int material_amount4;
		/// <summary>
		/// The start and end moments are stored as five separate integer parts each. Nothing here
		/// assembles them into a date, checks their ranges, or checks that end comes after start,
		/// so a start_month of 13 is stored as 13.
		/// </summary>
		public int start_year;
		public int start_month;
		public int start_day;
		public int start_hour;
		public int start_minute;
		public int end_year;
		public int end_month;
		public int end_day;
		public int end_hour;
		public int end_minute;


		/// <summary>
		/// Every column is read as int with a default of 0, including the ten date and time parts.
		/// id comes from the base type.
		/// </summary>
		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			composite_active = GetValueFromJsonRowData<int> (jsonRowData, "composite_active", 0);
			item_id = GetValueFromJsonRowData<int> (jsonRowData, "item_id", 0);
			item_amount = GetValueFromJsonRowData<int> (jsonRowData, "item_amount", 0);
			material_id1 = GetValueFromJsonRowData<int> (jsonRowData, "material_id1", 0);
			material_amount1 = GetValueFromJsonRowData<int> (jsonRowData, "material_amount1", 0);
			material_id2 = GetValueFromJsonRowData<int> (jsonRowData, "material_id2", 0);
			material_amount2 = GetValueFromJsonRowData<int> (jsonRowData, "material_amount2", 0);
			material_id3 = GetValueFromJsonRowData<int> (jsonRowData, "material_id3", 0);
			material_amount3 = GetValueFromJsonRowData<int> (jsonRowData, "material_amount3", 0);
			material_id4 = GetValueFromJsonRowData<int> (jsonRowData, "material_id4", 0);
			material_amount4 = GetValueFromJsonRowData<int> (jsonRowData, "material_amount4", 0);
			start_year = GetValueFromJsonRowData<int> (jsonRowData, "start_year", 0);
			start_month = GetValueFromJsonRowData<int> (jsonRowData, "start_month", 0);
			start_day = GetValueFromJsonRowData<int> (jsonRowData, "start_day", 0);
			start_hour = GetValueFromJsonRowData<int> (jsonRowData, "start_hour", 0);
			start_minute = GetValueFromJsonRowData<int> (jsonRowData, "start_minute", 0);
			end_year = GetValueFromJsonRowData<int> (jsonRowData, "end_year", 0);
			end_month = GetValueFromJsonRowData<int> (jsonRowData, "end_month", 0);
			end_day = GetValueFromJsonRowData<int> (jsonRowData, "end_day", 0);
			end_hour = GetValueFromJsonRowData<int> (jsonRowData, "end_hour", 0);
			end_minute = GetValueFromJsonRowData<int> (jsonRowData, "end_minute", 0);


		}
	}
}
