/*
 * Builds a list for one ranking reward group from the ranking_reward rows whose group_id matches.
 * Each entry is a rank range with up to two reward items, and the list is sorted by starting rank.
 * The list is kept in a static dictionary shared by every instance, so only the first call for a
 * group scans the table. Later calls return that same list object, so changes a caller makes to it
 * appear in every later result.
 */
using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Form;
using Game.Form.Row;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Project.Comparer;

namespace Game.Form.Table
{
    public class RankingRewardDesignTable : Core.Form.Table.DesignTable<RankingRewardDesignData>
    {
        public RankingRewardDesignTable()
        {
            this.fileName = "ranking_reward";
        }

        /// <summary>
        /// Keyed by group id. Entries are only added, never removed, in this class. A group with no
        /// rows caches an empty list.
        /// </summary>
        private static Dictionary<int, List<RankingRewardData>> cacheData = new Dictionary<int, List<RankingRewardData>>();

        /// <summary>
        /// 取得排名奖励資訊
        /// </summary>
        /// <param name="rankingRewardId"></param>
        /// <returns></returns>
        public List<RankingRewardData> GetRankingRewardData(int rankingRewardId)
        {
            // 如果沒有快取此設計表，則先快取資料
            if (cacheData.ContainsKey(rankingRewardId))
            {
                // A cache hit skips the scan entirely, so table data changed after the first call
                // for a group is not reflected.
                return cacheData[rankingRewardId];
            }

            List<RankingRewardData> result = new List<RankingRewardData>();

            RankingRewardDesignData rankingRewardDesignData;
            // Rows are read from the table registered with DesignTableManager, not from this
            // instance.
            RankingRewardDesignTable rankingRewardDesignTable = DesignTableManager.Instance.GetDesignTable<RankingRewardDesignTable>();
            int[] IDs = rankingRewardDesignTable.GetAllID();
            for (int i = 0, max = IDs.Length; i < max; i++)
            {
                rankingRewardDesignData = rankingRewardDesignTable.GetDesignData(IDs[i]);

                if (rankingRewardId != rankingRewardDesignData.group_id)
                {
                    continue;
                }

                RankingRewardData rewardData = new RankingRewardData();
                // ranks must hold at least two comma-separated integers, start first: "11,50"
                // yields RankStart 11 and RankEnd 50. With no comma there is no ranks[1] and the
                // indexing throws; text that is not a number makes Convert.ToInt32 throw.
                string[] ranks = rankingRewardDesignData.ranks.Split(new char[] { ',' });
                rewardData.RankStart = ranks[0] != null ? System.Convert.ToInt32(ranks[0]) : 0;
                rewardData.RankEnd = ranks[1] != null ? System.Convert.ToInt32(ranks[1]) : 0;

                // An item slot is added only when both its id and its amount are positive, so a
                // range carries zero, one or two items, in slot order.
                if (rankingRewardDesignData.item_id1 > 0 && rankingRewardDesignData.item_amount1 > 0)
                {
                    rewardData.AddItem(rankingRewardDesignData.item_id1, rankingRewardDesignData.item_amount1);
                }

                if (rankingRewardDesignData.item_id2 > 0 && rankingRewardDesignData.item_amount2 > 0)
                {
                    rewardData.AddItem(rankingRewardDesignData.item_id2, rankingRewardDesignData.item_amount2);
                }

                result.Add(rewardData);
            }

            // 排序
            RankingRewardDataComparer.ComparerStruct[] datas = new RankingRewardDataComparer.ComparerStruct[]
            {  
                new RankingRewardDataComparer.ComparerStruct(
                    new Func<RankingRewardData, RankingRewardData, int>(RankingRewardDataSortFunc.RankStart)
                    , OrderType.ASC)
            };

            // Sorts ascending by RankStart regardless of row order, for example starts 11, 1, 4
            // become 1, 4, 11. List.Sort is not stable, so ranges with equal starts may come out
            // in any order.
            RankingRewardDataComparer comparer = new RankingRewardDataComparer(datas);
            result.Sort((IComparer<RankingRewardData>)comparer);

            // 快取設計表
            cacheData[rankingRewardId] = result;

            return cacheData[rankingRewardId];
        }
    }
}
