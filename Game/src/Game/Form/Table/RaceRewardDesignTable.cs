/*
 * Binds RaceRewardDesignData rows to design file race_reward; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RaceRewardDesignTable : Core.Form.Table.DesignTable<RaceRewardDesignData>
    {
		public RaceRewardDesignTable()
        {
			this.fileName = "race_reward";
		}
	}
}
