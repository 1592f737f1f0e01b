using Game.Core.Event;

namespace Game.Project.Player
{
    public class Slot2Event : EventBase
    {
        /// <summary>
        /// 送出的參數
        /// </summary>
        public object[] paramsList { get; private set; }

        public Slot2Event() 
        {
        }

        /// <summary>
        /// The params are stored as given. Listeners read them by position, such as a machine id,
        /// an errno or wait seconds.
        /// </summary>
        public Slot2Event(params object[] list)
        {
            paramsList = list;
        }
    }
}
