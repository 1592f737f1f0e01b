/*
 * Sets the inherited fileName to goldprice_setup for a table of GoldpriceSetupDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GoldpriceSetupDesignTable : DesignTable<GoldpriceSetupDesignData>
	{
		public GoldpriceSetupDesignTable()
		{
			fileName = @"goldprice_setup";
		}
	}
}
