/*
 * Defines the integer ids for deposit, monthly card, promotion and limited-time purchase replies,
 * and an event that carries one optional untyped payload. DepositManager registers its handlers
 * against these ids.
 */
using Game.Core.Event;

namespace Game.Project
{
    //! 存提款相关事件类
	public sealed class DepositEvent : EventBase
	{
		/// <summary>
		/// Ids run from 1 to 12, with 8 declared further down, so a new id must avoid all of them.
		/// </summary>
		public const int ReplyLoadDeposit = 1;
		public const int UpdateDeposit = 2;
		public const int ReplyUpdateDeposit = 3;

		//进入月卡界面的回复
		public const int ReplyLoadMonthlyCard = 4;
		//点击购买月卡按钮回复
		public const int ReplyBuyMonthlyCard = 5;
		
		//超值时段，进入超值时段前，检测满足条件与否
		public const int ReplyLoadPrepaidPromotion = 6;
		//超值充值成功
		public const int ReplyBuyPrepaidPromotion = 7;
		
		//活动限时购（进入等待与否）回复
		public const int ReplyLoadLuckyDeposit = 9;
		
		//购买活动限时购回复
		public const int ReplyBuyLuckyDeposit = 10;
		//在优惠活动时检测产品是否存在
		public const int ReplyInitDeposit = 11;
		
		//account_vipgrade_update时候更新
		public const int ReplyUpdateDepositList = 12;
		
		public const int ReplyUnlockProcess = 8;
		// The names LuckyDeposit listens by.
		public const int UNLOCK_PROCESS = ReplyUnlockProcess;
		public const int REPLY_LUCKY_DEPOSIT = ReplyLoadLuckyDeposit;
		public const int REPLY_PREPAID_PROMOTION = ReplyLoadPrepaidPromotion;
		
		/// <summary>
		/// Stays null after the parameterless constructor, and with no setter the payload is fixed
		/// at construction.
		/// </summary>
		object _value;

		public DepositEvent() 
		{
		}

		public DepositEvent(object value) 
		{
			_value = value;
		}

		public object Value
		{
			get { return _value; }
		}
	}
}
