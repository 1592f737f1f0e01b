/*
 * Maps VIP levels to rows of the vip design file and derives a fee rate, a transfer quota and a
 * bonus from them. The three value getters all go through GetVipDesignDataByVipRank and return 0
 * when it finds no row. The quota and the bonus scale their columns by 10000.
 */
using Game.Form.Row;
using Game.Core.Common;
using Game.Core.Form;

namespace Game.Form.Table
{
	public class VipDesignTable : Core.Form.Table.DesignTable<VipDesignData>
    {
		public VipDesignTable()
        {
			this.fileName = "vip";
		}

		/// <summary>
		/// 由VIP等級取得VIP設計表
		/// </summary>
		/// <param name="rank">VIP等級</param>
		public VipDesignData GetVipDesignDataByVipRank(int rank)
        {
            // Rows are keyed one above the level, so level 0 reads row 1 and level 5 reads row 6.
            // The row comes from the table registered with DesignTableManager.
            int vipRank = rank + 1;
			VipDesignTable vip_table = DesignTableManager.Instance.GetDesignTable<VipDesignTable>();
            VipDesignData vipDesignData = vip_table.GetDesignData(vipRank);
			if (vipDesignData != null)
            {
				return vipDesignData;
            }
            return null;
        }

		/// <summary>
		/// 由VIP等級取得VIP費率
		/// </summary>
		/// <param name="rank">VIP等級</param>
		public int GetFeeRateByVipRank(int rank)
        {
			VipDesignData vipDesignData = GetVipDesignDataByVipRank(rank);
			return vipDesignData != null ? vipDesignData.fee_rate : 0;
        }

		/// <summary>
		/// 由VIP等級取得VIP交易上限
		/// </summary>
		/// <param name="rank">VIP等級</param>
		public int GetTransferQuotaByVipRank(int rank)
        {
			VipDesignData vipDesignData = GetVipDesignDataByVipRank(rank);
			// The product is int arithmetic: xfer_max 50 gives 500000, and a column value above
			// 214748 exceeds int.MaxValue.
			return vipDesignData != null ? vipDesignData.xfer_max * 10000 : 0;
        }

		/// <summary>
		/// 由VIP等級取得钻石新手礼金
		/// </summary>
		/// <param name="rank">VIP等級</param>
		public int GetExtraBonusByVipRank(int rank)
        {
			VipDesignData vipDesignData = GetVipDesignDataByVipRank(rank);
			// Uses the same 10000 scale as the quota, so extra_bonus 3 gives 30000.
			return vipDesignData != null ? vipDesignData.extra_bonus * 10000 : 0;
        }
   }
}
