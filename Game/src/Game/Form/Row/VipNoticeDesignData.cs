/*
 * Holds one row pairing an integer rank with a rank_up_notice string, keyed by the inherited id.
 * DetailParseDesignData reads them with 0 and string.Empty as the default arguments.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class VipNoticeDesignData : DesignData
	{
		public int rank;
		public string rank_up_notice;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			rank = GetValueFromJsonRowData<int>(jsonRowData,"rank", 0);
			rank_up_notice = GetValueFromJsonRowData<string>(jsonRowData,"rank_up_notice", string.Empty);
		}
	}
}
