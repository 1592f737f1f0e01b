/*
 * Main-scene and sub-scene names as string constants, so every caller uses one spelling per scene.
 * Main scenes cover the start-up and login flow, the lobbies and each game's play scenes.
 * Sub-scenes are panels opened on top of them, such as mail, store or ranking. Values are not
 * unique across the two groups, so a bare name string does not say which group it belongs to.
 */
namespace Game.Scene
{
    public static class SceneNameDefine
    {
        public const string MAIN_SCENE_LOBBY = "lobby";
        public const string MAIN_SCENE_INIT = "init";
        public const string MAIN_SCENE_LOGIN = "login";
        public const string MAIN_SCENE_PLAY = "play";
        public const string MAIN_SCENE_PRELOGIN = "prelogin";
        public const string MAIN_SCENE_ROUTINE = "routine";
        public const string MAIN_SCENE_FINALE = "finale";
        public const string MAIN_SCENE_ROLE = "role";
        public const string MAIN_SCENE_PHOTO = "photo";
        /// <summary>
        /// Shares the value "item" with SUB_SCENE_ITEM.
        /// </summary>
        public const string MAIN_SCENE_ITEM = "item";
        public const string MAIN_SCENE_PROFILE = "profile";
        /// <summary>
        /// Shares the value "store" with SUB_SCENE_STORE.
        /// </summary>
        public const string MAIN_SCENE_STORE = "store";
        /// <summary>
        /// Casing differs between values (camelCase here, lower case in most others). Default C#
        /// string equality is case-sensitive, so the exact spelling must be kept.
        /// </summary>
        public const string MAIN_SCENE_MESSAGE_CENTER = "messageCenter";
        public const string MAIN_SCENE_PLATFORM_LOBBY = "platformlobby";
        /// <summary>
        /// Each slot game has a lobby scene and a play scene, while derby has a play scene and a
        /// bet scene.
        /// </summary>
        public const string MAIN_SCENE_SLOT1_LOBBY = "slot1lobby";
        public const string MAIN_SCENE_SLOT1_PLAY = "slot1play";
        public const string MAIN_SCENE_SLOT2_LOBBY = "slot2lobby";
        public const string MAIN_SCENE_SLOT2_PLAY = "slot2play";
        public const string MAIN_SCENE_DERBY_PLAY = "derbyplay";
        public const string MAIN_SCENE_DERBY_BET = "derbybet";

        /// <summary>
        /// Sub-scene names start here and share one string space with the main-scene names above.
        /// </summary>
        public const string SUB_SCENE_DOWNLOAD = "download";
        public const string SUB_SCENE_CONFIG = "config";
        public const string SUB_SCENE_MISSION = "mission";
        public const string SUB_SCENE_ACTIVITIES = "activities";
        public const string SUB_SCENE_EVENTS = "events";
        public const string SUB_SCENE_ITEM = "item";
        public const string SUB_SCENE_STORE = "store";
        public const string SUB_SCENE_PLAYERINFO = "playerinfo";
        public const string SUB_SCENE_DAILY_REWARD = "dailyReward";
        public const string SUB_SCENE_MAIL = "mail";
        public const string SUB_SCENE_RACE = "race";
        public const string SUB_SCENE_RACELIST = "raceList";
        public const string SUB_SCENE_TABLELIST = "tableList";
        public const string SUB_SCENE_BANKRUPTCY = "bankruptcy";
        public const string SUB_SCENE_EVALUATION = "evaluation";
        public const string SUB_SCENE_LUCKYDEPOSIT = "luckyDeposit";
        public const string SUB_SCENE_PREPAID_PROMOTION = "prepaidPromotion";
        /// <summary>
        /// Per-game sub-scenes use a slot1 or slot2 prefix with matching machine info, award
        /// record, pre-leave and paytable entries; only slot1 has a bonus entry.
        /// </summary>
        public const string SUB_SCENE_SLOT1BONUS = "slot1Bonus";
        public const string SUB_SCENE_SLOT1PAYTABLE = "slot1paytable";
        public const string SUB_SCENE_SLOT1MACHINEINFO = "slot1machineinfo";
        public const string SUB_SCENE_SLOT1AWARDRECORD = "slot1awardrecord";
        public const string SUB_SCENE_SLOT1PRELEAVE = "slot1preleave";
        /// <summary>
        /// This is the only value that begins with an upper-case letter.
        /// </summary>
        public const string SUB_SCENE_VIP_CERTIFICATE = "VipCertificate";
        public const string SUB_SCENE_FRIEND = "friend";
        public const string SUB_SCENE_RANKING = "ranking";
        public const string SUB_SCENE_SLOT2MACHINEINFO = "slot2machineinfo";
        public const string SUB_SCENE_SLOT2AWARDRECORD = "slot2awardrecord";
        public const string SUB_SCENE_SLOT2PRELEAVE = "slot2preleave";
        public const string SUB_SCENE_SLOT2PAYTABLE = "slot2paytable";
        public const string SUB_SCENE_DERBY_SETTLE = "derbySettle";
        public const string SUB_SCENE_DERBY_HORSEINFO = "derbyHorseInfo";
        public const string SUB_SCENE_DERBY_TIP = "derbyTip";
        public const string SUB_SCENE_MSG_BOARD = "messageBoard";
        public const string SUB_SCENE_GOLD_BANK = "goldbank";
        public const string SUB_SCENE_VIP_LIST = "viplist";

    } // public static class SceneNameDefine

} // namespace Game.Scene
