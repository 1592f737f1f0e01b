/*
 * Row type whose parser reads only the inherited id column; this class reads no other entry in the
 * row dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;


namespace Game.Form.Row
{
	/// <summary>
	/// GG表設定
	/// </summary>
	[Serializable]
	public class GgRobotDesignData : DesignData
	{
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
		}
	}
}
