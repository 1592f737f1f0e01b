using Game.Core.Event;

namespace Game.Project.Player
{
	public class RaceEvent : EventBase
	{
		public object[] paramsList{get;private set;}

		// Event ids under the names the activity panel uses (RaceEventType values).
		public static class EventType { public const int REPLY_RACE_LIST = RaceEventType.ReplyRaceList; }

		public RaceEvent()
		{
		}
		
		/// <summary>
		/// The arguments are stored as given. The parameterless constructor leaves paramsList null.
		/// </summary>
		public RaceEvent(params object[] list)
		{
			this.paramsList = list;
		}
	}
}
