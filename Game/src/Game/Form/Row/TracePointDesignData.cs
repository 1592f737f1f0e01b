/*
 * Holds one row of two integer columns, logEnable and logTime, keyed by the inherited id.
 * logEnable is an int, not a bool. DetailParseDesignData reads both with 0 as the default
 * argument.
 */
using System.Collections.Generic;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	[System.Serializable]
	public class TracePointDesignData : DesignData
	{
		public int logEnable;
		public int logTime;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			id = GetValueFromJsonRowData<int>(jsonRowData,"id", 0);
			logEnable = GetValueFromJsonRowData<int>(jsonRowData,"logEnable", 0);
			logTime = GetValueFromJsonRowData<int>(jsonRowData,"logTime", 0);
		}
	}
}
