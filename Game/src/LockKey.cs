/// <summary>
/// Collects the string keys that name locks across the client's screens, one key per popup, panel,
/// screen change, tween animation or pending server call, grouped by feature. They are compile-time
/// constants, so each value is inlined into its callers and a changed value takes effect only where
/// callers are rebuilt. Every value here is distinct, and no two differ only in letter case.
/// </summary>
public static class LockKey
{
	/// <summary>
	/// Plain key for the menu; MENU_TWEEN and MENU_TO_CONFIG further down are separate strings, so
	/// they never coincide with it.
	/// </summary>
	public const string MENU = "Menu";
	//---JoinPopup
	public const string JOIN = "Join";
	/// <summary>
	/// Distinct from JOIN, so the RPC key and the popup key are never the same string.
	/// </summary>
	public const string JOIN_RPC = "JoinRpc"; //Join RPC Lock, used in LoginJoinRpc.cs
	public const string SHOW_PASSWORD = "ShowPassword";
	public const string CREATE_NICKNAME = "CreateNickname";
	public const string TITLE_BAR_TWEEN = "TitleBarTween";
	public const string PHOTO_TWEEN = "PhotoTween";
	public const string PHOTO_ROLE_TOP_TWEEN = "PhotoRoleTopTween";
	public const string PHOTO_ROLE_INFO_TWEEN = "PhotoRoleInfoTween";
	public const string PHOTO_ROLE_CLOTHES_TWEEN = "PhotoRoleClothesTween";
	public const string LOGIN_LOCK = "LoginLock";
	//---RolePopup
	public const string ROLE_ACCOMPANY = "RoleAccompany"; 	//假同行
	public const string ROLE_PHOTO = "RolePhoto";
	public const string ROLE_PHOTO_TWEEN = "RolePhotoTween";
	public const string FILTER_POPUP = "FilterPopup";
	public const string ACCOMPANY_POPUP = "AccompanyPopup";
	public const string ROLE_ITEM_POPUP = "RoleItemPopup";
	//---Loading---
	public const string LOADING = "Loading";
	/// <summary>
	/// LOADING, LOADING_BAR and LOADING_BAR_TWEEN are three separate keys, so the bar and its tween
	/// have keys apart from the general loading key.
	/// </summary>
	public const string LOADING_BAR = "LoadingBar";
	public const string LOADING_BAR_TWEEN = "LoadingBarTween";
	//---MessagePopup--
	public const string MESSAGE_POPUP = "MessagePopup";
	/// <summary>
	/// A Tween-suffixed key next to a bare key of the same name is the pattern that repeats for
	/// most popups below.
	/// </summary>
	public const string MD_POPUP_TWEEN = "MdPopupTween";
	public const string MD_POPUP = "MdPopup";
	/// <summary>
	/// Though listed under the message popup heading, the tween keys from here to TABLE_LIST_TWEEN
	/// cover other screens too, such as the store and the table list.
	/// </summary>
	public const string MSGBOX_TWEEN = "MsgBoxTween";
	public const string ITEM_TWEEN = "ItemTween";
	public const string PROFILE_TWEEN = "ProfileTween";
	public const string ACTIVITY_TWEEN = "ActivityTween";
	public const string EVENT_TWEEN = "EventTween";
	public const string GET_TITLE_POPUP = "GetTitlePopup";
	public const string GET_TITLE_POPUP_TWEEN = "GetTitlePopupTween";
	public const string MENU_TWEEN = "MenuTween";
	public const string STORE_TWEEN = "StoreTween";
	public const string TABLE_LIST_TWEEN = "TableListTween";

	//---SellPopup
	public const string SELL_POPUP_TWEEN = "SellPopupTween";
	/// <summary>
	/// Declared after its tween key, unlike the earlier pairs; order inside the class has no
	/// effect, only the string values matter.
	/// </summary>
	public const string SELL_POPUP = "SellPopup";

	//---MessageCenter---
	public const string MESSAGE_CENTER_TWEEN = "MessageCenterTween";
	public const string MESSAGE_DETAIL_TWEEN = "MessageDetailTween";

	//---Config(SystemSettingPopup)
	public const string CONFIG_TWEEN = "ConfigTween";

