/*
 * Holds whether bankruptcy protection is on, its event dispatcher and the next time a grant can be
 * taken, and turns that time into a countdown.
 */
using Game.Common;
using Game.Core.Event;

namespace Game.Project.Player
{
	/// <summary>
	/// 破產保護類別
	/// </summary>
	public sealed  class BankruptcyProtectData
	{
		public BankruptcyProtectData()
		{
			Event = new EventDispatcher<BankruptcyProtectEvent>();
		}

		/// <summary>
		/// 功能是否啟用
		/// </summary>
		public bool Enabled { get; set; }

		public EventDispatcher<BankruptcyProtectEvent> Event { get; private set; }

		public int NextGetTime { get; set; }

		public int CalaulateCountdown()
		{
			int nowTime = GameTime.instance.GetAdjustTime();
			// In GetAdjustTime units: NextGetTime 1000 at now 940 gives 60, and at now 1010 it is
			// clamped to 0.
			int countDown = NextGetTime - nowTime;
			if (countDown <= 0)
			{
				countDown = 0;
			}
			return countDown;
		}
	}
}
