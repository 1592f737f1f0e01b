using Game.Core.Event;

namespace Game.Project.Player
{
	/// <summary>
	/// 玩家每日獎勵事件類別
	/// </summary>
	public class DailyRewardEvent : EventBase
	{
		public DailyRewardEvent()
		{

		}

		/// <summary>
		/// Listeners read the positional arguments documented on paramsList.
		/// </summary>
		public DailyRewardEvent(params object[] list)
		{
			paramsList = list;
		}
		
		/// <summary>
		/// num[0] remainTime <br/>
		/// num[1] boxId
		/// </summary>
		public object[] paramsList { get; private set; }
	}
}
