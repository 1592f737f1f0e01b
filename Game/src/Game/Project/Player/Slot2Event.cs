/*
 * Wraps an untyped argument array for events that Slot2Data raises and groups integer event ids
 * under local names. Listeners read the arguments by position, for example a machine id at
 * paramsList[0].
 */
using Game.Core.Event;

namespace Game.Project.Player
{
    public class Slot2Event : EventBase
    {
        /// <summary>
        /// 送出的參數
        /// </summary>
        public object[] paramsList { get; private set; }

        /// <summary>
        /// Leaves paramsList null, so listeners must check it before indexing.
        /// </summary>
        public Slot2Event() 
        {
        }

        public Slot2Event(params object[] list)
        {
            // params packs the arguments in order: new Slot2Event(5) gives a paramsList holding
            // one boxed int, 5.
            paramsList = list;
        }

        // Event ids, the values Slot2Data raises (Slot2EventType).
        public const int UPDATE_MACHINE_DATA = Slot2EventType.OnUpdateMachineData;
        public const int Jp1MoneyUpdate = Slot2EventType.OnUpdateJp1Money;
        public const int Jp2MoneyUpdate = Slot2EventType.OnUpdateJp2Money;
        public const int KeepingDataUpdate = Slot2EventType.OnUpdateKeepingData;
        public const int OnLobbyReconnect = Slot2EventType.OnLobbyReconnect;
        public const int OnLobbySwitchRoom = Slot2EventType.OnLobbySwitchRoom;

        public enum EventType
        {
            RecordDataUpdate = Slot2EventType.OnUpdateAwardRecord,
        }

        /// <summary>Position of the machine id in an UPDATE_MACHINE_DATA event's paramsList.</summary>
        public enum UPDATE_MACHINE_DATA_EVENT_PARAM_ARG
        {
            index = 0,
        }
    }
}
