/*
 * Collects panel names as string constants in two groups: platform names start with PANEL_ and
 * global names start with GLOBAL_PANEL_. A value is not always its constant's name in lower case.
 * Casing varies, with panel_ next to Panel_, and some values use other words, so copy a value as
 * written instead of deriving it. Being const, each value is compiled into the code that reads it.
 */
namespace Game.Gui.Panel
{
    public static class PanelNameDefine
    {
        // Platform common
        public const string PANEL_LOGIN = "panel_login";
        /// <summary>
        /// PANEL_TABLELIST, PANEL_MESSAGE_DETAIL and PANEL_PHOTO start with a capital P while their
        /// neighbours do not; the capital is part of the value.
        /// </summary>
        public const string PANEL_LOBBY = "panel_lobby";
        public const string PANEL_TABLELIST = "Panel_tableList";
        public const string PANEL_MESSAGE_CENTER = "panel_message_center";
        public const string PANEL_MESSAGE_DETAIL = "Panel_message_detail";
        public const string PANEL_ROLE = "panel_role";
        public const string PANEL_PHOTO = "Panel_photo";
        public const string PANEL_ITEM = "panel_item";
        /// <summary>
        /// The value is panel_personal_info, not panel_profile; here the constant name and the
        /// string differ.
        /// </summary>
        public const string PANEL_PROFILE = "panel_personal_info";
        public const string PANEL_STORE = "panel_store";
        public const string PANEL_DAILY_REWARD = "panel_dailyReward";
        public const string PANEL_CONFIG = "panel_config";
        public const string PANEL_ACTIVITY = "panel_activity";
        public const string PANEL_EVENT = "panel_event";
        /// <summary>
        /// This holds panel_gettitle, the same string as GLOBAL_PANEL_GETTITLE at the end of the
        /// class, so both constants yield one value.
        /// </summary>
        public const string PANEL_GET_TITLE = "panel_gettitle";
        public const string PANEL_BANKRUPTCY = "panel_bankruptcy";
        public const string PANEL_RACELIST = "panel_raceList";
        public const string PANEL_RACE = "panel_race";
        public const string PANEL_EVALUATION = "panel_evaluation";
        public const string PANEL_PLATFORM_LOBBY = "panel_platform_lobby";
        public const string PANEL_SLOT1_LOBBY = "panel_slot1_lobby";
        /// <summary>
        /// The value says ingame where the constant says PLAY; PANEL_SLOT2_PLAY follows the same
        /// pattern.
        /// </summary>
        public const string PANEL_SLOT1_PLAY= "panel_slot1_ingame";
        public const string PANEL_SLOT1_BONUS_01= "panel_slot1_bonus_01";
        public const string PANEL_SLOT1_BONUS_02 = "panel_slot1_bonus_02";
        public const string PANEL_MISSION = "panel_mission";
        /// <summary>
        /// panel_table_V1 shares no word with the constant name apart from panel.
        /// </summary>
        public const string PANEL_MJ_PLAY = "panel_table_V1";
        public const string PANEL_LUCKY_DEPOSIT = "panel_lucky_deposit";
        /// <summary>
        /// The value, panel_event_deposit, cannot be derived from PREPAID_PROMOTION.
        /// </summary>
        public const string PANEL_PREPAID_PROMOTION = "panel_event_deposit";
        public const string PANEL_SLOT1_PAYTABLE = "panel_slot1_paytable";
        public const string PANEL_SLOT1_MACHINE_INFO = "panel_slot1_machineinfo";
        /// <summary>
        /// Slot1's value is awardsrecord with an s, while slot2's below is awardrecord without one,
        /// so swapping slot1 for slot2 in the string does not give the other value.
        /// </summary>
        public const string PANEL_SLOT1_AWARD_RECORD = "panel_slot1_awardsrecord";
        /// <summary>
        /// The KEEP_MACHINE constants map to savemachine values, for slot1 here and for slot2
        /// further down.
        /// </summary>
        public const string PANEL_SLOT1_KEEP_MACHINE = "panel_slot1_savemachine";
        public const string PANEL_VIP_CERTIFICATE = "panel_vip_certificate";
        public const string PANEL_FRIEND = "panel_friend";
        public const string PANEL_RANKING = "panel_ranking";
        public const string PANEL_SLOT2_LOBBY = "panel_slot2_lobby";
        public const string PANEL_SLOT2_PLAY= "panel_slot2_ingame";
        public const string PANEL_SLOT2_AWARD_EFFECT = "panel_slot2_award_effect";
        public const string PANEL_SLOT2_PAYTABLE = "panel_slot2_paytable";
        public const string PANEL_SLOT2_MACHINE_INFO = "panel_slot2_machineinfo";
        public const string PANEL_SLOT2_AWARD_RECORD = "panel_slot2_awardrecord";
        public const string PANEL_SLOT2_KEEP_MACHINE = "panel_slot2_savemachine";
        public const string PANEL_DERBY_LOBBY = "panel_derby_lobby";
        public const string PANEL_DERBY_PLAY = "panel_derby_play";
        public const string PANEL_DERBY_BET = "panel_derby_bet";
        public const string PANEL_DERBY_SETTLE = "panel_derby_settle";
        public const string PANEL_DERBY_HORSE_INFO= "panel_derby_horseinfo";
        public const string PANEL_DERBY_TIP= "panel_derby_tip";

