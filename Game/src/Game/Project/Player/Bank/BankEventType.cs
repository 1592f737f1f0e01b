/*
 * Numbers the bank reply events 1 to 6; an id has its meaning only when read through this class.
 */
using UnityEngine;

namespace Game.Project.Player.Bank
{
	public static class BankEventType {
		public const int ReplyTransfer = 1;
		public const int ReplyTransferHistory = 2;
		public const int ReplyGetCredit = 3;
		public const int ReplyUpdateTransfer = 4;
		public const int ReplyGetTransferList = 5;
		public const int ReplyBankGetCreditHistory = 6;
	}
}
