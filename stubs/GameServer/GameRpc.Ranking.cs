// Stand-in game server, the players' standing (not the real server): the rankings of the players the
// world holds (RankingServerCmd: by their gold, or by the wins and counts the games add), a player's
// info and statistics as another player sees them (PlayerInfoServerCmd), both counted as the slot,
// mahjong and derby play settles, the titles the rankings' kings earn (TitleSystemRequest,
// UpdateTitleState) and the VIP rank the game's acc_vip_rank table gives the gold a player has deposited.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Game.Project.Player.Ranking;

namespace GameServer
{
    public sealed partial class Player
    {
        /// <summary>Ranking type -> the count the games add (wins, self-picks, bets, bonus games).</summary>
        public readonly Dictionary<int, long> RankScores = new Dictionary<int, long>();

        /// <summary>Play statistics per game ("mj", "slot1", "slot2", "derby") -> name -> count.</summary>
        public readonly Dictionary<string, Dictionary<string, int>> Statistics = new Dictionary<string, Dictionary<string, int>>();

        /// <summary>Titles held: title id -> expiry; the new ones not yet shown; the one in use.</summary>
        public readonly SortedDictionary<int, uint> Titles = new SortedDictionary<int, uint>();
        public readonly List<int> NewTitles = new List<int>();
        public uint TitlesShownDay;

        /// <summary>The month (year * 12 + month) of the last login, for the VIP certificate's monthly bonus.</summary>
        public int LoginMonth;
    }

    public sealed partial class GameRpc
    {
        // server -> client
        const int ReplyShowVipCertificate = -1286589820;
        const int UpdateTitleState = -1067011939;

        // PlayerInfoServerCmd / PlayerInfoClientCmd.CommandType: view a player's info
        const uint InfoViewPlayer = 3;

        // TitleSystemRequest: 1 the titles, 3 put one in use (0: none)
        const uint TitleUse = 3;

        // RankingType
        const int MjWin = 1;

        // RankingGameType -> its ranking types; the gold types rank by the players' gold
        static readonly int[][] RankingTypes = new int[][]
        {
            new int[] { 1, 2, 3 }, new int[] { 4, 5, 6 }, new int[] { 7, 8, 9 }, new int[] { 10, 11, 12 },
        };
        static readonly int[] GoldRankings = { 3, 4, 7, 11 };

        // the title a ranking's king holds (the kings' sprites on the ranking's top page name them)
        static readonly Dictionary<int, int> KingTitles = new Dictionary<int, int>
        {
            { 3, 1 }, { 4, 1 }, { 7, 1 }, { 1, 2 }, { 9, 3 }, { 10, 4 },
        };

        /// <summary>
        /// Players the operator starts the server with (--player account:nickname:gold[:deposited
        /// gold[:mahjong wins]]): accounts logged in with the account as their password.
        /// </summary>
        public static void AddPlayer(World world, string spec)
        {
            string[] f = spec.Split(':');
            Player p = world.Authenticate(f[0], f[0]);
            lock (world.MarsAccounts)
            {
                world.MarsAccounts[f[0]] = new JObject { ["PlayerId"] = f[0], ["Password"] = f[0] };
            }
            p.Nickname = f[1];
            p.Gold = double.Parse(f[2], CultureInfo.InvariantCulture);
            p.PrepaidGold = f.Length > 3 ? double.Parse(f[3], CultureInfo.InvariantCulture) : 0;
            if (f.Length > 4)
            {
                int wins = int.Parse(f[4], CultureInfo.InvariantCulture);
                p.RankScores[MjWin] = wins;
                p.Statistics["mj"] = new Dictionary<string, int> { ["RoundTotal"] = wins * 2, ["WinRoundTotal"] = wins, ["LoseRoundTotal"] = wins, ["WinCount"] = wins };
            }
            Console.WriteLine("player {0} ({1}): gold {2}, deposited {3}", p.Acc, p.Nickname, p.Gold, p.PrepaidGold);
        }

        bool AnswerPlayer(rpc.Rpc r)
        {
            switch (r.index)
            {
                case UpdateTitleState:
                    // the new titles' popup was shown today
                    P.TitlesShownDay = Today;
                    P.NewTitles.Clear();
                    return true;
            }
            return false;
        }

