using System;
using System.Collections.Generic;
using System.Globalization;

namespace Game.Core.Form.Row
{
    /// <summary>
    /// One row of a design table, keyed by id. A row is parsed from the design file's column
    /// name to text map by its own DetailParseDesignData.
    /// </summary>
    [Serializable]
    public abstract class DesignData
    {
        public int id;

        public void ParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            DetailParseDesignData(jsonRowData, fileName);
        }

        protected abstract void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName);

        /// <summary>
        /// The column converted to T; def when the column is absent, or empty or malformed for a
        /// non-string T. Example: {"id":"7"} with key "id" gives 7.
        /// </summary>
        public static T GetValueFromJsonRowData<T>(Dictionary<string, string> jsonRowData, string key, T def = default(T))
        {
            string text;
            if (jsonRowData == null || !jsonRowData.TryGetValue(key, out text) || text == null)
            {
                return def;
            }

            if (typeof(T) == typeof(string))
            {
                return (T)(object)text;
            }

            if (text.Trim().Length == 0)
            {
                return def;
            }

            try
            {
                return (T)Convert.ChangeType(text.Trim(), typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                if (e is FormatException || e is OverflowException || e is InvalidCastException)
                {
                    TitanUtil.Log.Warn("design column '{0}' value '{1}' is not {2}", key, text, typeof(T).Name);
                    return def;
                }
                throw;
            }
        }
    }
}
