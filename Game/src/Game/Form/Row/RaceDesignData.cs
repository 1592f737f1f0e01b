/*
 * Parses one race row into fields named like its columns. The row holds two flags, a name, type
 * and description, timing data, scoring values, six VIP extras, two linked ids and a combined id
 * string. Text defaults to string.Empty and numbers to 0.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class RaceDesignData : DesignData
	{
						/// <summary>
						/// is_active and is_resident are kept as ints, not bools, so callers
						/// compare them as numbers.
						/// </summary>
						public int is_active;
		public int is_resident;
		public string name;
		public int type;
		public string description;
		public int time_type;
		/// <summary>
		/// start_time and end_time stay as raw strings, while time_type and time_param are ints.
		/// Nothing here parses or validates the times.
		/// </summary>
		public string start_time;
		public string end_time;
		public int time_param;
		public int score_multiple;
		public int base_score;
		/// <summary>
		/// The VIP extras are numbered from 0 to 5, not from 1 as in the other tables. That makes
		/// six fields, read from "vip_extra0" through "vip_extra5".
		/// </summary>
		public int vip_extra0;
		public int vip_extra1;
		public int vip_extra2;
		public int vip_extra3;
		public int vip_extra4;
		public int vip_extra5;
		public int race_table_group_id;
		public int race_reward_id;
		/// <summary>
		/// item_combine_ids is one string holding the whole column, and nothing here splits it into
		/// separate ids.
		/// </summary>
		public string item_combine_ids;


		/// <summary>
		/// Each of the twenty-one reads uses a key spelled like its field. id is the field
		/// inherited from DesignData.
		/// </summary>
		protected override void DetailParseDesignData (Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int> (jsonRowData, "id", 0);
			is_active = GetValueFromJsonRowData<int> (jsonRowData, "is_active", 0);
			is_resident = GetValueFromJsonRowData<int> (jsonRowData, "is_resident", 0);
			name = GetValueFromJsonRowData<string> (jsonRowData, "name", string.Empty);
			type = GetValueFromJsonRowData<int> (jsonRowData, "type", 0);
			description = GetValueFromJsonRowData<string> (jsonRowData, "description", string.Empty);
			time_type = GetValueFromJsonRowData<int> (jsonRowData, "time_type", 0);
			start_time = GetValueFromJsonRowData<string> (jsonRowData, "start_time", string.Empty);
			end_time = GetValueFromJsonRowData<string> (jsonRowData, "end_time", string.Empty);
			time_param = GetValueFromJsonRowData<int> (jsonRowData, "time_param", 0);
			score_multiple = GetValueFromJsonRowData<int> (jsonRowData, "score_multiple", 0);
			base_score = GetValueFromJsonRowData<int> (jsonRowData, "base_score", 0);
			vip_extra0 = GetValueFromJsonRowData<int> (jsonRowData, "vip_extra0", 0);
			vip_extra1 = GetValueFromJsonRowData<int> (jsonRowData, "vip_extra1", 0);
			vip_extra2 = GetValueFromJsonRowData<int> (jsonRowData, "vip_extra2", 0);
			vip_extra3 = GetValueFromJsonRowData<int> (jsonRowData, "vip_extra3", 0);
			vip_extra4 = GetValueFromJsonRowData<int> (jsonRowData, "vip_extra4", 0);
			vip_extra5 = GetValueFromJsonRowData<int> (jsonRowData, "vip_extra5", 0);
			race_table_group_id = GetValueFromJsonRowData<int> (jsonRowData, "race_table_group_id", 0);
			race_reward_id = GetValueFromJsonRowData<int> (jsonRowData, "race_reward_id", 0);
			item_combine_ids = GetValueFromJsonRowData<string> (jsonRowData, "item_combine_ids", string.Empty);


		}
	}
}
