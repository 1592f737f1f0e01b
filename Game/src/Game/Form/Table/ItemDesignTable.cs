/*
 * Sets the inherited fileName to item for ItemDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class ItemDesignTable : DesignTable<ItemDesignData>
	{
		public ItemDesignTable()
		{
			fileName = @"item";
		}
	}
}
