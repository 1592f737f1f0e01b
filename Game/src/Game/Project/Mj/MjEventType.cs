/*
 * Integer IDs for mahjong events. MjDefine.EventType takes its values from these constants, so
 * renumbering one here also moves the matching panel event. Several names can share one number, so
 * a C# switch over these values cannot list two aliases as separate cases; it would not compile.
 */
using UnityEngine;

namespace Game.Project.Mj
{
	/// <summary>
	/// Event IDs for mahjong; the numbers run from 1 to 28 with no gaps, and a new event takes the
	/// next free number.
	/// </summary>
	public static class MjEventType {
        public const int MJ_ConfirmSignUp = 1;
        public const int MJ_TableCheckage = 2;
        public const int MJ_NewGameRound = 3;
        public const int MJ_TableInfo = 4;
        public const int MJ_UpdatePlayerInfo = 5;
        public const int MJ_DealAllTiles = 6;
        public const int MJ_WhosTurn = 7;
        public const int MJ_Action = 8;
        public const int MJ_DealOne = 9;
        public const int MJ_GetFlowerTile = 10;
        public const int MJ_FillTileAfterGetFlower = 11;
        public const int MJ_ShowActionDiscard = 12;
        public const int MJ_ShowActionChow = 13;
        public const int MJ_ShowActionPong = 14;
        public const int MJ_ShowActionExposedKong = 15;
        public const int MJ_ShowActionConcealedKong = 16;
        public const int MJ_ShowActionAddKong = 17;
        public const int MJ_ShowActionReadyHands = 18;
        public const int MJ_ShowActionWin = 19;
        public const int MJ_DoDiscard = 20;
        public const int MJ_AskPlayAck = 21;
        public const int MJ_RoundOver = 22;
        public const int MJ_ShowBigCardEffect = 23;
        public const int MJ_RoundChangePoint = 24;
        public const int MJ_GameOverAndFinalResult = 25;
        public const int MJ_Reconstruct = 26;
        public const int MJ_ShowChangeCard = 27;
        public const int MJ_ReplyChangeCard = 28;
        /// <summary>
        /// These aliases add no new IDs. MJ_TABLE_CHECKAGE_RPC and TABLE_INFOS are both 2, the same
        /// as MJ_TableCheckage, and SIGN_UP is 1. A handler keyed on any of them receives the same
        /// event as its target.
        /// </summary>
        public const int MJ_TABLE_CHECKAGE_RPC = MJ_TableCheckage;
        public const int SIGN_UP = MJ_ConfirmSignUp;
        public const int TABLE_INFOS = MJ_TableCheckage;
    }
}
