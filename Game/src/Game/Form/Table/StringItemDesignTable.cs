/*
 * Binds StringItemDesignData rows to design file string_item; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class StringItemDesignTable : Core.Form.Table.DesignTable<StringItemDesignData>
    {
		public StringItemDesignTable()
        {
			this.fileName = "string_item";
		}
	}
}
