/*
 * Design-table row holding an id, two currency type numbers and two integer rate columns, parsed
 * from one JSON row.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Game.Form.Row
{
    [System.Serializable]
    public class AccCurrencyRateDesignData : Game.Core.Form.Row.DesignData
	{
	
		public int src_curr_type;
		public int dst_curr_type;
		public int rate_s2d;
		public int rate_d2s;
		public AccCurrencyRateDesignData()
		{
		}
		/// <summary>
		/// Reads the id and the four integer columns by key through GetValueFromJsonRowData,
		/// passing 0 as the default for each. The rates are stored as plain integers, with no
		/// scaling applied here.
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = Game.Core.Form.Row.DesignData.GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
			this.src_curr_type = Game.Core.Form.Row.DesignData.GetValueFromJsonRowData<int>(jsonRowData, "src_curr_type", 0);
			this.dst_curr_type = Game.Core.Form.Row.DesignData.GetValueFromJsonRowData<int>(jsonRowData, "dst_curr_type", 0);
			this.rate_s2d = Game.Core.Form.Row.DesignData.GetValueFromJsonRowData<int>(jsonRowData, "rate_s2d", 0);
			this.rate_d2s = Game.Core.Form.Row.DesignData.GetValueFromJsonRowData<int>(jsonRowData, "rate_d2s", 0);
		}
	}
}
