/*
 * Holds eight rank/bonus column pairs for one row, plus the inherited id. Each rank_N is read as a
 * string and each bonus_N as an int. DetailParseDesignData fills the pairs in order from 1 to 8,
 * reading rank then bonus at each step, with keys equal to the field names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;


namespace Game.Form.Row
{
	/// <summary>
	/// GG獎勵
	/// </summary>
	[Serializable]
	public class GgPrizeDesignData : DesignData
	{
        /// <summary>
        /// rank_N is typed string while bonus_N is typed int. The two are tied only by the shared
        /// suffix N, from 1 to 8, and no code here relates one to the other.
        /// </summary>
        public string rank_1;
        public int bonus_1;
        public string rank_2;
        public int bonus_2;
        public string rank_3;
        public int bonus_3;
        public string rank_4;
        public int bonus_4;
        public string rank_5;
        public int bonus_5;
        public string rank_6;
        public int bonus_6;
        public string rank_7;
        public int bonus_7;
        public string rank_8;
        public int bonus_8;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			// The keys are literal, so extra columns in the row are never picked up. A ninth tier
			// would need a rank_9/bonus_9 field pair and two matching reads.
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			rank_1 = GetValueFromJsonRowData<string>(jsonRowData, "rank_1");
			bonus_1 = GetValueFromJsonRowData<int>(jsonRowData, "bonus_1");
			rank_2 = GetValueFromJsonRowData<string>(jsonRowData, "rank_2");
			bonus_2 = GetValueFromJsonRowData<int>(jsonRowData, "bonus_2");
			rank_3 = GetValueFromJsonRowData<string>(jsonRowData, "rank_3");
			bonus_3 = GetValueFromJsonRowData<int>(jsonRowData, "bonus_3");
			rank_4 = GetValueFromJsonRowData<string>(jsonRowData, "rank_4");
			bonus_4 = GetValueFromJsonRowData<int>(jsonRowData, "bonus_4");
			rank_5 = GetValueFromJsonRowData<string>(jsonRowData, "rank_5");
			bonus_5 = GetValueFromJsonRowData<int>(jsonRowData, "bonus_5");
			rank_6 = GetValueFromJsonRowData<string>(jsonRowData, "rank_6");
			bonus_6 = GetValueFromJsonRowData<int>(jsonRowData, "bonus_6");
			rank_7 = GetValueFromJsonRowData<string>(jsonRowData, "rank_7");
			bonus_7 = GetValueFromJsonRowData<int>(jsonRowData, "bonus_7");
			rank_8 = GetValueFromJsonRowData<string>(jsonRowData, "rank_8");
			bonus_8 = GetValueFromJsonRowData<int>(jsonRowData, "bonus_8");
		}
	}
}
