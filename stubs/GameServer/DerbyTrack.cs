// Stand-in server part (not the game's server): the derby's rounds, run from the server's clock. Each
// round opens betting, closes it, counts down and runs its race; the result is drawn when betting
// closes and sent to everyone watching (DerbyClientCmd 6, with the race story the client plays), and
// the winnings are paid when the race is over. Odds come from the horses' strength in the round.
// A jackpot pool is fed by the bets; a big enough stake in a round earns a race ticket that the result may pay.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CertificateData = global::Game.Project.Data.CertificateData;

namespace GameServer
{
    public sealed class DerbyTrack
    {
        // DerbyRpcCmdDefine (client: DerbyClientCmd) and DerbyRpcErrorDefine
        public const int RequestFirstDerbyData = 1, ReplyFirstDerbyData = 2, RequestBet = 4, ReplyBet = 5,
            SendFinalResult = 6, RequestHorseDataAndHistory = 7, ReplyHorseDataAndHistory = 8, ReplyJp = 11, Ready = 12;
        public const int Success = 0, ParamsError = 3, NotBetStatus = 5, NoEnoughMoney = 6,
            BetKeyNotValid = 8, BetValueNotValid = 9;

        // DerbyData's time states, the keys of "status"
        const string StateBet = "1", StateCountdown = "3", StateIngameStart = "5", StateNextGame = "6";

        // DerbyRacingType and DerbyJpType
        public const int Normal = 1, DoubleLine = 2, DoubleOdds = 4;
        const int JpNoneTicket = 1, JpNoneBingo = 2, JpWin = 3, JpStar = 4;

        /// <summary>The derby's platform id in the platform lobby (World.Platforms).</summary>
        public const uint Platform = 5;

        /// <summary>A stake is a multiple of the bet value; the bet panel steps through these counts.</summary>
        public const int BetValue = 1000;
        public static readonly int[] BetCounts = { 1, 2, 5, 10 };

        /// <summary>The share the house keeps of every pool the odds are made from.</summary>
        const double HouseShare = 0.1;
        const int HistoryLength = 20;

        /// <summary>
        /// The jackpot: every stake adds JpShare of itself to the pool. A player whose stakes in a round reach
        /// BetValue x TicketBetCount gets a race ticket, the six horse numbers in a drawn order. At the result a
        /// ticket matching the finishing order at every place wins the pool (shared by the round's such tickets;
        /// the pool starts again from JpSeed); one matching at StarMatches places or more wins a star prize of a
        /// hundredth of the pool per place matched, taken from the pool; else nothing (NoneBingo).
        /// </summary>
        const int TicketBetCount = 5;
        const double JpShare = 0.05;
        const long JpSeed = 50000;
        const int StarMatches = 2;
        long _jackpot = JpSeed;

        /// <summary>Winnings of a round of BigWinTimes the player's stakes or more are a big win, told to every player with the jackpot and the star prize.</summary>
        const int BigWinTimes = 10;

        // the phases, in seconds: betting, the countdown (the bet scene's ten-second music), the race
        // with its settlement. A test may shorten them; a new round takes them.
        public int BetSeconds = 40;
        public int CountdownSeconds = 10;
        public int RaceSeconds = 50;

        /// <summary>Draws the horses' form, the results and the race stories.</summary>
        readonly Random Random = new Random();

        /// <summary>Horses 1 to 6: name and levels (1 weak .. 3 good) of speed, start run, sprint, curve, breakout.</summary>
        static readonly (string Name, int[] Levels)[] Horses =
        {
            ("Red Comet", new[] { 3, 2, 2, 1, 2 }),
            ("Jade Wind", new[] { 2, 2, 1, 3, 2 }),
            ("Iron Hoof", new[] { 1, 3, 2, 2, 1 }),
            ("Silver Tide", new[] { 2, 1, 3, 2, 3 }),
            ("Night Ember", new[] { 1, 1, 2, 1, 2 }),
            ("Golden Dawn", new[] { 3, 3, 2, 2, 3 }),
        };

        sealed class Seat
        {
            public GameRpc Rpc;
            public Dictionary<string, int> Bets = new Dictionary<string, int>();
            public long Win;
            public List<int> Ticket;
            public int JpType = JpNoneTicket;
            public long Prize;
        }

