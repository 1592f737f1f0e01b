/*
 * Holds one bank transfer's record: both parties' uids, nicknames and remaining balances, amount,
 * fee, times and status, plus a separate client-side status.
 */
using Game.Project.Definition;

namespace Game.Project.Data
{
	public class TransferInfoData
	{
		public TransferInfoData()
		{
		}

		public string Uid { get; set; }
		public string PayeeUid { get; set; }		//受款人uid
		public string PayerUid { get; set; }		//匯款人uid
		public string PayeeName { get; set; }		//受款人暱稱
		public string PayerName { get; set; }		//匯款人暱稱
		public int PayeeRemainingMoney { get; set; } //受款人剩餘金額
		public int PayerRemainingMoney { get; set; } //匯款人剩餘金額
		public BankDefine.TransferStatus Status { get; set; }	//匯款狀態
		public int Amount { get; set; }				//匯款金額
		public int Fee { get; set; }				//匯款手續費
		public int CreateTime { get; set; }			//匯款時間
		public int Deadline { get; set; }			//匯款過期時間

		/// <summary>
		/// ClientTransferStatus starts at Created regardless of Status and changes only through its
		/// setter; nothing here keeps it in step with Status.
		/// </summary>
		private BankDefine.TransferStatus _clientTransferStatus = BankDefine.TransferStatus.Created;
		public BankDefine.TransferStatus ClientTransferStatus
		{
			get
			{
				return _clientTransferStatus;
			}
			set
			{
				_clientTransferStatus = value;
			}
		}

	}
}
