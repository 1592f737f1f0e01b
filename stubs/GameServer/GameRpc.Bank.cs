using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SolbeNix;

namespace GameServer
{
    /// <summary>
    /// Answers to the bank's calls (World.Bank keeps the transfers): the transfers waiting for the
    /// player and its frozen gold, sending gold, taking or declining a transfer, the transfer and credit histories, a
    /// payee's credit and the payee list. Each answer leads with its RpcReplyCode; the other side of a
    /// transfer, when logged in, is told at once.
    /// </summary>
    public sealed partial class GameRpc
    {
        // client -> server
        const int BankGetCredit = 1660649586;
        const int BankGetCreditHistory = 596361929;
        const int BankGetTransferHistory = 1596432834;
        const int BankGetTransferList = -1156572932;
        const int BankGetTransferPayeeList = -1529105003;
        const int BankTransfer = 980684938;
        const int BankUpdateTransfer = -1318201497;
        const int BankUpdateTransferPayeeList = 848490614;

        // server -> client
        const int PlayerBankClientCmd = 2137136798;
        const int ReplyBankGetCredit = -1228101653;
        const int ReplyBankGetCreditHistory = -112881936;
        const int ReplyBankGetTransferHistory = 784988941;
        const int ReplyBankGetTransferList = 367325591;
        const int ReplyBankGetTransferPayeeList = 1661450000;
        const int ReplyBankTransfer = -1234998295;
        const int ReplyBankTransferHistoryUpdated = 1322159245;
        const int ReplyBankUpdateTransfer = -1796278641;

        // PlayerBankClientCmd: the transfers waiting for the player
        const uint BankWaitingTransfers = 1;

