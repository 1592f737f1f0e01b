using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Answers to the lobby's calls: backpack, daily reward, bankruptcy relief, VIP reward,
    /// deposit list and rankings (players ranked by their gold).
    /// </summary>
    public sealed partial class GameRpc
    {
        // client -> server
        const int ItemList = -566689968;
        const int GetDailyReward = -1953071021;
        const int GetVipDailyReward = 407458750;
        const int BankruptcyProtect = 2018564375;
        const int DepositList = 1119462232;
        const int RankingServerCmd = 2136282938;
        const int EventSystemRequest = -890879898;

        // server -> client
        const int ReplyItemList = -720967042;
        const int ReplyGetDailyReward = 43097236;
        const int ReplyGetVipDailyReward = -189129972;
        const int ReplyBankruptcyProtect = -1801219675;
        const int ReplyDepositList = -2034355450;
        const int RankingClientCmd = 2130352300;
        const int ReplyEventSystem = -37238086;

        // EventSystemRequest: 1 lists the player's events, 2 claims an event's reward
        const uint EventList = 1;

        const double DailyRewardGold = 500;
        const double BankruptcyLine = 1000;
        const double BankruptcyGold = 3000;
        const uint BankruptcyWait = 4 * 3600;
        const double VipDailyGoldPerRank = 1000;

        static uint Today
        {
            get { return World.Now - World.Now % 86400; }
        }

        bool AnswerMore(rpc.Rpc r)
        {
            switch (r.index)
            {
                case ItemList:
                    {
                        var reply = new rpc.Rpc { index = ReplyItemList };
                        Args.PushUInt32(reply, P.BackpackCapacity);
                        Args.PushString(reply, JsonConvert.SerializeObject(P.Items));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case GetDailyReward:
                    {
                        // one box a day
                        int box = (int)Args.PopUInt32(r, 0);
                        int err = P.LastDailyReward >= Today ? 1 : 0;
                        if (err == 0)
                        {
                            P.LastDailyReward = World.Now;
                            P.DailyRewardCount++;
                            P.Gold += DailyRewardGold;
                            _conn.SendRpc(Money(0));
                        }
                        var reply = new rpc.Rpc { index = ReplyGetDailyReward };
                        Args.PushSInt32(reply, err);
                        Args.PushSInt32(reply, box);
                        Args.PushUInt32(reply, P.DailyRewardCount);
                        Args.PushUInt32(reply, Today + 86400);
                        _conn.SendRpc(reply);
                    }
                    return true;

                case GetVipDailyReward:
                    {
                        // VIP ranks get rank x 1000 gold a day; others nothing (result 1)
                        uint result = P.VipRank > 0 && P.LastDailyReward < Today ? 0u : 1u;
                        double gold = result == 0 ? P.VipRank * VipDailyGoldPerRank : 0;
                        if (result == 0)
                        {
                            P.Gold += gold;
                            _conn.SendRpc(Money(0));
                        }
                        var reply = new rpc.Rpc { index = ReplyGetVipDailyReward };
                        Args.PushUInt32(reply, result);
                        Args.PushUInt32(reply, (uint)gold);
                        _conn.SendRpc(reply);
                    }
                    return true;

                case BankruptcyProtect:
                    {
                        // relief for a player below the line, once every few hours
                        uint result = P.Gold < BankruptcyLine && World.Now >= P.NextBankruptcyProtect ? 0u : 1u;
                        if (result == 0)
                        {
                            P.Gold += BankruptcyGold;
                            P.NextBankruptcyProtect = World.Now + BankruptcyWait;
                            _conn.SendRpc(Money(0));
                        }
                        var reply = new rpc.Rpc { index = ReplyBankruptcyProtect };
                        Args.PushUInt32(reply, result);
                        Args.PushUInt32(reply, P.NextBankruptcyProtect);
                        _conn.SendRpc(reply);
                    }
                    return true;

                case DepositList:
                    {
                        // no store connection: nothing is on sale
                        var reply = new rpc.Rpc { index = ReplyDepositList };
                        Args.PushString(reply, "[]");
                        _conn.SendRpc(reply);
                    }
                    return true;

                case EventSystemRequest:
                    {
                        // the player's events {"id": {"value", "status", "remind", "finish"}}; a
                        // claim counts one more reward taken, refused (1) for an event the player
                        // is not in or has finished
                        uint request = Args.PopUInt32(r, 0);
                        uint result = 0;
                        if (request != EventList)
                        {
                            var ev = P.Events[Args.PopUInt32(r, 1).ToString()] as JObject;
                            if (ev == null || (bool)ev["finish"])
                            {
                                result = 1;
                            }
                            else
                            {
                                ev["status"] = (int)ev["status"] + 1;
                                ev["remind"] = false;
                            }
                        }
                        var reply = new rpc.Rpc { index = ReplyEventSystem };
                        Args.PushUInt32(reply, request);
                        Args.PushUInt32(reply, result);
                        Args.PushString(reply, P.Events.ToString(Formatting.None));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case RankingServerCmd:
                    {
                        int cmd = (int)r.sint32[0].args[0];
                        string json = Args.PopString(r, 0);
                        var reply = new rpc.Rpc { index = RankingClientCmd };
                        Args.PushSInt32(reply, cmd + 1);
                        Args.PushString(reply, Ranking(cmd, json).ToString(Formatting.None));
                        _conn.SendRpc(reply);
                    }
                    return true;
            }
            return false;
        }
    }
}
