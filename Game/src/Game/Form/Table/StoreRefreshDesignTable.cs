/*
 * Binds StoreRefreshDesignData rows to design file store_refresh; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class StoreRefreshDesignTable : Core.Form.Table.DesignTable<StoreRefreshDesignData>
    {
		public StoreRefreshDesignTable()
        {
			this.fileName = "store_refresh";
		}
	}
}