        sealed class Round
        {
            public int Id;
            public uint BetStart, BetEnd, CountdownEnd, NextGame;
            public Dictionary<string, float> Odds;
            public double[] Chances;
            public int Mode;
            public List<int> Rank;
            public List<List<int>> Process;
            public List<int> End;
            public readonly Dictionary<Player, Seat> Seats = new Dictionary<Player, Seat>();
            public readonly HashSet<GameRpc> Watchers = new HashSet<GameRpc>();
        }

        readonly List<Round> _history = new List<Round>();
        Round _round;
        Timer _timer;

        List<int> _fixedRank;
        int _fixedMode;

        /// <summary>Only a test's own call: the next race ends in this order (horse numbers, first place first).</summary>
        public void FixNextResult(int mode, params int[] rank)
        {
            lock (this)
            {
                _fixedMode = mode;
                _fixedRank = rank.ToList();
            }
        }

        /// <summary>The result of the last race run (horse numbers, first place first), for a test to read.</summary>
        public List<int> LastRank { get; private set; }

        /// <summary>The race ticket the player holds in the running round (null without one), for a test to read.</summary>
        public List<int> TicketOf(Player p)
        {
            lock (this)
            {
                Seat seat;
                return _round.Seats.TryGetValue(p, out seat) ? seat.Ticket : null;
            }
        }

        public void Answer(GameRpc rpc, World world, int cmd, string json)
        {
            lock (this)
            {
                if (_timer == null)
                {
                    // the first round opens its betting at once
                    NewRound(World.Now - 1);
                    _timer = new Timer(_ => Tick(), null, 200, 200);
                }
                switch (cmd)
                {
                    case RequestFirstDerbyData:
                        rpc.SendDerby(ReplyFirstDerbyData, Success, FirstData(rpc, world).ToString(Formatting.None));
                        break;
                    case RequestBet:
                        Bet(rpc, json);
                        break;
                    case RequestHorseDataAndHistory:
                        rpc.SendDerby(ReplyHorseDataAndHistory, Success, HorseInfo().ToString(Formatting.None));
                        break;
                    case Ready:
                        Console.WriteLine("derby {0}: {1} watches the race", _round.Id, rpc.Player.Acc);
                        break;
                    default:
                        rpc.SendDerby(cmd + 1, ParamsError, "{}");
                        break;
                }
            }
        }

        JObject FirstData(GameRpc rpc, World world)
        {
            bool open;
            lock (world.Platforms)
            {
                long[] platform;
                open = world.Platforms.TryGetValue(Platform, out platform) && platform[0] != 2;
            }
            if (!open)
            {
                return new JObject { ["is_normal"] = false };
            }
            _round.Watchers.Add(rpc);
            Seat seat;
            _round.Seats.TryGetValue(rpc.Player, out seat);
            return new JObject
            {
                ["is_normal"] = true,
                ["status"] = new JObject
                {
                    [StateBet] = _round.BetStart,
                    [StateCountdown] = _round.BetEnd,
                    [StateIngameStart] = _round.CountdownEnd,
                    [StateNextGame] = _round.NextGame,
                },
                ["bet_value_info"] = new JObject { ["bet_value"] = BetValue, ["bet_count"] = new JArray(BetCounts) },
                ["odds"] = JObject.FromObject(_round.Odds),
                ["bet_data"] = JObject.FromObject(seat != null ? seat.Bets : new Dictionary<string, int>()),
                ["jp"] = _jackpot,
                ["derby_id"] = _round.Id.ToString(),
                ["has_ticket_bet_count"] = TicketBetCount,
                ["now"] = World.Now,
            };
        }