	//---Lobby
	public const string LOBBY_TWEEN = "LobbyTween";
	/// <summary>
	/// The lobby block mixes tween keys with plain ones for message boxes, the network loading
	/// popup, screenshots and the daily mission and reward.
	/// </summary>
	public const string COIN_POPUP_TWEEN = "CoinPopupTween";
	public const string JOIN_BOARD_TWEEN = "JoinBoardTween";
	public const string MESSAGE_BOX = "MessageBox";
	public const string NETWORK_LOADING_POPUP = "NetworkLoadingPopup";
	public const string MESSAGE_SCROLL = "MessageScroll"; 	//跑馬燈
	public const string COIN_MESSAGE_BOX = "CoinMessageBox";
	public const string SCREENSHOT_POPUP = "ScreenshotPopup";
	public const string SCREENSHOT_PROCESS = "ScreenshotProcess";
	public const string DAILY_MISSION = "DailyMission";
	public const string DAILY_REWARD_TWEEN = "DailyRewardTween";
	public const string DAILY_REWARD = "DailyReward";
	//-------
	public const string GET_ONE_ITEM_POPUP = "GetOneItemPopup";
	public const string GET_ONE_ITEM_POPUP_TWEEN = "GetOneItemPopupTween";
	public const string ITEM_TIP = "ItemTip";
	public const string PREPAID_PROMOTION = "PrepaidPromotion";
	public const string ACTIVITY = "Activity";
	public const string EVENT = "Event";
	/// <summary>
	/// These two values start with a lowercase letter, unlike the PascalCase keys around them;
	/// callers must match the exact spelling.
	/// </summary>
	public const string GET_ITEM_POPUP = "getItemPopup";
	public const string GET_ITEM_POPUP_TWEEN = "getItemPopupTween";
	//攜帶道具數量選擇視窗
	public const string AMOUNT_PICK_POPUP_TWEEN = "AmountPickPopupTween";
	public const string MONTH_CARD_POPUP_TWEEN = "MonthCardPopupTween";
	//月卡
	public const string MONTH_CARD_POPUP = "MonthCardPopup";
	/// <summary>
	/// One of three month card keys, beside the popup and its tween, each a distinct string.
	/// </summary>
	public const string MONTH_CARD_RPC = "MonthCardRPC"; //MonthCardPopup Rpc
	
	//儲金
	public const string DEPOSIT = "Deposit";
	/// <summary>
	/// Deposit has four keys here, for the feature, its RPC, its popup tween and a popup item;
	/// DEPOSIT_POPUP itself is declared further down under the first-deposit heading.
	/// </summary>
	public const string DEPOSIT_RPC = "DepositRpc";
	public const string DEPOSIT_POPUP_TWEEN = "DepositPopupTween";
	public const string DEPOSIT_POPUP_ITEM = "DepositPopupItem";
	
	//首儲
	public const string FIRST_DEPOSIT = "FirstDeposit";
	public const string FIRST_DEPOSIT_TWEEN = "FirstDepositTween";
	/// <summary>
	/// Sits among the first-deposit keys but is named for the deposit popup; its value differs from
	/// DEPOSIT_POPUP_ITEM and DEPOSIT_POPUP_TWEEN.
	/// </summary>
	public const string DEPOSIT_POPUP = "DepositPopup";

	public const string BANKRUPTCY_POPUP_TWEEN = "BankruptcyPopupTween";
	public const string BANKRUPTCY_POPUP = "BankruptcyPopup";
	//手機認證
	public const string PHONE_IDENTIFY_POPUP_TWEEN = "PhoneIdentifyPopupTween";
	public const string PHONE_IDENTIFY_POPUP = "PhoneIdentifyPopup";
	public const string VIP_CERTIFICATE = "VipCertificate";
	
	//---- 囍幛 ---
    public const string PLATFORM_MESSAGEBOARD_TWEEN = "PlatformMessageBoardTween";
	/// <summary>
	/// The message board has five keys: the board, its tween, a friend popup with its own tween,
	/// and an RPC.
	/// </summary>
	public const string PLATFORM_MESSAGEBOARD = "PlatformMessageBoard";
	public const string PLATFORM_MESSAGEBOARD_FRIEND_TWEEN = "PlatformMessageBoardFriendTween";
	public const string PLATFORM_MESSAGEBOARD_FRIEND_POPUP = "PlatformMessageBoardFriendPopup";
	public const string PLATFORM_MESSAGEBOARD_RPC = "PlatformMessageBoardRpc";
    
	/// <summary>
	/// The LOBBY_TO_* keys and MENU_TO_CONFIG are named after a source and a target screen and are
	/// separate from the keys of those screens.
	/// </summary>
	public const string LOBBY_TO_PROFILE = "LobbyToProfile";

	public const string LOBBY_TO_MESSAGE_CENTER = "LobbyToMessageCenter";
	public const string LOBBY_TO_STORE = "LobbyToStore";
	public const string LOBBY_TO_ITEM = "LobbyToItem";
	public const string LOBBY_TO_TABLE_LIST = "LobbyToTableList";

	public const string MENU_TO_CONFIG = "MenuToConfig";

	public const string WEBVIEW = "WebView";
	/// <summary>
	/// Sits with the race keys rather than with the other LOBBY_TO_* keys; its position has no
	/// bearing on its value.
	/// </summary>
	public const string LOBBY_TO_RACE_LIST = "LobbyToRaceList";
	public const string RACE_REWARD_INFO = "RaceRewardInfo";
	public const string RACE_TWEEN = "RaceTween";

