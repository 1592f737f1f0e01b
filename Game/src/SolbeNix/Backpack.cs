/*
 * Handles server replies and pushes for the backpack. Each *RT class's build pops its arguments
 * from the rpc message straight away and returns a closure that runs Invoke later. The sealed
 * subclasses override Invoke to update the backpack or composite data of the shared PlayerData
 * singleton, then dispatch a BackpackEvent so listeners refresh. Item lists are decoded through
 * BackpackRpc.ParseItems. An error code of 0 gates changes to stored state, but the events are
 * dispatched either way so the UI can report failures.
 */
namespace SolbeNix
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player.Backpack;
    using Game.Project.Data;

    /// <summary>
    /// Backpack replies and pushes. Item lists travel as JSON objects {"itemId": amount}; results as
    /// uint32 slots (error code first, 0 = done).
    /// </summary>
    static class BackpackRpc
    {
        /// <summary>
        /// Null, "" or "[]" return an empty dictionary without deserializing, because a JSON array
        /// cannot be read as a dictionary. Otherwise {"1001":3} yields one entry, 1001 →
        /// ItemDetail(1001, 3).
        /// </summary>
        public static Dictionary<uint, ItemDetail> ParseItems(string json)
        {
            var dict = new Dictionary<uint, ItemDetail>();
            if (string.IsNullOrEmpty(json) || json == "[]")
            {
                return dict;
            }
            foreach (var kv in JsonConvert.DeserializeObject<Dictionary<uint, uint>>(json))
            {
                dict[kv.Key] = new ItemDetail(kv.Key, kv.Value);
            }
            return dict;
        }

        /// <summary>
        /// Read on every access, so it always resolves through the current PlayerData singleton.
        /// </summary>
        public static BackpackData Backpack
        {
            get { return SingletonBase<PlayerData>.Instance.Backpack; }
        }
    }

    /// <summary>
    /// uint32[0] = capacity, string[0] = items {"itemId": amount}.
    /// </summary>
    public class ReplyItemListRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            // uint32 and string slots are numbered separately, so both pops use index 0.
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            // The values are captured now; the handler runs only when the returned action is
            // invoked.
            return () => this.Invoke(p1, p2);
        }

        /// <summary>
        /// The empty base lets the RT class stand alone with no handling.
        /// </summary>
        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class ReplyItemList : ReplyItemListRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            var backpack = BackpackRpc.Backpack;
            // Capacity and items are both stored before the event, so listeners see a consistent
            // backpack.
            backpack.Capacity = p1;
            backpack.SetData(BackpackRpc.ParseItems(p2));
            backpack.Event.Dispatch(BackpackEventType.ReplyItemList, new BackpackEvent());
        }
    }

    /// <summary>
    /// The whole backpack again after a server-side reset: string[0] = items {"itemId": amount}.
    /// </summary>
    public class ResetItemRpcRT : ClientRpcRTBase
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

    public sealed class ResetItemRpc : ResetItemRpcRT
    {
        protected override void Invoke(string p1)
        {
            var backpack = BackpackRpc.Backpack;
            // Capacity is left as it was. The same ReplyItemList event type is raised, so the same
            // listeners refresh.
            backpack.SetData(BackpackRpc.ParseItems(p1));
            backpack.Event.Dispatch(BackpackEventType.ReplyItemList, new BackpackEvent());
        }
    }

    /// <summary>
    /// uint32[0] = error, [1] = item id, [2] = amount sold, [3] = item got for it, [4] = amount got.
    /// </summary>
    public class ReplyItemSellRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            uint p4 = RpcUtil.pop_uint32(r, 3);
            uint p5 = RpcUtil.pop_uint32(r, 4);
            return () => this.Invoke(p1, p2, p3, p4, p5);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3, uint p4, uint p5)
        {
        }
    }

    public sealed class ReplyItemSell : ReplyItemSellRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3, uint p4, uint p5)
        {
            // The sold amount is removed only on success. The event below fires in both cases,
            // carrying the error code.
            if (p1 == 0)
            {
                BackpackRpc.Backpack.DeleteItem(new ItemDetail(p2, p3));
            }
            // the panel shows what the sale brought
            BackpackRpc.Backpack.Event.Dispatch(BackpackEventType.ReplyItemSell, new BackpackEvent(p1, p4, p5));
        }
    }

    /// <summary>
    /// uint32[0] = error, [1] = item id, [2] = amount used, string[0] = items got {"itemId": amount}
    /// (pushed into the backpack on their own).
    /// </summary>
    public class ReplyItemUseRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            string p4 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2, p3, p4);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3, string p4)
        {
        }
    }

    public sealed class ReplyItemUse : ReplyItemUseRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3, string p4)
        {
            if (p1 == 0)
            {
                BackpackRpc.Backpack.DeleteItem(new ItemDetail(p2, p3));
            }
            // The items got are parsed even when p1 is non-zero. An empty or "[]" string gives an
            // empty list.
            var got = new List<ItemDetail>(BackpackRpc.ParseItems(p4).Values);
            // The used item is passed in the event whether or not it was deleted.
            BackpackRpc.Backpack.Event.Dispatch(BackpackEventType.ReplyItemUse, new BackpackEvent(p1, new ItemDetail(p2, p3), got));
        }
    }

    /// <summary>
    /// uint32[0] = error, [1] = new capacity.
    /// </summary>
    public class ReplyBackpackExtendsRT : ClientRpcRTBase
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

    public sealed class ReplyBackpackExtends : ReplyBackpackExtendsRT
    {
        protected override void Invoke(uint p1, uint p2)
        {
            if (p1 == 0)
            {
                // Capacity changes only on success, but the event carries p2 in both cases.
                BackpackRpc.Backpack.Capacity = p2;
            }
            BackpackRpc.Backpack.Event.Dispatch(BackpackEventType.ReplyBackpackExtends, new BackpackEvent(p1, p2));
        }
    }

    /// <summary>
    /// An item was added (mail, reward): uint32[0] = item id, [1] = amount.
    /// </summary>
    public class NotifyItemAddRT : ClientRpcRTBase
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

    public sealed class NotifyItemAdd : NotifyItemAddRT
    {
        protected override void Invoke(uint p1, uint p2)
        {
            // AddItem and the event each get their own ItemDetail built from the same two values.
            BackpackRpc.Backpack.AddItem(new ItemDetail(p1, p2));
            BackpackRpc.Backpack.Event.Dispatch(BackpackEventType.NotifyItemAdd, new BackpackEvent(new ItemDetail(p1, p2)));
        }
    }

    /// <summary>
    /// uint32[0] = error, [1] = item made, [2] = amount; the backpack after it comes first (ReplyItemList).
    /// </summary>
    public class ReplyItemCompositeRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3)
        {
        }
    }

    public sealed class ReplyItemComposite : ReplyItemCompositeRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3)
        {
            // Only dispatches; no backpack or composite state is changed here.
            BackpackRpc.Backpack.Event.Dispatch(BackpackEventType.ReplyItemComposite, new BackpackEvent(p1, p2, p3));
        }
    }

    /// <summary>
    /// string[0] = composites {"id": {"end": end time stamp, "item": item made, "amount": amount made,
    /// "materials": {"itemId": amount}}}; answered like the item list (the backpack's ReplyItemList).
    /// </summary>
    public class ReplyItemCompositeListRT : ClientRpcRTBase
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

    public sealed class ReplyItemCompositeList : ReplyItemCompositeListRT
    {
        /// <summary>
        /// Mirrors one composite value of the JSON; the field names match its keys. A key missing
        /// from the JSON keeps the default shown (0 or null).
        /// </summary>
        class Entry
        {
            public int end = 0;
            public uint item = 0;
            public uint amount = 0;
            public Dictionary<uint, uint> materials = null;
        }

        protected override void Invoke(string p1)
        {
            // An empty or "[]" string leaves dict empty, so SetData below receives no composites.
            var dict = new Dictionary<uint, ItemCompositeData>();
            if (!string.IsNullOrEmpty(p1) && p1 != "[]")
            {
                foreach (var kv in JsonConvert.DeserializeObject<Dictionary<uint, Entry>>(p1))
                {
                    var data = new ItemCompositeData();
                    data.ID = kv.Key;
                    data.EndTimeStamp = kv.Value.end;
                    data.ItemData = new ItemDetail(kv.Value.item, kv.Value.amount);
                    // A composite sent without "materials" leaves the field null and gets no
                    // material items.
                    if (kv.Value.materials != null)
                    {
                        foreach (var m in kv.Value.materials)
                        {
                            data.MaterialItemData.Add(new ItemDetail(m.Key, m.Value));
                        }
                    }
                    dict[kv.Key] = data;
                }
            }
            SingletonBase<PlayerData>.Instance.CompositeData.SetData(dict);
            // Raises ReplyItemList rather than a composite-specific type, so item-list listeners
            // refresh.
            BackpackRpc.Backpack.Event.Dispatch(BackpackEventType.ReplyItemList, new BackpackEvent());
        }
    }
}
