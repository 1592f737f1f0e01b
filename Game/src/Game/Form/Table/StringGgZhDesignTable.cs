/*
 * Binds StringGgZhDesignData rows to design file string_gg_zh; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class StringGgZhDesignTable : Core.Form.Table.DesignTable<StringGgZhDesignData>
    {
		public StringGgZhDesignTable()
        {
			this.fileName = "string_gg_zh";
		}
	}
}
