/*
 * Handles bank replies with the same build/Invoke split as the other rpc classes. Each handler
 * compares its sint32 result with RpcReplyCode.SUCCESS before touching the BankData of the
 * PlayerData singleton. Most then dispatch a BankEvent carrying the result, and sometimes extra
 * values, through BankRpc.Dispatch. Transfer lists are decoded by ParseTransfers into
 * TransferInfoData keyed by uid. Some replies only set TransferHistoryUpdated instead of storing
 * history, which leaves the history marked for refresh.
 */
namespace SolbeNix
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Data;
    using Game.Project.Definition;
    using Game.Project.Player.Bank;

    /// <summary>
    /// Bank replies: sint32[0] is the RpcReplyCode result of each; lists travel as JSON
    /// (transfers: {"uid": ServerTransferInfo}, frozen money: [ServerFrozenProperty], credit
    /// history: [CreditRecord.JsonCreditRecord], payees: ["name"]).
    /// </summary>
    static class BankRpc
    {
        public static BankData Bank
        {
            get { return SingletonBase<PlayerData>.Instance.Bank; }
        }

        /// <summary>
        /// Null, "" or "[]" return an empty dictionary. Otherwise each ServerTransferInfo is copied
        /// field by field into TransferInfoData under its JSON key.
        /// </summary>
        public static Dictionary<string, TransferInfoData> ParseTransfers(string json)
        {
            var dict = new Dictionary<string, TransferInfoData>();
            if (string.IsNullOrEmpty(json) || json == "[]")
            {
                return dict;
            }
            foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, ServerTransferInfo>>(json))
            {
                var s = kv.Value;
                // Uid falls back to the key when the record's own uid is empty: {"t1":{"uid":""}}
                // gives Uid "t1".
                dict[kv.Key] = new TransferInfoData
                {
                    Uid = string.IsNullOrEmpty(s.uid) ? kv.Key : s.uid,
                    PayeeUid = s.payee_uid,
                    PayerUid = s.payer_uid,
                    PayeeName = s.payee_name,
                    PayerName = s.payer_name,
                    PayerRemainingMoney = s.payer_remaining_money,
                    Status = (BankDefine.TransferStatus)s.status,
                    Amount = s.amount,
                    Fee = s.fee,
                    CreateTime = s.create_time,
                    Deadline = s.deadline,
                };
            }
            return dict;
        }

        /// <summary>
        /// All extra values travel in one BankEvent. Dispatch(ReplyGetCredit, p1, p2, p3, p4) wraps
        /// four boxed ints.
        /// </summary>
        public static void Dispatch(int eventType, params object[] args)
        {
            Bank.Event.Dispatch(eventType, new BankEvent(args));
        }
    }

    /// <summary>
    /// sint32[0] = result, string[0] = the transfer made ({"uid": ServerTransferInfo}).
    /// </summary>
    public class ReplyBankTransferRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            // sint32 and string slots are indexed separately, so both start at 0.
            int p1 = RpcUtil.pop_sint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(int p1, string p2)
        {
        }
    }

    public sealed class ReplyBankTransfer : ReplyBankTransferRT
    {
        protected override void Invoke(int p1, string p2)
        {
            // On success the transfer payload p2 is not parsed; the history is only flagged as
            // updated.
            if (p1 == RpcReplyCode.SUCCESS)
            {
                BankRpc.Bank.TransferHistoryUpdated = true;
            }
            // The event fires on failure too, so listeners receive the result code either way.
            BankRpc.Dispatch(BankEventType.ReplyTransfer, p1);
        }
    }

    /// <summary>
    /// sint32[0] = result, string[0] = transfer history {"uid": ServerTransferInfo}.
    /// </summary>
    public class ReplyBankGetTransferHistoryRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            int p1 = RpcUtil.pop_sint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(int p1, string p2)
        {
        }
    }

    public sealed class ReplyBankGetTransferHistory : ReplyBankGetTransferHistoryRT
    {
        protected override void Invoke(int p1, string p2)
        {
            if (p1 == RpcReplyCode.SUCCESS)
            {
                // History is replaced only on success; a failed reply keeps the old history.
                BankRpc.Bank.SetHistoryData(BankRpc.ParseTransfers(p2));
            }
            BankRpc.Dispatch(BankEventType.ReplyTransferHistory, p1);
        }
    }

    /// <summary>
    /// sint32[0] = result, string[0] = transfers waiting {"uid": ServerTransferInfo}, string[1] =
    /// frozen money [ServerFrozenProperty], sint32[1] = amount transferred today.
    /// </summary>
    public class ReplyBankGetTransferListRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            int p1 = RpcUtil.pop_sint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            string p3 = RpcUtil.pop_string(r, 1);
            // The day's total is the second sint32 slot, after the result.
            int p4 = RpcUtil.pop_sint32(r, 1);
            return () => this.Invoke(p1, p2, p3, p4);
        }

        protected virtual void Invoke(int p1, string p2, string p3, int p4)
        {
        }
    }

    public sealed class ReplyBankGetTransferList : ReplyBankGetTransferListRT
    {
        protected override void Invoke(int p1, string p2, string p3, int p4)
        {
            if (p1 == RpcReplyCode.SUCCESS)
            {
                // The waiting transfers are replaced wholesale by the parsed list.
                BankRpc.Bank.SetTarnsferData(BankRpc.ParseTransfers(p2));
                var frozen = new List<FrozenPropertyData>();
                // Null, "" or "[]" give an empty list, so SetFrozenProperties then holds no frozen
                // money.
                if (!string.IsNullOrEmpty(p3) && p3 != "[]")
                {
                    foreach (var f in JsonConvert.DeserializeObject<List<ServerFrozenProperty>>(p3))
                    {
                        frozen.Add(new FrozenPropertyData { Amount = f.amount, ExpiredTime = f.expired_time });
                    }
                }
                BankRpc.Bank.SetFrozenProperties(frozen);
                BankRpc.Bank.SetTransferredAmount(p4);
            }
            BankRpc.Dispatch(BankEventType.ReplyGetTransferList, p1);
        }
    }

    /// <summary>
    /// sint32[0] = result, string[0] = the updated transfers {"uid": ServerTransferInfo}.
    /// </summary>
    public class ReplyBankUpdateTransferRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            int p1 = RpcUtil.pop_sint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(int p1, string p2)
        {
        }
    }

    public sealed class ReplyBankUpdateTransfer : ReplyBankUpdateTransferRT
    {
        protected override void Invoke(int p1, string p2)
        {
            if (p1 == RpcReplyCode.SUCCESS)
            {
                // Each transfer in the reply is checked by status.
                foreach (var kv in BankRpc.ParseTransfers(p2))
                {
                    // settled transfers leave the waiting list
                    if (kv.Value.Status != BankDefine.TransferStatus.Created)
                    {
                        // Removal is by the JSON key. That key equals the Uid unless the record
                        // carried a different non-empty uid.
                        BankRpc.Bank.ReomveTransferListByUid(kv.Key);
                    }
                }
                // Flags the history so it is treated as updated after any successful change.
                BankRpc.Bank.TransferHistoryUpdated = true;
            }
            BankRpc.Dispatch(BankEventType.ReplyUpdateTransfer, p1);
        }
    }

    /// <summary>
    /// sint32[0] = result, [1] = credit level, [2] = credit remaining, [3] = days to expiry.
    /// </summary>
    public class ReplyBankGetCreditRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            int p1 = RpcUtil.pop_sint32(r, 0);
            int p2 = RpcUtil.pop_sint32(r, 1);
            int p3 = RpcUtil.pop_sint32(r, 2);
            int p4 = RpcUtil.pop_sint32(r, 3);
            return () => this.Invoke(p1, p2, p3, p4);
        }

        protected virtual void Invoke(int p1, int p2, int p3, int p4)
        {
        }
    }

    public sealed class ReplyBankGetCredit : ReplyBankGetCreditRT
    {
        protected override void Invoke(int p1, int p2, int p3, int p4)
        {
            // Nothing is stored; all four values go to listeners, even when p1 is a failure.
            BankRpc.Dispatch(BankEventType.ReplyGetCredit, p1, p2, p3, p4);
        }
    }

    /// <summary>
    /// sint32[0] = result, string[0] = records [CreditRecord.JsonCreditRecord], sint32[1] = the
    /// player's credit type, sint32[2] = the player's credit.
    /// </summary>
    public class ReplyBankGetCreditHistoryRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            int p1 = RpcUtil.pop_sint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            int p3 = RpcUtil.pop_sint32(r, 1);
            int p4 = RpcUtil.pop_sint32(r, 2);
            return () => this.Invoke(p1, p2, p3, p4);
        }

        protected virtual void Invoke(int p1, string p2, int p3, int p4)
        {
        }
    }

    public sealed class ReplyBankGetCreditHistory : ReplyBankGetCreditHistoryRT
    {
        protected override void Invoke(int p1, string p2, int p3, int p4)
        {
            if (p1 == RpcReplyCode.SUCCESS)
            {
                var list = new List<CreditRecord>();
                if (!string.IsNullOrEmpty(p2) && p2 != "[]")
                {
                    // Each JSON record is converted through the CreditRecord constructor.
                    foreach (var rec in JsonConvert.DeserializeObject<List<CreditRecord.JsonCreditRecord>>(p2))
                    {
                        list.Add(new CreditRecord(rec));
                    }
                }
                BankRpc.Bank.SetCreditHistory(list);
                // The credit type and credit are stored, with 0 passed as the third value.
                BankRpc.Bank.SearchedCredit.Update(p3, p4, 0);
            }
            BankRpc.Dispatch(BankEventType.ReplyBankGetCreditHistory, p1);
        }
    }

    /// <summary>
    /// sint32[0] = result, string[0] = payee names ["name"].
    /// </summary>
    public class ReplyBankGetTransferPayeeListRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            int p1 = RpcUtil.pop_sint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(int p1, string p2)
        {
        }
    }

    public sealed class ReplyBankGetTransferPayeeList : ReplyBankGetTransferPayeeListRT
    {
        protected override void Invoke(int p1, string p2)
        {
            if (p1 == RpcReplyCode.SUCCESS)
            {
                // Null, "" or "[]" give a new empty list instead of deserializing.
                var names = string.IsNullOrEmpty(p2) || p2 == "[]" ? new List<string>() : JsonConvert.DeserializeObject<List<string>>(p2);
                BankRpc.Bank.SetPayeeList(names);
                // The modified flag is cleared only after the list has been replaced.
                BankRpc.Bank.SetPayeeListModifiedFlag(false);
            }
        }
    }

    /// <summary>
    /// A transfer to or from the player changed: no arguments; the title bar shows the reminder.
    /// </summary>
    public class ReplyBankTransferHistoryUpdatedRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            // The message carries no arguments, so nothing is popped.
            return () => this.Invoke();
        }

        protected virtual void Invoke()
        {
        }
    }

    public sealed class ReplyBankTransferHistoryUpdated : ReplyBankTransferHistoryUpdatedRT
    {
        protected override void Invoke()
        {
            // Only sets the flag; no event is dispatched here.
            BankRpc.Bank.TransferHistoryUpdated = true;
        }
    }

    /// <summary>
    /// Bank notice: uint32[0] = command (1 = transfers waiting, string[0] {"uid": ServerTransferInfo};
    /// 2 = amount transferred today, uint32[1]).
    /// </summary>
    public class PlayerBankClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            // p2 and p3 are popped for every command, though each command uses only one of them.
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            string p3 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, string p3)
        {
        }
    }

    public sealed class PlayerBankClientCmd : PlayerBankClientCmdRT
    {
        protected override void Invoke(uint p1, uint p2, string p3)
        {
            // Command 1 replaces the waiting transfers from p3, command 2 stores p2, and any other
            // value is only logged.
            switch (p1)
            {
                case 1:
                    BankRpc.Bank.SetTarnsferData(BankRpc.ParseTransfers(p3));
                    break;
                case 2:
                    // uint is cast to int; in unchecked code a value above int.MaxValue wraps to a
                    // negative number.
                    BankRpc.Bank.SetTransferredAmount((int)p2);
                    break;
                default:
                    TitanUtil.Log.Warn("PlayerBankClientCmd: no process for cmd {0}", p1);
                    break;
            }
        }
    }
}
