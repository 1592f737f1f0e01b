/*
 * Sets the inherited fileName to goldprice_list for a table of GoldpriceListDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GoldpriceListDesignTable : DesignTable<GoldpriceListDesignData>
	{
		public GoldpriceListDesignTable()
		{
			fileName = @"goldprice_list";
		}
	}
}
