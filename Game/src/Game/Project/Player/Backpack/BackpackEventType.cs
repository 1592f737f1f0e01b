/*
 * Numbers the backpack reply and notify events 1 to 6; the same numbers recur in other event
 * classes.
 */
using UnityEngine;

namespace Game.Project.Player.Backpack
{
	public static class BackpackEventType {
		public const int ReplyItemList = 1;
		public const int ReplyItemSell = 2;
		public const int ReplyItemUse = 3;
		public const int ReplyBackpackExtends = 4;
		public const int NotifyItemAdd = 5;
		public const int ReplyItemComposite = 6;
	}
}
