/*
 * Holds the single event id, 1, for the bankruptcy protect reply.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public static class BankruptcyProtectEventType
    {
        public const int ReplyBankruptcyProtect = 1;
    }
}
