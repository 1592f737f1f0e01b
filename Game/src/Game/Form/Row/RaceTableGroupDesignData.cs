/*
 * Reads one row holding the inherited id and three ints, group_id, table_id and table_base_score,
 * each looked up by a key equal to its field name with 0 as the third argument.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    [Serializable]
    public class RaceTableGroupDesignData : DesignData
    {
        public int group_id;
        public int table_id;
        public int table_base_score;
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
            group_id = GetValueFromJsonRowData<int>(jsonRowData, "group_id", 0);
            table_id = GetValueFromJsonRowData<int>(jsonRowData, "table_id", 0);
            table_base_score = GetValueFromJsonRowData<int>(jsonRowData, "table_base_score", 0);
        }
    }
}
