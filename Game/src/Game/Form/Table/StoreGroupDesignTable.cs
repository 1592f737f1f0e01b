/*
 * Binds StoreGroupDesignData rows to design file store_group; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class StoreGroupDesignTable : Core.Form.Table.DesignTable<StoreGroupDesignData>
    {
		public StoreGroupDesignTable()
        {
			this.fileName = "store_group";
		}
	}
}
