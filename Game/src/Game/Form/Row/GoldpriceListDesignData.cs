/*
 * Holds one purchasable entry made of eighteen fields plus the inherited id. They include sort,
 * ICON, product_id, two preferential columns, item_id and item_number, and email_string_id. A
 * start and an end moment are each split into year, month, day, hour and minute columns.
 * DetailParseDesignData reads all of them from the row dictionary, typing ICON as string and the
 * rest as int.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;


namespace Game.Form.Row
{
	/// <summary>
	/// 玩家購買
	/// </summary>
	[Serializable]
	public class GoldpriceListDesignData : DesignData
	{
        public int sort;
        public string ICON;
        public int product_id;
        public int preferential_percent;
        public int preferential_count;
        public int item_id;
        public int item_number;
        /// <summary>
        /// The start and end moments are stored as ten separate ints. This class neither combines
        /// them into a date value nor bounds-checks any part.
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
        public int email_string_id;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			sort = GetValueFromJsonRowData<int>(jsonRowData, "sort");
			// ICON is the only string column, and its key is upper case to match the field name
			// exactly.
			ICON = GetValueFromJsonRowData<string>(jsonRowData, "ICON");
			product_id = GetValueFromJsonRowData<int>(jsonRowData, "product_id");
			preferential_percent = GetValueFromJsonRowData<int>(jsonRowData, "preferential_percent");
			preferential_count = GetValueFromJsonRowData<int>(jsonRowData, "preferential_count");
			item_id = GetValueFromJsonRowData<int>(jsonRowData, "item_id");
			item_number = GetValueFromJsonRowData<int>(jsonRowData, "item_number");
			// This table's minute keys are "start_minute" and "end_minute", while
			// GoldpriceMycardlistDesignData reads "start_min" and "end_min". Column names
			// therefore cannot be shared between the two tables.
			start_year = GetValueFromJsonRowData<int>(jsonRowData, "start_year");
			start_month = GetValueFromJsonRowData<int>(jsonRowData, "start_month");
			start_day = GetValueFromJsonRowData<int>(jsonRowData, "start_day");
			start_hour = GetValueFromJsonRowData<int>(jsonRowData, "start_hour");
			start_minute = GetValueFromJsonRowData<int>(jsonRowData, "start_minute");
			end_year = GetValueFromJsonRowData<int>(jsonRowData, "end_year");
			end_month = GetValueFromJsonRowData<int>(jsonRowData, "end_month");
			end_day = GetValueFromJsonRowData<int>(jsonRowData, "end_day");
			end_hour = GetValueFromJsonRowData<int>(jsonRowData, "end_hour");
			end_minute = GetValueFromJsonRowData<int>(jsonRowData, "end_minute");
			email_string_id = GetValueFromJsonRowData<int>(jsonRowData, "email_string_id");
		}
	}
}
