/*
 * Binds RobotmgrGameDesignData rows to design file robotmgr_game; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RobotmgrGameDesignTable : Core.Form.Table.DesignTable<RobotmgrGameDesignData>
    {
		public RobotmgrGameDesignTable()
        {
			this.fileName = "robotmgr_game";
		}
	}
}
