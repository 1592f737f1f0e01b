/*
 * A design table over the trace_point file that also carries a long list of named integer ids and
 * four lookups. Each lookup reads one row by id and turns its logEnable or logTime column into a
 * yes or no answer. Every Check method fetches the row through the base class's GetDesignData,
 * returns false when that gives null, and otherwise tests a single column. Callers can therefore
 * ask separately whether to log, whether to send at once, whether to add a time and whether to add
 * parameters. The named ids run from 1 to 245 with 178 unused, and none of the methods here refers
 * to them.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
    public class TracePointDesignTable : Core.Form.Table.DesignTable<TracePointDesignData>
    {
        public TracePointDesignTable()
        {
            this.fileName = "trace_point";
        }

        /// <summary>
        /// By their names, ids 1 to 18 mark start-up and pre-login loading steps, with most load
        /// requests followed by a matching COMPLETE id. These are static fields rather than const,
        /// so they can be reassigned at runtime and cannot appear as switch case labels.
        /// </summary>
        public static int SCENE_INIT_AWAKE = 1;
        public static int LOGIN_MANAGER_RESET_ALL = 2;
        public static int SCENE_PRELOGIN_LOAD_RESOURCE_DESIGNTABLE = 3;
        public static int LOGIN_MANAGER_LOAD_RESOURCES_DESIGN_TABLE = 4;
        public static int SCENE_PRELOGIN_LOAD_RESOURCE_DESIGNTABLE_COMPLETE = 5;
        public static int LOGIN_MANAGER_CHECK_NETWORK_ACTIVE = 6;
        public static int SCENE_PRELOGIN_CHECK_NETWORK_ACTIVE_COMPLETE = 7;
        public static int LOGIN_MANAGER_LOAD_VERSION = 8;
        public static int SCENE_PRELOGIN_LOAD_VERSION_COMPLETE = 9;
        public static int LOGIN_MANAGER_DOWNLOAD_ASSETBUNDLE = 10;
        public static int SCENE_PRELOGIN_LOAD_ASSETBUNDLE_COMPLETE = 11;
        public static int SCENE_PRELOGIN_DOWNLOAD_GLOBAL_PANEL = 12;
        public static int SCENE_GLOBAL_LOAD_ASSET = 13;
        public static int SCENE_PRELOGIN_DOWNLOAD_FIRSTAB_COMPLETE = 14;
        public static int LOGIN_MANAGER_LOAD_DESIGN = 15;
        public static int SCENE_PRELOGIN_LOAD_DESIGN_COMPLETE = 16;
        public static int LOGIN_MANAGER_LOAD_LUA = 17;
        public static int SCENE_PRELOGIN_LOAD_LUA_COMPLETE = 18;
        /// <summary>
        /// Ids 19 to 23 are standalone ids named after the login panel, a first-deposit close
        /// button, a design-load failure, application pause and session disconnect.
        /// </summary>
        public static int PANEL_LOGIN_ENABLE = 19;
        public static int PANEL_FIRST_DEPOSIT_CLOSE_BTN = 20;
        public static int LOAD_DESIGN_FAIL = 21;
        public static int ON_APPLICATION_PAUSE = 22;
        public static int ON_SESSION_DISCONNECT = 23;
        /// <summary>
        /// Ids 24 to 36 cover lobby game buttons, a coin popup's two buttons, the LUCKYDEPOSIT
        /// panel's show, buy, click and close ids, and evaluation prompts.
        /// </summary>
        public static int PANEL_PLATFORMLOBBY_SLOT1_BTN_CLICK = 24;
        public static int PANEL_PLATFORMLOBBY_MJ_BTN_CLICK = 25;
        public static int PANEL_COIN_POPUP_RIGHT_BTN = 26;
        public static int PANEL_COIN_POPUP_LEFT_BTN = 27;
        public static int PANEL_LUCKYDEPOSIT_MANUALLY_SHOW = 28;
        public static int PANEL_LUCKYDEPOSIT_AUTO_SHOW = 29;
        public static int PANEL_LUCKYDEPOSIT_BUY_SUCCESS = 30;
        public static int PANEL_LUCKYDEPOSIT_CLICK = 31;
        public static int PANEL_LUCKYDEPOSIT_CLOSE = 32;
        public static int PANEL_SLOT1PLAY_SHOW_EVALUATION = 33;
        public static int PANEL_EVALUATION_OK_BTN = 34;
        public static int PANEL_MJLOBBY_SHOW_EVALUATION = 35;
        public static int PANEL_EVALUATION_CLOSE_BTN = 36;
        /// <summary>
        /// Ids 37 to 53 are named for the places that open the deposit panel, several of them only
        /// WHEN_NOT_ENOUGH_MONEY, plus the deposit panel's own buy, click and close buttons.
        /// </summary>
        public static int PANEL_PLATFORMLOBBY_SHOW_DEPOSIT = 37;
        public static int PANEL_SLOT1PLAY_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY = 38;
        public static int PANEL_SLOT1PLAY_SHOW_DEPOSIT = 39;
        public static int PANEL_TABLELIST_SHOW_DEPOSIT = 40;
        public static int PANEL_ACTIVITY_SHOW_DEPOSIT = 41;
        public static int PANEL_PROFILE_SHOW_DEPOSIT = 42;
        public static int PANEL_STORE_REFRESH_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY = 43;
        public static int PANEL_STORE_BUY_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY = 44;
        public static int PANEL_LOBBY_BANKRUPTCY_GRUID_SHOW_DEPOSIT = 45;
        public static int PANEL_PHOTO_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY = 46;
        public static int PANEL_DEPOSIT_BUY_BTN = 47;
        public static int PANEL_DEPOSIT_CLICK_BTN = 48;
        public static int PANEL_DEPOSIT_CLOSE_BTN = 49;
        public static int PANEL_TITLEBAR_DEPOSIT_BTN = 50;
        public static int SHOW_DEPOSIT_WHEN_NOT_CAPACTIY = 51;
        public static int PANEL_BANK_SHOW_DEPOSIT = 52;
        public static int PANEL_DAILYREWARD_SHOW_DEPOSIT = 53;
        /// <summary>
        /// Ids 54 to 58 repeat the LUCKYDEPOSIT pattern of 28 to 32 for the PREPAIDPROMOTION panel
        /// in the same order: manual show, auto show, buy success, click, close.
        /// </summary>
        public static int PANEL_PREPAIDPROMOTION_MANUALLY_SHOW = 54;
        public static int PANEL_PREPAIDPROMOTION_AUTO_SHOW = 55;
        public static int PANEL_PREPAIDPROMOTION_BUY_SUCCESS = 56;
        public static int PANEL_PREPAIDPROMOTION_CLICK = 57;
        public static int PANEL_PREPAIDPROMOTION_CLOSE = 58;
        /// <summary>
        /// Ids 59 to 62 are one id for showing a message box, then one each for its left, middle
        /// and right buttons.
        /// </summary>
        public static int MESSAGE_BOX_SHOW = 59;
        public static int PANEL_MESSAGE_BOX_LEFT_BTN = 60;
        public static int PANEL_MESSAGE_BOX_MIDDLE_BTN = 61;
        public static int PANEL_MESSAGE_BOX_RIGHT_BTN = 62;
        /// <summary>
        /// Ids 63 to 79 name login panel controls: nickname, password, two login panel variants,
        /// account change and screenshot buttons.
        /// </summary>
        public static int PANEL_LOGIN_NICKNAME_CONFIRM_BTN = 63;
        public static int PANEL_LOGIN_NICKNAME_RND_BTN = 64;
        public static int PANEL_LOGIN_LOGIN_PASSWORD_LEFT_BTN = 65;
        public static int PANEL_LOGIN_LOGIN_PASSWORD_RIGHT_BTN = 66;
        public static int PANEL_LOGIN_PANEL1_LOGIN_BTN = 67;
        public static int PANEL_LOGIN_PANEL1_LOGIN_NO_ACCOUNT_BTN = 68;
        public static int PANEL_LOGIN_PANEL1_LOGIN_PASSWORD_BTN = 69;
        public static int PANEL_LOGIN_PANEL2_LOGIN_BTN = 70;
        public static int PANEL_LOGIN_PANEL2_FB_BTN = 71;
        public static int PANEL_LOGIN_PANEL2_LOGIN_NO_ACCOUNT_BTN = 72;
        public static int PANEL_LOGIN_PANEL2_LOGIN_PASSWORD_BTN = 73;
        public static int PANEL_LOGIN_CHANGE_ACCOUNT_FB_BTN = 74;
        public static int PANEL_LOGIN_CHANGE_ACCOUNT_CANCEL_BTN = 75;
        public static int PANEL_LOGIN_CHANGE_ACCOUNT_LOGIN_BTN = 76;
        public static int PANEL_LOGIN_SCREENSHOT_CLOSE_BTN = 77;
        public static int PANEL_LOGIN_SCREENSHOT_LEFT_BTN = 78;
        public static int PANEL_LOGIN_SCREENSHOT_RIGHT_BTN = 79;
        /// <summary>
        /// Ids 80 to 86 name menu entries, starting with the menu's close.
        /// </summary>
        public static int PANEL_MENU_CLOSE = 80;
        public static int PANEL_MENU_BIND_FB = 81;
        public static int PANEL_MENU_BUILETINBOARD = 82;
        public static int PANEL_MENU_CONFIG = 83;
        public static int PANEL_MENU_DAILYREWARD = 84;
        public static int PANEL_MENU_GET_TREASURE = 85;
        public static int PANEL_MENU_HOME = 86;
        /// <summary>
        /// Ids 87 to 89 are bankruptcy and title close or back ids; 90 to 105 each name one title
        /// bar control.
        /// </summary>
        public static int PANEL_BANKRUPTCY_CLOSE_BTN = 87;
        public static int PANEL_TITLE_BACK_BTN_ON_CLICK = 88;
        public static int PANEL_TITLE_MENU_BTN_ON_CLICK = 89;
        public static int PANEL_TITLEBAR_MENU_BTN = 90;
        public static int PANEL_TITLEBAR_SLOT1_BIG_WIN_LIST_CLICK = 91;
        public static int PANEL_TITLEBAR_SLOT1_MACHINE_INFO_CLICK = 92;
        public static int PANEL_TITLEBAR_VIP_BTN = 93;
        public static int PANEL_TITLEBAR_PHONE_IDENTIFY_BTN = 94;
        public static int PANEL_TITLEBAR_MISSION_BTN = 95;
        public static int PANEL_TITLEBAR_MAIL_BTN = 96;
        public static int PANEL_TITLEBAR_ACTIVITY_BTN = 97;
        public static int PANEL_TITLEBAR_PERSONAL_INFO_BTN = 98;
        public static int PANEL_TITLEBAR_MESSAGE_BOARD_BTN = 99;
        public static int PANEL_TITLEBAR_STORE_BTN = 100;
        public static int PANEL_TITLEBAR_MESSAGE_LUCKY_DEPOSIT_BTN = 101;
        public static int PANEL_TITLEBAR_ITEM_BTN = 102;
        public static int PANEL_TITLEBAR_PHOTO_BTN = 103;
        public static int PANEL_TITLEBAR_BANK_BTN = 104;
        public static int PANEL_TITLEBAR_HOME_BTN = 105;
        /// <summary>
        /// Id 106 is a mission close. Ids 107 to 117 are phone identify buttons and, from 111 on,
        /// DOEVENT outcomes of binding and code verification.
        /// </summary>
        public static int PANEL_MISSION_CLOSE_BTN = 106;
        public static int PANEL_PHONE_IDENTIFY_PHONE_OK_BTN = 107;
        public static int PANEL_PHONE_IDENTIFY_PHONE_CLOSE_BTN = 108;
        public static int PANEL_PHONE_IDENTIFY_VERIFY_OK_BTN = 109;
        public static int PANEL_PHONE_IDENTIFY_VERIFY_CLOSE_BTN = 110;
        public static int PANEL_PHONE_IDENTIFY_DOEVENT_BIND_FAILED = 111;
        public static int PANEL_PHONE_IDENTIFY_DOEVENT_BIND_FAILLOCK = 112;
        public static int PANEL_PHONE_IDENTIFY_DOEVENT_BIND_SUCCEEDED = 113;
        public static int PANEL_PHONE_IDENTIFY_DOEVENT_HAS_BINDED = 114;
        public static int PANEL_PHONE_IDENTIFY_DOEVENT_TELEPHONE_NUMBER_REPEAT = 115;
        public static int PANEL_PHONE_IDENTIFY_DOEVENT_VERIFY_CODE_READY = 116;
        public static int PANEL_PHONE_IDENTIFY_DOEVENT_VERIFY_CODE_TIMEOUT = 117;
        /// <summary>
        /// Ids 118 to 131 name slot1 play buttons, the two leave choices and a slot1 lobby
        /// auto-enter button.
        /// </summary>
        public static int PANEL_SLOT1PLAY_AUTO_BTN = 118;
        public static int PANEL_SLOT1PLAY_BACK_BTN = 119;
        public static int PANEL_SLOT1PLAY_BET_LINE_BTN = 120;
        public static int PANEL_SLOT1PLAY_BET_MONEY_BTN = 121;
        public static int PANEL_SLOT1PLAY_BET_TABLE_BTN = 122;
        public static int PANEL_SLOT1PLAY_AWARDINFO_BTN = 123;
        public static int PANEL_SLOT1PLAY_CHOOSEAUTO_BTN = 124;
        public static int PANEL_SLOT1PLAY_JP1_BTN = 125;
        public static int PANEL_SLOT1PLAY_JP2_BTN = 126;
        public static int PANEL_SLOT1PLAY_PAYMENT_BTN = 127;
        public static int PANEL_SLOT1PLAY_PLAY_BTN = 128;
        public static int SLOT1_LEAVE_DONT_KEEP_BTN = 129;
        public static int SLOT1_LEAVE_KEEP_BTN = 130;
        public static int PANEL_SLOT1LOBBY_AUTO_ENTER_BTN = 131;
        /// <summary>
        /// Ids 132 to 138 name mail actions. One more mail id, MAIL_DETAIL_ALL, sits apart at 245.
        /// </summary>
        public static int MAIL_SUBTYPE_MAIL = 132;
        public static int MAIL_GETALL_BTN = 133;
        public static int MAIL_DELETE_MAIL = 134;
        public static int MAIL_OPEN_MAIL = 135;
        public static int MAIL_DETAIL_GET = 136;
        public static int MAIL_DETAIL_DELETE = 137;
        public static int MAIL_DETAIL_CLOSE = 138;
        /// <summary>
        /// Ids 139 to 145 name message board tabs and actions.
        /// </summary>
        public static int MESSAGE_BOARD_SUBTYPE_BANK = 139;
        public static int MESSAGE_BOARD_SEND = 140;
        public static int MESSAGE_BOARD_CLOSE = 141;
        public static int MESSAGE_BOARD_SUBTYPE_FRIEND = 142;
        public static int MESSAGE_BOARD_SUBTYPE_PRIVATE_TALK = 143;
        public static int MESSAGE_BOARD_SUBTYPE_BOARD = 144;
        public static int MESSAGE_BOARD_SUBTYPE_BLACK_LIST = 145;
        /// <summary>
        /// Ids 146 to 151 cover store refresh and purchase, then the MJ lobby's table buttons.
        /// </summary>
        public static int PANEL_STORE_REFRESH_BTN = 146;
        public static int PANEL_STORE_BUY_ITEM = 147;
        public static int PANEL_MJLOBBY_REWARD_TABLE_BTN = 148;
        public static int PANEL_MJLOBBY_SELECT_TABLE_BTN = 149;
        public static int PANEL_MJLOBBY_QUICK_TABLE_BTN = 150;
        public static int PANEL_MJLOBBY_SUPER_TABLE_BTN = 151;
        /// <summary>
        /// Ids 152 to 163 name race panel buttons and exchange outcomes.
        /// </summary>
        public static int PANEL_RACE_PLAY_BTN = 152;
        public static int PANEL_RACE_LIST_BTN = 153;
        public static int PANEL_RACE_EXCHANGE_BTN = 154;
        public static int PANEL_RACE_EXCHANGE_ITEM_ICON = 155;
        public static int PANEL_RACE_EXCHANGE_ITEM_SUCCESS_BTN = 156;
        public static int PANEL_RACE_EXCHANGE_ITEM_MATERIAL_NOT_ENOUGH = 157;
        public static int PANEL_RACE_EXCHANGE_ITEM_BTN = 158;
        public static int PANEL_RACE_REWARD_INFO_BTN = 159;
        public static int PANEL_RACE_INFO_BTN = 160;
        public static int PANEL_RACE_RANK_BTN = 161;
        public static int PANEL_RACE_DESCRIPTION_BTN = 162;
        public static int PANEL_RACE_RECORD_BTN = 163;
        /// <summary>
        /// Ids 164 to 169 pair each item tab button with its action (mix, use, sell), and 170 is
        /// the expand button.
        /// </summary>
        public static int PANEL_ITEM_TAB_MIX_BTN = 164;
        public static int PANEL_ITEM_MIX_ACTION = 165;
        public static int PANEL_ITEM_TAB_USE_BTN = 166;
        public static int PANEL_ITEM_USE_ACTION = 167;
        public static int PANEL_ITEM_TAB_SELL_BTN = 168;
        public static int PANEL_ITEM_SELL_ACTION = 169;
        public static int PANEL_ITEM_EXPAND_BTN = 170;
        /// <summary>
        /// Ids 171 to 187 name photo panel actions. The value 178 has no name here, so new ids must
        /// not assume the values are contiguous.
        /// </summary>
        public static int PANEL_PHOTO_FB_SHARE = 171;
        public static int PANEL_PHOTO_ROLE_ICON = 172;
        public static int PANEL_PHOTO_BUY_STAMP = 173;
        public static int PANEL_PHOTO_BUY_STAMP_SUCCESS = 174;
        public static int PANEL_PHOTO_QUICK_CAMERA = 175;
        public static int PANEL_PHOTO_DEEP_CAMERA = 176;
        public static int PANEL_PHOTO_ROLE_INFO_BTN = 177;
        public static int PANEL_PHOTO_ACCOMPANY = 179;
        public static int PANEL_PHOTO_SET_ACCOMPANY = 180;
        public static int PANEL_PHOTO_SELECT_ACCOMPANY_ICON = 181;
        public static int PANEL_PHOTO_CLOTHES_LIST_CLICK = 182;
        public static int PANEL_PHOTO_CLOTHES_INFO_BTN = 183;
        public static int PANEL_PHOTO_UNLOCK_CLOTHES = 184;
        public static int PANEL_PHOTO_FILTER_BTN = 185;
        public static int PANEL_PHOTO_FILTER_SELECT = 186;
        public static int PANEL_PHOTO_FILTER_CLOSE = 187;
        /// <summary>
        /// Ids 188 to 196 name bank panel buttons.
        /// </summary>
        public static int PANEL_BANK_VIP_LV_BTN = 188;
        public static int PANEL_BANK_VIP_BTN = 189;
        public static int PANEL_BANK_TAB_HISTORY_BTN = 190;
        public static int PANEL_BANK_TAB_TRANSFER_BTN = 191;
        public static int PANEL_BANK_GO_PHONE_IDENTIFY = 192;
        public static int PANEL_BANK_ADD_UESR_BTN = 193;
        public static int PANEL_BANK_TEACH_BTN = 194;
        public static int PANEL_BANK_OK_BTN = 195;
        public static int PANEL_BANK_CLOSE_BTN = 196;
        /// <summary>
        /// Ids 197 to 204 name session events, scene switching and error paths rather than UI
        /// controls.
        /// </summary>
        public static int SESSION_LOGGED_IN_EVENT = 197;
        public static int SESSION_LOGGED_OUT_EVENT = 198;
        public static int SWITCH_SCENE = 199;
        public static int HEARTBEAT_LOST_DISCONNECT = 200;
        public static int SCENEGLOBAL_ERROR_HANDLE = 201;
        public static int LOGINMANAGER_ASYNC_OP_ERROR = 202;
        public static int LOGINMANAGER_LOGIN_ERROR = 203;
        public static int LOGINMANAGER_LOAD_VERSION_ERROR = 204;
        /// <summary>
        /// Ids 205 to 210 are bankruptcy protection info and its OK button, then event title,
        /// reward, open and close ids.
        /// </summary>
        public static int BANKRUPTCY_PROTECT_INFO = 205;
        public static int BANKRUPTCY_PROTECT_INFO_OK_BTN = 206;
        public static int EVENT_TITLE_CLICK = 207;
        public static int EVENT_GET_RWARD_CLICK = 208;
        public static int EVENT_UI_OPEN = 209;
        public static int EVENT_UI_CLOSE = 210;
        /// <summary>
        /// Ids 211 to 228 cover slot2 lobby, title bar, play and leave controls. They include a
        /// SPEED button that has no slot1 counterpart among these ids.
        /// </summary>
        public static int PANEL_PLATFORMLOBBY_SLOT2_BTN_CLICK = 211;
        public static int PANEL_TITLEBAR_SLOT2_BIG_WIN_LIST_CLICK = 212;
        public static int PANEL_TITLEBAR_SLOT2_MACHINE_INFO_CLICK = 213;
        public static int PANEL_SLOT2PLAY_BACK_BTN = 214;
        public static int SLOT2_LEAVE_KEEP_BTN = 215;
        public static int SLOT2_LEAVE_DONT_KEEP_BTN = 216;
        public static int PANEL_SLOT2PLAY_BET_TABLE_BTN = 217;
        public static int PANEL_SLOT2PLAY_PAYMENT_BTN = 218;
        public static int PANEL_SLOT2PLAY_SHOW_DEPOSIT = 219;
        public static int PANEL_SLOT2PLAY_JP1_BTN = 220;
        public static int PANEL_SLOT2PLAY_JP2_BTN = 221;
        public static int PANEL_SLOT2PLAY_AWARDINFO_BTN = 222;
        public static int PANEL_SLOT2PLAY_BET_MONEY_BTN = 223;
        public static int PANEL_SLOT2PLAY_BET_LINE_BTN = 224;
        public static int PANEL_SLOT2PLAY_AUTO_BTN = 225;
        public static int PANEL_SLOT2PLAY_SPEED_BTN = 226;
        public static int PANEL_SLOT2PLAY_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY = 227;
        public static int PANEL_SLOT2PLAY_SHOW_EVALUATION = 228;
        /// <summary>
        /// Ids 229 to 244 name ranking controls for the top page, rank list, reward list and popup,
        /// each group starting with its tab id.
        /// </summary>
        public static int PANEL_TITLEBAR_RANKING_BTN = 229;
        public static int RANKING_RANK_TOP_PAGE_TAB_BTN = 230;
        public static int RANKING_RANK_TOP_PAGE_RANK_LIST_BTN = 231;
        public static int RANKING_RANK_TOP_PAGE_REWARD_LIST_BTN = 232;
        public static int RANKING_RANK_TOP_PAGE_RULE_BTN = 233;
        public static int RANKING_RANK_TOP_PAGE_BACK_BTN = 234;
        public static int RANKING_RANK_LIST_TAB_BTN = 235;
        public static int RANKING_RANK_LIST_LEFT_ARROW_BTN = 236;
        public static int RANKING_RANK_LIST_RIGHT_ARROW_BTN = 237;
        public static int RANKING_RANK_LIST_BACK_BTN = 238;
        public static int RANKING_REWARD_LIST_TAB_BTN = 239;
        public static int RANKING_REWARD_LIST_BACK_BTN = 240;
        public static int RANKING_POPUP_TAB_BTN = 241;
        public static int RANKING_POPUP_RANK_LIST_BTN = 242;
        public static int RANKING_POPUP_REWARD_LIST_BTN = 243;
        public static int RANKING_POPUP_CLOSE_BTN = 244;
        /// <summary>
        /// This is the highest value in use, so an appended id should start at 246 to avoid sharing
        /// a row with an existing name.
        /// </summary>
        public static int MAIL_DETAIL_ALL = 245;

        /// <summary>
        /// [log]
        /// 檢查是否輸出UDP
        /// 傳入id
        /// </summary>
        /// <returns>true:有Log </returns>
        public bool CheckEnable(int id)
        {
            // Any logEnable other than 0 returns true, so both 1 and 2 count as enabled. For
            // example, logEnable 2 is true here and in CheckSendImmediate, while logEnable 1 is
            // true here only.
            TracePointDesignData designData = GetDesignData(id);
            // A null from GetDesignData makes each Check method answer false, so an id with no row
            // is treated as logging off.
            if (designData == null)  return false;
            return GetDesignData(id).logEnable != 0 ? true : false;
        }


        /// <summary>
        /// [log]
        /// 檢查LogTime欄位
        /// 傳入id
        /// </summary>
        /// <returns>true:有輸出時間</returns>
        public bool CheckLogTime(int id)
        {
            // Tests whether logTime is odd. C#'s % keeps the sign of the dividend, so a negative
            // odd value such as -1 gives -1 and answers false. For example, logTime 3 gives 3 % 2
            // = 1 (true) and logTime 2 gives 0 (false).
            TracePointDesignData designData = GetDesignData(id);
            if (designData == null) return false;
            return GetDesignData(id).logTime % 2 == 1 ? true : false;
        }

        /// <summary>
        /// [log]
        /// 是否要在LogEnable=2時,不等待緩衝執行直送
        /// 傳入id
        /// </summary>
        /// <returns>true:直接送資料</returns>
        public bool CheckSendImmediate(int id)
        {
            // Only logEnable exactly 2 returns true, and such a row also passes CheckEnable, so
            // send-immediately is always a subset of enabled.
            TracePointDesignData designData = GetDesignData(id);
            if (designData == null) return false;
            return GetDesignData(id).logEnable == 2 ? true : false;
        }

        /// <summary>
        /// [log]
        /// 1.檢查LogTime欄位
        /// 決定Udp是否要有參數值欄位
        /// 傳入id
        /// </summary>
        /// <returns></returns>
        public bool CheckLogParam(int id)
        {
            // True when logTime is 1 or less. Read together with CheckLogTime, the column packs
            // two flags: 0 gives parameters without time, 1 gives both, 2 gives neither and 3
            // gives time without parameters.
            TracePointDesignData designData = GetDesignData(id);
            if (designData == null) return false;
            return GetDesignData(id).logTime <= 1 ? true : false;
        }
    }
}
