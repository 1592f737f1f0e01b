/*
 * Data holder for bankruptcy guide state: a show type, the last sign-up table, a deposit amount
 * and whether a popup should show.
 */
namespace Game.Project.Player
{
	/// <summary>
	/// 破產者引導資料類別
	/// </summary>
	public sealed class BankruptcyGuideData
	{
		public enum ShowStatus : int
		{
			NONE,
			NOTINLASTSIGNUPTBL,
			BANKRUPTCY,
		}

		public BankruptcyGuideData()
		{
		}

		/// <summary>
		/// 顯示類型
		/// </summary> 
		public uint ShowType { get; set; }

		public uint LastSignUpTable { get; set; }

		public uint DepositMoney { get; set; }

		public bool ShowPopup { get; set; }
	}
}