        // 排序按照模組排序, 再來按照 Panel 功能排序
        public const string GLOBAL_PANEL_JOIN = "Panel_join";
        /// <summary>
        /// Global values also mix panel_ and Panel_, and GLOBAL_PANEL_TITLE holds panel_Title with
        /// a capital T.
        /// </summary>
        public const string GLOBAL_PANEL_ITEMTIP = "Panel_itemTip";
        public const string GLOBAL_PANEL_COIN_POPUP = "Panel_coin_popup";
        public const string GLOBAL_PANEL_POPUP = "Panel_popup";
        public const string GLOBAL_PANEL_TITLE = "panel_Title";
        public const string GLOBAL_PANEL_AMOUNT_PICK = "panel_amount_pick";
        public const string GLOBAL_PANEL_DEPOSIT = "panel_deposit";
        public const string GLOBAL_PANEL_PHONE_IDENTIFY = "panel_phone_identify";
        public const string GLOBAL_PANEL_LOADING = "Panel_loading";
        public const string GLOBAL_PANEL_GETONEITEM = "panel_getoneitem";
        public const string GLOBAL_PANEL_MENU = "panel_menu";
        public const string GLOBAL_PANEL_SPECIAL_POPUP = "Panel_special_popup";
        public const string GLOBAL_PANEL_LOADING_BAR = "Panel_loadingbar";
        public const string GLOBAL_PANEL_GETITEM = "Panel_getItem";
        public const string GLOBAL_PANEL_MSG_SCROLL = "Panel_message_scroll";
        public const string GLOBAL_PANEL_WEBVIEW = "panel_webView";
        public const string GLOBAL_PANEL_NETWORK_LOADING_POPUP = "Panel_network_loading_popup";
        /// <summary>
        /// panel_title_bar differs from panel_Title by more than case, so the two strings never
        /// collide.
        /// </summary>
        public const string GLOBAL_PANEL_TITLE_BAR = "panel_title_bar";
        public const string GLOBAL_PANEL_GOLD_BANK = "panel_gold_bank";
        public const string GLOBAL_PANEL_VIP_LIST = "panel_vip_list";
        public const string GLOBAL_PANEL_PLATFORM_MESSAGEBOARD = "panel_platform_messageboard";
        public const string GLOBAL_PANEL_MD_POPUP = "Panel_md_popup";
        public const string GLOBAL_PANEL_FIRST_DEPOSIT = "panel_first_deposit";
        public const string GLOBAL_PANEL_CREDIT_HISTORY = "panel_credit_history";

        /// <summary>
        /// Its value duplicates PANEL_GET_TITLE's, so changing only one would split references that
        /// now reach the same string.
        /// </summary>
        public const string GLOBAL_PANEL_GETTITLE = "panel_gettitle";
    }
}
