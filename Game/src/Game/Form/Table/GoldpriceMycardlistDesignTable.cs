/*
 * Sets the inherited fileName to goldprice_mycardlist for a table of GoldpriceMycardlistDesignData
 * rows, one per row.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GoldpriceMycardlistDesignTable : DesignTable<GoldpriceMycardlistDesignData>
	{
		public GoldpriceMycardlistDesignTable()
		{
			fileName = @"goldprice_mycardlist";
		}
	}
}
