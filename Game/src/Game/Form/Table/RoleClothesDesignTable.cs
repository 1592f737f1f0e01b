/*
 * Binds RoleClothesDesignData rows to design file role_clothes; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RoleClothesDesignTable : Core.Form.Table.DesignTable<RoleClothesDesignData>
    {
		public RoleClothesDesignTable()
        {
			this.fileName = "role_clothes";
		}
	}
}
