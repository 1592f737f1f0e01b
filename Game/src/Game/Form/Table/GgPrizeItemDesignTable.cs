/*
 * Sets the inherited fileName to gg_prize_item for a table of GgPrizeItemDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GgPrizeItemDesignTable : DesignTable<GgPrizeItemDesignData>
	{
		public GgPrizeItemDesignTable()
		{
			fileName = @"gg_prize_item";
		}
	}
}
