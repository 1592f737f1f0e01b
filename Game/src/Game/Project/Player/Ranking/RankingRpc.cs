using UnityEngine;

namespace Game.Project.Player.Ranking
{
    /// <summary>
    /// Each request is odd and its reply is the next even number.
    /// </summary>
    public static class RankingRpcCmd
    {
        /// <summary>
        /// 取得前n名排行榜 Top
        /// </summary>
        public const int GET_RANKING_TOP = 1;

        /// <summary>
        /// 取得前n名排行榜 Top 回應
        /// </summary>
        public const int GET_RANKING_TOP_REPLY = 2;

        /// <summary>
        /// 取得單個遊戲排行榜
        /// </summary>
        public const int GET_RANKING_DATA_BY_GAME = 3;

        /// <summary>
        /// 取得單個遊戲排行榜 回應
        /// </summary>
        public const int GET_RANKING_DATA_BY_GAME_REPLY = 4;

        /// <summary>
        /// 主動取玩家名次
        /// </summary>
        public const int GET_RANK_DATA = 5;

        /// <summary>
        /// 主動取玩家名次 回應
        /// </summary>
        public const int GET_RANK_DATA_REPLY = 6;

        /// <summary>
        /// 被動取得玩家名次
        /// </summary>
        public const int GET_POPUP_DATA = 7;

        /// <summary>
        /// 被動取得玩家名次 回應
        /// </summary>
        public const int GET_POPUP_DATA_REPLY = 8;

        /// <summary>
        /// 主動取玩家名次 by uid
        /// </summary>
        public const int GET_POPUP_DATA_BY_UID = 9;

        /// <summary>
        /// 主動取玩家名次 by uid 回應
        /// </summary>
        public const int GET_POPUP_DATA_BY_UID_REPLY = 10;
    }

    /// <summary>
    /// 0 is success; the codes from 4 upward are failures specific to ranking.
    /// </summary>
    public static class RankingRpcErrorCode
	{
		public const int SUCCESS                    = 0;
		public const int JSONDE_CODE_FAIL           = 1;
		public const int JSONEN_CODE_FAIL           = 2;
		public const int PARAMS_ERROR               = 3;

		public const int REDIS_ERROR   			    = 4;
		public const int RANKING_UID_NOT_FOUND 	    = 5;
        public const int GAME_TYPE_NOT_FOUND 	    = 6;
    }

    /// <summary>
    /// These ranking game IDs differ from GamePlatformEnum; for example Mahjong is 1 here and 2
    /// there.
    /// </summary>
    public static class RankingGameType
    {
        public const int MJ = 1;
        public const int SLOT1 = 2;
        public const int SLOT2 = 3;
        public const int DERBY = 4;

        // Names the ranking panel uses.
        public const int Mj = MJ;
        public const int Slot1 = SLOT1;
        public const int Slot2 = SLOT2;
        public const int DerbyBet = DERBY;
    }

}
