// Stand-in server (not the game's real server): the game's design tables as the server reads them, from
// the same JSON files the game loads (<assets>/Game/design/<table>.json, rows {"id": {"column": "text"}}).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Design
    {
        /// <summary>
        /// The assets folder the tables are read from (null: GAME_DATA_PATH, else the checkout's Game/Assets).
        /// </summary>
        public static string AssetsDir;

        static readonly Dictionary<string, JObject> Tables = new Dictionary<string, JObject>();

        static JObject Table(string name)
        {
            lock (Tables)
            {
                JObject table;
                if (!Tables.TryGetValue(name, out table))
                {
                    string dir = AssetsDir ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? ChecksumKeys.DefaultAssetsDir();
                    string file = Path.Combine(dir ?? string.Empty, "Game", "design", name + ".json");
                    table = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
                    Tables[name] = table;
                }
                return table;
            }
        }

        /// <summary>
        /// The rows of a table, in the file's order.
        /// </summary>
        public static List<JObject> Rows(string table)
        {
            var rows = new List<JObject>();
            foreach (var kv in Table(table))
            {
                rows.Add((JObject)kv.Value);
            }
            return rows;
        }

        /// <summary>
        /// A row by id, or null.
        /// </summary>
        public static JObject Row(string table, long id)
        {
            return Table(table)[id.ToString()] as JObject;
        }

        /// <summary>
        /// A number column (0 when the row or the column is missing).
        /// </summary>
        public static int Int(JObject row, string column)
        {
            int value;
            return row != null && int.TryParse((string)row[column], out value) ? value : 0;
        }

        /// <summary>
        /// The unix time of a row's date columns (prefix "start" or "end": _year, _month, _day, _hour,
        /// _minute), read as the game reads them (a local time).
        /// </summary>
        public static uint Time(JObject row, string prefix)
        {
            var at = new DateTime(Int(row, prefix + "_year"), Int(row, prefix + "_month"), Int(row, prefix + "_day"),
                Int(row, prefix + "_hour"), Int(row, prefix + "_minute"), 0);
            return (uint)new DateTimeOffset(at.ToUniversalTime()).ToUnixTimeSeconds();
        }

        /// <summary>
        /// A value of the define_value table, checked by its name as the game checks it.
        /// </summary>
        public static int Define(int id, string name)
        {
            JObject row = Row("define_value", id);
            return row != null && (string)row["name"] == name ? Int(row, "value") : 0;
        }
    }
}
