/*
 * Holds a single int column, NTD, plus the inherited id; DetailParseDesignData reads both from the
 * row dictionary with GetValueFromJsonRowData<int>.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;


namespace Game.Form.Row
{
	/// <summary>
	/// 寶石活動價格
	/// </summary>
	[Serializable]
	public class GoldpriceRangeDesignData : DesignData
	{
        public int NTD;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			NTD = GetValueFromJsonRowData<int>(jsonRowData, "NTD");
		}
	}
}
