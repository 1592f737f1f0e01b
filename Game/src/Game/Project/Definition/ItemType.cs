using UnityEngine;

namespace Game.Project.Definition
{
	///<summary>
	///道具類型
	///</summary>
	public class ItemType
	{
		public const int Money = 1;  //金錢
		public const int Normal = 2; //一般道具
		public const int Box = 3;    //寶箱
		public const int Bag = 4;   //禮包
        public const int Stamp = 5;   //印章
		public const int Slot1Ticket = 6;   //slot1轉蛋
		public const int Slot2Ticket = 7;   //slot2轉蛋
		public const int Title = 8;   //稱號
		public const int Slot3Ticket = 9;   //slot3轉蛋
		public const int DonateItem = 10;   //coupon, used without a reward popup
		public const int RecommendItem = 11;   //recommendation, used without a reward popup
	}

	///<summary>
	/// 貨幣類型
	///</summary>
	public class MoneyType
	{
		///<summary> Bonus </summary>
		public const string BONUS = "1";
		///<summary> Gold </summary>
		public const string GOLD = "2";
	}

	///<summary>
	/// 貨幣等級
	///</summary>
	public class MoneyStep
	{
		///<summary> 低額 </summary>
		public const string LOW = "1";
		///<summary> 小額 </summary>
		public const string PETITE = "2";
		///<summary> 中額 </summary>
		public const string MIDDLE = "3";
		///<summary> 高額 </summary>
		public const string HIGH = "4";
	}

	/// <summary>
	/// Each line lists five cell indices, one per reel, on a 3x5 grid numbered row by row: 0-4 top,
	/// 5-9 middle, 10-14 bottom.
	/// </summary>
	public static class Slot1DiskDefine {
		public static string[] LineDefine = new string[] {
            "5,6,7,8,9",
			"0,1,2,3,4",
			"10,11,12,13,14",
			"0,6,12,8,4",
			"10,6,2,8,14",
			"5,1,2,3,9",
			"5,11,12,13,9",
			"0,1,7,13,14",
			"10,11,7,3,4",
			"5,11,7,3,9",
			"5,1,7,13,9",
			"0,6,7,8,4",
			"10,6,7,8,14",
			"0,6,2,8,4",
			"10,6,12,8,14",
        };

        /// <summary>
        /// A static mutable flag, so changing it affects every reader for the rest of the session.
        /// </summary>
        public static bool EnableNewScroll = true;
	}
}
