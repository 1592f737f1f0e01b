/*
 * Sets the inherited fileName to gg_limit for GgLimitDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GgLimitDesignTable : DesignTable<GgLimitDesignData>
	{
		public GgLimitDesignTable()
		{
			fileName = @"gg_limit";
		}
	}
}
