/*
 * Holds one event id, 1, for the daily reward.
 */
using UnityEngine;
using Game.Utility;

namespace Game.Project.Player
{
	public static class DailyRewardEventType {
		public const int DAILY_REWARD = 1;
	}
}
