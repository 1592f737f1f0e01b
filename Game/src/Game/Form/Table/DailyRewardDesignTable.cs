/*
 * Sets the inherited fileName to daily_reward for a table of DailyRewardDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class DailyRewardDesignTable : DesignTable<DailyRewardDesignData>
	{
		public DailyRewardDesignTable()
		{
			fileName = @"daily_reward";
		}
	}
}
