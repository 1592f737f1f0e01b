/*
 * Sets the inherited fileName to gg_robot for GgRobotDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class GgRobotDesignTable : DesignTable<GgRobotDesignData>
	{
		public GgRobotDesignTable()
		{
			fileName = @"gg_robot";
		}
	}
}
