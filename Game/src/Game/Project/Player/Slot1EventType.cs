/*
 * Numbers slot1 events in bands: lobby and machine data 1 to 6, jackpot money 11 and 12, in-game
 * updates 21 to 26, and sign-in, sign-out, spin and result replies 101 to 104; the lobby names at
 * the end reuse these numbers.
 */
using UnityEngine;

namespace Game.Project.Player
{
    /// <summary>
    /// Slot1 Event类型定义
    /// </summary>
	public static class Slot1EventType
    {
        public const int OnUpdateMachineData = 1;
        public const int OnUpdateAwardRecord = 2;
        public const int OnUpdateMachineSum = 3;
        public const int OnUpdateKeppingData = 4;
        public const int OnLobbyReconnect = 5;
        public const int OnLobbySwitchRoom = 6;

        public const int OnUpdateJp1Money = 11;
        public const int OnUpdateJp2Money = 12;

        public const int OnUpdateFreeSpinCount = 21;
        public const int OnSystemNotice = 22;
        public const int OnPlayingMachineData = 23;

        public const int OnUpdateBetType = 24;
		public const int OnUpdateTicketSpinCount = 25;

		public const int OnGameReconnect = 26;

        public const int OnReplySignIn = 101;
        public const int OnReplySignOut = 102;
        public const int OnReplySpin = 103;
        public const int OnReplyResult = 104;

        // Names the lobby panel listens by.
        public const int UpdateJpToLobby = OnUpdateJp1Money;
        /// <summary>
        /// These aliases add no new ids: UpdateJp2ToLobby is 12, UpdateAutoMatchBtn 4,
        /// LobbyReconnect 5 and SwitchRoom 6, so the value alone cannot tell which name was used.
        /// </summary>
        public const int UpdateJp2ToLobby = OnUpdateJp2Money;
        public const int UpdateAutoMatchBtn = OnUpdateKeppingData;
        public const int LobbyReconnect = OnLobbyReconnect;
        public const int SwitchRoom = OnLobbySwitchRoom;

	}
}