        #region VIP

        /// <summary>
        /// The VIP rank of the gold deposited: the highest acc_vip_rank row whose threshold it reaches.
        /// </summary>
        static uint VipRankOf(double deposited)
        {
            uint rank = 0;
            foreach (JObject row in DesignRows.Rows("acc_vip_rank").Values)
            {
                if (deposited >= Design.Int(row, "threshold") && Design.Int(row, "rank") > rank)
                {
                    rank = (uint)Design.Int(row, "rank");
                }
            }
            return rank;
        }

        /// <summary>
        /// At login: the player's VIP rank, the higher of the one it has (the start's) and the one of
        /// the gold deposited, the titles earned, the roles' stamps, and for a VIP the certificate
        /// (rank, first login of the month).
        /// </summary>
        void LoginStanding()
        {
            P.VipRank = Math.Max(P.VipRank, VipRankOf(P.PrepaidGold));
            var now = DateTimeOffset.UtcNow;
            int month = now.Year * 12 + now.Month;
            bool firstThisMonth = P.LoginMonth != month;
            P.LoginMonth = month;
            GrantTitles();
            _conn.SendRpc(Reply(ReplyRoleStamp, StampsJson()));
            if (P.VipRank > 0)
            {
                var r = new rpc.Rpc { index = ReplyShowVipCertificate };
                Args.PushSInt32(r, (int)P.VipRank);
                Args.PushSInt32(r, firstThisMonth ? 1 : 0);
                _conn.SendRpc(r);
                Console.WriteLine("vip {0}: rank {1} (deposited {2}), first login this month {3}", P.Acc, P.VipRank, P.PrepaidGold, firstThisMonth);
            }
        }

        #endregion

        #region rankings

        static bool IsGoldRanking(int type)
        {
            return Array.IndexOf(GoldRankings, type) >= 0;
        }

        static long Score(Player p, int type)
        {
            long s;
            return IsGoldRanking(type) ? (long)p.Gold : p.RankScores.TryGetValue(type, out s) ? s : 0;
        }

        /// <summary>
        /// Today's standing of a ranking type: the named players with a score, best first (the gold
        /// types hold every named player).
        /// </summary>
        List<Player> Standing(int type)
        {
            var players = _conn.Server.World.AllPlayers().Where(p => p.Nickname.Length > 0 && (IsGoldRanking(type) || Score(p, type) > 0)).ToList();
            return players.OrderByDescending(p => Score(p, type)).ThenBy(p => p.Auid, StringComparer.Ordinal).ToList();
        }

        JObject Entry(Player p, int type, int rank)
        {
            Dictionary<string, int> mj;
            p.Statistics.TryGetValue("mj", out mj);
            int wins = mj != null && mj.ContainsKey("WinCount") ? mj["WinCount"] : 0;
            int rounds = mj != null && mj.ContainsKey("RoundTotal") ? mj["RoundTotal"] : wins;
            return new JObject
            {
                ["Id"] = p.Auid,
                ["AccId"] = p.Acc,
                ["PlayerUid"] = p.Auid,
                ["Name"] = p.Nickname,
                ["Level"] = p.Level,
                ["Gold"] = (long)p.Gold,
                ["Score"] = Score(p, type),
                ["Rank"] = rank,
                ["RoleId"] = p.RoleId,
                ["Online"] = _conn.Server.OtherConnectionOf(p, null) != null,
                ["LastOnlineTime"] = p.LastLoginTime,
                ["MjWinCount"] = wins,
                ["MjLoseCount"] = rounds - wins,
                ["MjDrawCount"] = 0,
                ["TitleId"] = p.TitleInUse,
            };
        }

        static string RankingUid(int type)
        {
            return type + "-" + Today;
        }

        /// <summary>
        /// The ranking type of today's ranking uid "type-day", 0 for another day's or an unknown one.
        /// </summary>
        static int TypeOfUid(string uid)
        {
            string[] f = (uid ?? string.Empty).Split('-');
            int type;
            uint day;
            return f.Length == 2 && int.TryParse(f[0], out type) && type >= 1 && type <= 12 && uint.TryParse(f[1], out day) && day == Today ? type : 0;
        }

