/*
 * Binds RoleVoiceDesignData rows to design file role_voice; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RoleVoiceDesignTable : Core.Form.Table.DesignTable<RoleVoiceDesignData>
    {
		public RoleVoiceDesignTable()
        {
			this.fileName = "role_voice";
		}
	}
}
