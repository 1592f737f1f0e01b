/*
 * Holds ten int columns for one row plus the inherited id. They cover ticket type and count,
 * coin_type, upper and lower property and people values, guild_require and vip_require.
 * DetailParseDesignData reads each one with GetValueFromJsonRowData<int>, under a key spelled
 * exactly like its field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;


namespace Game.Form.Row
{
	/// <summary>
	/// GG參賽需求
	/// </summary>
	[Serializable]
	public class GgLimitDesignData : DesignData
	{
        public int ticket_major_type;
        public int ticket_miner_type;
        public int ticket_number;
        public int coin_type;
        /// <summary>
        /// Each upper_/lower_ value is read from its own column and stored as given; this class
        /// compares neither pair.
        /// </summary>
        public int upper_property;
        public int lower_property;
        public int upper_people;
        public int lower_people;
        public int guild_require;
        public int vip_require;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			// The lookup uses the literal "ticket_miner_type", so the key must match the column
			// header exactly, and renaming the field alone does not change what is read.
			ticket_major_type = GetValueFromJsonRowData<int>(jsonRowData, "ticket_major_type");
			ticket_miner_type = GetValueFromJsonRowData<int>(jsonRowData, "ticket_miner_type");
			ticket_number = GetValueFromJsonRowData<int>(jsonRowData, "ticket_number");
			coin_type = GetValueFromJsonRowData<int>(jsonRowData, "coin_type");
			upper_property = GetValueFromJsonRowData<int>(jsonRowData, "upper_property");
			lower_property = GetValueFromJsonRowData<int>(jsonRowData, "lower_property");
			upper_people = GetValueFromJsonRowData<int>(jsonRowData, "upper_people");
			lower_people = GetValueFromJsonRowData<int>(jsonRowData, "lower_people");
			guild_require = GetValueFromJsonRowData<int>(jsonRowData, "guild_require");
			vip_require = GetValueFromJsonRowData<int>(jsonRowData, "vip_require");
		}
	}
}
