/*
 * Holds fixed bank transfer limits, the transfer status enum and a payee-list cap.
 */
using Game.Core.Common;

namespace Game.Project.Definition
{
	public class BankDefine
	{
		public const int TransferAmountMin = 200000;
		public const int TransferRemainingBalanceMin = 300000;

		public BankDefine()
		{
		}

		public enum TransferStatus
		{
			Created = 1,
			Declined = 2,
			Accepted = 3,
			Expired = 4,
			DeclinedReturn = 5,
			ExpiredReturn = 6,
		}

		public static int TransferPayeeListMax
		{
			get
			{
				// The cap is not cached: each read asks the DefineValue singleton again.
				return SingletonBase<DefineValue>.Instance.GetTransferPayeeListMax();
			}
		}
	}
}
