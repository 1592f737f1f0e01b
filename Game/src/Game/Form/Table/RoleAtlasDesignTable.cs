/*
 * Binds RoleAtlasDesignData rows to design file role_atlas; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RoleAtlasDesignTable : Core.Form.Table.DesignTable<RoleAtlasDesignData>
    {
		public RoleAtlasDesignTable()
        {
			this.fileName = "role_atlas";
		}
	}
}