	public const string EVALUATION_TWEEN = "EvaluationTween";
	public const string EVALUATION_POPUP = "EvaluationPopup";
	public const string ITEM_RPC = "ItemRpc";
	/// <summary>
	/// Starts lowercase like GET_ITEM_POPUP and differs from DAILY_MISSION by its Rpc suffix.
	/// </summary>
	public const string DAILY_MISSION_RPC = "dailyMissionRpc";
	// ---幸運到賬---
	public const string LUCKY_DEPOSIT = "LuckyDepositPopup";
	public const string LUCKY_DEPOSIT_RPC = "LuckyDepositRpc";
	public const string SLOT1_AWARD_RECORD = "slot1AwardRecord";
	public const string SLOT1_POPUP = "slot1PopUp";
	public const string SLOT1_MACHINE_INFO = "slot1MachineInfo";
	public const string SLOT1_INGAME_SCATTER = "slot1Scatter";
	/// <summary>
	/// Its value lacks the slot1 prefix the other slot-one keys carry, while SLOT2_PRELEAVEMACHINE
	/// is prefixed, so the two strings differ.
	/// </summary>
	public const string SLOT1_PRELEAVEMACHINE = "preleaveMachine";
	public const string SLOT1_WAIT_REPLYSIGNIN = "slot1WaitReplySignIn";
	public const string SLOT1_USE_TICKET_MSG = "slot1UseTicketMsg";
	//---黃金銀行---
	public const string GOLD_BANK = "GoldBank";
	public const string GOLD_BANK_HISTORY = "GoldBankHistory";
	public const string GOLD_BANK_PLAY_TWEEN = "GoldBankPlayTween";
	public const string GOLD_BANK_TRANSFER_CONFIRM = "GoldBankTransferConfirm";
	public const string GOLD_BANK_INFO = "GoldBankInfo";
	public const string GOLD_BANK_POPUP_TRANSFER_CONFIRM = "GoldBankPopupTransferConfirm";
	public const string GOLD_BANK_POPUP_ENTER_CODE = "GoldBankPopupEnterCode";
	public const string GOLD_BANK_POPUP_NOTICE = "GoldBankPopupNotice";
	public const string GOLD_BANK_POPUP_DIRECTIONS = "GoldBankPopupDirections";
	/// <summary>
	/// From here on, the VIP, ranking and friend keys follow under the gold bank heading without
	/// headings of their own.
	/// </summary>
	public const string VIP_LIST = "VipList";
	public const string RANKING_RANK_TOP_PAGE = "RankingRankTopPage";
	public const string RANKING_RANK_LIST = "RankingRankList";
	public const string RANKING_REWARD_LIST = "RankingRewardList";
	public const string RANKING_POPUP = "RankingPopup";
	public const string RANKING_RPC = "RankingRpc";
	public const string FRIEND = "Friend";
	public const string FRIEND_WAIT_RPC = "FriendWaitRpc";
	/// <summary>
	/// The value is spelled with a lowercase i in Getitem; callers must use the constant or that
	/// exact spelling.
	/// </summary>
	public const string FRIEND_GET_ITEM = "FriendGetitem";
	/// <summary>
	/// The SLOT2 keys mirror most of the SLOT1 set, each value prefixed slot2; there is no scatter
	/// key here, and SLOT2_BIG_AWARD_EFFECT has no slot-one counterpart.
	/// </summary>
	public const string SLOT2_AWARD_RECORD = "slot2AwardRecord";
	public const string SLOT2_POPUP         = "slot2PopUp";
	public const string SLOT2_MACHINE_INFO = "slot2MachineInfo";
	public const string SLOT2_PRELEAVEMACHINE	= "slot2PreleaveMachine";
	public const string SLOT2_WAIT_REPLYSIGNIN = "slot2WaitReplySignIn";
	public const string SLOT2_USE_TICKET_MSG = "slot2UseTicketMsg";
	public const string SLOT2_BIG_AWARD_EFFECT	= "slot2BigAwardEffect";
	// 賽馬
	public const string DERBY_WAIT_RPC		= "DerbyWaitRpc";
	// 賽馬大廳
	public const string DERBY_UITWEEN		= "DerbyUiTween";
	// 帳務紀錄
	public const string CREDIT_HISTORY_TWEEN = "CreditHistoryTween";
	/// <summary>
	/// Credit history uses five keys: a tween, the base key and three suffixed variants, All, Ui
	/// and System.
	/// </summary>
	public const string CREDIT_HISTORY = "CreditHistory";
	public const string CREDIT_HISTORY_ALL = "CreditHistoryAll";
	public const string CREDIT_HISTORY_UI = "CreditHistoryUi";
	public const string CREDIT_HISTORY_SYSTEM = "CreditHistorySystem";
}
