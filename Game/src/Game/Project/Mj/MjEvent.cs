using Game.Core.Event;

namespace Game.Project.Mj
{
    /// <summary>
    /// Carries any number of values of any type; receivers must know the order and types to cast
    /// each entry back.
    /// </summary>
    public class MjEvent : EventBase
    {
        public MjEvent()
        {
        }
        public MjEvent(params object[] list)
        {
            paramsList = list;
        }
        public object[] paramsList
        {
            get;private set;
        }
        /// <summary>
        /// The MjData.Event id it was raised with (set by the raiser).
        /// </summary>
        public int EventType { get; set; }
    }
}
