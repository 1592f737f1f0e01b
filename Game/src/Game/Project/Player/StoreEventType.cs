/*
 * Numbers the store load, buy and refresh reply events 1 to 3.
 */
using UnityEngine;
using Game.Utility;
using Game.Common;

namespace Game.Project.Player
{
	public static class StoreEventType
    {
        public const int ReplyLoadStore = 1;
        public const int ReplyBuyStoreItem = 2;
        public const int ReplyRefreshStore = 3;
	}
}