        /// <summary>{"bet": {key: stake}}: taken whole while betting is open, the stakes paid from the gold.</summary>
        void Bet(GameRpc rpc, string json)
        {
            Player p = rpc.Player;
            int code = Success;
            Dictionary<string, int> bet = null;
            try
            {
                var o = JObject.Parse(json);
                bet = o["bet"] != null ? o["bet"].ToObject<Dictionary<string, int>>() : null;
            }
            catch (JsonException)
            {
            }
            long total = bet == null ? 0 : bet.Values.Sum(v => (long)v);
            uint now = World.Now;
            if (bet == null || bet.Count == 0)
            {
                code = ParamsError;
            }
            else if (now <= _round.BetStart || now >= _round.BetEnd)
            {
                code = NotBetStatus;
            }
            else if (bet.Keys.Any(k => !_round.Odds.ContainsKey(k)))
            {
                code = BetKeyNotValid;
            }
            else if (bet.Values.Any(v => v <= 0 || v % BetValue != 0))
            {
                code = BetValueNotValid;
            }
            else if (total > p.Gold)
            {
                code = NoEnoughMoney;
            }
            Seat seat;
            if (!_round.Seats.TryGetValue(p, out seat))
            {
                seat = new Seat();
            }
            if (code == Success)
            {
                _round.Seats[p] = seat;
                _round.Watchers.Add(rpc);
                seat.Rpc = rpc;
                foreach (var kv in bet)
                {
                    int had;
                    seat.Bets.TryGetValue(kv.Key, out had);
                    seat.Bets[kv.Key] = had + kv.Value;
                }
                p.Gold -= total;
                rpc.SendMoney();
                _jackpot += (long)(total * JpShare);
                if (seat.Ticket == null && seat.Bets.Values.Sum() >= BetValue * TicketBetCount)
                {
                    seat.Ticket = Enumerable.Range(1, Horses.Length).OrderBy(h => Random.Next()).ToList();
                    Console.WriteLine("derby {0}: {1} earns a race ticket {2}", _round.Id, p.Acc, string.Join(",", seat.Ticket));
                }
                foreach (GameRpc watcher in _round.Watchers)
                {
                    watcher.SendDerby(ReplyJp, Success, new JObject { ["jp"] = _jackpot }.ToString(Formatting.None));
                }
            }
            Console.WriteLine("derby {0}: {1} bets {2}: {3}", _round.Id, p.Acc, JsonConvert.SerializeObject(bet), code == Success ? "taken, gold " + p.Gold + ", jackpot " + _jackpot : "refused (" + code + ")");
            rpc.SendDerby(ReplyBet, code, JsonConvert.SerializeObject(seat.Bets));
        }

        JObject HorseInfo()
        {
            var horses = new JObject();
            for (int i = 0; i < Horses.Length; i++)
            {
                int[] level = Horses[i].Levels;
                horses[(i + 1).ToString()] = new JObject
                {
                    ["name_ch"] = Horses[i].Name,
                    ["speed"] = level[0],
                    ["start_run"] = level[1],
                    ["sprint"] = level[2],
                    ["curve"] = level[3],
                    ["breakout"] = level[4],
                };
            }
            var history = new JObject();
            foreach (Round r in _history)
            {
                history[r.Id.ToString()] = new JObject
                {
                    ["derby_id"] = r.Id.ToString(),
                    ["racing_mode"] = r.Mode,
                    ["win_odds"] = r.Odds[r.Rank[0].ToString()],
                    ["quinella_odds"] = r.Odds[Pair(r.Rank[0], r.Rank[1])],
                    ["final_rank"] = string.Join(",", r.Rank),
                };
            }
            return new JObject { ["horse_data"] = horses, ["history"] = history };
        }

        void Tick()
        {
            lock (this)
            {
                uint now = World.Now;
                if (_round.Rank == null && now >= _round.BetEnd)
                {
                    Draw();
                }
                if (now >= _round.NextGame)
                {
                    Pay();
                    NewRound(_round.NextGame);
                }
            }
        }

