/*
 * Names design table files as string constants, and binds each name to its table class through the
 * GameDesignTable attribute on the constant. Each value is the constant's name in lower case
 * without the DESIGN_ prefix. Each class is that value in PascalCase followed by DesignTable, so
 * ab_download_split pairs with AbDownloadSplitDesignTable. Adding a table means adding the
 * constant together with its attribute and a class that matches. These are const fields, so code
 * that uses them compiles the string in, and changing a value means rebuilding that code.
 */
using Game.Core.Common;
using Game.Form.Table;

namespace Game.Form
{
    /// <summary>
    /// The class is static and holds only const string fields, so the attribute on each field is
    /// where this file records that name's pairing with a type.
    /// </summary>
    public static class DesignFileName
    {
        /// <summary>
        /// The attribute argument is a typeof expression. If a table class is renamed without
        /// updating this line, the build fails to compile instead of failing at run time.
        /// </summary>
        [GameDesignTable(typeof(AbDownloadSplitDesignTable))]
        public const string DESIGN_AB_DOWNLOAD_SPLIT = "ab_download_split";

        /// <summary>
        /// Five entries share the acc_ prefix, yet each has a table class of its own; the prefix
        /// ties them together only by name.
        /// </summary>
        [GameDesignTable(typeof(AccCurrencyRateDesignTable))]
        public const string DESIGN_ACC_CURRENCY_RATE = "acc_currency_rate";

        [GameDesignTable(typeof(AccCurrencyTypeDesignTable))]
        public const string DESIGN_ACC_CURRENCY_TYPE = "acc_currency_type";

        [GameDesignTable(typeof(AccVipRankDesignTable))]
        public const string DESIGN_ACC_VIP_RANK = "acc_vip_rank";

        [GameDesignTable(typeof(AccVipRateRuleDesignTable))]
        public const string DESIGN_ACC_VIP_RATE_RULE = "acc_vip_rate_rule";

        [GameDesignTable(typeof(AccVipXferRuleDesignTable))]
        public const string DESIGN_ACC_VIP_XFER_RULE = "acc_vip_xfer_rule";

        [GameDesignTable(typeof(AdListDesignTable))]
        public const string DESIGN_AD_LIST = "ad_list";

        /// <summary>
        /// Traced through the naming rule, char_position becomes Char plus Position plus
        /// DesignTable, which is the class named on this line.
        /// </summary>
        [GameDesignTable(typeof(CharPositionDesignTable))]
        public const string DESIGN_CHAR_POSITION = "char_position";

        [GameDesignTable(typeof(CharStringDesignTable))]
        public const string DESIGN_CHAR_STRING = "char_string";

        [GameDesignTable(typeof(ChatFilterDesignTable))]
        public const string DESIGN_CHAT_FILTER = "chat_filter";

        [GameDesignTable(typeof(ClientNoticeDesignTable))]
        public const string DESIGN_CLIENT_NOTICE = "client_notice";

        /// <summary>
        /// A one-part value such as cron maps to a one-part class prefix, giving CronDesignTable.
        /// </summary>
        [GameDesignTable(typeof(CronDesignTable))]
        public const string DESIGN_CRON = "cron";

        [GameDesignTable(typeof(DailyMissionDesignTable))]
        public const string DESIGN_DAILY_MISSION = "daily_mission";

        [GameDesignTable(typeof(DailyRewardDesignTable))]
        public const string DESIGN_DAILY_REWARD = "daily_reward";
        
        [GameDesignTable(typeof(DefineValueDesignTable))]
        public const string DESIGN_DEFINE_VALUE = "define_value";

        [GameDesignTable(typeof(DepositBannerDesignTable))]
        public const string DESIGN_DEPOSIT_BANNER = "deposit_banner";

        [GameDesignTable(typeof(DepositEventDesignTable))]
        public const string DESIGN_DEPOSIT_EVENT = "deposit_event";

        /// <summary>
        /// The bare event table and the three event_ tables are separate names with separate
        /// classes. event comes first because it sorts before its prefixed names.
        /// </summary>
        [GameDesignTable(typeof(EventDesignTable))]
        public const string DESIGN_EVENT = "event";

        [GameDesignTable(typeof(EventAccumulateDesignTable))]
        public const string DESIGN_EVENT_ACCUMULATE = "event_accumulate";

        [GameDesignTable(typeof(EventAdDesignTable))]
        public const string DESIGN_EVENT_AD = "event_ad";

        [GameDesignTable(typeof(EventStageAccumulateDesignTable))]
        public const string DESIGN_EVENT_STAGE_ACCUMULATE = "event_stage_accumulate";

