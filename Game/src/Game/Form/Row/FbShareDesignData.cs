/*
 * Holds one row with an is_active int and seven string columns, string_msg through string_pic,
 * plus the inherited id. DetailParseDesignData fills all of them from the row dictionary, using
 * keys that match the field names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;


namespace Game.Form.Row
{
	/// <summary>
	/// 臉書按讚分享
	/// </summary>
	[Serializable]
	public class FbShareDesignData : DesignData
	{
        /// <summary>
        /// is_active is an int, not a bool, so it keeps whatever integer the column yields; no
        /// conversion to true or false happens here.
        /// </summary>
        public int is_active;
        public string string_msg;
        public string string_name;
        public string string_decrip;
        public string string_caption;
        /// <summary>
        /// Each platform has its own link field and its own column key, so the two links are read
        /// independently and can differ.
        /// </summary>
        public string string_link_android;
        public string string_link_ios;
        public string string_pic;
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			is_active = GetValueFromJsonRowData<int>(jsonRowData, "is_active");
			string_msg = GetValueFromJsonRowData<string>(jsonRowData, "string_msg");
			string_name = GetValueFromJsonRowData<string>(jsonRowData, "string_name");
			string_decrip = GetValueFromJsonRowData<string>(jsonRowData, "string_decrip");
			string_caption = GetValueFromJsonRowData<string>(jsonRowData, "string_caption");
			string_link_android = GetValueFromJsonRowData<string>(jsonRowData, "string_link_android");
			string_link_ios = GetValueFromJsonRowData<string>(jsonRowData, "string_link_ios");
			string_pic = GetValueFromJsonRowData<string>(jsonRowData, "string_pic");
		}
	}
}
