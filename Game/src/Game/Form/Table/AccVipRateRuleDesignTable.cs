/*
 * Sets the inherited fileName to acc_vip_rate_rule for a table of AccVipRateRuleDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class AccVipRateRuleDesignTable : DesignTable<AccVipRateRuleDesignData>
	{
		public AccVipRateRuleDesignTable()
		{
			fileName = @"acc_vip_rate_rule";
		}
	}
}
