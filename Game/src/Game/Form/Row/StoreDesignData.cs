/*
 * Holds one store row: a store_id, ten shelves that each have a group and a vip value, a discount,
 * and a start and an end moment. Each moment is split into year, month, day, hour and minute
 * integers. DetailParseDesignData copies each column from the row dictionary into the field of the
 * same name, passing 0 as the default argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class StoreDesignData : DesignData
	{
		public int store_id;
		/// <summary>
		/// Shelves are numbered 1 to 10 as paired fields rather than an array, so code that walks
		/// the shelves must name each pair. A new shelf needs two fields and two parse lines.
		/// </summary>
		public int shelf1_group;
		public int shelf1_vip;
		public int shelf2_group;
		public int shelf2_vip;
		public int shelf3_group;
		public int shelf3_vip;
		public int shelf4_group;
		public int shelf4_vip;
		public int shelf5_group;
		public int shelf5_vip;
		public int shelf6_group;
		public int shelf6_vip;
		public int shelf7_group;
		public int shelf7_vip;
		public int shelf8_group;
		public int shelf8_vip;
		public int shelf9_group;
		public int shelf9_vip;
		public int shelf10_group;
		public int shelf10_vip;
		public int discount;
		/// <summary>
		/// The start and end moments are kept as five separate integers each rather than one date
		/// value, so any date is assembled by whoever reads this row. If a column yields 0, month
		/// or day is 0, and constructing a DateTime from such values throws
		/// ArgumentOutOfRangeException.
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
		/// Reads id first, then every field in declaration order. The order does not change the
		/// result, because each line writes only its own field.
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			store_id = GetValueFromJsonRowData<int>(jsonRowData,"store_id", 0);
			shelf1_group = GetValueFromJsonRowData<int>(jsonRowData,"shelf1_group", 0);
			shelf1_vip = GetValueFromJsonRowData<int>(jsonRowData,"shelf1_vip", 0);
			shelf2_group = GetValueFromJsonRowData<int>(jsonRowData,"shelf2_group", 0);
			shelf2_vip = GetValueFromJsonRowData<int>(jsonRowData,"shelf2_vip", 0);
			shelf3_group = GetValueFromJsonRowData<int>(jsonRowData,"shelf3_group", 0);
			shelf3_vip = GetValueFromJsonRowData<int>(jsonRowData,"shelf3_vip", 0);
			shelf4_group = GetValueFromJsonRowData<int>(jsonRowData,"shelf4_group", 0);
			shelf4_vip = GetValueFromJsonRowData<int>(jsonRowData,"shelf4_vip", 0);
			shelf5_group = GetValueFromJsonRowData<int>(jsonRowData,"shelf5_group", 0);
			shelf5_vip = GetValueFromJsonRowData<int>(jsonRowData,"shelf5_vip", 0);
			shelf6_group = GetValueFromJsonRowData<int>(jsonRowData,"shelf6_group", 0);
			shelf6_vip = GetValueFromJsonRowData<int>(jsonRowData,"shelf6_vip", 0);
			shelf7_group = GetValueFromJsonRowData<int>(jsonRowData,"shelf7_group", 0);
			shelf7_vip = GetValueFromJsonRowData<int>(jsonRowData,"shelf7_vip", 0);
			shelf8_group = GetValueFromJsonRowData<int>(jsonRowData,"shelf8_group", 0);
			shelf8_vip = GetValueFromJsonRowData<int>(jsonRowData,"shelf8_vip", 0);
			shelf9_group = GetValueFromJsonRowData<int>(jsonRowData,"shelf9_group", 0);
			shelf9_vip = GetValueFromJsonRowData<int>(jsonRowData,"shelf9_vip", 0);
			shelf10_group = GetValueFromJsonRowData<int>(jsonRowData,"shelf10_group", 0);
			shelf10_vip = GetValueFromJsonRowData<int>(jsonRowData,"shelf10_vip", 0);
			discount = GetValueFromJsonRowData<int>(jsonRowData,"discount", 0);
			start_year = GetValueFromJsonRowData<int>(jsonRowData,"start_year", 0);
			start_month = GetValueFromJsonRowData<int>(jsonRowData,"start_month", 0);
			start_day = GetValueFromJsonRowData<int>(jsonRowData,"start_day", 0);
			start_hour = GetValueFromJsonRowData<int>(jsonRowData,"start_hour", 0);
			start_minute = GetValueFromJsonRowData<int>(jsonRowData,"start_minute", 0);
			end_year = GetValueFromJsonRowData<int>(jsonRowData,"end_year", 0);
			end_month = GetValueFromJsonRowData<int>(jsonRowData,"end_month", 0);
			end_day = GetValueFromJsonRowData<int>(jsonRowData,"end_day", 0);
			end_hour = GetValueFromJsonRowData<int>(jsonRowData,"end_hour", 0);
			end_minute = GetValueFromJsonRowData<int>(jsonRowData,"end_minute", 0);
		}
	}
}
