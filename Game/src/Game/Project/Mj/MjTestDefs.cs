namespace Game.Project.Mj
{
    /// <summary>
    /// Event ids the mahjong test panel raises on MjData.Event (MjEventType values).
    /// </summary>
    public static class MjEventID
    {
        public const int Start_Show_Info = MjEventType.MJ_UpdatePlayerInfo;
        public const int RECV_FILL_ONE_FLOWER = MjEventType.MJ_FillTileAfterGetFlower;
    }

    /// <summary>
    /// Codes the action choice menu reports (UiMjActionChoiceMenu.OnBtnClick).
    /// </summary>
    public enum MJ_ACTION_CHOICE_TYPE
    {
        PASS = 0,
        CHOW = 1,
        PONG = 2,
        KONG = 3,
        READY_HANDS = 4,
        WIN = 5,
    }

    /// <summary>
    /// Kong lists of the kong tile choice menu, in the order its typeId reports them.
    /// </summary>
    public enum MJ_KONG_TYPE
    {
        Exposed = 0,
        Canceled = 1,
        Add = 2,
    }
}
