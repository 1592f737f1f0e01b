/*
 * Sets the inherited fileName to goldprice_range for a table of GoldpriceRangeDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GoldpriceRangeDesignTable : DesignTable<GoldpriceRangeDesignData>
	{
		public GoldpriceRangeDesignTable()
		{
			fileName = @"goldprice_range";
		}
	}
}
