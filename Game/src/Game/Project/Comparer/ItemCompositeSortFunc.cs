/*
 * Key function for ItemCompositeComparer. It orders ItemCompositeData by ID with CompareTo,
 * ascending unless the comparer's key is DESC.
 */
using System;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Project.Comparer
{
    internal  class ItemCompositeSortFunc
    {
        public ItemCompositeSortFunc()
        {
        }

        #region ItemCompositeComparerFunc Method
        public static int ItemId(ItemCompositeData x, ItemCompositeData y)
        {
            return x.ID.CompareTo(y.ID);
        }
        #endregion
    }
}