        /// <summary>
        /// One ranking's list (the first 50) with the player's own rank, score and the score of the
        /// one above.
        /// </summary>
        void PutList(JObject answer, int type)
        {
            var standing = Standing(type);
            var list = new JArray();
            for (int i = 0; i < standing.Count && i < 50; i++)
            {
                list.Add(Entry(standing[i], type, i + 1));
            }
            int own = standing.IndexOf(P) + 1;
            answer["ranking_uid"] = RankingUid(type);
            answer["list"] = list;
            answer["rank"] = own;
            answer["score"] = Score(P, type);
            answer["next_score"] = own > 1 ? Score(standing[own - 2], type) : Score(P, type);
        }

        /// <summary>
        /// The answer to a RankingRpcCmd request (JSON with "code", RankingRpcErrorCode).
        /// </summary>
        JObject Ranking(int cmd, string json)
        {
            JObject request;
            try
            {
                request = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
            }
            catch (JsonReaderException)
            {
                return new JObject { ["code"] = 1 }; // JSONDE_CODE_FAIL
            }
            var answer = new JObject { ["code"] = 0 };
            int game, type;
            switch (cmd)
            {
                case 1: // the king of every type
                    var top = new JObject();
                    foreach (int t in RankingTypes.SelectMany(x => x))
                    {
                        var standing = Standing(t);
                        if (standing.Count > 0)
                        {
                            top[t.ToString()] = Entry(standing[0], t, 1);
                        }
                    }
                    answer["top"] = top;
                    break;

                case 3: // a game's rankings: today's of each of its types
                    if (!int.TryParse((string)request["game_type"], out game) || game < 1 || game > RankingTypes.Length)
                    {
                        answer["code"] = 6; // GAME_TYPE_NOT_FOUND
                        break;
                    }
                    var rankings = new JArray();
                    foreach (int t in RankingTypes[game - 1])
                    {
                        rankings.Add(new JObject { ["Id"] = t, ["Uid"] = RankingUid(t), ["Type"] = t, ["StartTime"] = Today, ["EndTime"] = Today + 86400 });
                    }
                    answer["game_type"] = game;
                    answer["rankings"] = rankings;
                    break;

                case 5: // a ranking's list by its uid
                case 9: // the same for the popup
                    type = TypeOfUid((string)request["ranking_uid"]);
                    if (type == 0)
                    {
                        answer["code"] = 5; // RANKING_UID_NOT_FOUND
                        answer["ranking_uid"] = (string)request["ranking_uid"] ?? string.Empty;
                        break;
                    }
                    PutList(answer, type);
                    break;

                case 7: // the lobby's popup: the game's ranking type asked for
                    if (!int.TryParse((string)request["ranking_type"], out type) || type < 1 || type > 12)
                    {
                        answer["code"] = 3; // PARAMS_ERROR
                        break;
                    }
                    PutList(answer, type);
                    answer["game_type"] = (string)request["game_type"];
                    answer["remind"] = false;
                    break;

                default:
                    answer["code"] = 3; // PARAMS_ERROR
                    break;
            }
            Console.WriteLine("ranking {0} from {1}: {2} -> code {3}{4}", cmd, P.Acc, json, answer["code"],
                answer["list"] != null ? ", " + answer["list"].Count() + " ranked, own rank " + answer["rank"] : string.Empty);
            return answer;
        }

        #endregion

        #region counted from play

        /// <summary>Adds to the player's count of a ranking type.</summary>
        static void AddScore(Player p, int type, long amount)
        {
            long s;
            p.RankScores[type] = (p.RankScores.TryGetValue(type, out s) ? s : 0) + amount;
        }

        /// <summary>Adds to one of the player's statistics of a game; a best gold keeps the higher.</summary>
        static void AddStatistic(Player p, string game, string key, long amount)
        {
            Dictionary<string, int> stats;
            if (!p.Statistics.TryGetValue(game, out stats))
            {
                p.Statistics[game] = stats = new Dictionary<string, int>();
            }
            int v;
            stats.TryGetValue(key, out v);
            stats[key] = key == "BestGold" ? Math.Max(v, (int)amount) : v + (int)amount;
        }

