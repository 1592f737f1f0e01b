/*
 * Holds nine int columns for one table row plus the inherited id. DetailParseDesignData reads them
 * all with GetValueFromJsonRowData<int>, using keys equal to the field names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;


namespace Game.Form.Row
{
	/// <summary>
	/// GG賽事列表
	/// </summary>
	[Serializable]
	public class GgTableDesignData : DesignData
	{
        public int gg_type;
        /// <summary>
        /// gg_name and gg_tip are typed int, not string, so they hold numbers rather than text.
        /// </summary>
        public int gg_name;
        public int gg_tip;
        public int gg_setting;
        public int gg_rule;
        public int gg_bonus;
        /// <summary>
        /// sort is read as a plain int; this class does no ordering itself.
        /// </summary>
        public int sort;
        public int gold_limit;
        public int ranking_point;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			gg_type = GetValueFromJsonRowData<int>(jsonRowData, "gg_type");
			gg_name = GetValueFromJsonRowData<int>(jsonRowData, "gg_name");
			gg_tip = GetValueFromJsonRowData<int>(jsonRowData, "gg_tip");
			gg_setting = GetValueFromJsonRowData<int>(jsonRowData, "gg_setting");
			gg_rule = GetValueFromJsonRowData<int>(jsonRowData, "gg_rule");
			gg_bonus = GetValueFromJsonRowData<int>(jsonRowData, "gg_bonus");
			sort = GetValueFromJsonRowData<int>(jsonRowData, "sort");
			gold_limit = GetValueFromJsonRowData<int>(jsonRowData, "gold_limit");
			ranking_point = GetValueFromJsonRowData<int>(jsonRowData, "ranking_point");
		}
	}
}
