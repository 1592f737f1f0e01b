/*
 * Numbers the ranking reply events 1 to 5.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public static class RankingEventType
    {
        public const int GET_RANKING_TOP_REPLY = 1;
        public const int GET_RANKING_DATA_BY_GAME_REPLY = 2;
        public const int GET_RANK_DATA_REPLY = 3;
        public const int GET_POPUP_DATA_REPLY = 4;
        public const int GET_POPUP_DATA_BY_UID_REPLY = 5;
        /// <summary>
        /// GetPopupData is a second name for 4, the popup data reply, not a sixth event.
        /// </summary>
        public const int GetPopupData = GET_POPUP_DATA_REPLY;
    }
}
