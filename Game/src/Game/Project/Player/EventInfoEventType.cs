/*
 * Numbers the event list, reward reply and expiry events 1 to 3.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public static class EventInfoEventType {
		public const int ReplyEventList = 1;
		public const int ReplyGetReward = 2;
		public const int EventExpired = 3;
	}
}
