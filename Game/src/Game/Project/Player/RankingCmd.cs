using Game.Project.Player.Ranking;

namespace Game.Project.Player
{
    /// <summary>
    /// Commands of Rpc.RankingServerCmd under the names the ranking panels use (RankingRpcCmd values).
    /// </summary>
    public static class ERankingCmd
    {
        public const int GetRankingData = RankingRpcCmd.GET_RANKING_DATA_BY_GAME;
        public const int GetRankDataByUid = RankingRpcCmd.GET_RANK_DATA;
        public const int GetPopupDataByUid = RankingRpcCmd.GET_POPUP_DATA_BY_UID;
    }

    public static class RankingCmd
    {
        public const int Popup = RankingRpcCmd.GET_POPUP_DATA;
    }

    /// <summary>
    /// Raised on the lobby popup managers when the ranking popup is done, so the next popup runs.
    /// </summary>
    public enum PopupEventState
    {
        InitPopup = MjLobbyPopupEventType.PopupClosed,
    }
}
