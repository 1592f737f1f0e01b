/*
 * Integer event IDs for Slot2, grouped as machine data at 1–6, jackpots at 11–12, spin and notice
 * state at 21–30, and replies from 101 up. The upper-case names further down reuse these same
 * numbers, so raising an event by one name reaches listeners registered under the other. Because
 * the aliases duplicate values, the numbers cannot serve as unique keys per name, for example as
 * separate switch cases.
 */
using UnityEngine;

namespace Game.Project.Player
{
    /// <summary>
    /// Slot2 Event类型定义
    /// </summary>
	public static class Slot2EventType
    {
        /// <summary>
        /// The IDs match Slot1 up to 24; from 25 on they cover bet lines and state notices.
        /// </summary>
        public const int OnUpdateMachineData = 1;
        public const int OnUpdateAwardRecord = 2;
        public const int OnUpdateMachineSum = 3;
        public const int OnUpdateKeepingData = 4;
        public const int OnLobbyReconnect = 5;
        public const int OnLobbySwitchRoom = 6;

        public const int OnUpdateJp1Money = 11;
        public const int OnUpdateJp2Money = 12;

        public const int OnUpdateFreeSpinCount = 21;
        public const int OnSystemNotice = 22;
        public const int OnPlayingMachineData = 23;

        public const int OnUpdateBetType = 24;
        /// <summary>
        /// From 25 the numbers part from Slot1: OnUpdateTicketSpinCount is 29 here but 25 in Slot1,
        /// so code shared by both slots cannot reuse the Slot1 value.
        /// </summary>
        public const int OnUpdateBetLineType = 25;
        public const int OnNotifyEvaluationState = 26;
        public const int OnNotifyPayTableState = 27;
        public const int OnNotifyAwardInfoState = 28;
		public const int OnUpdateTicketSpinCount = 29;

		/// <summary>
		/// OnGameReconnect is 30, not 26 as in Slot1.
		/// </summary>
		public const int OnGameReconnect = 30;

        public const int OnReplySignIn = 101;
        public const int OnReplySignOut = 102;
        public const int OnReplySpin = 103;
        public const int OnReplyResult = 104;

        // The names Slot2Data raises these by (the panels listen by the numbers above).
        public const int UPDATE_MACHINE = OnUpdateMachineData;
        public const int CHANGE_AWARD_RECORD = OnUpdateAwardRecord;
        public const int CHANGE_KEEPING_MACHINE = OnUpdateKeepingData;
        public const int LOBBY_RECONNECT = OnLobbyReconnect;
        public const int LOBBY_SWITCH_ROOM = OnLobbySwitchRoom;
        public const int CHANGE_JP1 = OnUpdateJp1Money;
        public const int CHANGE_JP2 = OnUpdateJp2Money;
        public const int UPDATE_FINISH_NOTICE_CLOSE = OnSystemNotice;
        public const int UPDATE_FINISH_NOTICE_READY = OnPlayingMachineData;
        public const int CHANGE_BET_TYPE = OnUpdateBetType;
        public const int CHANGE_BET_LINE_TYPE = OnUpdateBetLineType;
        public const int CHANGE_TICKET = OnUpdateTicketSpinCount;
        public const int GAME_RECONNECT = OnGameReconnect;
        /// <summary>
        /// DO_BET and DO_PLAY carry 103 and 104, the numbers of OnReplySpin and OnReplyResult.
        /// </summary>
        public const int DO_BET = OnReplySpin;
        public const int DO_PLAY = OnReplyResult;

	}
}
