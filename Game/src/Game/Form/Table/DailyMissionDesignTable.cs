/*
 * Sets the inherited fileName to daily_mission for a table of DailyMissionDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class DailyMissionDesignTable : DesignTable<DailyMissionDesignData>
	{
		public DailyMissionDesignTable()
		{
			fileName = @"daily_mission";
		}
	}
}
