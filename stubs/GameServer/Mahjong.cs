// Stand-in game server (not the game's real server): the mahjong tables. Each table of the game's table
// design (gg_table with its limit, rule and table-rule rows) runs one game at a time: a player who signs up
// takes a seat and the server plays the other three. The server deals the wall (144 tiles, 16 a hand, the
// last 16 left standing), keeps every hand, answers the player's discards and claims, plays its own seats
// (win when it can, pong or kong a pair, else discard its least connected tile), scores the hand (bet + tai
// x table tai, from the one who dealt in, or from each other seat on a self-draw) and moves the player's gold.
// Tiles are numbered as the client's tile sprites and voices read them: 11-19, 21-29, 31-39 the three suits,
// 41-44 the winds (east to north), 45-47 the dragons (red, green, white), 51-58 the flowers; 99 a hidden tile.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// The tables: who plays at which, and the game running at each.
    /// </summary>
    public sealed class MjHall
    {
        readonly Dictionary<uint, MjGame> _games = new Dictionary<uint, MjGame>();

        /// <summary>Seconds a seat the server plays thinks before it acts.</summary>
        public double RobotDelay = 0.8;

        /// <summary>Seconds between the deal and the first turn (the client's opening: dice, deal, flowers).</summary>
        public double OpeningDelay = 6;

        /// <summary>Seed of the next game's wall (a fresh one each game when null).</summary>
        public int? Seed;

        public static bool TableExists(uint id)
        {
            return Design.Row("gg_table", id) != null;
        }

        public MjGame GameOf(Player p)
        {
            lock (_games)
            {
                return _games.Values.FirstOrDefault(g => g.Has(p));
            }
        }

        public MjGame GameAt(uint table)
        {
            lock (_games)
            {
                MjGame g;
                return _games.TryGetValue(table, out g) ? g : null;
            }
        }

        /// <summary>A new game at a free table for the player, or null when the table is taken.</summary>
        public MjGame Open(uint table, Player p, Connection conn)
        {
            lock (_games)
            {
                if (_games.ContainsKey(table))
                {
                    return null;
                }
                var g = new MjGame(this, table, p, conn, Seed.HasValue ? new Random(Seed.Value) : new Random());
                _games[table] = g;
                return g;
            }
        }

        // ------------------------------------------------------------------ races

        readonly Dictionary<uint, Dictionary<Player, uint>> _scores = new Dictionary<uint, Dictionary<Player, uint>>();
        readonly Dictionary<uint, Dictionary<Player, Dictionary<string, uint>>> _records = new Dictionary<uint, Dictionary<Player, Dictionary<string, uint>>>();
        readonly Dictionary<Player, Dictionary<string, uint>> _cardTypes = new Dictionary<Player, Dictionary<string, uint>>();

        /// <summary>
        /// The race's window around now (race design row: time type 1 every day, from start_time
        /// "HHMM" UTC+8 for end_time seconds, the client's reading): today's, or the next day's once
        /// today's has ended.
        /// </summary>
        public static long[] Window(uint race)
        {
            string hhmm = (string)Design.Row("race", race)?["start_time"] ?? "0000";
            long now = World.Now;
            long start = now - now % 86400 - 8 * 3600 + int.Parse(hhmm.Substring(0, 2)) * 3600 + int.Parse(hhmm.Substring(2, 2)) * 60;
            long end = start + Design.Int(Design.Row("race", race), "end_time");
            return now >= end ? new[] { start + 86400, end + 86400 } : new[] { start, end };
        }

        /// <summary>Whether the race (an active one of time type 1) runs now.</summary>
        public static bool Running(uint race)
        {
            if (Design.Int(Design.Row("race", race), "is_active") == 0 || Design.Int(Design.Row("race", race), "time_type") != 1)
            {
                return false;
            }
            long[] window = Window(race);
            return World.Now >= window[0] && World.Now < window[1];
        }

        public uint Score(uint race, Player p)
        {
            lock (_scores)
            {
                Dictionary<Player, uint> s;
                uint v;
                return _scores.TryGetValue(race, out s) && s.TryGetValue(p, out v) ? v : 0;
            }
        }

        /// <summary>The race's players with a score, best first, and the rank of me among them (0 unranked).</summary>
        public KeyValuePair<List<KeyValuePair<Player, uint>>, uint> Standing(uint race, List<Player> players, Player me)
        {
            lock (_scores)
            {
                var list = players.Select(p => new KeyValuePair<Player, uint>(p, Score(race, p))).Where(e => e.Value > 0)
                    .OrderByDescending(e => e.Value).ThenBy(e => e.Key.Auid).ToList();
                int at = list.FindIndex(e => e.Key == me);
                return new KeyValuePair<List<KeyValuePair<Player, uint>>, uint>(list, (uint)(at + 1));
            }
        }

        /// <summary>The player's best rank in the races of this race's type (0 none yet).</summary>
        public uint PreviousRank(uint race, Player p)
        {
            var best = Record(Design.Int(Design.Row("race", race), "type") == 2 ? 2u : 1u, p)["8"];
            return best == null ? 0 : (uint)best;
        }

        /// <summary>The player's record in the races of a type (MahjongKingRecord/CelebrityRecord keys "1".."8").</summary>
        public JObject Record(uint raceType, Player p)
        {
            lock (_scores)
            {
                Dictionary<Player, Dictionary<string, uint>> byPlayer;
                Dictionary<string, uint> r;
                return _records.TryGetValue(raceType, out byPlayer) && byPlayer.TryGetValue(p, out r) ? JObject.FromObject(r) : new JObject();
            }
        }

        public JObject CardTypes(Player p)
        {
            lock (_scores)
            {
                Dictionary<string, uint> r;
                return _cardTypes.TryGetValue(p, out r) ? JObject.FromObject(r) : new JObject();
            }
        }

        /// <summary>
        /// A hand the player finished at a table: each race running counts it (records "1" joins), a
        /// win scores the race's base_score + the table's table_base_score + tai x score_multiple.
        /// </summary>
        public void Counted(Player p, uint table, uint tai, bool won, bool allPongs, List<Player> players)
        {
            lock (_scores)
            {
                if (won && allPongs)
                {
                    if (!_cardTypes.ContainsKey(p)) _cardTypes[p] = new Dictionary<string, uint>();
                    uint n;
                    _cardTypes[p]["AllPongs"] = (_cardTypes[p].TryGetValue("AllPongs", out n) ? n : 0) + 1;
                }
                foreach (JObject row in Design.Rows("race"))
                {
                    uint race = (uint)Design.Int(row, "id");
                    if (!Running(race))
                    {
                        continue;
                    }
                    uint type = (uint)Design.Int(Design.Row("race", race), "type");
                    if (!_records.ContainsKey(type)) _records[type] = new Dictionary<Player, Dictionary<string, uint>>();
                    if (!_records[type].ContainsKey(p)) _records[type][p] = new Dictionary<string, uint>();
                    var rec = _records[type][p];
                    uint v;
                    rec["1"] = (rec.TryGetValue("1", out v) ? v : 0) + 1;
                    if (!won)
                    {
                        continue;
                    }
                    uint gained = (uint)(Design.Int(Design.Row("race", race), "base_score") + Design.Int(Design.Row("race_table_group", table), "table_base_score")
                        + tai * Design.Int(Design.Row("race", race), "score_multiple"));
                    if (!_scores.ContainsKey(race)) _scores[race] = new Dictionary<Player, uint>();
                    uint score = Score(race, p) + gained;
                    _scores[race][p] = score;
                    rec["2"] = Math.Max(rec.TryGetValue("2", out v) ? v : 0, score);
                    rec["3"] = Math.Max(rec.TryGetValue("3", out v) ? v : 0, gained);
                    uint rank = Standing(race, players, p).Value;
                    rec["8"] = rec.TryGetValue("8", out v) && v > 0 ? Math.Min(v, rank) : rank;
                    Console.WriteLine("race {0}: {1} scores {2}, {3} in all, rank {4}", race, p.Acc, gained, score, rank);
                }
            }
        }

        internal void Close(MjGame g)
        {
            lock (_games)
            {
                if (_games.ContainsKey(g.Table) && _games[g.Table] == g)
                {
                    _games.Remove(g.Table);
                }
            }
        }
    }

    /// <summary>
    /// One game at a table: the player's seat and the three the server plays.
    /// </summary>
    public sealed partial class MjGame
    {
        // MjDefine.ActionType
        public const uint Chow = 1, Pong = 2, Kong = 3, ConcealedKong = 4, Win = 6, AddKong = 7, Discard = 8, Pass = 9;
        const uint Hidden = 99;
        const int Kept = 16;

        enum Wait { None, Sign, Opening, OwnTurn, Discard, Claims, RoundOver, GameOver, Done }

        sealed class Seat
        {
            public uint Wind;
            public string Name;
            public double Gold;
            public bool Robot = true;
            public bool Autoplay;
            public List<uint> Hand = new List<uint>();
            public List<uint> Flowers = new List<uint>();
            public List<uint> Sea = new List<uint>();
            public List<bool> SeaDark = new List<bool>();
            public List<KeyValuePair<uint, List<uint>>> Melds = new List<KeyValuePair<uint, List<uint>>>();
            public uint Claim;
            public List<uint> ClaimTiles;

            public bool Concealed
            {
                get { return Melds.All(m => m.Key == ConcealedKong); }
            }

            public int Count(uint t)
            {
                return Hand.Count(x => x == t);
            }
        }

        static readonly string[] RobotNames = { "Mei", "Lan", "Zhu", "Ju" };

        readonly MjHall _hall;
        readonly Random _rng;
        readonly object _lock = new object();
        readonly Seat[] _seats = new Seat[5];
        readonly List<uint> _wall = new List<uint>();
        readonly int _bet, _tai, _timer, _rule;
        Player _player;
        Connection _conn;
        uint _me, _dealer, _turn, _lastTile, _lastDiscarder;
        List<uint> _dice;
        Wait _wait;
        int _step;
        int _drawn;
        uint _claimed;

        public uint Table { get; private set; }

        /// <summary>What the hand came to: the result of the last round (type, winner, chucker, the player's gain).</summary>
        public JObject Result { get; private set; }

        internal MjGame(MjHall hall, uint table, Player p, Connection conn, Random rng)
        {
            _hall = hall;
            _rng = rng;
            Table = table;
            _player = p;
            _conn = conn;
            _rule = (int)Design.Int(Design.Row("gg_rules", Design.Int(Design.Row("gg_table", table), "gg_rule")), "preliminary_tableRule");
            _bet = (int)Design.Int(Design.Row("table_rules", _rule), "bet");
            _tai = (int)Design.Int(Design.Row("table_rules", _rule), "tai");
            _timer = (int)Design.Int(Design.Row("table_rules", _rule), "player_second");
            _me = (uint)_rng.Next(1, 5);
            for (uint w = 1; w <= 4; w++)
            {
                _seats[w] = new Seat { Wind = w, Name = RobotNames[w - 1], Gold = 50000 };
            }
            _seats[_me].Robot = false;
            _seats[_me].Name = p.Nickname;
            _seats[_me].Gold = p.Gold;
            _wait = Wait.Sign;
        }

        /// <summary>The game's start once the join board has waited the seconds: the table, then the deal.</summary>
        public void Begin(double seconds)
        {
            lock (_lock)
            {
                Later(seconds, () =>
                {
                    Send(MjMsg.PlatformMahjong(33));
                    Send(MjMsg.TableCheckage(1));
                    Start();
                });
            }
        }

        /// <summary>A quit before the deal: the table is free again. False once dealt.</summary>
        public bool Cancel()
        {
            lock (_lock)
            {
                if (_wait != Wait.Sign)
                {
                    return false;
                }
                Next(Wait.Done);
                _hall.Close(this);
                return true;
            }
        }

        /// <summary>The tiles in the player's hand now.</summary>
        public List<uint> PlayerHand
        {
            get { lock (_lock) { return new List<uint>(_seats[_me].Hand); } }
        }

        public bool Has(Player p)
        {
            return _player == p;
        }

        /// <summary>The game has been dealt and not yet left.</summary>
        public bool Playing
        {
            get { lock (_lock) { return _wait != Wait.Sign && _wait != Wait.Done; } }
        }

        // ------------------------------------------------------------------ timing

        /// <summary>Runs act after the seconds, unless the game moved on (another step) in between.</summary>
        void Later(double seconds, Action act)
        {
            int step = _step;
            Timer t = null;
            t = new Timer(_ =>
            {
                t.Dispose();
                lock (_lock)
                {
                    if (step == _step && _wait != Wait.Done)
                    {
                        act();
                    }
                }
            }, null, (int)(seconds * 1000), Timeout.Infinite);
        }

        void Next(Wait wait)
        {
            _step++;
            _wait = wait;
        }

        void Send(rpc.Rpc r)
        {
            try
            {
                _conn.SendRpc(r);
            }
            catch (Exception)
            {
                // the player is away; a reconnect gets the table again
            }
        }

        // ------------------------------------------------------------------ tiles

        static bool IsFlower(uint t)
        {
            return t >= 51;
        }

        static bool IsHonor(uint t)
        {
            return t > 40 && t < 50;
        }

        static List<uint> FullWall()
        {
            var w = new List<uint>();
            for (int copy = 0; copy < 4; copy++)
            {
                for (uint suit = 1; suit <= 3; suit++)
                {
                    for (uint n = 1; n <= 9; n++)
                    {
                        w.Add(suit * 10 + n);
                    }
                }
                for (uint h = 41; h <= 47; h++)
                {
                    w.Add(h);
                }
            }
            for (uint f = 51; f <= 58; f++)
            {
                w.Add(f);
            }
            return w;
        }

        /// <summary>Tiles left to draw (the last 16 stay standing).</summary>
        int Left
        {
            get { return _wall.Count - Kept; }
        }

        uint DrawFront()
        {
            uint t = _wall[0];
            _wall.RemoveAt(0);
            _drawn++;
            return t;
        }

        uint DrawBack()
        {
            uint t = _wall[_wall.Count - 1];
            _wall.RemoveAt(_wall.Count - 1);
            _drawn++;
            return t;
        }

        static uint NextWind(uint w)
        {
            return w % 4 + 1;
        }

        /// <summary>Whether the concealed tiles (3n + 2 of them) make sets and one pair.</summary>
        public static bool IsWin(List<uint> hand)
        {
            if (hand.Count % 3 != 2)
            {
                return false;
            }
            var tiles = new List<uint>(hand);
            tiles.Sort();
            for (int i = 0; i < tiles.Count; i++)
            {
                if (i > 0 && tiles[i] == tiles[i - 1])
                {
                    continue;
                }
                if (tiles.Count(t => t == tiles[i]) >= 2)
                {
                    var rest = new List<uint>(tiles);
                    rest.Remove(tiles[i]);
                    rest.Remove(tiles[i]);
                    if (Sets(rest, null))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>Whether the sorted tiles split into pongs and chows (the pongs found are added to pongs).</summary>
        static bool Sets(List<uint> tiles, List<uint> pongs)
        {
            if (tiles.Count == 0)
            {
                return true;
            }
            uint t = tiles[0];
            if (tiles.Count(x => x == t) >= 3)
            {
                var rest = new List<uint>(tiles);
                rest.Remove(t); rest.Remove(t); rest.Remove(t);
                if (Sets(rest, pongs))
                {
                    if (pongs != null) pongs.Add(t);
                    return true;
                }
            }
            if (!IsHonor(t) && tiles.Contains(t + 1) && tiles.Contains(t + 2))
            {
                var rest = new List<uint>(tiles);
                rest.Remove(t); rest.Remove(t + 1); rest.Remove(t + 2);
                return Sets(rest, pongs);
            }
            return false;
        }

        /// <summary>The chows the seat can make with the tile: each [a, b, c] in order.</summary>
        static List<List<uint>> Chows(Seat s, uint t)
        {
            var result = new List<List<uint>>();
            if (IsHonor(t) || IsFlower(t))
            {
                return result;
            }
            uint n = t % 10;
            for (int start = -2; start <= 0; start++)
            {
                if (n + start < 1 || n + start + 2 > 9)
                {
                    continue;
                }
                var seq = new List<uint> { (uint)(t + start), (uint)(t + start + 1), (uint)(t + start + 2) };
                if (seq.Where(x => x != t).All(x => s.Hand.Contains(x)))
                {
                    result.Add(seq);
                }
            }
            return result;
        }

        /// <summary>
        /// The tile a seat the server plays lets go: the one with the fewest tiles around it, never the
        /// tile just claimed by a chow or pong (the client keeps that one in the hand too).
        /// </summary>
        uint RobotDiscard(Seat s)
        {
            return s.Hand.Where(t => t != _claimed || s.Hand.All(x => x == _claimed)).OrderBy(t => s.Count(t) * 3 + (IsHonor(t) ? 0 : s.Count(t - 1) * 2 + s.Count(t + 1) * 2 + s.Count(t - 2) + s.Count(t + 2)))
                .ThenByDescending(t => IsHonor(t) ? 10 : Math.Abs(5 - (int)(t % 10)))
                .First();
        }

        // ------------------------------------------------------------------ the deal

        /// <summary>Deals the hand and tells the player the table; the first turn follows the client's opening.</summary>
        public void Start()
        {
            lock (_lock)
            {
                _wall.Clear();
                _wall.AddRange(FullWall().OrderBy(_ => _rng.Next()));
                _drawn = 0;
                _dealer = 1;
                _dice = new List<uint> { (uint)_rng.Next(1, 7), (uint)_rng.Next(1, 7), (uint)_rng.Next(1, 7) };
                var firstHands = new Dictionary<uint, List<uint>>();
                for (uint i = 0; i < 4; i++)
                {
                    uint w = (_dealer + i - 1) % 4 + 1;
                    var s = _seats[w];
                    s.Hand.Clear(); s.Flowers.Clear(); s.Sea.Clear(); s.SeaDark.Clear(); s.Melds.Clear();
                    for (int k = 0; k < (w == _dealer ? 17 : 16); k++)
                    {
                        s.Hand.Add(DrawFront());
                    }
                    firstHands[w] = new List<uint>(s.Hand);
                }
                // flowers are set aside and replaced from the back of the wall, in turn from the dealer; a flower's
                // place is counted as the client counts its own hand's (TilesStruct.HandTilesFillFlower): the dealt
                // tiles, then the replacements after them
                var replaced = new List<uint>();
                var others = new JObject();
                for (uint i = 0; i < 4; i++)
                {
                    uint w = (_dealer + i - 1) % 4 + 1;
                    var s = _seats[w];
                    var shown = new JArray();
                    var taken = new List<uint>(firstHands[w]);
                    while (s.Hand.Any(IsFlower))
                    {
                        uint f = s.Hand.First(IsFlower);
                        shown.Add(new JArray(taken.IndexOf(f) + 1, f));
                        s.Hand.Remove(f);
                        s.Flowers.Add(f);
                        uint r = DrawBack();
                        s.Hand.Add(r);
                        taken.Add(r);
                        if (w == _me)
                        {
                            replaced.Add(r);
                        }
                    }
                    if (w != _me)
                    {
                        others[w.ToString()] = shown;
                    }
                }
                TableToPlayer();
                Send(MjMsg.NewGameRound(1, _dealer, 0));
                Send(MjMsg.DealAllTiles(firstHands[_me], replaced, others.ToString(Newtonsoft.Json.Formatting.None)));
                Log("dealt: the player sits {0}, dealer {1}, hand {2}, flowers {3}", _me, _dealer, Tiles(_seats[_me].Hand), Tiles(_seats[_me].Flowers));
                Next(Wait.Opening);
                Later(_hall.OpeningDelay, () => TurnOf(_dealer));
            }
        }

        void TableToPlayer()
        {
            Send(MjMsg.TableInfo((uint)_rule, _me, 1, _dice));
            for (uint w = 1; w <= 4; w++)
            {
                Send(MjMsg.PlayerInfo(w, SeatJson(w)));
            }
        }

        string SeatJson(uint w)
        {
            var s = _seats[w];
            var o = new JObject
            {
                ["1"] = s.Robot ? "robot" + w : _player.Acc,
                ["2"] = s.Name,
                ["3"] = s.Robot ? 10 : (long)_player.Level,
                ["11"] = s.Robot ? (int)w % 3 + 1 : (long)_player.RoleId,
                ["12"] = s.Robot ? 1 : (long)_player.ClothNo,
                ["31"] = s.Gold,
                ["32"] = 0,
                ["81"] = s.Autoplay,
                ["82"] = s.Robot,
            };
            return o.ToString(Newtonsoft.Json.Formatting.None);
        }

        static string Tiles(IEnumerable<uint> tiles)
        {
            return string.Join(",", tiles);
        }

        void Log(string format, params object[] args)
        {
            Console.WriteLine("mahjong table {0} ({1}): {2}", Table, _player.Acc, string.Format(format, args));
        }
    }
}