        /// <summary>
        /// fb_share becomes FbShareDesignTable: only the first letter of each part is capitalised,
        /// and the rest of a short part stays as written.
        /// </summary>
        [GameDesignTable(typeof(FbShareDesignTable))]
        public const string DESIGN_FB_SHARE = "fb_share";

        /// <summary>
        /// Seven entries share the gg_ prefix, from gg_cheat to gg_table. gg_prize and
        /// gg_prize_item are distinct tables even though one name begins with the other.
        /// </summary>
        [GameDesignTable(typeof(GgCheatDesignTable))]
        public const string DESIGN_GG_CHEAT = "gg_cheat";

        [GameDesignTable(typeof(GgLimitDesignTable))]
        public const string DESIGN_GG_LIMIT = "gg_limit";

        [GameDesignTable(typeof(GgPrizeDesignTable))]
        public const string DESIGN_GG_PRIZE = "gg_prize";

        [GameDesignTable(typeof(GgPrizeItemDesignTable))]
        public const string DESIGN_GG_PRIZE_ITEM = "gg_prize_item";

        [GameDesignTable(typeof(GgRobotDesignTable))]
        public const string DESIGN_GG_ROBOT = "gg_robot";

        [GameDesignTable(typeof(GgRulesDesignTable))]
        public const string DESIGN_GG_RULES = "gg_rules";

        [GameDesignTable(typeof(GgTableDesignTable))]
        public const string DESIGN_GG_TABLE = "gg_table";

        /// <summary>
        /// goldprice counts as a single part, so its class prefix is Goldprice with a lower-case p,
        /// and goldprice_mycardlist likewise gives GoldpriceMycardlist.
        /// </summary>
        [GameDesignTable(typeof(GoldpriceListDesignTable))]
        public const string DESIGN_GOLDPRICE_LIST = "goldprice_list";

        [GameDesignTable(typeof(GoldpriceMycardlistDesignTable))]
        public const string DESIGN_GOLDPRICE_MYCARDLIST = "goldprice_mycardlist";

        [GameDesignTable(typeof(GoldpriceRangeDesignTable))]
        public const string DESIGN_GOLDPRICE_RANGE = "goldprice_range";

        [GameDesignTable(typeof(GoldpriceSetupDesignTable))]
        public const string DESIGN_GOLDPRICE_SETUP = "goldprice_setup";

        /// <summary>
        /// ips maps to Ips, not to an all-capitals prefix, as the naming rule requires.
        /// </summary>
        [GameDesignTable(typeof(IpsDesignTable))]
        public const string DESIGN_IPS = "ips";

        /// <summary>
        /// item and its three item_ variants (bag, box, composite) each carry their own class; none
        /// of them reuses ItemDesignTable.
        /// </summary>
        [GameDesignTable(typeof(ItemDesignTable))]
        public const string DESIGN_ITEM = "item";

        [GameDesignTable(typeof(ItemBagDesignTable))]
        public const string DESIGN_ITEM_BAG = "item_bag";

        [GameDesignTable(typeof(ItemBoxDesignTable))]
        public const string DESIGN_ITEM_BOX = "item_box";

        [GameDesignTable(typeof(ItemCompositeDesignTable))]
        public const string DESIGN_ITEM_COMPOSITE = "item_composite";

        [GameDesignTable(typeof(LevelExpDesignTable))]
        public const string DESIGN_LEVEL_EXP = "level_exp";

        [GameDesignTable(typeof(LuckyDepositDesignTable))]
        public const string DESIGN_LUCKY_DEPOSIT = "lucky_deposit";

        [GameDesignTable(typeof(MessageBannerDesignTable))]
        public const string DESIGN_MESSAGE_BANNER = "message_banner";

        [GameDesignTable(typeof(MessageFormatDesignTable))]
        public const string DESIGN_MESSAGE_FORMAT = "message_format";

        [GameDesignTable(typeof(NameAutoDesignTable))]
        public const string DESIGN_NAME_AUTO = "name_auto";

        [GameDesignTable(typeof(NameFilterDesignTable))]
        public const string DESIGN_NAME_FILTER = "name_filter";

        [GameDesignTable(typeof(PopupReplaceDesignTable))]
        public const string DESIGN_POPUP_REPLACE = "popup_replace";

        /// <summary>
        /// The trailing part stays a part of its own, giving PreloadStringZhDesignTable; role_zh,
        /// string_gg_zh and string_zh below follow the same pattern.
        /// </summary>
        [GameDesignTable(typeof(PreloadStringZhDesignTable))]
        public const string DESIGN_PRELOAD_STRING_ZH = "preload_string_zh";

