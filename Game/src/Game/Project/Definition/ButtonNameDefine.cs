using Game.Core.Common;

namespace Game.Project.Definition
{
    /// <summary>
    /// 各按鈕狀態常數
    /// </summary>
    public static class ButtonNameDefine
    {
        #region State
        /// <summary>
        /// 任務按鈕名稱
        /// </summary>
        public const string BTN_MISSION = "mission";
        /// <summary>
        /// 相片按鈕名稱
        /// </summary>
        public const string BTN_PHOTO = "photo";
        /// <summary>
        /// 商店按鈕名稱
        /// </summary>
        public const string BTN_STORE = "store";
        /// <summary>
        /// 道具按鈕名稱
        /// </summary>
        public const string BTN_ITEM = "item";
        /// <summary>
        /// 活動按鈕名稱
        /// </summary>
        public const string BTN_ACTIVITY = "activities";
        /// <summary>
        /// 排行按鈕名稱
        /// </summary>
        public const string BTN_RANK = "ranking";
        /// <summary>
        /// 勳章按鈕名稱
        /// </summary>
        public const string BTN_MEDALS = "medals";
        /// <summary>
        /// 個人資訊按鈕名稱
        /// </summary>
        public const string BTN_INFORMATION = "information";
        /// <summary>
        /// 好友按鈕名稱
        /// </summary>
        public const string BTN_FRIENDSHIP = "friendship";
        /// <summary>
        /// 簽到按鈕名稱
        /// </summary>
        public const string BTN_ATTEND = "attend";
        /// <summary>
        /// 匯款按鈕名稱
        /// </summary>
        public const string BTN_TRANSFER = "transfer";
        #endregion

        #region Title
        /// <summary>
        /// 所有按鈕tittle
        /// </summary>
        public static string[] ALL_BTN = new string[]
		{
				BTN_MISSION,
				BTN_PHOTO,
				BTN_STORE,
				BTN_ITEM,
				BTN_ACTIVITY,
				BTN_RANK,
				BTN_MEDALS,
				BTN_INFORMATION,
				BTN_FRIENDSHIP,
				BTN_ATTEND
		};
        /// <summary>
        /// 遊戲平台tittle
        /// </summary>
        public static string[] PLATFORM_TITLE_BTN = new string[]
		{
				ButtonNameDefine.BTN_MISSION,
				ButtonNameDefine.BTN_PHOTO,
				ButtonNameDefine.BTN_STORE,
				ButtonNameDefine.BTN_ITEM,
				ButtonNameDefine.BTN_ACTIVITY,
				ButtonNameDefine.BTN_FRIENDSHIP
		};
        /// <summary>
        /// 麻將tittle
        /// </summary>
        public static string[] MJ_TITLE_BTN = new string[]
		{
				ButtonNameDefine.BTN_MISSION,
				ButtonNameDefine.BTN_PHOTO,
				ButtonNameDefine.BTN_STORE,
				ButtonNameDefine.BTN_ITEM,
				ButtonNameDefine.BTN_ACTIVITY,
				ButtonNameDefine.BTN_FRIENDSHIP
		};
        /// <summary>
        /// 角子機一tittle
        /// </summary>
        public static string[] SLOT1_TITLE_BTN = new string[]
		{
				ButtonNameDefine.BTN_MISSION,
				ButtonNameDefine.BTN_PHOTO,
				ButtonNameDefine.BTN_STORE,
				ButtonNameDefine.BTN_MEDALS,
				ButtonNameDefine.BTN_INFORMATION,
				ButtonNameDefine.BTN_ACTIVITY
		};
        /// <summary>
        /// 角子機二tittle
        /// </summary>
        public static string[] SLOT2_TITLE_BTN = new string[]
		{
				ButtonNameDefine.BTN_MISSION,
				ButtonNameDefine.BTN_PHOTO,
				ButtonNameDefine.BTN_STORE,
				ButtonNameDefine.BTN_MEDALS,
				ButtonNameDefine.BTN_INFORMATION,
				ButtonNameDefine.BTN_ACTIVITY
		};
        #endregion
    }
}
