/*
 * Binds RobotGreetingDesignData rows to design file robot_greeting; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RobotGreetingDesignTable : Core.Form.Table.DesignTable<RobotGreetingDesignData>
    {
		public RobotGreetingDesignTable()
        {
			this.fileName = "robot_greeting";
		}
	}
}
