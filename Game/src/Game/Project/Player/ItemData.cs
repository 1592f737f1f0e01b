/*
 * Holds a player's item inventory as two dictionaries: plain items keyed by a uint and composite
 * items keyed by an int, plus a capacity that tells whether another item fits. The list methods
 * never hand out the dictionaries' own ordering. Each copies the values into a fresh List, and the
 * sorted ones order it with a comparer built from an ordered array of sort keys.
 * GetCompositeItemList is the only public path to composite items, and it always returns them by
 * ascending item id.
 */
using System.Collections.Generic;
using Game.Project.Data;
using Game.Conf;
using Game.Form.Row;
using Game.Project.Comparer;
using System;
using Game.Project.Definition;
using Game.Core.Common;

namespace Game.Project.Player
{
    public class ItemData
    {
        public ItemData()
        {
            // Because capacity starts at zero, IsSpaceEnough stays false until a capacity is
            // assigned.
            ListCapacity = 0;
            ItemList = new Dictionary<uint, ItemDetail>();
            CompositeItemList = new Dictionary<int, ItemCompositeData>();
        }

        public int ListCapacity
        {
            get;
            set;
        }

        public Dictionary<uint, ItemDetail> ItemList { get; set; }

        public Dictionary<int, ItemCompositeData> CompositeItemList { get; set; }

        public bool IsSpaceEnough
        {
            get
            {
                // The test is strictly greater: with capacity 50 and 50 items there is no room,
                // while with 49 items there is.
                return ListCapacity > ItemList.Count;
            }
        }
        
        public List<ItemDetail> GetItemListExceptType(List<int> exceptTypeList)
        {
            List<ItemDetail> exceptTypeItemList = new List<ItemDetail>();
            // The result follows dictionary enumeration order and is unsorted; pass it to
            // GetItemListBySort as sortList to order it.
            foreach(var item in ItemList)
            {
                if (exceptTypeList.Contains(item.Value.Type)) continue;
                exceptTypeItemList.Add(item.Value);
            }
            return exceptTypeItemList;
        }

        public List<ItemDetail> GetItemListBySort(ItemListOrderType eOrderType, List<ItemDetail> sortList = null)
        {
            ItemDetailComparer.ComparerStruct[] comparerArr;
            ItemDetailComparer itemDetailComparer;
            List<ItemDetail> resultList = new List<ItemDetail>();
            // Copying into a new list keeps Sort from reordering ItemList's values or the caller's
            // sortList, but the ItemDetail objects themselves are shared.
            if (sortList == null)
            {
                resultList.AddRange(ItemList.Values);
            }
            else
            {
                resultList.AddRange(sortList);
            }
            switch (eOrderType)
            {
                case ItemListOrderType.SELL_ITEM:
                    {
                        // Items sort by sell amount descending, with item id ascending as the
                        // tie-breaker, so two items with equal sell amount come out lowest id
                        // first.
                        comparerArr = new ItemDetailComparer.ComparerStruct[]
                        {
                            new ItemDetailComparer.ComparerStruct(ItemDetailSortFunc.ItemSellAmount, OrderType.DESC),
                            new ItemDetailComparer.ComparerStruct(ItemDetailSortFunc.ItemId, OrderType.ASC),
                        };
                        itemDetailComparer = new ItemDetailComparer(comparerArr);
                        resultList.Sort(itemDetailComparer);
                    }
                    break;
                case ItemListOrderType.DEFAULT:
                // Unrecognised enum values fall through here and get id-ascending order.
                default:
                    {
                        comparerArr = new ItemDetailComparer.ComparerStruct[]
                        {
                            new ItemDetailComparer.ComparerStruct(ItemDetailSortFunc.ItemId, OrderType.ASC),
                        };
                        itemDetailComparer = new ItemDetailComparer(comparerArr);
                        resultList.Sort(itemDetailComparer);
                    }
                    break;
            }
            return resultList;
        }

        public List<ItemCompositeData> GetCompositeItemList()
        {
            List<ItemCompositeData> itemTemp = new List<ItemCompositeData>();
            foreach(var itemCompositeData in CompositeItemList)
            {
                itemTemp.Add(itemCompositeData.Value);
            }
            // GetCompositeItemListSort copies the list built above again, so itemTemp is replaced
            // by that sorted copy.
            itemTemp = GetCompositeItemListSort(ItemListOrderType.DEFAULT, itemTemp);          
            return itemTemp;
        }

        private List<ItemCompositeData> GetCompositeItemListSort(ItemListOrderType eOrderType, List<ItemCompositeData> sortList = null)
        {
            ItemCompositeComparer.ComparerStruct[] comparerArr;
            ItemCompositeComparer itemCompositeComparer;
            List<ItemCompositeData> resultList = new List<ItemCompositeData>();
            if (sortList == null)
            {
                resultList.AddRange(CompositeItemList.Values);
            }
            else
            {
                resultList.AddRange(sortList);
            }
            // Composite items have only one ordering, so every eOrderType value ends in ascending
            // item id.
            switch (eOrderType)
            {
                case ItemListOrderType.DEFAULT:
                default:
                    {
                        comparerArr = new ItemCompositeComparer.ComparerStruct[]
                        {
                            new ItemCompositeComparer.ComparerStruct(ItemCompositeSortFunc.ItemId, OrderType.ASC),
                        };
                        itemCompositeComparer = new ItemCompositeComparer(comparerArr);
                        resultList.Sort(itemCompositeComparer);
                    }
                    break;
            };
            return resultList;
        }

        /// <summary>
        /// GetItemListBySort uses this to pick its comparer chain; the composite sort accepts it
        /// but ignores the value.
        /// </summary>
        public enum ItemListOrderType
        {
            DEFAULT,

            SELL_ITEM,
        }
    }
}
