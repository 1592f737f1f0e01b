/*
 * Keeps the player's backpack as a dictionary of ItemDetail keyed by item ID, plus an event
 * dispatcher and a capacity value. Items are merged on add: a new ID stores the given object, and
 * an existing ID only has its Amount increased. DeleteItem subtracts an amount and drops the entry
 * when it reaches zero; it logs and does nothing if the item is missing or there is not enough of
 * it. The list methods filter or copy the values into new lists, and GetSortedList orders them
 * with ItemDetailComparer by sale amount and/or ID.
 */
namespace Game.Project.Player.Backpack
{
    using System;
    using System.Collections.Generic;
    using Game.Core.Event;
    using Game.Core.Util;
    using Game.Project.Comparer;
    using Game.Project.Data;
    using Game.Project.Definition;


    /// <summary>
    /// 背包资料管理。
    /// </summary>
    public sealed class BackpackData
    {
        /// <summary>
        /// 背包道具列表排序方式
        /// </summary>
        public enum ItemListOrderType
        {
            DEFAULT,
            /// <summary>
            /// Selects the two-key ordering in GetSortedList: sell amount descending, then item ID
            /// ascending.
            /// </summary>
            SELL_ITEM, // 販賣物依售價排序
        }

        /// <summary>
        /// Maps item ID to its ItemDetail; each ID has at most one entry, which carries the total
        /// amount.
        /// </summary>
        private Dictionary<uint, ItemDetail> _dict;

        /// <summary>
        /// 初始化<see cref="BackpackData"/>类新实例。
        /// </summary>
        public BackpackData()
        {
            this.Event = new EventDispatcher<BackpackEvent>();
            this._dict = new Dictionary<uint, ItemDetail>();
        }

        /// <summary>
        /// 取得或者设置背包事件。
        /// </summary>
        public EventDispatcher<BackpackEvent> Event { get; private set; }

        /// <summary>
        /// 背包道具数量
        /// </summary>
        public uint Count
        {
            get
            {
                return (uint)this._dict.Count;
            }
        }

        /// <summary>
        /// 取得或者设置背包最大容量
        /// </summary>
        public uint Capacity { get; set; }

        /// <summary>
        /// 取得背包空间是否充足
        /// </summary>
        public bool IsSpaceEnough
        {
            get
            {
                // This uses >=, so a backpack holding exactly Capacity items still counts as
                // having space. For example, Capacity 50 and 50 entries gives true, and 51 entries
                // gives false. Count here is the number of distinct item IDs, not the sum of
                // amounts.
                return (uint)this.Capacity >= this._dict.Count; 
            }
        }

        /// <summary>
        /// 設定背包資料
        /// </summary>
        /// <param name="dict"></param>
        public void SetData(Dictionary<uint, ItemDetail> dict)
        {
            // Stores the caller's dictionary itself, so later AddItem and DeleteItem calls change
            // that same dictionary.
            this._dict = dict;
        }

        /// <summary>
        /// 取得可使用的道具列表
        /// </summary>
        /// <returns></returns>
        public List<ItemDetail> GetUseableItemList()
        {
            List<ItemDetail> poResult = new List<ItemDetail>();

            foreach (var item in this._dict)
            {
                // Filtering is delegated to each item's Useable check; the order follows
                // dictionary enumeration, which is not sorted.
                if (!item.Value.Useable())
                    continue;

                poResult.Add(item.Value);
            }

            return poResult;
        }

        /// <summary>
        /// 取得可販賣道具的道具列表
        /// </summary>
        /// <returns></returns>
        public List<ItemDetail> GetSaleableItemList()
        {
            List<ItemDetail> poResult = new List<ItemDetail>();

            foreach (var item in this._dict)
            {
                if (!item.Value.Saleable())
                    continue;

                poResult.Add(item.Value);
            }

            return poResult;
        }

