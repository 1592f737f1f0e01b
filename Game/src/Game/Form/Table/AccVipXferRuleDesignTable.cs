/*
 * Sets the inherited fileName to acc_vip_xfer_rule for a table of AccVipXferRuleDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class AccVipXferRuleDesignTable : DesignTable<AccVipXferRuleDesignData>
	{
		public AccVipXferRuleDesignTable()
		{
			fileName = @"acc_vip_xfer_rule";
		}
	}
}
