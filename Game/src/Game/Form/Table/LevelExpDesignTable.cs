/*
 * Sets the inherited fileName to level_exp for LevelExpDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class LevelExpDesignTable : DesignTable<LevelExpDesignData>
	{
		public LevelExpDesignTable()
		{
			fileName = @"level_exp";
		}
	}
}
