/*
 * Binds StoreDesignData rows to design file store; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class StoreDesignTable : Core.Form.Table.DesignTable<StoreDesignData>
    {
		public StoreDesignTable()
        {
			this.fileName = "store";
		}
	}
}
