using System.Collections.Generic;
using Game.Form.Row;
using Game.Project.Definition;
using Game.Project.Manager;

namespace Game.Project.Data
{
    /// <summary>
    /// 已發布的排行榜資訊
    /// </summary>
    public class RankingData
    {
        /// <summary>
        /// 已發布的 id
        /// </summary>
         public int Id;
         /// <summary>
         /// 該 id 對應的 uid
         /// </summary>
         public string Uid;
         /// <summary>
         /// 排行榜類型
         /// </summary>
         public int Type;
         /// <summary>
         /// 排行榜比賽開始時間
         /// </summary>
         public int StartTime;
         /// <summary>
         /// 排行榜比賽結束時間
         /// </summary>
         public int EndTime;

    }

    /// <summary>
    /// 排行榜獎勵資訊
    /// </summary>
    public class RankingRewardData
    {
        /// <summary>
        /// 獎勵開始名次
        /// </summary>
        public int RankStart;
        /// <summary>
        /// 獎勵結束名次
        /// </summary>
        public int RankEnd;
        /// <summary>
        /// 獎勵內容
        /// </summary>
        private List<ItemDetail> _itemList;
                
        /// <summary>
        /// 建構式
        /// </summary>
        public RankingRewardData()
        {
            // The list is created here so that AddItem and GetItems never see null. A reward with
            // no items returns an empty list.
            _itemList = new List<ItemDetail>();
        }
        /// <summary>
        /// 增加獎勵道具
        /// </summary>
        public void AddItem(int itemId, int itemAmount)
        {
            // The id and amount are cast from int to uint before the item is built, and items are
            // kept in insertion order.
            ItemDetail itemDetail = ItemManager.CreateItemDetail(
                (uint)itemId
                , (uint)itemAmount
                );
            _itemList.Add(itemDetail);
        }
        /// <summary>
        /// 取得獎勵內容
        /// </summary>
        public List<ItemDetail> GetItems()
        {
            // This returns the internal list itself, not a copy, so changes made by a caller show
            // up in this reward.
            return _itemList;
        }

    }
}
