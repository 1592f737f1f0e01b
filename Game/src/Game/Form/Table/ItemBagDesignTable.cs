/*
 * Sets the inherited fileName to item_bag for ItemBagDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class ItemBagDesignTable : DesignTable<ItemBagDesignData>
	{
		public ItemBagDesignTable()
		{
			fileName = @"item_bag";
		}
	}
}
