using Game.Core.Event;

namespace Game.Project.Player
{
	public class RaceEvent : EventBase
	{
		public object[] paramsList{get;private set;}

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
