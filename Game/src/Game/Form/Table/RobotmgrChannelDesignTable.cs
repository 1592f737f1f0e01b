/*
 * Binds RobotmgrChannelDesignData rows to design file robotmgr_channel; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RobotmgrChannelDesignTable : Core.Form.Table.DesignTable<RobotmgrChannelDesignData>
    {
		public RobotmgrChannelDesignTable()
        {
			this.fileName = "robotmgr_channel";
		}
	}
}
