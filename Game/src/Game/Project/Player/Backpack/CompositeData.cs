/*
 * Holds the item composite entries as a dictionary keyed by uint, with an event dispatcher, a
 * capacity and a cached count. SetData replaces the dictionary and refreshes Count. GetList copies
 * all entries and returns them sorted by item ID through GetSortedList, which always sorts a new
 * list with ItemCompositeComparer.
 */
namespace Game.Project.Player.Backpack
{
    using System;
    using System.Collections.Generic;
    using Game.Core.Event;
    using Game.Project.Comparer;
    using Game.Project.Data;
    using Game.Project.Definition;


    public sealed class CompositeData
    {
        /// <summary>
        /// 背包道具列表排序方式
        /// </summary>
        public enum ItemListOrderType
        {
            DEFAULT,
            SELL_ITEM, // 販賣物依售價排序
        }

        private Dictionary<uint, ItemCompositeData> _dict;

        public CompositeData()
        {
            this.Event = new EventDispatcher<BackpackEvent>();
            this._dict = new Dictionary<uint, ItemCompositeData>();
            // Count is a snapshot taken here and in SetData; nothing else in this class updates
            // it.
            this.Count = this._dict.Count;
        }

        /// <summary>
        /// 取得或者设置背包事件。
        /// </summary>
        public EventDispatcher<BackpackEvent> Event { get; private set; }

        // 背包道具数量
        public int Count { get; private set; }

        // 最大空位
        public int Capacity { get; set; }

        // 剩餘空位是否足夠
        public bool IsSpaceEnough
        {
            get
            {
                // This uses a strict >, so Capacity 20 with Count 20 gives false. That differs
                // from the >= used by BackpackData.IsSpaceEnough.
                return this.Capacity > this.Count;
            }
        }

        /// <summary>
        /// 設定背包資料
        /// </summary>
        /// <param name="dict"></param>
        public void SetData(Dictionary<uint, ItemCompositeData> dict)
        {
            this._dict = dict;
            // Keeps Count in step with the new dictionary; the dictionary itself is stored, not
            // copied.
            this.Count = this._dict.Count;
        }

        /// <summary>
        /// 回傳道具合成列表
        /// </summary>
        /// <returns></returns>
        public List<ItemCompositeData> GetList()
        {
            List<ItemCompositeData> poResult = new List<ItemCompositeData>();

            foreach (var item in this._dict)
            {
                poResult.Add(item.Value);
            }

            // GetList always passes its own copy, so the internal dictionary values are never
            // reordered.
            poResult = this.GetSortedList(ItemListOrderType.DEFAULT, poResult);

            return poResult;
        }

        /// <summary>
        /// 依照條件排序道具列表，sortList參數時為外部指定的列表，否則使用內部的道具列表
        /// </summary>
        /// <param name="eOrderType">排序方式</param>
        /// <param name="sortList">外部指定的列表</param>
        /// <returns></returns>
        public List<ItemCompositeData> GetSortedList(ItemListOrderType eOrderType, List<ItemCompositeData> sortList = null)
        {
            List<ItemCompositeData> poSortedList = new List<ItemCompositeData>();
            if (sortList == null)
                poSortedList.AddRange(this._dict.Values);
            else
                poSortedList.AddRange(sortList);

            switch (eOrderType)
            {                    
                case ItemListOrderType.DEFAULT:
                // SELL_ITEM is declared but has no branch of its own, so every order type sorts by
                // item ID ascending.
                default:
                    {
                        ItemCompositeComparer.ComparerStruct[] structs =
                        {
                            new ItemCompositeComparer.ComparerStruct(ItemCompositeSortFunc.ItemId, OrderType.ASC)
                        };

                        ItemCompositeComparer cpm = new ItemCompositeComparer(structs);
                        poSortedList.Sort(cpm);

                        break;
                    }
            }


            return poSortedList;
        }
    }

}