        [GameDesignTable(typeof(PrepaidPromotionDesignTable))]
        public const string DESIGN_PREPAID_PROMOTION = "prepaid_promotion";

        /// <summary>
        /// race heads four entries. race_table_group shows a three-part name mapped to
        /// RaceTableGroupDesignTable.
        /// </summary>
        [GameDesignTable(typeof(RaceDesignTable))]
        public const string DESIGN_RACE = "race";

        [GameDesignTable(typeof(RaceRewardDesignTable))]
        public const string DESIGN_RACE_REWARD = "race_reward";

        [GameDesignTable(typeof(RaceStringDesignTable))]
        public const string DESIGN_RACE_STRING = "race_string";

        [GameDesignTable(typeof(RaceTableGroupDesignTable))]
        public const string DESIGN_RACE_TABLE_GROUP = "race_table_group";

        [GameDesignTable(typeof(RankingDesignTable))]
        public const string DESIGN_RANKING = "ranking";

        [GameDesignTable(typeof(RankingRewardDesignTable))]
        public const string DESIGN_RANKING_REWARD = "ranking_reward";

        /// <summary>
        /// The four robotmgr_ entries come before robot_greeting, so the list is not in strict
        /// character order here. The order has no effect on the constants.
        /// </summary>
        [GameDesignTable(typeof(RobotmgrChannelDesignTable))]
        public const string DESIGN_ROBOTMGR_CHANNEL = "robotmgr_channel";

        [GameDesignTable(typeof(RobotmgrCommonDesignTable))]
        public const string DESIGN_ROBOTMGR_COMMON = "robotmgr_common";

        [GameDesignTable(typeof(RobotmgrGameDesignTable))]
        public const string DESIGN_ROBOTMGR_GAME = "robotmgr_game";

        [GameDesignTable(typeof(RobotmgrMoneyDesignTable))]
        public const string DESIGN_ROBOTMGR_MONEY = "robotmgr_money";

        [GameDesignTable(typeof(RobotGreetingDesignTable))]
        public const string DESIGN_ROBOT_GREETING = "robot_greeting";

        [GameDesignTable(typeof(RoleAtlasDesignTable))]
        public const string DESIGN_ROLE_ATLAS = "role_atlas";

        [GameDesignTable(typeof(RoleClothesDesignTable))]
        public const string DESIGN_ROLE_CLOTHES = "role_clothes";

        [GameDesignTable(typeof(RoleVoiceDesignTable))]
        public const string DESIGN_ROLE_VOICE = "role_voice";

        [GameDesignTable(typeof(RoleZhDesignTable))]
        public const string DESIGN_ROLE_ZH = "role_zh";

        [GameDesignTable(typeof(SettingDesignTable))]
        public const string DESIGN_SETTING = "setting";

        /// <summary>
        /// store and its two store_ variants each carry a separate class.
        /// </summary>
        [GameDesignTable(typeof(StoreDesignTable))]
        public const string DESIGN_STORE = "store";

        [GameDesignTable(typeof(StoreGroupDesignTable))]
        public const string DESIGN_STORE_GROUP = "store_group";

        [GameDesignTable(typeof(StoreRefreshDesignTable))]
        public const string DESIGN_STORE_REFRESH = "store_refresh";

        /// <summary>
        /// string_gg_zh has three parts and so maps to StringGgZhDesignTable.
        /// </summary>
        [GameDesignTable(typeof(StringGgZhDesignTable))]
        public const string DESIGN_STRING_GG_ZH = "string_gg_zh";

        [GameDesignTable(typeof(StringItemDesignTable))]
        public const string DESIGN_STRING_ITEM = "string_item";

        [GameDesignTable(typeof(StringZhDesignTable))]
        public const string DESIGN_STRING_ZH = "string_zh";

        [GameDesignTable(typeof(TableRulesDesignTable))]
        public const string DESIGN_TABLE_RULES = "table_rules";

        [GameDesignTable(typeof(TitleDesignTable))]
        public const string DESIGN_TITLE = "title";

        [GameDesignTable(typeof(TracePointDesignTable))]
        public const string DESIGN_TRACE_POINT = "trace_point";

        /// <summary>
        /// The list ends with vip, vip_notice and vip_rank_data, the last mapping to
        /// VipRankDataDesignTable.
        /// </summary>
        [GameDesignTable(typeof(VipDesignTable))]
        public const string DESIGN_VIP = "vip";

        [GameDesignTable(typeof(VipNoticeDesignTable))]
        public const string DESIGN_VIP_NOTICE = "vip_notice";

        [GameDesignTable(typeof(VipRankDataDesignTable))]
        public const string DESIGN_VIP_RANK_DATA = "vip_rank_data";
    }
}
