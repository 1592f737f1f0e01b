/*
 * Holds one table-rules row of twelve integer columns plus the inherited id. DetailParseDesignData
 * reads all of them from same-named keys with 0 as the default argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class TableRulesDesignData : DesignData
	{
		public int gamble_type;
		public int coin_type;
		public int gg_drop_group_id;
		public int round_type;
		public int round;
		public int player_second;
		public int bet;
		public int tai;
		public int point_exp;
		/// <summary>
		/// Stored as an int, so a value with a fractional part cannot be held in this field.
		/// </summary>
		public int sys_take_percent;
		public int go_bankrupt;
		public int spacial_rule;
		/// <summary>
		/// Every field here is an int. A column that holds text or fractions can't be kept without
		/// changing both the field type and the generic argument on its parse line.
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			gamble_type = GetValueFromJsonRowData<int>(jsonRowData,"gamble_type", 0);
			coin_type = GetValueFromJsonRowData<int>(jsonRowData,"coin_type", 0);
			gg_drop_group_id = GetValueFromJsonRowData<int>(jsonRowData,"gg_drop_group_id", 0);
			round_type = GetValueFromJsonRowData<int>(jsonRowData,"round_type", 0);
			round = GetValueFromJsonRowData<int>(jsonRowData,"round", 0);
			player_second = GetValueFromJsonRowData<int>(jsonRowData,"player_second", 0);
			bet = GetValueFromJsonRowData<int>(jsonRowData,"bet", 0);
			tai = GetValueFromJsonRowData<int>(jsonRowData,"tai", 0);
			point_exp = GetValueFromJsonRowData<int>(jsonRowData,"point_exp", 0);
			sys_take_percent = GetValueFromJsonRowData<int>(jsonRowData,"sys_take_percent", 0);
			go_bankrupt = GetValueFromJsonRowData<int>(jsonRowData,"go_bankrupt", 0);
			spacial_rule = GetValueFromJsonRowData<int>(jsonRowData,"spacial_rule", 0);
		}
	}
}
