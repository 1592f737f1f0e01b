/*
 * Binds SettingDesignData rows to design file setting; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class SettingDesignTable : Core.Form.Table.DesignTable<SettingDesignData>
    {
		public SettingDesignTable()
        {
			this.fileName = "setting";
		}
	}
}
