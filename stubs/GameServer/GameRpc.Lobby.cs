/*
 * Answers the ranking call by reading its command number and JSON string, then replying with the
 * command plus one and Ranking's result as compact JSON; any other index returns false.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Answers to the lobby's calls: rankings (players ranked by their gold).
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

        static uint Today
        {
            get { return World.Now - World.Now % 86400; }
        }

        bool AnswerMore(rpc.Rpc r)
        {
            switch (r.index)
            {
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
