/*
 * Resolves display texts by numeric id against two design tables, fetched from the
 * DesignTableManager singleton on every call. Nothing is cached, so a table loaded later is picked
 * up on the next read. Each public lookup asks one table and asks the other when the first yields
 * null. Only after both does it build the "#id" marker. The int constants are the row ids callers
 * pass in; their values, not their names, decide which row is read.
 */
using Game.Core.Common;
using Game.Core.Form;
using Game.Form.Row;
using Game.Form.Table;

namespace Game.Common
{
    /// <summary>
    /// Texts of the string design tables by id: GetString reads "string_zh", GetSystemString reads
    /// "preload_string_zh" (loaded before the other tables); each falls back to the other table.
    /// An id that no loaded table holds answers "#id", so the missing row shows.
    /// </summary>
    public static class DefString
    {
        // Button texts.
        public const int CONFIRM_ID = 1;
        public const int CANCEL_ID = 2;
        public const int CLOSE_ID = 3;

        /// <summary>
        /// Looked up on every read: before either table is loaded these give "#1", "#2" and "#3",
        /// and the loaded text afterwards.
        /// </summary>
        public static string Confirm { get { return GetString(CONFIRM_ID); } }
        public static string Cancel { get { return GetString(CANCEL_ID); } }
        public static string Close { get { return GetString(CLOSE_ID); } }

        // Login panel.
        public const int Login_account = 5001;
        public const int Login_password = 5002;
        public const int Login_auid = 5003;
        public const int Login_version = 5004;
        public const int Login_yaaw_binding_with = 5005;
        public const int Login_account_empty = 5006;
        public const int Login_account_format = 5007;
        public const int Login_password_empty = 5008;
        public const int Login_password_format = 5009;
        public const int Login_need_pick_one_name = 5010;
        public const int Login_Screenshot_title = 5011;
        public const int Login_hint_for_record_acc = 5012;
        public const int Login_hint_for_record_acc_success = 5013;
        public const int Login_hint_for_record_acc_before_login_change_account = 5014;
        public const int Login_hint_for_record_acc_before_login_change_account_fb = 5015;
        public const int Login_hint_for_record_acc_before_login_change_account_fb_toclick = 5016;
        public const int Login_hint_connecting = 5017;
        public const int Login_error_starter_place_no_data = 5018;
        public const int Login_error_starter_contain_error_string = 5019;
        public const int Login_error_starter_contain_error_char = 5020;
        public const int Login_error_starter_wrong_len = 5021;
        public const int Login_error_starter_wrong_format = 5022;
        public const int Login_error_need_relogin = 5023;
        public const int Login_error_incorrect_account = 5024;
        public const int Login_error_forbidden = 5025;
        public const int Login_error_cannot_empty = 5026;
        public const int Confirm_change_login_account_show_password = 5027;

        // Race panel.
        public const int RaceContent = 5101;
        public const int RaceRank = 5102;
        public const int RaceRecord = 5103;
        public const int RaceExchange = 5104;
        public const int RaceDes = 5105;

        // Items.
        public const int ConfirmItemUsed = 5201;
        public const int BACKPACK_EXPANDED = 5202;
        public const int BACKPACK_EXPANDED_NUM = 5203;
        public const int UI_WARNING = 5204;

        public const int D3355 = 3355;
        public const int D3356 = 3356;
        public const int D3357 = 3357;
        public const int D3358 = 3358;
        public const int D3359 = 3359;
        public const int D3365 = 3365;
        public const int D3368 = 3368;

        /// <summary>
        /// Ids of the race texts.
        /// </summary>
        public static class Define
        {
            public const int RACE_RANK = 5111;
            public const int RACE_REWARD = 5112;
            public const int RACE_PLAYER_NAME = 5113;
            public const int RACE_SCORE = 5114;
            public const int RACE_RANK_NONE = 5115;
            public const int RACE_RANK_NO_DATA = 5116;
            public const int RACE_RANK_COUNT_DOWN = 5117;
            public const int RACE_RECORD_1 = 5121;
            public const int RACE_RECORD_2 = 5122;
            public const int RACE_RECORD_3 = 5123;
            public const int RACE_RECORD_4 = 5124;
            public const int RACE_RECORD_5 = 5125;
            public const int RACE_RECORD_6 = 5126;
            public const int RACE_RECORD_7 = 5127;
            public const int RACE_RECORD_8 = 5128;
        }

        /// <summary>
        /// The regular table wins when both hold the id: if string_zh and preload_string_zh both
        /// have row 5001, the string_zh text is returned and the preload table is not read.
        /// </summary>
        public static string GetString(int id)
        {
            string text = FromStringTable(id);
            if (text == null)
            {
                text = FromPreloadTable(id);
            }
            // Only a null from both tables reaches Missing; for id 5001 held by neither, the
            // result is "#5001".
            return text ?? Missing(id);
        }

        /// <summary>
        /// Same steps as GetString with the tables swapped, so a row present in both gives the
        /// preload text here.
        /// </summary>
        public static string GetSystemString(int id)
        {
            string text = FromPreloadTable(id);
            if (text == null)
            {
                text = FromStringTable(id);
            }
            return text ?? Missing(id);
        }

        private static string FromStringTable(int id)
        {
            StringZhDesignTable table = SingletonBase<DesignTableManager>.Instance.GetDesignTable<StringZhDesignTable>();
            // A table that is not loaded answers null, and IsIDExist is checked first so
            // GetDesignData is only asked for ids the table reports.
            if (table == null || !table.IsIDExist(id))
            {
                return null;
            }
            StringZhDesignData row = table.GetDesignData(id);
            // A row with a null msg counts as missing and lets the caller try the other table; an
            // empty msg is not null, so it is returned as an empty text with no fallback.
            return row != null ? row.msg : null;
        }

        private static string FromPreloadTable(int id)
        {
            PreloadStringZhDesignTable table = SingletonBase<DesignTableManager>.Instance.GetDesignTable<PreloadStringZhDesignTable>();
            if (table == null || !table.IsIDExist(id))
            {
                return null;
            }
            PreloadStringZhDesignData row = table.GetDesignData(id);
            return row != null ? row.msg : null;
        }

        private static string Missing(int id)
        {
            // The id is appended in its plain decimal form, so -1 gives "#-1" and 0 gives "#0".
            return "#" + id;
        }
    }
}
