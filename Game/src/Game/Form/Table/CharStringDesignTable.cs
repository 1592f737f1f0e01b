/*
 * Sets the inherited fileName to char_string for CharStringDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class CharStringDesignTable : DesignTable<CharStringDesignData>
	{
		public CharStringDesignTable()
		{
			fileName = @"char_string";
		}
	}
}
