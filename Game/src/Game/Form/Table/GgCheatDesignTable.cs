/*
 * Sets the inherited fileName to gg_cheat for GgCheatDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GgCheatDesignTable : DesignTable<GgCheatDesignData>
	{
		public GgCheatDesignTable()
		{
			fileName = @"gg_cheat";
		}
	}
}
