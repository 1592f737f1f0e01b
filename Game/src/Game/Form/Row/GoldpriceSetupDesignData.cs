/*
 * Holds two int columns, NTD and gold, plus the inherited id. DetailParseDesignData reads each
 * under a key equal to its field name, and no ratio between NTD and gold is computed here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;


namespace Game.Form.Row
{
	/// <summary>
	/// 寶石商店設定的價格
	/// </summary>
	[Serializable]
	public class GoldpriceSetupDesignData : DesignData
	{
        public int NTD;
        public int gold;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			NTD = GetValueFromJsonRowData<int>(jsonRowData, "NTD");
			gold = GetValueFromJsonRowData<int>(jsonRowData, "gold");
		}
	}
}