        /// <summary>
        /// Betting has closed: the finishing order drawn horse by horse by their chances, the kind of
        /// race (mostly plain, sometimes a dead heat of the first two or a race paying double), the
        /// race story the client plays, and each bettor's winnings, sent to everyone watching.
        /// </summary>
        void Draw()
        {
            Round r = _round;
            var left = Enumerable.Range(1, r.Chances.Length).ToList();
            r.Rank = new List<int>();
            while (left.Count > 0 && _fixedRank == null)
            {
                double x = Random.NextDouble() * left.Sum(h => r.Chances[h - 1]);
                int pick = left[left.Count - 1];
                foreach (int h in left)
                {
                    x -= r.Chances[h - 1];
                    if (x < 0)
                    {
                        pick = h;
                        break;
                    }
                }
                r.Rank.Add(pick);
                left.Remove(pick);
            }
            int kind = Random.Next(10);
            r.Mode = kind == 0 ? DoubleLine : kind == 1 ? DoubleOdds : Normal;
            if (_fixedRank != null)
            {
                r.Rank = _fixedRank;
                r.Mode = _fixedMode;
                _fixedRank = null;
            }
            Story(r);
            foreach (Seat seat in r.Seats.Values)
            {
                seat.Win = WinOf(r, seat.Bets);
            }
            long pool = _jackpot;
            int jpCount = r.Seats.Values.Count(s => s.Ticket != null && s.Ticket.SequenceEqual(r.Rank));
            foreach (var kv in r.Seats.Where(s => s.Value.Ticket != null))
            {
                Seat seat = kv.Value;
                int matches = seat.Ticket.Where((h, i) => h == r.Rank[i]).Count();
                seat.JpType = matches == seat.Ticket.Count ? JpWin : matches >= StarMatches ? JpStar : JpNoneBingo;
                seat.Prize = seat.JpType == JpWin ? pool / jpCount : seat.JpType == JpStar ? pool * matches / 100 : 0;
                _jackpot -= seat.Prize;
                seat.Win += seat.Prize;
                Console.WriteLine("derby {0}: {1}'s ticket {2} matches {3} places: jp type {4}, prize {5}", r.Id, kv.Key.Acc, string.Join(",", seat.Ticket), matches, seat.JpType, seat.Prize);
            }
            if (jpCount > 0)
            {
                _jackpot = JpSeed;
            }
            Console.WriteLine("derby {0}: betting closed; result {1} (racing mode {2}), jackpot {3}", r.Id, string.Join(",", r.Rank), r.Mode, _jackpot);
            foreach (GameRpc rpc in r.Watchers)
            {
                Seat seat;
                r.Seats.TryGetValue(rpc.Player, out seat);
                var result = new JObject
                {
                    ["final_rank"] = new JArray(r.Rank),
                    ["racing_mode"] = r.Mode,
                    ["ticket_num"] = new JArray(seat != null && seat.Ticket != null ? seat.Ticket : new List<int>()),
                    ["jp_type"] = seat != null ? seat.JpType : JpNoneTicket,
                    ["jp_money"] = seat != null && seat.JpType == JpWin ? seat.Prize : 0,
                    ["star_money"] = seat != null && seat.JpType == JpStar ? seat.Prize : 0,
                    ["final_win"] = seat != null ? seat.Win : 0,
                    ["odds"] = JObject.FromObject(r.Odds),
                    ["end_data"] = new JArray(r.End),
                    ["process_data"] = JArray.FromObject(r.Process),
                };
                rpc.SendDerby(SendFinalResult, Success, result.ToString(Formatting.None));
            }
        }

        /// <summary>
        /// What the bets win, as the settlement lists the winning bets: the winner and the first two
        /// (a dead heat: either of the first two, any two of the first three); each pays its stake
        /// times its odds, rounded as the client rounds; a double-odds race pays twice that.
        /// </summary>
        static long WinOf(Round r, Dictionary<string, int> bets)
        {
            var wins = new List<string> { r.Rank[0].ToString(), Pair(r.Rank[0], r.Rank[1]) };
            if (r.Mode == DoubleLine)
            {
                wins.Add(r.Rank[1].ToString());
                wins.Add(Pair(r.Rank[0], r.Rank[2]));
                wins.Add(Pair(r.Rank[1], r.Rank[2]));
            }
            long win = 0;
            foreach (string key in wins)
            {
                int stake;
                if (bets.TryGetValue(key, out stake))
                {
                    float paid = stake * r.Odds[key];
                    win += (long)Math.Round(paid) * (r.Mode == DoubleOdds ? 2 : 1);
                }
            }
            return win;
        }

        /// <summary>
        /// The race as the client plays it (DerbyRacingData): each horse's distance ahead of the pace
        /// maker every step (process_data), the leaders of the result closing on their places, and
        /// the distances at the finish (end_data) in the order of the result, ten apart; in a dead
        /// heat the second finishes level with the first.
        /// </summary>
        void Story(Round r)
        {
            int n = r.Rank.Count;
            var d = new int[n + 1];
            r.Process = new List<List<int>>();
            for (int h = 1; h <= n; h++)
            {
                d[h] = Random.Next(0, 46);
            }
            r.Process.Add(d.Skip(1).ToList());
            var leaders = new List<int>();
            for (int step = 2; step <= 100; step++)
            {
                int leader = step > 5 && step % 5 == 0 ? r.Rank[Random.Next(0, n)] : 0;
                if (leader != 0 && !leaders.Contains(leader))
                {
                    leaders.Add(leader);
                }
                int top = 65;
                foreach (int h in r.Rank)
                {
                    if (leaders.Contains(h))
                    {
                        d[h] += (Random.Next(top - 8, top + 1) - d[h]) / 5;
                    }
                    else
                    {
                        int change = Random.Next(0, 7);
                        d[h] = Math.Min(65, Math.Max(5, d[h] + (Random.Next(0, 2) == 0 ? change : -change)));
                    }
                    top -= 10;
                }
                r.Process.Add(d.Skip(1).ToList());
            }
            var end = new int[n + 1];
            int max = 65;
            foreach (int h in r.Rank)
            {
                end[h] = Random.Next(max - 8, max + 1);
                max -= 10;
            }
            if (r.Mode == DoubleLine)
            {
                end[r.Rank[1]] = end[r.Rank[0]];
            }
            r.End = end.Skip(1).ToList();
        }

