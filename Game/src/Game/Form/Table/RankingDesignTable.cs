/*
 * Binds RankingDesignData rows to design file ranking; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RankingDesignTable : Core.Form.Table.DesignTable<RankingDesignData>
    {
		public RankingDesignTable()
        {
			this.fileName = "ranking";
		}
	}
}
