/*
 * Reads one row of eleven text columns, plus the inherited id, into public string fields of the
 * same names. Every text field goes through GetValueFromJsonRowData with string.Empty as the third
 * argument, and the strings are stored as given, without splitting or checking.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    [Serializable]
    public class RaceStringDesignData : DesignData
    {
        /// <summary>
        /// All eleven fields are strings, including race_time and score_calculate; any numbers or
        /// times in them are left in text form for whatever code reads the fields.
        /// </summary>
        public string board_raceicon_end;
        public string board_raceicon_start;
        public string board_rewardicon;
        public string board_simplerules;
        public string board_reward;
        public string race_simplerules;
        public string race_rule;
        public string race_setting;
        public string race_itemrule;
        public string score_calculate;
        public string race_time;
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            // id is the member inherited from DesignData and is the only column read as an int in
            // this class.
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
            board_raceicon_end = GetValueFromJsonRowData<string>(jsonRowData, "board_raceicon_end", string.Empty);
            board_raceicon_start = GetValueFromJsonRowData<string>(jsonRowData, "board_raceicon_start", string.Empty);
            board_rewardicon = GetValueFromJsonRowData<string>(jsonRowData, "board_rewardicon", string.Empty);
            board_simplerules = GetValueFromJsonRowData<string>(jsonRowData, "board_simplerules", string.Empty);
            board_reward = GetValueFromJsonRowData<string>(jsonRowData, "board_reward", string.Empty);
            race_simplerules = GetValueFromJsonRowData<string>(jsonRowData, "race_simplerules", string.Empty);
            race_rule = GetValueFromJsonRowData<string>(jsonRowData, "race_rule", string.Empty);
            race_setting = GetValueFromJsonRowData<string>(jsonRowData, "race_setting", string.Empty);
            race_itemrule = GetValueFromJsonRowData<string>(jsonRowData, "race_itemrule", string.Empty);
            score_calculate = GetValueFromJsonRowData<string>(jsonRowData, "score_calculate", string.Empty);
            race_time = GetValueFromJsonRowData<string>(jsonRowData, "race_time", string.Empty);
        }
    }
}
