/*
 * Reads one row holding a group_id, a ranks string and two item id and amount pairs, each from the
 * column whose key matches its field name.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    [Serializable]
    public class RankingRewardDesignData : DesignData
    {
        public int group_id;
        /// <summary>
        /// ranks is stored as unparsed text, the same way as the numbered ranks fields of the race
        /// reward row; neither class splits it.
        /// </summary>
        public string ranks;
        public int item_id1;
        public int item_amount1;
        public int item_id2;
        public int item_amount2;
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
            group_id = GetValueFromJsonRowData<int>(jsonRowData, "group_id", 0);
            ranks = GetValueFromJsonRowData<string>(jsonRowData, "ranks", string.Empty);
            item_id1 = GetValueFromJsonRowData<int>(jsonRowData, "item_id1", 0);
            item_amount1 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount1", 0);
            item_id2 = GetValueFromJsonRowData<int>(jsonRowData, "item_id2", 0);
            item_amount2 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount2", 0);
        }
    }
}
