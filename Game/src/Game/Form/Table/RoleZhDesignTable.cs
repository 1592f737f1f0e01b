/*
 * Binds RoleZhDesignData rows to design file role_zh; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RoleZhDesignTable : Core.Form.Table.DesignTable<RoleZhDesignData>
    {
		public RoleZhDesignTable()
        {
			this.fileName = "role_zh";
		}
	}
}
