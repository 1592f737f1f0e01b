using Game.Core.Event;

namespace Game.Project.Player
{
	/// <summary>
	/// 玩家事件類別
	/// </summary>
	public class EventInfoEvent : EventBase
	{
		public EventInfoEvent()
		{
		}

		/// <summary>
		/// Listeners read the positional arguments documented on paramsList.
		/// </summary>
		public EventInfoEvent(params object[] list)
		{
			paramsList = list;
		}
		
		/// <summary>
		/// 參數列
		/// num[0] - eventInfo <br/>
		/// num[1] - eventId
		/// </summary>
		public object[] paramsList { get; private set; }
	}
}
