/*
 * Sets the inherited fileName to char_position for a table of CharPositionDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class CharPositionDesignTable : DesignTable<CharPositionDesignData>
	{
		public CharPositionDesignTable()
		{
			fileName = @"char_position";
		}
	}
}
