/*
 * Sets the inherited fileName to define_value for a table of DefineValueDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class DefineValueDesignTable : DesignTable<DefineValueDesignData>
	{
		public DefineValueDesignTable()
		{
			fileName = @"define_value";
		}
	}
}
