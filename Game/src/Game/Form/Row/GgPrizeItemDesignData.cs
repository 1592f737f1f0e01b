/*
 * Holds five int columns for one row, real_prize, minor_coin, coin_num, vt_item and vt_num, plus
 * the inherited id. DetailParseDesignData reads each one with GetValueFromJsonRowData<int>.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;


namespace Game.Form.Row
{
	/// <summary>
	/// GG獎勵內容
	/// </summary>
	[Serializable]
	public class GgPrizeItemDesignData : DesignData
	{
        public int real_prize;
        public int minor_coin;
        public int coin_num;
        public int vt_item;
        public int vt_num;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			// Each key string equals its field name, and every read passes int as the generic
			// argument.
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			real_prize = GetValueFromJsonRowData<int>(jsonRowData, "real_prize");
			minor_coin = GetValueFromJsonRowData<int>(jsonRowData, "minor_coin");
			coin_num = GetValueFromJsonRowData<int>(jsonRowData, "coin_num");
			vt_item = GetValueFromJsonRowData<int>(jsonRowData, "vt_item");
			vt_num = GetValueFromJsonRowData<int>(jsonRowData, "vt_num");
		}
	}
}
