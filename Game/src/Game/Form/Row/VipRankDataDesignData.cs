/*
 * Holds one row with a single integer rank column beside the inherited id. DetailParseDesignData
 * reads it with 0 as the default argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class VipRankDataDesignData : DesignData
	{
		public int rank;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			rank = GetValueFromJsonRowData<int>(jsonRowData,"rank", 0);
		}
	}
}
