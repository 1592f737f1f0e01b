/*
 * Sets the inherited fileName to name_filter for NameFilterDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class NameFilterDesignTable : DesignTable<NameFilterDesignData>
	{
		public NameFilterDesignTable()
		{
			fileName = @"name_filter";
		}
	}
}
