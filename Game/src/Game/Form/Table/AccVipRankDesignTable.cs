/*
 * Sets the inherited fileName to acc_vip_rank for AccVipRankDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class AccVipRankDesignTable : DesignTable<AccVipRankDesignData>
	{
		public AccVipRankDesignTable()
		{
			fileName = @"acc_vip_rank";
		}
	}
}
