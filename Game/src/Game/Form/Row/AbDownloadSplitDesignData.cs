/*
 * Design-table row holding an id and three string columns, filled from one JSON row.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Game.Form.Row
{
    [System.Serializable]
    public class AbDownloadSplitDesignData : Game.Core.Form.Row.DesignData
	{
	
		public string data_name;
		public string external_name;
		public string scene;
		public AbDownloadSplitDesignData()
		{
		}
		/// <summary>
		/// Each column is read from the row dictionary by its key through GetValueFromJsonRowData,
		/// passing 0 or an empty string as the default value.
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = Game.Core.Form.Row.DesignData.GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
			this.data_name = Game.Core.Form.Row.DesignData.GetValueFromJsonRowData<string>(jsonRowData, "data_name", string.Empty);
			this.external_name = Game.Core.Form.Row.DesignData.GetValueFromJsonRowData<string>(jsonRowData, "external_name", string.Empty);
			this.scene = Game.Core.Form.Row.DesignData.GetValueFromJsonRowData<string>(jsonRowData, "scene", string.Empty);
		}
	}
}
