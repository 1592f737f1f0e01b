/*
 * Binds RobotmgrMoneyDesignData rows to design file robotmgr_money; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RobotmgrMoneyDesignTable : Core.Form.Table.DesignTable<RobotmgrMoneyDesignData>
    {
		public RobotmgrMoneyDesignTable()
        {
			this.fileName = "robotmgr_money";
		}
	}
}
