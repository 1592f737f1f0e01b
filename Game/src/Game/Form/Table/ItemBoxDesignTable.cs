/*
 * Sets the inherited fileName to item_box for ItemBoxDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class ItemBoxDesignTable : DesignTable<ItemBoxDesignData>
	{
		public ItemBoxDesignTable()
		{
			fileName = @"item_box";
		}
	}
}