        /// <summary>
        /// 依照條件排序道具列表，sortList參數時為外部指定的列表，否則使用內部的道具列表
        /// </summary>
        /// <param name="eOrderType">排序方式</param>
        /// <param name="sortList">外部指定的列表</param>
        /// <returns></returns>
        public List<ItemDetail> GetSortedList(ItemListOrderType eOrderType, List<ItemDetail> sortList = null)
        {
            // Sorting always happens on a new list, so neither the internal dictionary nor a
            // passed-in sortList is reordered.
            List<ItemDetail> poSortedList = new List<ItemDetail>();
            if (sortList == null)
                poSortedList.AddRange(this._dict.Values);
            else
                poSortedList.AddRange(sortList);

            switch (eOrderType)
            {
                case ItemListOrderType.SELL_ITEM:
                    {
                        // Sale amount decides first and ID breaks ties. For example, items (id 3,
                        // 100), (id 1, 100) and (id 2, 300) come out as 2, 1, 3.
                        ItemDetailComparer.ComparerStruct[] structs =
                        {
                            new ItemDetailComparer.ComparerStruct(ItemDetailSortFunc.ItemSellAmount, OrderType.DESC),
                            new ItemDetailComparer.ComparerStruct(ItemDetailSortFunc.ItemId, OrderType.ASC)
                        };

                        ItemDetailComparer cpm = new ItemDetailComparer(structs);
                        poSortedList.Sort(cpm);

                        break;
                    }
                    
                case ItemListOrderType.DEFAULT:
                // Any order type other than SELL_ITEM, including DEFAULT, sorts by ID ascending
                // only.
                default:
                    {
                        ItemDetailComparer.ComparerStruct[] structs =
                        {
                            new ItemDetailComparer.ComparerStruct(ItemDetailSortFunc.ItemId, OrderType.ASC)
                        };

                        ItemDetailComparer cpm = new ItemDetailComparer(structs);
                        poSortedList.Sort(cpm);

                        break;
                    }
            }
           

            return poSortedList;
        }

        /// <summary>
        /// 刪除道具
        /// </summary>
        /// <param name="item">要删除的道具及数量</param>
        public void DeleteItem(ItemDetail item)
        {
            // Only item.Id and item.Amount of the argument are used; the stored object is the one
            // whose amount changes.
            if (!this.IsItemExist(item.Id))
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "no item to delete, id:{0}", item.Id);
                return;
            }

            // A partial delete is refused rather than clamped. With 3 stored and 5 requested,
            // nothing changes and an error is logged.
            if (this._dict[item.Id].Amount < item.Amount)
            {
               DebugTracer.Error(DebugTracer.KEY_ERROR, "item amount not enough to delete, now amount:{0}, delete amount:{1}", this._dict[item.Id].Amount, item.Amount);
               return;
            }

            // With 5 stored and 5 deleted, Amount becomes 0 and the entry is removed, so
            // IsItemExist then returns false for that ID.
            this._dict[item.Id].Amount -= item.Amount;
            if (this._dict[item.Id].Amount == 0)
            {
                this._dict.Remove(item.Id);
            }
        }

        /// <summary>
        /// 取得已有的道具数量
        /// </summary>
        /// <param name="itemId">道具ID</param>
        /// <returns>道具数量</returns>
        public uint GetItemAmount(uint itemId)
        {
            if (!this.IsItemExist(itemId))
            {
                return 0;
            }
            else
            {
                return this._dict[itemId].Amount;
            }
        }

        /// <summary>
        /// 加入已有的道具
        /// </summary>
        /// <param name="item">道具详细资料</param>
        public void AddItem(ItemDetail item)
        {
            if (!this.IsItemExist(item.Id))
            {
                // For a new ID, the passed object itself is stored. Later additions to the same ID
                // change that object's Amount, and the caller sees the change.
                this._dict[item.Id] = item;
            }
            else
            {
                // When the ID already exists, only Amount is merged; other fields of the incoming
                // item are ignored.
                this._dict[item.Id].Amount += item.Amount;
            }
        }

        /// <summary>
        /// 背包是否存在该道具
        /// </summary>
        /// <param name="itemId">道具ID</param>
        public bool IsItemExist(uint itemId)
        {
            return this._dict.ContainsKey(itemId);
        }

        /// <summary>
        /// 判断玩家现有道具是否足够以及道具要否存在
        /// </summary>
        /// <param name="itemId">道具道具ID</param>
        /// <param name="itemAmount">要比较的道具数量</param>
        /// <returns></returns>
        public bool IsEnoughToDeleteItem(uint itemId, uint itemAmount)
        {
            if (!this.IsItemExist(itemId))
            {
                return false;
            }
            // Returns false both for a missing item and for too little of it, matching the two
            // checks that DeleteItem makes before it subtracts.
            return (uint)this._dict[itemId].Amount >= itemAmount;
        }
    }

    /// <summary>
    /// 道具消息事件
    /// </summary>
    public class BackpackEvent : EventBase
    {
        /// <summary>
        /// 构建 <see cref="BackpackEvent"/> 类的新实例。
        /// </summary>
        public BackpackEvent()
        {
        }

        /// <summary>
        /// 消息参数列表
        /// </summary>
        public object[] paramsList {get; private set;}

        /// <summary>
        /// 创建 <see cref="BackpackEvent"/> 类的新实例。
        /// </summary>
        public BackpackEvent(params object[] list)
        {
            // Handlers read their arguments by position from paramsList. The parameterless
            // constructor leaves it null.
            this.paramsList = list;
        }
    }
}
