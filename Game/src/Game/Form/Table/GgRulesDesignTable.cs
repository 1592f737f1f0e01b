/*
 * Sets the inherited fileName to gg_rules for GgRulesDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GgRulesDesignTable : DesignTable<GgRulesDesignData>
	{
		public GgRulesDesignTable()
		{
			fileName = @"gg_rules";
		}
	}
}
