/*
 * Sets the inherited fileName to item_composite for a table of ItemCompositeDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class ItemCompositeDesignTable : DesignTable<ItemCompositeDesignData>
	{
		public ItemCompositeDesignTable()
		{
			fileName = @"item_composite";
		}
	}
}
