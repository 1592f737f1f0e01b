using Game.Core.Event;

namespace Game.Project.Player
{
	/// <summary>
	/// 玩家事件每日任務類別
	/// </summary>
	public class DailyMissionEvent : EventBase
	{
		public DailyMissionEvent()
		{
		}

		/// <summary>
		/// Listeners read the positional arguments documented on paramsList.
		/// </summary>
		public DailyMissionEvent(params object[] list)
		{
			paramsList = list;
		}
		
		/// <summary>
		/// 參數列 <br/>
		/// num[0] missionId <br/>
		/// num[1] v1, v2 顯示用字串 <br/>
		/// num[2] missionId
		/// </summary>
		public object[] paramsList { get; private set; }
	}
}
