/*
 * Sets the inherited fileName to gg_table for GgTableDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GgTableDesignTable : DesignTable<GgTableDesignData>
	{
		public GgTableDesignTable()
		{
			fileName = @"gg_table";
		}
	}
}
