using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	/// <summary>
	/// Loads rows from the file named "deposit_banner"; keep the name matched.
	/// </summary>
	public class DepositBannerDesignTable : DesignTable<DepositBannerDesignData>
	{
		public DepositBannerDesignTable()
		{
			fileName = @"deposit_banner";
		}
	}
}