        /// <summary>The race is over: the winnings paid into the gold, the round kept in the history.</summary>
        void Pay()
        {
            Round r = _round;
            if (r.Rank == null)
            {
                Draw();
            }
            foreach (var kv in r.Seats)
            {
                kv.Key.Gold += kv.Value.Win;
                GameRpc.CountDerbyRound(kv.Key, kv.Value.Win, r.Mode);
                if (kv.Value.Win > 0)
                {
                    kv.Value.Rpc.SendMoney();
                }
                Console.WriteLine("derby {0}: {1} bet {2}, wins {3}, gold {4}", r.Id, kv.Key.Acc, JsonConvert.SerializeObject(kv.Value.Bets), kv.Value.Win, kv.Key.Gold);
                string reward = kv.Value.JpType == JpWin ? CertificateData.DerbyRewardType.Jp : kv.Value.JpType == JpStar ? CertificateData.DerbyRewardType.Star
                    : kv.Value.Win >= kv.Value.Bets.Values.Sum() * (long)BigWinTimes ? CertificateData.DerbyRewardType.BigReward : null;
                if (reward != null)
                {
                    kv.Value.Rpc.TellBigWin(CertificateData.CertificateSubType.Derby, reward, kv.Value.Win);
                }
            }
            _history.Add(r);
            if (_history.Count > HistoryLength)
            {
                _history.RemoveAt(0);
            }
            LastRank = r.Rank;
        }

        static string Pair(int a, int b)
        {
            return a < b ? a + "|" + b : b + "|" + a;
        }

        /// <summary>
        /// A new round from start: its number (day of the year x 1000000 + the round of the day) and,
        /// from each horse's strength (its five levels and the day's form), the chance to win and the
        /// odds of every win and quinella bet.
        /// </summary>
        void NewRound(uint start)
        {
            DateTime day = DateTimeOffset.FromUnixTimeSeconds(start).UtcDateTime;
            int count = _round != null && _round.Id / 1000000 == day.DayOfYear ? _round.Id % 1000000 + 1 : 1;
            var r = new Round { Id = day.DayOfYear * 1000000 + count, BetStart = start };
            r.BetEnd = r.BetStart + (uint)BetSeconds;
            r.CountdownEnd = r.BetEnd + (uint)CountdownSeconds;
            r.NextGame = r.CountdownEnd + (uint)RaceSeconds;
            double[] p = Chances();
            r.Odds = new Dictionary<string, float>();
            for (int i = 0; i < p.Length; i++)
            {
                r.Odds[(i + 1).ToString()] = OddsOf(p[i]);
            }
            for (int i = 0; i < p.Length; i++)
            {
                for (int j = i + 1; j < p.Length; j++)
                {
                    r.Odds[Pair(i + 1, j + 1)] = OddsOf(p[i] * p[j] / (1 - p[i]) + p[j] * p[i] / (1 - p[j]));
                }
            }
            r.Chances = p;
            _round = r;
            Console.WriteLine("derby {0}: betting {1}..{2}, race at {3}, next at {4}; win odds {5}", r.Id, r.BetStart, r.BetEnd, r.CountdownEnd, r.NextGame,
                string.Join(" ", Enumerable.Range(1, p.Length).Select(n => n + ":" + r.Odds[n.ToString()].ToString("F2"))));
        }

        double[] Chances()
        {
            var s = new double[Horses.Length];
            for (int i = 0; i < s.Length; i++)
            {
                s[i] = Horses[i].Levels.Sum() + Random.Next(0, 4);
            }
            double all = s.Sum();
            return s.Select(v => v / all).ToArray();
        }

        static float OddsOf(double chance)
        {
            return (float)Math.Max(1.01, Math.Round((1 - HouseShare) / chance, 2));
        }
    }
}
