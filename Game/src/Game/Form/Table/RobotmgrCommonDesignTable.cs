/*
 * Binds RobotmgrCommonDesignData rows to design file robotmgr_common; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RobotmgrCommonDesignTable : Core.Form.Table.DesignTable<RobotmgrCommonDesignData>
    {
		public RobotmgrCommonDesignTable()
        {
			this.fileName = "robotmgr_common";
		}
	}
}
