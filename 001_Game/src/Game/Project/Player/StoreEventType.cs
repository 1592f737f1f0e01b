using UnityEngine;
using Game.UI;
using Game.Statistics;
using Game.Logic;
using Game.Network;
using Game.Entity;
using Game.Project.Network.RPC;
using Game.Utility;
using Game.Common;
using Game.Plugin;

namespace Game.Project.Player
{
	public static class StoreEventType
    {
        /// <summary>
        /// Event IDs for loading, buying and refreshing the store.
        /// </summary>
        public const int ReplyLoadStore = 1;
        public const int ReplyBuyStoreItem = 2;
        public const int ReplyRefreshStore = 3;
	}
}
