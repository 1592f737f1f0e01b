using UnityEngine;

namespace Game.Project.Player {
	/// <summary>
	/// Event IDs for refreshing and replying to player info, numbered 1 to 13.
	/// </summary>
	public static class InfoEventType {
		public const int RefreshGold = 1;
		public const int ReplyBattleRecord = 2;
		public const int ReplyCardTypeRecord = 3;
		public const int NeedCreateNickname = 4;
		public const int ReplyCreateNickname = 5;
		//刷新红利
		public const int RefreshBonus = 6;
		//领取月卡每日红利
		public const int ReplyGetMonthlyCardReward = 7;
		public const int RefreshVip = 8;
		//刷新誠信值
		public const int RefreshCredit = 9;
		public const int RefreshTitle = 10;

		public const int TitleExpired = 11;
		public const int TitleMenu = 12;
		public const int BindMobileNumChange = 13;
	}
}
