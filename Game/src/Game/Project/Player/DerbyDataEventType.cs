/*
 * Numbers the derby data update events 1 to 9 with no gaps; other event classes reuse these
 * numbers, so an id is read together with this class.
 */
using UnityEngine;
using Game.Utility;
using Game.Project.Player;

namespace Game.Project.Player
{
	public static class DerbyDataEventType
	{
		public const int OnUpdatePlayerBet = 1;
		public const int OnUpdateOdd = 2;
		public const int OnUpdateJpMoney = 3;
		public const int OnUpdateAutoBetCount = 4;
		public const int OnStateChange = 5;
		public const int OnUpdateAccessBetCountOnce = 6;
		public const int OnUpdateHorseInfoAndHistory = 7;
		public const int OnUpdateRaceNumber = 8;
		public const int OnUpdateHasTicketCount = 9;
	}
}
