/*
 * Reads one row into typed fields: a name and message as text, and is_public, a reward id and its
 * count as ints. It also reads six numbered clothes_photo ints and fb_id. Every lookup uses a key
 * equal to its field name, and no value is checked or related to another.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    [Serializable]
    public class RoleClothesDesignData : DesignData
    {
        public string clothes_name;
        /// <summary>
        /// is_public is read as an int, not a bool, so any value, not only 0 or 1, is stored as
        /// given.
        /// </summary>
        public int is_public;
        public string clothes_msg;
        public int clothes_reward;
        public int clothes_rewardnum;
        /// <summary>
        /// The six photo slots are separate fields rather than an array; reading them in a loop
        /// needs each suffix, 1 to 6, named explicitly.
        /// </summary>
        public int clothes_photo1;
        public int clothes_photo2;
        public int clothes_photo3;
        public int clothes_photo4;
        public int clothes_photo5;
        public int clothes_photo6;
        public int fb_id;
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
            clothes_name = GetValueFromJsonRowData<string>(jsonRowData, "clothes_name", string.Empty);
            is_public = GetValueFromJsonRowData<int>(jsonRowData, "is_public", 0);
            clothes_msg = GetValueFromJsonRowData<string>(jsonRowData, "clothes_msg", string.Empty);
            clothes_reward = GetValueFromJsonRowData<int>(jsonRowData, "clothes_reward", 0);
            clothes_rewardnum = GetValueFromJsonRowData<int>(jsonRowData, "clothes_rewardnum", 0);
            clothes_photo1 = GetValueFromJsonRowData<int>(jsonRowData, "clothes_photo1", 0);
            clothes_photo2 = GetValueFromJsonRowData<int>(jsonRowData, "clothes_photo2", 0);
            clothes_photo3 = GetValueFromJsonRowData<int>(jsonRowData, "clothes_photo3", 0);
            clothes_photo4 = GetValueFromJsonRowData<int>(jsonRowData, "clothes_photo4", 0);
            clothes_photo5 = GetValueFromJsonRowData<int>(jsonRowData, "clothes_photo5", 0);
            clothes_photo6 = GetValueFromJsonRowData<int>(jsonRowData, "clothes_photo6", 0);
            fb_id = GetValueFromJsonRowData<int>(jsonRowData, "fb_id", 0);
        }
    }
}
