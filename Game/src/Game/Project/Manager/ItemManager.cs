/*
 * Static helpers that route an item id to the right store according to ItemDetail.Type: type 1
 * goes to money functions keyed by CaseNo, type 5 to the role's stamps keyed by CaseNo, and every
 * other type to the backpack. CreateItemDetail builds the ItemDetail used for this routing,
 * logging an error and returning null for id 0. Adds, amount lookups and sufficiency checks all
 * follow the same three-way split.
 */
using UnityEngine;
using Game.Project.Data;
using Game.Core.Common;
using Game.Core.Util;
using Game.Project.Definition;

namespace Game.Project.Manager
{
    public sealed class ItemManager
    {
        /// <summary>
        /// 新增道具
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="itemAmount"></param>
        public static ItemDetail CreateItemDetail(uint itemId, uint itemAmount = 0)
        {
            // itemId is unsigned, so this rejects only 0.
            if (itemId <= 0)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "ItemId is not correct:{0}", itemId);
                return null;
            }

            ItemDetail itemDetail = new ItemDetail(itemId, itemAmount);

            return itemDetail;
        }

        public static void AddItem(int itemId, int itemAmount)
        {
            // The detail gets the absolute amount and the sign decides add or delete. Example: -3
            // builds a detail with 3 and, for a backpack type, calls DeleteItem.
            ItemDetail itemDetail = CreateItemDetail((uint)itemId, (uint)System.Math.Abs(itemAmount));

            //暫不檢查是否合法,後端會檢查
            if (itemDetail.Type == 1)
            {
                // Type 1 (money) is not changed here.
                return;
            }
            else if (itemDetail.Type == 5)
            {
                int stampId = (int)itemDetail.CaseNo;
                // The stamp branch passes the signed amount straight to AddStamp, unlike the
                // backpack branch.
                PlayerData.Instance.Role.AddStamp(stampId, itemAmount);
            } 
            else
            {
                if (itemAmount > 0)
                    PlayerData.Instance.Backpack.AddItem(itemDetail);
                else if (itemAmount < 0)
                    PlayerData.Instance.Backpack.DeleteItem(itemDetail);
                else
                    TitanUtil.Log.Warn("add item, item amount equal 0");
            } 
        }

        public static double GetItemAmount(uint itemId)
        {
            // The amount defaults to 0 because only the type and CaseNo are used.
            ItemDetail itemDetail = CreateItemDetail(itemId);

            if (itemDetail.Type == 1)
            {
                return GameFunc.GetMoney(itemDetail.CaseNo);
            }
            else if (itemDetail.Type == 5)
            {
                int stampId = (int)itemDetail.CaseNo;
                return PlayerData.Instance.Role.GetStampAmount(stampId);
            }
            else
            {
                return PlayerData.Instance.Backpack.GetItemAmount(itemDetail.Id);
            }
        }

        public static bool IsEnoughToDeleteItem(uint itemId, uint itemAmount)
        {
            ItemDetail itemDetail = CreateItemDetail(itemId, itemAmount);
            if (itemDetail.Type == 1)
            {
                // Money is checked by CaseNo against the requested amount.
                return GameFunc.IsMoneyEnough(itemDetail.CaseNo, itemAmount);
            }
            else if (itemDetail.Type == 5)
            {
                int stampId = (int)itemDetail.CaseNo;

                // Checks that the stamp exists before indexing RoleStampDic, which would otherwise
                // throw for a missing key.
                if(!PlayerData.Instance.Role.IsStampExist(stampId))
                {
                    return false;
                }

                int stampAmount = PlayerData.Instance.Role.RoleStampDic[stampId].StampCount;
                // The int count and uint amount are both widened to long for the comparison.
                // Example: 5 stamps against a request of 3 returns true.
                return (stampAmount >= itemAmount);
            }
            else
            {
                return PlayerData.Instance.Backpack.IsEnoughToDeleteItem(itemId, itemAmount);
            }
        }
    }
}
