using Game.Core.Event;

namespace Game.Project.Player
{
    public class DerbyDataEvent : EventBase
    {
        /// <summary>
        /// DerbyData.Event ids as the derby panels name them (DerbyDataEventType); KICK (the player
        /// is sent out of the derby) has no twin there and takes the next free id.
        /// </summary>
        public const int UPDATE_BET = DerbyDataEventType.OnUpdatePlayerBet;
        public const int UPDATE_ODDS = DerbyDataEventType.OnUpdateOdd;
        public const int UPDATE_JP_MONEY = DerbyDataEventType.OnUpdateJpMoney;
        public const int UpdateLotteryMoney = DerbyDataEventType.OnUpdateJpMoney;
        public const int UPDATE_AUTO_BET_COUNT = DerbyDataEventType.OnUpdateAutoBetCount;
        public const int UPDATE_TIME_STATE = DerbyDataEventType.OnStateChange;
        public const int KICK = 10;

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