        /// <summary>
        /// A slot spin drawn: a spin, its win, its stake (the bets ranking); a slot1 bonus game is a
        /// free game, a slot2 special case a fruit game (its statistic by the case's name).
        /// </summary>
        void CountSpin(bool slot1, long stake, SlotSpin spin)
        {
            string game = slot1 ? "slot1" : "slot2";
            AddStatistic(P, game, "Spin", 1);
            AddStatistic(P, game, "BestGold", spin.Money + spin.Extra);
            AddScore(P, slot1 ? RankingType.SLOT1_BET : RankingType.SLOT2_BET, stake);
            if (slot1 ? spin.Case == 10 || spin.Case == 11 : spin.SpecialCase != 0)
            {
                AddScore(P, slot1 ? RankingType.SLOT1_BONUS : RankingType.SLOT2_FRUIT, 1);
                AddStatistic(P, game, slot1 ? "FreeSpin" : ((Game.Project.Player.Slot2Data.SpecialRewardCase)spin.SpecialCase).ToString().Split('_')[0], 1);
            }
            Console.WriteLine("standing of {0}: {1} {2}, ranking scores {3}", P.Acc, game, JsonConvert.SerializeObject(P.Statistics[game]), JsonConvert.SerializeObject(P.RankScores));
        }

        /// <summary>A mahjong hand played to its end: won (self-drawn or not), drawn or lost.</summary>
        public static void CountMjHand(Player p, bool won, bool drawn, bool selfDrawn)
        {
            AddStatistic(p, "mj", "RoundTotal", 1);
            AddStatistic(p, "mj", won ? "WinRoundTotal" : drawn ? "DrawRoundTotal" : "LoseRoundTotal", 1);
            if (won)
            {
                AddStatistic(p, "mj", "WinCount", 1);
                AddScore(p, RankingType.MJ_WIN, 1);
            }
            if (selfDrawn)
            {
                AddStatistic(p, "mj", "SelfPickCount", 1);
                AddScore(p, RankingType.MJ_SELF_PICK, 1);
            }
            Console.WriteLine("standing of {0}: mj {1}, ranking scores {2}", p.Acc, JsonConvert.SerializeObject(p.Statistics["mj"]), JsonConvert.SerializeObject(p.RankScores));
        }

        /// <summary>A derby round the player bet on, paid: a race, its win; a win in a double-line or double-odds race is a special one.</summary>
        public static void CountDerbyRound(Player p, long win, int mode)
        {
            AddStatistic(p, "derby", "Round", 1);
            AddStatistic(p, "derby", "BestGold", win);
            if (win > 0)
            {
                AddStatistic(p, "derby", "Win", 1);
                AddScore(p, RankingType.DERBY_WIN, 1);
            }
            if (win > 0 && mode != DerbyTrack.Normal)
            {
                AddStatistic(p, "derby", mode == DerbyTrack.DoubleLine ? "DoubleLine" : "DoubleOdds", 1);
                AddScore(p, RankingType.DERBY_SPECIAL, 1);
            }
            Console.WriteLine("standing of {0}: derby {1}, ranking scores {2}", p.Acc, JsonConvert.SerializeObject(p.Statistics["derby"]), JsonConvert.SerializeObject(p.RankScores));
        }

        #endregion

        #region titles

        /// <summary>
        /// The kings of today's rankings (first, ahead of at least one other player) earn their
        /// titles, held for the title's duration in days from the last time they were king; titles
        /// past their time are gone.
        /// </summary>
        void GrantTitles()
        {
            var titles = DesignRows.Rows("title");
            foreach (var king in KingTitles)
            {
                JObject row;
                var standing = Standing(king.Key);
                if (!titles.TryGetValue(king.Value, out row) || standing.Count < 2 || standing[0] != P || Score(P, king.Key) <= 0)
                {
                    continue;
                }
                if (!P.Titles.ContainsKey(king.Value) && !P.NewTitles.Contains(king.Value))
                {
                    P.NewTitles.Add(king.Value);
                }
                P.Titles[king.Value] = World.Now + (uint)Design.Int(row, "duration") * 86400;
            }
            foreach (int id in P.Titles.Where(t => t.Value < World.Now).Select(t => t.Key).ToList())
            {
                P.Titles.Remove(id);
                P.NewTitles.Remove(id);
                if (P.TitleInUse == id)
                {
                    P.TitleInUse = 0;
                }
            }
        }

