using Game.Core.Event;

namespace Game.Project.Player
{
    public class Slot1Event : EventBase
    {
        public Slot1Event()
        {

        }
        /// <summary>
        /// Arguments are kept as given; for ALLOW_SPIN it is the wait time, for PLAY_SUCCESS it is
        /// errno and the disk data.
        /// </summary>
        public Slot1Event(params object[] list)
        {
            paramsList = list;
        }
        public object[] paramsList { get; private set; }
    }
}
