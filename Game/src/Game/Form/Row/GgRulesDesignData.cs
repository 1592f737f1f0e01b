/*
 * Holds one row of settings: fourteen int columns, revive_flag through preliminary_pass, and four
 * string columns, setting01 to setting04, plus the inherited id. DetailParseDesignData reads each
 * one from the row dictionary by a literal key equal to its field name. The value is stored
 * exactly as GetValueFromJsonRowData returns it, with no derived values computed here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;


namespace Game.Form.Row
{
	/// <summary>
	/// GG設定
	/// </summary>
	[Serializable]
	public class GgRulesDesignData : DesignData
	{
        public int revive_flag;
        public int game_type;
        public int overweight;
        public int init_score;
        public int reset_score;
        /// <summary>
        /// percent is a plain int, and this class applies no division or scaling to it.
        /// </summary>
        public int percent;
        public int advance_sec;
        public int resurrection_limit;
        public int final_count;
        public int revive_major_type;
        public int revive_miner_type;
        public int revive_number;
        /// <summary>
        /// The key "preliminary_tableRule" mixes underscore and capitalised styles, and the lookup
        /// uses that exact literal. Any rename of the column therefore has to change this string as
        /// well.
        /// </summary>
        public int preliminary_tableRule;
        public int preliminary_pass;
        /// <summary>
        /// setting01 to setting04 are kept as raw strings; nothing in this class parses or splits
        /// their contents.
        /// </summary>
        public string setting01;
        public string setting02;
        public string setting03;
        public string setting04;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			revive_flag = GetValueFromJsonRowData<int>(jsonRowData, "revive_flag");
			game_type = GetValueFromJsonRowData<int>(jsonRowData, "game_type");
			overweight = GetValueFromJsonRowData<int>(jsonRowData, "overweight");
			init_score = GetValueFromJsonRowData<int>(jsonRowData, "init_score");
			reset_score = GetValueFromJsonRowData<int>(jsonRowData, "reset_score");
			percent = GetValueFromJsonRowData<int>(jsonRowData, "percent");
			advance_sec = GetValueFromJsonRowData<int>(jsonRowData, "advance_sec");
			resurrection_limit = GetValueFromJsonRowData<int>(jsonRowData, "resurrection_limit");
			final_count = GetValueFromJsonRowData<int>(jsonRowData, "final_count");
			revive_major_type = GetValueFromJsonRowData<int>(jsonRowData, "revive_major_type");
			revive_miner_type = GetValueFromJsonRowData<int>(jsonRowData, "revive_miner_type");
			revive_number = GetValueFromJsonRowData<int>(jsonRowData, "revive_number");
			preliminary_tableRule = GetValueFromJsonRowData<int>(jsonRowData, "preliminary_tableRule");
			preliminary_pass = GetValueFromJsonRowData<int>(jsonRowData, "preliminary_pass");
			setting01 = GetValueFromJsonRowData<string>(jsonRowData, "setting01");
			setting02 = GetValueFromJsonRowData<string>(jsonRowData, "setting02");
			setting03 = GetValueFromJsonRowData<string>(jsonRowData, "setting03");
			setting04 = GetValueFromJsonRowData<string>(jsonRowData, "setting04");
		}
	}
}
