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

        // Event ids, the values Slot1Data raises (Slot1EventId / Slot1EventType).
        public const int UPDATE_MACHINE_DATA = (int)Slot1EventId.ADD_MACHINE;
        public const int UPDATE_JP1 = (int)Slot1EventId.JP1_CHANGE;
        public const int UPDATE_JP2 = (int)Slot1EventId.JP2_CHANGE;
        public const int UPDATE_BETTYPE = (int)Slot1EventId.UPDATE_BET_LIST_BY_MACHINE_NOTICE;
        public const int UPDATE_TICKET_SPIN_COUNT = (int)Slot1EventId.UPDATE_TICKET;
        public const int GAME_RECONNECT = (int)Slot1EventId.GAME_RECONNECT;
        public const int REPLY_SPIN = (int)Slot1EventId.BET_SUCCESS;
        public const int REPLY_RESULT = (int)Slot1EventId.PLAY_SUCCESS;
        public const int QTE_UPDATE_SCATTER_NUM = (int)Slot1EventId.UPDATE_FREE_PLAY_TIMES;
        // Raised by the play panel once a free spin's result is shown (an id of its own).
        public const int DISABLE_SCATTER_TOAST = 27;

        /// <summary>Position of the machine id in an UPDATE_MACHINE_DATA event's paramsList.</summary>
        public enum UPDATE_MACHINE_DATA_EVENT_PARAM_ARG
        {
            index = 0,
        }
    }
}
