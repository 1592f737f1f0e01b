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

        // RankingGameType -> its ranking types (Game.Project.Player.Ranking.RankingType)
        static readonly int[][] RankingTypes = new int[][]
        {
            new int[] { 1, 2, 3 }, new int[] { 4, 5, 6 }, new int[] { 7, 8, 9 }, new int[] { 10, 11, 12 },
        };

        static JObject Entry(Player p, int rank)
        {
            return new JObject
            {
                ["Id"] = p.Auid,
                ["AccId"] = p.Acc,
                ["PlayerUid"] = p.Auid,
                ["Name"] = p.Nickname,
                ["Level"] = p.Level,
                ["Gold"] = (long)p.Gold,
                ["Score"] = (long)p.Gold,
                ["Rank"] = rank,
                ["RoleId"] = p.RoleId,
                ["Online"] = true,
            };
        }

        /// <summary>
        /// The rankings of today: every type ranks the players by their gold.
        /// </summary>
        JObject Ranking(int cmd, string json)
        {
            JObject request = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
            var players = _conn.Server.World.AllPlayers();
            players.Sort((a, b) => b.Gold.CompareTo(a.Gold));
            var answer = new JObject { ["code"] = 0 };
            switch (cmd)
            {
                case 1: // top of every type
                    var top = new JObject();
                    foreach (var types in RankingTypes)
                    {
                        foreach (int type in types)
                        {
                            if (players.Count > 0)
                            {
                                top[type.ToString()] = Entry(players[0], 1);
                            }
                        }
                    }
                    answer["top"] = top;
                    break;

                case 3: // the rankings (periods) of a game
                    int game;
                    if (!int.TryParse((string)request["game_type"], out game) || game < 1 || game > RankingTypes.Length)
                    {
                        answer["code"] = 6; // GAME_TYPE_NOT_FOUND
                        break;
                    }
                    var rankings = new JArray();
                    foreach (int type in RankingTypes[game - 1])
                    {
                        rankings.Add(new JObject
                        {
                            ["Id"] = type,
                            ["Uid"] = type + "-" + Today,
                            ["Type"] = type,
                            ["StartTime"] = Today,
                            ["EndTime"] = Today + 86400,
                        });
                    }
                    answer["game_type"] = game;
                    answer["rankings"] = rankings;
                    break;

                case 5: // the list of one period
                case 9:
                    string uid = (string)request["ranking_uid"] ?? string.Empty;
                    var list = new JArray();
                    int own = 0;
                    for (int i = 0; i < players.Count && i < 50; i++)
                    {
                        list.Add(Entry(players[i], i + 1));
                        if (players[i] == P)
                        {
                            own = i + 1;
                        }
                    }
                    answer["ranking_uid"] = uid;
                    answer["list"] = list;
                    answer["rank"] = own;
                    answer["score"] = (long)P.Gold;
                    answer["next_score"] = own > 1 ? (long)players[own - 2].Gold : (long)P.Gold;
                    break;

                case 7: // the lobby popup: nothing new to show
                    answer["remind"] = false;
                    break;

                default:
                    answer["code"] = 3; // PARAMS_ERROR
                    break;
            }
            return answer;
        }
    }
}
