using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	/// <summary>
	/// Loads rows from the file named "deposit_banner"; keep the name matched.
	/// </summary>
	public class DepositBannerDesignTable : DesignTable<DepositBannerDesignData>
	{
		/// <summary>
		/// Row ids the deposit panel reads: the first-deposit banner row.
		/// </summary>
		public enum type
		{
			BANNER = 1,
		}

		public DepositBannerDesignTable()
		{
			fileName = @"deposit_banner";
		}
	}
}
