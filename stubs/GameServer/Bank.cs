// Stand-in game server's bank (not the game's real server): gold sent from one player to another, kept in
// memory. A transfer takes the gold from the payer at once and waits for the payee, who takes it (less the
// fee) or declines it (the gold goes back). The limits are the game's own: BankDefine's least amount and
// least balance left, define_value's most per transfer, and the VIP design table's daily quota and fee rate.
// Each taken transfer is a credit record of both players and adds one to their credit. The gold a payee takes
// stays frozen for a while: it can be played but not sent on (the bank shows the gold less the frozen).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Project.Player.Bank;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed class BankBook
    {
        /// <summary>How long a transfer waits for its payee (the stand-in's choice: one day).</summary>
        public const uint TransferSeconds = 86400;

        /// <summary>How long the gold taken from a transfer stays frozen (the stand-in's choice: one day).</summary>
        public const uint FrozenSeconds = 86400;

        public sealed class Transfer
        {
            public string Uid;
            public Player Payer;
            public Player Payee;
            public int Amount;
            public int Fee;
            public uint CreateTime;
            public uint Deadline;
            public BankDefine.TransferStatus Status;
            public int PayerRemainingMoney;
        }

        /// <summary>A player's side of the bank.</summary>
        sealed class Account
        {
            public readonly List<string> Payees = new List<string>();
            public readonly JArray CreditHistory = new JArray();
            public readonly List<ServerFrozenProperty> Frozen = new List<ServerFrozenProperty>();
            public int Credit;
            public uint Day;
            public int TransferredToday;
        }

        readonly object _lock = new object();
        readonly List<Transfer> _transfers = new List<Transfer>();
        readonly Dictionary<Player, Account> _accounts = new Dictionary<Player, Account>();
        int _nextUid = 1;

        Account Of(Player p)
        {
            Account a;
            if (!_accounts.TryGetValue(p, out a))
            {
                a = new Account();
                _accounts[p] = a;
            }
            if (a.Day != Today)
            {
                a.Day = Today;
                a.TransferredToday = 0;
            }
            return a;
        }

        static uint Today
        {
            get { return World.Now - World.Now % 86400; }
        }

        /// <summary>A VIP rank's row of the VIP table (row id = rank + 1, as VipDesignTable reads it).</summary>
        int Vip(uint rank, string field)
        {
            return Design.Int(Design.Row("vip", rank + 1), field);
        }

        int TransferAmountMax
        {
            get
            {
                return Design.Int(Design.Row("define_value", 80), "value");
            }
        }

        public int TransferredToday(Player p)
        {
            lock (_lock)
            {
                return Of(p).TransferredToday;
            }
        }

        public int Credit(Player p)
        {
            lock (_lock)
            {
                return Of(p).Credit;
            }
        }

        public List<string> Payees(Player p)
        {
            lock (_lock)
            {
                return new List<string>(Of(p).Payees);
            }
        }

        public void RemovePayees(Player p, IEnumerable<string> names)
        {
            lock (_lock)
            {
                Of(p).Payees.RemoveAll(n => names.Contains(n, StringComparer.OrdinalIgnoreCase));
            }
        }

        public JArray CreditHistory(Player p)
        {
            lock (_lock)
            {
                return (JArray)Of(p).CreditHistory.DeepClone();
            }
        }

        /// <summary>The player's gold still frozen, each amount with the time it is free.</summary>
        public List<ServerFrozenProperty> Frozen(Player p)
        {
            lock (_lock)
            {
                Account a = Of(p);
                a.Frozen.RemoveAll(f => f.expired_time <= World.Now);
                return new List<ServerFrozenProperty>(a.Frozen);
            }
        }

        /// <summary>The transfers waiting for the player to take or decline.</summary>
        public List<Transfer> Waiting(Player payee)
        {
            lock (_lock)
            {
                return _transfers.Where(t => t.Payee == payee && t.Status == BankDefine.TransferStatus.Created).ToList();
            }
        }

        /// <summary>Every transfer the player sent or was sent.</summary>
        public List<Transfer> History(Player p)
        {
            lock (_lock)
            {
                return _transfers.Where(t => t.Payer == p || t.Payee == p).ToList();
            }
        }

        /// <summary>
        /// Sends amount of the payer's gold to payee: a RpcReplyCode, and the transfer made when it is
        /// SUCCESS.
        /// </summary>
        public int Send(Player payer, Player payee, int amount, out Transfer made)
        {
            made = null;
            lock (_lock)
            {
                Account a = Of(payer);
                int quota = Vip(payer.VipRank, "xfer_max");
                if (payee == null)
                {
                    return RpcReplyCode.NICKNAME_NOT_FOUND;
                }
                if (payee == payer)
                {
                    return RpcReplyCode.CANNOT_TRANSFER_TO_SELF;
                }
                if (payer.VipRank == 0)
                {
                    return RpcReplyCode.NOT_VIP;
                }
                if (amount < BankDefine.TransferAmountMin)
                {
                    return RpcReplyCode.TRANSFER_AMOUNT_MIN_ERROR;
                }
                if (amount > TransferAmountMax)
                {
                    return RpcReplyCode.EXCEED_MAX_TRANSFER_AMOUNT;
                }
                if (quota >= 0 && a.TransferredToday + amount > quota * 10000)
                {
                    return RpcReplyCode.TRANSFER_QUOTA_NOT_ENOUGH;
                }
                if (payer.Gold < amount)
                {
                    return RpcReplyCode.MONEY_NOT_ENOUGH;
                }
                if (payer.Gold - Frozen(payer).Sum(f => f.amount) < amount)
                {
                    return RpcReplyCode.AVAILABLE_BALANCE_NOT_ENOUGH;
                }
                if (payer.Gold - amount < BankDefine.TransferRemainingBalanceMin)
                {
                    return RpcReplyCode.REMAINING_BALANCE_MIN_ERROR;
                }

                payer.Gold -= amount;
                a.TransferredToday += amount;
                a.Payees.RemoveAll(n => string.Equals(n, payee.Nickname, StringComparison.OrdinalIgnoreCase));
                a.Payees.Add(payee.Nickname);
                made = new Transfer
                {
                    Uid = (_nextUid++).ToString(),
                    Payer = payer,
                    Payee = payee,
                    Amount = amount,
                    Fee = amount * Vip(payer.VipRank, "fee_rate") / 100,
                    CreateTime = World.Now,
                    Deadline = World.Now + TransferSeconds,
                    Status = BankDefine.TransferStatus.Created,
                    PayerRemainingMoney = (int)payer.Gold,
                };
                _transfers.Add(made);
                return RpcReplyCode.SUCCESS;
            }
        }

        /// <summary>
        /// The payee takes (Accepted) or declines (Declined) a waiting transfer: a RpcReplyCode, and the
        /// transfer when it is SUCCESS.
        /// </summary>
        public int Settle(Player payee, string uid, int status, out Transfer settled)
        {
            lock (_lock)
            {
                settled = _transfers.Find(t => t.Uid == uid);
                if (settled == null || settled.Payee != payee || settled.Status != BankDefine.TransferStatus.Created || World.Now > settled.Deadline
                    || (status != (int)BankDefine.TransferStatus.Accepted && status != (int)BankDefine.TransferStatus.Declined))
                {
                    return RpcReplyCode.TRANSFER_STATUS_INVALID;
                }
                settled.Status = (BankDefine.TransferStatus)status;
                if (settled.Status == BankDefine.TransferStatus.Declined)
                {
                    settled.Payer.Gold += settled.Amount;
                    return RpcReplyCode.SUCCESS;
                }
                payee.Gold += settled.Amount - settled.Fee;
                Account payer = Of(settled.Payer);
                Account taker = Of(payee);
                taker.Frozen.Add(new ServerFrozenProperty { amount = settled.Amount - settled.Fee, expired_time = (int)(World.Now + FrozenSeconds) });
                payer.Credit++;
                taker.Credit++;
                var credit = new JObject { ["type"] = CreditType.None, ["payer"] = payer.Credit, ["payee"] = taker.Credit };
                payer.CreditHistory.Add(new JObject
                {
                    ["name"] = payee.Nickname, ["time"] = World.Now, ["action"] = ActionType.Transfer, ["money"] = settled.Amount, ["credit"] = credit,
                });
                taker.CreditHistory.Add(new JObject
                {
                    ["name"] = settled.Payer.Nickname, ["time"] = World.Now, ["action"] = ActionType.AcceptTransfer, ["money"] = settled.Amount - settled.Fee, ["credit"] = credit.DeepClone(),
                });
                return RpcReplyCode.SUCCESS;
            }
        }

        /// <summary>Transfers as the client reads them: {"uid": ServerTransferInfo}.</summary>
        public static string Json(IEnumerable<Transfer> transfers)
        {
            var o = new JObject();
            foreach (Transfer t in transfers)
            {
                o[t.Uid] = new JObject
                {
                    ["uid"] = t.Uid,
                    ["amount"] = t.Amount,
                    ["fee"] = t.Fee,
                    ["create_time"] = t.CreateTime,
                    ["deadline"] = t.Deadline,
                    ["status"] = (int)t.Status,
                    ["payer_name"] = t.Payer.Nickname,
                    ["payer_uid"] = t.Payer.Auid,
                    ["payee_name"] = t.Payee.Nickname,
                    ["payee_uid"] = t.Payee.Auid,
                    ["payer_remaining_money"] = t.PayerRemainingMoney,
                };
            }
            return o.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
