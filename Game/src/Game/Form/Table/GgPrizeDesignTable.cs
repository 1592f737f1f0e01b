/*
 * Sets the inherited fileName to gg_prize for GgPrizeDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GgPrizeDesignTable : DesignTable<GgPrizeDesignData>
	{
		public GgPrizeDesignTable()
		{
			fileName = @"gg_prize";
		}
	}
}
