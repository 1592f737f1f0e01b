/*
 * Holds one VIP row of seven integer columns plus the inherited id. DetailParseDesignData reads
 * each from the key of the same name with 0 as the default argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class VipDesignData : DesignData
	{
		/// <summary>
		/// rank is its own column, distinct from the inherited id, so a row's id and its rank need
		/// not match.
		/// </summary>
		public int rank;
		public int extra_bonus;
		public int keep_machine_time;
		public int condition1;
		public int condition2;
		public int xfer_max;
		/// <summary>
		/// fee_rate is read as an int, so it holds whole numbers only.
		/// </summary>
		public int fee_rate;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			rank = GetValueFromJsonRowData<int>(jsonRowData,"rank", 0);
			extra_bonus = GetValueFromJsonRowData<int>(jsonRowData,"extra_bonus", 0);
			keep_machine_time = GetValueFromJsonRowData<int>(jsonRowData,"keep_machine_time", 0);
			condition1 = GetValueFromJsonRowData<int>(jsonRowData,"condition1", 0);
			condition2 = GetValueFromJsonRowData<int>(jsonRowData,"condition2", 0);
			xfer_max = GetValueFromJsonRowData<int>(jsonRowData,"xfer_max", 0);
			fee_rate = GetValueFromJsonRowData<int>(jsonRowData,"fee_rate", 0);
		}
	}
}
