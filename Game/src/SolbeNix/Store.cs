/*
 * Turns server replies about the shop, deposit products, deposit state and the month card into
 * client state changes followed by events. Each *RT class pops its RPC arguments by position when
 * build is called and returns a closure that later runs its virtual Invoke. The sealed subclasses
 * override Invoke to write into the shared PlayerData or DepositManager singletons and then
 * dispatch an event on that manager, so listeners always read state that is already updated.
 * DepositRpc.ParseProducts is shared by the two product-list replies, so both accept the same JSON
 * shapes.
 */
namespace SolbeNix
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player;

    /// <summary>
    /// Store list: string[0] = items {"id": {item_number, vip, store_id, sell_number, sell_type,
    /// item_id, discount, buy, sort}}, string[1] = store type ("1" gold, "2" bonus), uint32[0] =
    /// refresh count, [1] = store reset countdown, [2] = refresh-count reset countdown.
    /// </summary>
    public sealed class ReplyStoreItemList : ReplyStoreItemListRT
    {
        /// <summary>
        /// Rebuilds the whole current store from one reply: it picks the store type, wipes the old
        /// entries, adds one StoreData per JSON property and then copies the three counters.
        /// </summary>
        protected override void Invoke(string p1, string p2, uint p3, uint p4, uint p5)
        {
            var store = SingletonBase<PlayerData>.Instance.StoreManager;
            int type;
            // Only a p2 that parses to the BONUS value selects the bonus store; an empty,
            // non-numeric or any other number falls back to GOLD.
            store.SetCurrentStoreList(int.TryParse(p2, out type) && type == (int)StoreType.BONUS ? StoreType.BONUS : StoreType.GOLD);
            // Clearing happens even when p1 is empty, so an empty reply leaves the store with no
            // entries instead of keeping the previous list.
            store.ClearAllStoreData();
            // An empty list can arrive as a JSON array, and JObject.Parse would throw on an array,
            // so it is skipped here.
            if (!string.IsNullOrEmpty(p1) && p1 != "[]")
            {
                foreach (var pair in JObject.Parse(p1))
                {
                    JToken v = pair.Value;
                    // The property name becomes the entry id; every listed field must be present
                    // and convertible, or the cast throws and the counters and event below are
                    // never set.
                    store.AddStoreData(new StoreData(pair.Key, (int)v["store_id"], (int)v["item_number"], (int)v["sell_number"],
                        (int)v["discount"], (int)v["sell_type"], (int)v["vip"], (int)v["sort"], (bool)v["buy"], (int)v["item_id"]));
                }
            }
            // The uint to int casts are unchecked by default, so a value above int.MaxValue wraps
            // negative, e.g. 4294967295 becomes -1.
            store.StoreRefreshCount = (int)p3;
            store.StoreResetTime = (int)p4;
            store.RefreshCountResetTime = (int)p5;
            // Recomputed only after all entries are added, so the discount flag reflects the new
            // list.
            SingletonBase<PlayerData>.Instance.Info.StoreDiscountStatue = store.CheckStoreDiscount();
            store.Event.Dispatch(StoreEventType.ReplyLoadStore, new StoreEvent());
        }
    }

    /// <summary>
    /// uint32[0] = result (0 bought), [1] = store entry id.
    /// </summary>
    public class ReplyBuyStoreItemRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            // Arguments are read by position when the RPC arrives; the closure runs Invoke later
            // with those captured values.
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, uint p2)
        {
        }
    }

    public sealed class ReplyBuyStoreItem : ReplyBuyStoreItemRT
    {
        protected override void Invoke(uint p1, uint p2)
        {
            var store = SingletonBase<PlayerData>.Instance.StoreManager;
            // Any nonzero result is a failure: it is logged and no event fires, so listeners only
            // ever see successful purchases.
            if (p1 != 0)
            {
                TitanUtil.Log.Warn("buy store item {0} failed: {1}", p2, p1);
                return;
            }
            store.Event.Dispatch(StoreEventType.ReplyBuyStoreItem, new StoreEvent(p1, p2));
        }
    }

    static class DepositRpc
    {
        /// <summary>
        /// Accepts either a JSON array of products or an object keyed by id, whose keys are
        /// dropped; the order follows the JSON text.
        /// </summary>
        public static List<ProductInfo> ParseProducts(string json)
        {
            if (string.IsNullOrEmpty(json) || json == "[]" || json == "{}")
            {
                // Empty input returns an empty list rather than null, so callers can assign it
                // directly.
                return new List<ProductInfo>();
            }
            JToken token = JToken.Parse(json);
            if (token is JObject)
            {
                var list = new List<ProductInfo>();
                foreach (var pair in (JObject)token)
                {
                    list.Add(pair.Value.ToObject<ProductInfo>());
                }
                return list;
            }
            return token.ToObject<List<ProductInfo>>();
        }
    }

    /// <summary>
    /// Deposit products: string[0] = [ProductInfo] (or {"id": ProductInfo}).
    /// </summary>
    public class ReplyDepositListRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class ReplyDepositList : ReplyDepositListRT
    {
        protected override void Invoke(string p1)
        {
            var deposit = SingletonBase<DepositManager>.Instance;
            // The whole product list is replaced, not merged.
            deposit.ProductInfoList = DepositRpc.ParseProducts(p1);
            deposit.Event.Dispatch(DepositEvent.ReplyLoadDeposit, new DepositEvent());
        }
    }

    /// <summary>
    /// The product list changed: string[0] = [ProductInfo].
    /// </summary>
    public class ReplyUpdateDepositListRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class ReplyUpdateDepositList : ReplyUpdateDepositListRT
    {
        protected override void Invoke(string p1)
        {
            var deposit = SingletonBase<DepositManager>.Instance;
            deposit.ProductInfoList = DepositRpc.ParseProducts(p1);
            deposit.Event.Dispatch(DepositEvent.ReplyUpdateDepositList, new DepositEvent());
        }
    }

    /// <summary>
    /// The player's deposit state: uint32[0] = first deposit done (1) or not (0), [1] = the product
    /// (price list row) just bought, 0 for none; the deposit panel drops it from its list.
    /// </summary>
    public class ReplyUpdateDepositRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, uint p2)
        {
        }
    }

    public sealed class ReplyUpdateDeposit : ReplyUpdateDepositRT
    {
        protected override void Invoke(uint p1, uint p2)
        {
            var deposit = SingletonBase<DepositManager>.Instance;
            // Any nonzero value counts as the first deposit being done.
            deposit.IsFirstDepositDone = p1 != 0;
            // p2 is passed through unchanged; 0 means no product was just bought.
            deposit.Event.Dispatch(DepositEvent.ReplyUpdateDeposit, new DepositEvent(p2));
        }
    }

    /// <summary>
    /// uint32[0] = result (0 bought).
    /// </summary>
    public class ReplyBuyMonthCardRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(uint p1)
        {
        }
    }

    public sealed class ReplyBuyMonthCard : ReplyBuyMonthCardRT
    {
        protected override void Invoke(uint p1)
        {
            var deposit = SingletonBase<DepositManager>.Instance;
            // A nonzero result is dispatched as ReplyUnlockProcess with no result code attached.
            deposit.Event.Dispatch(p1 == 0 ? DepositEvent.ReplyBuyMonthlyCard : DepositEvent.ReplyUnlockProcess, new DepositEvent());
        }
    }

    /// <summary>
    /// uint32[0] = result (0 received), [1] = the month card's daily reward time.
    /// </summary>
    public class ReplyGetMonthlyCardRewardRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, uint p2)
        {
        }
    }

    public sealed class ReplyGetMonthlyCardReward : ReplyGetMonthlyCardRewardRT
    {
        protected override void Invoke(uint p1, uint p2)
        {
            var info = SingletonBase<PlayerData>.Instance.Info;
            // The daily reward time is stored only on success, but the event always fires with the
            // result code so listeners can handle failure.
            if (p1 == 0)
            {
                info.MonthCardGemDailyTime = (int)p2;
            }
            info.Event.Dispatch(InfoEventType.ReplyGetMonthlyCardReward, new InfoEvent(p1));
        }
    }
}
