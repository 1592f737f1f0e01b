/*
 * Reads one row linking a role_id and a voice_type, both ints, to a voice_value string; the three
 * are stored as read, and no lookup of the role happens here.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    [Serializable]
    public class RoleVoiceDesignData : DesignData
    {
        public int role_id;
        public int voice_type;
        public string voice_value;
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
            role_id = GetValueFromJsonRowData<int>(jsonRowData, "role_id", 0);
            voice_type = GetValueFromJsonRowData<int>(jsonRowData, "voice_type", 0);
            voice_value = GetValueFromJsonRowData<string>(jsonRowData, "voice_value", string.Empty);
        }
    }
}
