/*
 * Declares no fields of its own; parsing a row sets the inherited id from the id column and
 * ignores every other key.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    [Serializable]
    public class RobotmgrCommonDesignData : DesignData
    {
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
        }
    }
}
