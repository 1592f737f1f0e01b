/*
 * Holds one priced entry of sixteen int fields plus the inherited id. The fields are
 * price_interval_id, preferential_percent and preferential_count, item_id and item_number, start
 * and end moments split into five columns each, and email_string. DetailParseDesignData reads
 * every field with GetValueFromJsonRowData<int>, under a key equal to the field name.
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
	public class GoldpriceMycardlistDesignData : DesignData
	{
        public int price_interval_id;
        public int preferential_percent;
        public int preferential_count;
        public int item_id;
        public int item_number;
        public int start_year;
        public int start_month;
        public int start_day;
        public int start_hour;
        public int start_min;
        public int end_year;
        public int end_month;
        public int end_day;
        public int end_hour;
        public int end_min;
        /// <summary>
        /// email_string is typed int, so it holds a number read from its column, not text.
        /// </summary>
        public int email_string;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			price_interval_id = GetValueFromJsonRowData<int>(jsonRowData, "price_interval_id");
			preferential_percent = GetValueFromJsonRowData<int>(jsonRowData, "preferential_percent");
			preferential_count = GetValueFromJsonRowData<int>(jsonRowData, "preferential_count");
			item_id = GetValueFromJsonRowData<int>(jsonRowData, "item_id");
			item_number = GetValueFromJsonRowData<int>(jsonRowData, "item_number");
			start_year = GetValueFromJsonRowData<int>(jsonRowData, "start_year");
			start_month = GetValueFromJsonRowData<int>(jsonRowData, "start_month");
			start_day = GetValueFromJsonRowData<int>(jsonRowData, "start_day");
			start_hour = GetValueFromJsonRowData<int>(jsonRowData, "start_hour");
			// Here the minute keys are "start_min" and "end_min". Start and end parts are stored
			// separately and are never combined or ordered in this class.
			start_min = GetValueFromJsonRowData<int>(jsonRowData, "start_min");
			end_year = GetValueFromJsonRowData<int>(jsonRowData, "end_year");
			end_month = GetValueFromJsonRowData<int>(jsonRowData, "end_month");
			end_day = GetValueFromJsonRowData<int>(jsonRowData, "end_day");
			end_hour = GetValueFromJsonRowData<int>(jsonRowData, "end_hour");
			end_min = GetValueFromJsonRowData<int>(jsonRowData, "end_min");
			email_string = GetValueFromJsonRowData<int>(jsonRowData, "email_string");
		}
	}
}
