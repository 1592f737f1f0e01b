/*
 * Sets the inherited fileName to cron for CronDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class CronDesignTable : DesignTable<CronDesignData>
	{
		public CronDesignTable()
		{
			fileName = @"cron";
		}
	}
}
