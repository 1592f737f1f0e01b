/*
 * Binds TableRulesDesignData rows to design file table_rules; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class TableRulesDesignTable : Core.Form.Table.DesignTable<TableRulesDesignData>
    {
		public TableRulesDesignTable()
        {
			this.fileName = "table_rules";
		}
	}
}
