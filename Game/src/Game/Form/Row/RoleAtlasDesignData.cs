/*
 * Reads one row holding the inherited id and two strings, mm_half_first and mm_half, each taken
 * from the column with the same name and stored without change.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    [Serializable]
    public class RoleAtlasDesignData : DesignData
    {
        public string mm_half_first;
        public string mm_half;
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
            mm_half_first = GetValueFromJsonRowData<string>(jsonRowData, "mm_half_first", string.Empty);
            mm_half = GetValueFromJsonRowData<string>(jsonRowData, "mm_half", string.Empty);
        }
    }
}
