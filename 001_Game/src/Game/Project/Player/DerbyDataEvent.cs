using Game.Core.Event;

namespace Game.Project.Player
{
    public class DerbyDataEvent : EventBase
    {
        /// <summary>
        /// Arguments are kept as given; readers must know the order and types the sender used.
        /// </summary>
        public DerbyDataEvent(params object[] list)
        {
            paramsList = list;
        }
        public object[] paramsList { get; private set; }
    }
}