        bool AnswerBank(rpc.Rpc r)
        {
            BankBook bank = _conn.Server.World.Bank;
            switch (r.index)
            {
                case BankGetTransferList:
                    {
                        var reply = new rpc.Rpc { index = ReplyBankGetTransferList };
                        Args.PushSInt32(reply, 0);
                        Args.PushString(reply, BankBook.Json(bank.Waiting(P)));
                        Args.PushString(reply, JsonConvert.SerializeObject(bank.Frozen(P)));
                        Args.PushSInt32(reply, bank.TransferredToday(P));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case BankGetCredit:
                    {
                        Player payee = ByNickname(Args.PopString(r, 0));
                        int result = payee == null ? Game.Project.Player.Bank.RpcReplyCode.NICKNAME_NOT_FOUND : 0;
                        // the result, the credit type (none: the client shows the number) and the credit of the asker and of the payee
                        var reply = new rpc.Rpc { index = ReplyBankGetCredit };
                        Args.PushSInt32(reply, result);
                        Args.PushSInt32(reply, Game.Project.Data.CreditType.None);
                        Args.PushSInt32(reply, bank.Credit(P));
                        Args.PushSInt32(reply, payee == null ? 0 : bank.Credit(payee));
                        _conn.SendRpc(reply);
                        Console.WriteLine("bank: {0} asks the credit of '{1}': {2}", P.Nickname, Args.PopString(r, 0), result == 0 ? "found" : "error " + result);
                    }
                    return true;

                case BankTransfer:
                    {
                        string name = Args.PopString(r, 0);
                        int amount = RpcUtil.pop_sint32(r, 0);
                        Player payee = ByNickname(name);
                        BankBook.Transfer made;
                        int result = bank.Send(P, payee, amount, out made);
                        if (made != null)
                        {
                            // the gold first: the page of the transfer made shows the gold before it as the gold now plus the amount
                            _conn.SendRpc(Money(0));
                        }
                        var reply = new rpc.Rpc { index = ReplyBankTransfer };
                        Args.PushSInt32(reply, result);
                        Args.PushString(reply, made == null ? "{}" : BankBook.Json(new[] { made }));
                        _conn.SendRpc(reply);
                        if (made == null)
                        {
                            Console.WriteLine("bank: {0} sends {1} to '{2}': error {3}", P.Nickname, amount, name, result);
                            break;
                        }
                        Console.WriteLine("bank: {0} sends {1} (fee {2}) to {3}: transfer {4}, {0} has {5} left", P.Nickname, amount, made.Fee, payee.Nickname, made.Uid, P.Gold);
                        Connection other = _conn.Server.OtherConnectionOf(payee, _conn);
                        if (other != null)
                        {
                            var waiting = new rpc.Rpc { index = PlayerBankClientCmd };
                            Args.PushUInt32(waiting, BankWaitingTransfers);
                            Args.PushUInt32(waiting, 0);
                            Args.PushString(waiting, BankBook.Json(bank.Waiting(payee)));
                            other.SendRpc(waiting);
                            other.SendRpc(new rpc.Rpc { index = ReplyBankTransferHistoryUpdated });
                        }
                    }
                    return true;

                case BankUpdateTransfer:
                    {
                        string uid = Args.PopString(r, 0);
                        int status = RpcUtil.pop_sint32(r, 0);
                        BankBook.Transfer settled;
                        int result = bank.Settle(P, uid, status, out settled);
                        if (result == 0)
                        {
                            _conn.SendRpc(Money(0));
                        }
                        var reply = new rpc.Rpc { index = ReplyBankUpdateTransfer };
                        Args.PushSInt32(reply, result);
                        Args.PushString(reply, result == 0 ? BankBook.Json(new[] { settled }) : "{}");
                        _conn.SendRpc(reply);
                        if (result != 0)
                        {
                            Console.WriteLine("bank: {0} sets transfer {1} to status {2}: error {3}", P.Nickname, uid, status, result);
                            break;
                        }
                        Console.WriteLine("bank: {0} {1} transfer {2} of {3}: {0} has {4}, {3} has {5}", P.Nickname,
                            settled.Status == Game.Project.Definition.BankDefine.TransferStatus.Accepted ? "takes" : "declines", uid, settled.Payer.Nickname, P.Gold, settled.Payer.Gold);
                        Connection other = _conn.Server.OtherConnectionOf(settled.Payer, _conn);
                        if (other != null)
                        {
                            other.SendRpc(new GameRpc(other).Money(0));
                            other.SendRpc(new rpc.Rpc { index = ReplyBankTransferHistoryUpdated });
                        }
                    }
                    return true;

                case BankGetTransferHistory:
                    {
                        var reply = new rpc.Rpc { index = ReplyBankGetTransferHistory };
                        Args.PushSInt32(reply, 0);
                        Args.PushString(reply, BankBook.Json(bank.History(P)));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case BankGetCreditHistory:
                    {
                        Player whose = _conn.Server.World.ByAuid(Args.PopString(r, 0));
                        var reply = new rpc.Rpc { index = ReplyBankGetCreditHistory };
                        Args.PushSInt32(reply, whose == null ? Game.Project.Player.Bank.RpcReplyCode.QUERY_UID_FAIL : 0);
                        Args.PushString(reply, whose == null ? "[]" : bank.CreditHistory(whose).ToString(Formatting.None));
                        // the credit of the player whose history it is: its type (none: the client shows the number) and the credit
                        Args.PushSInt32(reply, Game.Project.Data.CreditType.None);
                        Args.PushSInt32(reply, whose == null ? 0 : bank.Credit(whose));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case BankGetTransferPayeeList:
                    {
                        var reply = new rpc.Rpc { index = ReplyBankGetTransferPayeeList };
                        Args.PushSInt32(reply, 0);
                        Args.PushString(reply, JsonConvert.SerializeObject(bank.Payees(P)));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case BankUpdateTransferPayeeList:
                    {
                        // the names the player deleted from the payee list
                        var deleted = JsonConvert.DeserializeObject<List<string>>(Args.PopString(r, 0)) ?? new List<string>();
                        bank.RemovePayees(P, deleted);
                        Console.WriteLine("bank: {0} deletes payees {1}", P.Nickname, string.Join(", ", deleted));
                    }
                    return true;
            }
            return false;
        }

        /// <summary>The player of that nickname (any case), or null.</summary>
        Player ByNickname(string name)
        {
            return _conn.Server.World.AllPlayers().Find(p => !string.IsNullOrEmpty(p.Nickname) && string.Equals(p.Nickname, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
