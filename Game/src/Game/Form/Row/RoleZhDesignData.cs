/*
 * Reads one row of character data into public fields whose names, including mixed-case ones such
 * as CharName and BloodType, are also the column keys. Text columns are read with string.Empty and
 * numeric ones with 0 as the third argument to GetValueFromJsonRowData. The values are stored
 * without checks.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    [Serializable]
    public class RoleZhDesignData : DesignData
    {
        /// <summary>
        /// Field names here mix PascalCase and snake_case, and each key literal in the parse method
        /// is spelled with the same casing as its field, so renaming one without the other breaks
        /// the match.
        /// </summary>
        public string CharName;
        public int listOrder;
        public int is_public;
        public int rent_days;
        public string Constellation;
        public string BloodType;
        public string BodyType;
        public string Introduce;
        public string StampIntroduce;
        /// <summary>
        /// Category3 through Category8 are six separate int fields; there are no Category1 or
        /// Category2 members in this class.
        /// </summary>
        public int Category3;
        public int Category4;
        public int Category5;
        public int Category6;
        public int Category7;
        public int Category8;
        public int voice_type;
        public int stamp_cost;
        public int can_buy;
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
            CharName = GetValueFromJsonRowData<string>(jsonRowData, "CharName", string.Empty);
            listOrder = GetValueFromJsonRowData<int>(jsonRowData, "listOrder", 0);
            // is_public, rent_days, stamp_cost and can_buy are plain ints; nothing here ties
            // can_buy to stamp_cost or limits rent_days.
            is_public = GetValueFromJsonRowData<int>(jsonRowData, "is_public", 0);
            rent_days = GetValueFromJsonRowData<int>(jsonRowData, "rent_days", 0);
            Constellation = GetValueFromJsonRowData<string>(jsonRowData, "Constellation", string.Empty);
            BloodType = GetValueFromJsonRowData<string>(jsonRowData, "BloodType", string.Empty);
            BodyType = GetValueFromJsonRowData<string>(jsonRowData, "BodyType", string.Empty);
            Introduce = GetValueFromJsonRowData<string>(jsonRowData, "Introduce", string.Empty);
            StampIntroduce = GetValueFromJsonRowData<string>(jsonRowData, "StampIntroduce", string.Empty);
            Category3 = GetValueFromJsonRowData<int>(jsonRowData, "Category3", 0);
            Category4 = GetValueFromJsonRowData<int>(jsonRowData, "Category4", 0);
            Category5 = GetValueFromJsonRowData<int>(jsonRowData, "Category5", 0);
            Category6 = GetValueFromJsonRowData<int>(jsonRowData, "Category6", 0);
            Category7 = GetValueFromJsonRowData<int>(jsonRowData, "Category7", 0);
            Category8 = GetValueFromJsonRowData<int>(jsonRowData, "Category8", 0);
            voice_type = GetValueFromJsonRowData<int>(jsonRowData, "voice_type", 0);
            stamp_cost = GetValueFromJsonRowData<int>(jsonRowData, "stamp_cost", 0);
            can_buy = GetValueFromJsonRowData<int>(jsonRowData, "can_buy", 0);
        }
    }
}
