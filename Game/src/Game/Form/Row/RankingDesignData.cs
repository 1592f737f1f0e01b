/*
 * Reads one row into typed fields: is_active, type, mode, time_type and time_param as ints, name
 * and the two time bounds as strings, and reward_group_id as an int. Nothing here interprets the
 * codes or compares the times.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    [Serializable]
    public class RankingDesignData : DesignData
    {
        public int is_active;
        public string name;
        public int type;
        public int mode;
        public int time_type;
        /// <summary>
        /// start_time and end_time stay as raw text; no date parsing happens in this class, so
        /// their format is fixed only by the code that consumes them.
        /// </summary>
        public string start_time;
        public string end_time;
        public int time_param;
        public int reward_group_id;
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
            is_active = GetValueFromJsonRowData<int>(jsonRowData, "is_active", 0);
            name = GetValueFromJsonRowData<string>(jsonRowData, "name", string.Empty);
            type = GetValueFromJsonRowData<int>(jsonRowData, "type", 0);
            mode = GetValueFromJsonRowData<int>(jsonRowData, "mode", 0);
            time_type = GetValueFromJsonRowData<int>(jsonRowData, "time_type", 0);
            start_time = GetValueFromJsonRowData<string>(jsonRowData, "start_time", string.Empty);
            end_time = GetValueFromJsonRowData<string>(jsonRowData, "end_time", string.Empty);
            time_param = GetValueFromJsonRowData<int>(jsonRowData, "time_param", 0);
            reward_group_id = GetValueFromJsonRowData<int>(jsonRowData, "reward_group_id", 0);
        }
    }
}
