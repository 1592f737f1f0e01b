/*
 * Binds VipRankDataDesignData rows to design file vip_rank_data; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class VipRankDataDesignTable : Core.Form.Table.DesignTable<VipRankDataDesignData>
    {
		public VipRankDataDesignTable()
        {
			this.fileName = "vip_rank_data";
		}
	}
}
