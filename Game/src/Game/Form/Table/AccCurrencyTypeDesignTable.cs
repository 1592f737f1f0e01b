/*
 * Sets the inherited fileName to acc_currency_type for a table of AccCurrencyTypeDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class AccCurrencyTypeDesignTable : DesignTable<AccCurrencyTypeDesignData>
	{
		public AccCurrencyTypeDesignTable()
		{
			fileName = @"acc_currency_type";
		}
	}
}
