/*
 * Reads one row holding the inherited id, an int type and a greeting string; the greeting is kept
 * exactly as the column text, with string.Empty passed as the third argument.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    [Serializable]
    public class RobotGreetingDesignData : DesignData
    {
        public int type;
        public string greeting;
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
            type = GetValueFromJsonRowData<int>(jsonRowData, "type", 0);
            greeting = GetValueFromJsonRowData<string>(jsonRowData, "greeting", string.Empty);
        }
    }
}
