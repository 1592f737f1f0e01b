/*
 * Numbers the two daily mission events, reward reply 1 and completion 2.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public static class DailyMissionEventType {
		public const int GET_DAILY_MISSION_REWARD = 1;
		public const int MISSISON_COMPLETE = 2;
	}
}
