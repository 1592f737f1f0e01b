/*
 * Sets the inherited fileName to lucky_deposit for a table of LuckyDepositDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class LuckyDepositDesignTable : DesignTable<LuckyDepositDesignData>
	{
		public LuckyDepositDesignTable()
		{
			fileName = @"lucky_deposit";
		}
	}
}
