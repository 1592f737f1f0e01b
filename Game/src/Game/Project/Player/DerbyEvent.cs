namespace Game.Project.Player
{
    /// <summary>
    /// DerbyData.Event ids as DerbyData raises them (the DerbyDataEventType numbers).
    /// </summary>
    public static class DerbyEvent
    {
        public const int DERBY_BET = DerbyDataEventType.OnUpdatePlayerBet;
        public const int DERBY_BET_ODDS = DerbyDataEventType.OnUpdateOdd;
        public const int DERBY_JP_MONEY = DerbyDataEventType.OnUpdateJpMoney;
        public const int DERBY_AUTOBETCOUNT = DerbyDataEventType.OnUpdateAutoBetCount;
        public const int DERBY_TIMESTATE = DerbyDataEventType.OnStateChange;
        public const int DERBY_ACCESSBETVALUE = DerbyDataEventType.OnUpdateAccessBetCountOnce;
    }

    /// <summary>
    /// DerbyServerCmd request of the race scene: the race is loaded and can start. It follows the
    /// DerbyRpcCmdDefine numbers (1..11).
    /// </summary>
    public enum DerbyOpAction
    {
        Ready = 12,
    }
}
