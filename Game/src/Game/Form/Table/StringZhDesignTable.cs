/*
 * Binds StringZhDesignData rows to design file string_zh; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class StringZhDesignTable : Core.Form.Table.DesignTable<StringZhDesignData>
    {
		public StringZhDesignTable()
        {
			this.fileName = "string_zh";
		}
	}
}
