using UnityEngine;
using Game.UI;
using Game.Statistics;
using Game.Utility;
using Game.Logic;
using Game.Network;
using Game.Plugin;
using Game.Project.Network.RPC;

namespace Game.Project.Player
{
	/// <summary>
	/// A single event ID for the daily reward update.
	/// </summary>
	public static class DailyRewardEventType {
		public const int DAILY_REWARD = 1;
	}
}
