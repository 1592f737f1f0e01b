/*
 * Looks up the popup_replace row that matches a trigger. A message text is matched against srcType
 * 1 rows, and a granted item is matched against srcType 2 rows by exact id and amount. Both
 * searches walk the ids from GetAllID in the order returned and give back the first hit, or null
 * when none matches.
 */
using System;
using Game.Form.Row;

namespace Game.Form.Table
{
    public class PopupReplaceDesignTable : Core.Form.Table.DesignTable<PopupReplaceDesignData>
    {
        public PopupReplaceDesignTable()
        {
            this.fileName = "popup_replace";
        }

        public PopupReplaceDesignData GetReplaceDesignDataForMessageBox(string srcString)
        {
            if (srcString == null)
            {
                return null;
            }

            int[] nIDs = this.GetAllID();
            for (int i = 0; i < nIDs.Length; i++)
            {
                PopupReplaceDesignData data = this.GetDesignData(nIDs[i]);
                if (data.srcType != 1)
                {
                    continue;
                }

                string designString = Common.DefString.GetString(data.srcStringId);
                // If any srcType 1 row's string lookup gives null, the whole search ends with
                // null, even when a later row would have matched.
                if (designString == null)
                {
                    return null;
                }

                // string.Equals compares ordinally, so case and every character must match
                // exactly.
                if (string.Equals(srcString, designString))
                {
                    return data;
                }
            }

            return null;
        }

        public PopupReplaceDesignData GetReplaceDesignDataForGetOneItem(int itemId, int itemAmount)
        {
            if (itemId == 0 || itemAmount == 0)
            {
                return null;
            }

            int[] nIDs = this.GetAllID();
            for (int i = 0; i < nIDs.Length; i++)
            {
                PopupReplaceDesignData data = this.GetDesignData(nIDs[i]);
                if (data.srcType != 2)
                {
                    continue;
                }

                int designItemId = data.itemId;
                int designItemAmount = data.itemAmount;
                if (itemId == designItemId && itemAmount == designItemAmount)
                {
                    return data;
                }
            }

            return null;
        }
    }
}
