/*
 * Binds PreloadStringZhDesignData rows to design file preload_string_zh; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class PreloadStringZhDesignTable : Core.Form.Table.DesignTable<PreloadStringZhDesignData>
    {
		public PreloadStringZhDesignTable()
        {
			this.fileName = "preload_string_zh";
		}
	}
}
