/*
 * Key functions for ItemDetailComparer. ItemSellAmount compares SellItemDetail.Amount and ItemId
 * compares Id, both with CompareTo in ascending order. Putting ItemSellAmount before ItemId orders
 * by amount and settles equal amounts by Id.
 */
using System;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal  class ItemDetailSortFunc
    {
        public ItemDetailSortFunc()
        {
        }

        #region ItemDetailComparerFunc Method
        public static int ItemSellAmount(ItemDetail x, ItemDetail y)
        {
            return x.SellItemDetail.Amount.CompareTo(y.SellItemDetail.Amount);
        }

        public static int ItemId(ItemDetail x, ItemDetail y)
        {
            return x.Id.CompareTo(y.Id);
        }
        #endregion
    }
}