        /// <summary>
        /// The name of the player's title in use (the title design row's), empty for none.
        /// </summary>
        static string TitleName(Player p)
        {
            JObject row;
            return p.TitleInUse != 0 && DesignRows.Rows("title").TryGetValue((int)p.TitleInUse, out row) ? (string)row["title_name"] : string.Empty;
        }

        /// <summary>
        /// TitleSystemRequest: the titles (1), or one put in use (3; 0 takes it off), then the
        /// player's info with the title's name. A title not held can't be put in use: the one in
        /// use stays.
        /// </summary>
        void Titles(uint cmd, uint titleId)
        {
            GrantTitles();
            bool changed = false;
            if (cmd == TitleUse)
            {
                bool held = titleId == 0 || P.Titles.ContainsKey((int)titleId);
                Console.WriteLine("title {0} for {1}: {2}", titleId, P.Acc, held ? "in use" : "refused, not held");
                changed = held && P.TitleInUse != titleId;
                if (held)
                {
                    P.TitleInUse = titleId;
                }
            }
            Console.WriteLine("titles of {0}: held [{1}], new [{2}], in use {3}", P.Acc, string.Join(",", P.Titles.Keys), string.Join(",", P.NewTitles), P.TitleInUse);
            var reply = new rpc.Rpc { index = ReplyTitleSystem };
            Args.PushUInt32(reply, cmd);
            Args.PushUInt32(reply, P.TitleInUse);
            Args.PushString(reply, JsonConvert.SerializeObject(P.Titles));
            Args.PushString(reply, JsonConvert.SerializeObject(P.NewTitles));
            _conn.SendRpc(reply);
            if (changed)
            {
                _conn.SendRpc(PlayerInfo(InfoUpdate, new List<uint>(), InfoStrings()));
            }
        }

        /// <summary>
        /// The titles part of the player's info (string[2] of PlayerInfoClientCmd).
        /// </summary>
        JObject TitlesInfo()
        {
            var list = new JObject();
            foreach (var t in P.Titles)
            {
                list[t.Key.ToString()] = t.Value;
            }
            var fresh = new JObject();
            foreach (int id in P.NewTitles)
            {
                fresh[id.ToString()] = P.Titles[id];
            }
            return new JObject { ["in_use_id"] = P.TitleInUse, ["is_show_today"] = P.TitlesShownDay == Today ? 1 : 0, ["list"] = list, ["new_titles"] = fresh };
        }

        #endregion

        #region another player's info

        /// <summary>
        /// PlayerInfoServerCmd 3 (string[0] = the player's uid): VIEW_PLAYER_INFO with the player's
        /// info and statistics, or OTHER with 1 (offline) when no such player is held.
        /// </summary>
        rpc.Rpc ViewPlayer(List<string> strs)
        {
            Player p = _conn.Server.World.ByAuid(strs.Count > 0 ? strs[0] : null);
            if (p == null || p.Nickname.Length == 0)
            {
                Console.WriteLine("view player {0} from {1}: not found", strs.Count > 0 ? strs[0] : "-", P.Acc);
                return PlayerInfo(16, new List<uint> { 1 }, new List<string>());
            }
            var info = new JObject
            {
                ["1"] = p.Nickname,
                ["2"] = p.Level,
                ["3"] = p.Experience,
                ["5"] = Math.Max(p.VipRank, VipRankOf(p.PrepaidGold)),
                ["8"] = TitleName(p),
                ["23"] = p.Auid,
                ["gold"] = (long)p.Gold,
                ["role"] = p.RoleId,
            };
            var stats = new JObject();
            foreach (var game in p.Statistics)
            {
                stats[game.Key] = JObject.FromObject(game.Value);
            }
            Console.WriteLine("view player {0} ({1}) from {2}", p.Auid, p.Nickname, P.Acc);
            return PlayerInfo(InfoViewPlayer, new List<uint>(), new List<string> { info.ToString(Formatting.None), stats.ToString(Formatting.None) });
        }

        static List<string> PopStrings(rpc.Rpc r, int idx)
        {
            return r.@string.Count > idx ? r.@string[idx].args.Select(b => Encoding.UTF8.GetString(b)).ToList() : new List<string>();
        }

        #endregion
    }
}
