/*
 * Binds RaceTableGroupDesignData rows to design file race_table_group; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RaceTableGroupDesignTable : Core.Form.Table.DesignTable<RaceTableGroupDesignData>
    {
		public RaceTableGroupDesignTable()
        {
			this.fileName = "race_table_group";
		}
	}
}
