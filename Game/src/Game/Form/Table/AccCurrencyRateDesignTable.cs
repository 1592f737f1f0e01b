/*
 * Sets the inherited fileName to acc_currency_rate for a table of AccCurrencyRateDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class AccCurrencyRateDesignTable : DesignTable<AccCurrencyRateDesignData>
	{
		public AccCurrencyRateDesignTable()
		{
			fileName = @"acc_currency_rate";
		}
	}
}
