// Stand-in game server (not the game's real server): the machine rooms of the two slot games. Each
// game (platform 3 slot1, 4 slot2) has its machines, its two jackpot pools and their winners; a
// spin is drawn here and paid by the paytable the game shows (its panel_slotN_paytable prefab).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// The pays of a slot game, read from the labels of its paytable panel: every object named
    /// Symbol&lt;id&gt; holds labels named by what they pay for (Pay3..Pay5 of a line, All of a full
    /// board, ...), each a multiple of the line bet or JP1, JP2, BONUS1, BONUS2.
    /// </summary>
    public sealed class SlotPaytable
    {
        readonly Dictionary<string, Dictionary<string, string>> _rows = new Dictionary<string, Dictionary<string, string>>();

        public static SlotPaytable Load(string prefab)
        {
            var table = new SlotPaytable();
            table.Read(JObject.Parse(File.ReadAllText(prefab)));
            return table;
        }

        void Read(JObject node)
        {
            string name = (string)node["name"] ?? string.Empty;
            var children = node["children"] as JArray ?? new JArray();
            if (name.StartsWith("Symbol"))
            {
                // a symbol may have rows on several pages: they make one row
                Dictionary<string, string> row;
                if (!_rows.TryGetValue(name.Substring(6), out row))
                {
                    _rows[name.Substring(6)] = row = new Dictionary<string, string>();
                }
                foreach (JObject child in children.OfType<JObject>())
                {
                    string text = Label(child);
                    if (text != null)
                    {
                        row[(string)child["name"]] = text.Trim();
                    }
                }
            }
            foreach (JObject child in children.OfType<JObject>())
            {
                Read(child);
            }
        }

        static string Label(JObject node)
        {
            foreach (JObject c in (node["components"] as JArray ?? new JArray()).OfType<JObject>())
            {
                if ((string)c["type"] == "UILabel")
                {
                    return (string)c["fields"]?["text"];
                }
            }
            return null;
        }

        /// <summary>What the row (a symbol id or a name) pays for key, or null.</summary>
        public string Pay(string row, string key)
        {
            Dictionary<string, string> r;
            string pay;
            return _rows.TryGetValue(row, out r) && r.TryGetValue(key, out pay) ? pay : null;
        }

        public int Multiple(string row, string key)
        {
            int m;
            return int.TryParse(Pay(row, key), out m) ? m : 0;
        }
    }

    /// <summary>One machine of a room: who sits at it, who keeps it, and its counters.</summary>
    public sealed class SlotMachine
    {
        public uint No;
        public Player Seated;
        public Player Keeper;
        public uint KeepUntil;
        public int Spins;
        public int Wins;
        public int SinceJp1;
        public int SinceJp2;
        public int SinceBonus;
        public uint LastPlay;
        public uint NoticeSent;

        public bool KeptFor(Player p, uint now)
        {
            return Keeper != null && Keeper != p && KeepUntil > now;
        }

        /// <summary>1 free, 2 playing, 3 kept (slot1_machine_data / Slot2Data.MachineData states).</summary>
        public int Status(uint now)
        {
            if (Seated != null)
            {
                return 2;
            }
            return Keeper != null && KeepUntil > now ? 3 : 1;
        }

        public string Holder(uint now)
        {
            Player p = Seated ?? (Status(now) == 3 ? Keeper : null);
            return p == null ? string.Empty : p.Nickname;
        }

        public int WinRate
        {
            get { return Spins == 0 ? 0 : Wins * 100 / Spins; }
        }
    }

    /// <summary>A win kept for the award record.</summary>
    public sealed class SlotRecord
    {
        public uint Machine;
        public long Money;
        public string Name;
        public uint Time;
        public int Bet;
        public int TotalBet;
        public int Case;

        public JObject Json(bool mine)
        {
            // the player's own wins carry the line bet (their multiple) and the spin's stake, the jackpot
            // winners the stake as their bet
            var o = new JObject { ["machine_no"] = Machine, ["money"] = Money, ["time"] = Time };
            if (mine)
            {
                o["reward_case"] = Case;
                o["bet"] = Bet;
                o["total_bet"] = TotalBet;
            }
            else
            {
                o["name"] = Name;
                o["bet"] = TotalBet;
            }
            return o;
        }
    }

    /// <summary>The result of one spin, as the play reply's pattern_data carries it.</summary>
    public sealed class SlotSpin
    {
        public int Case;
        public int SpecialCase;
        public int MainLine = 1;
        public int[] Pics;
        public int[] Lines;
        public int[] LineRewards;
        public List<int> Red7s = new List<int>();
        /// <summary>Paid when the reels' show ends (MachinePlayFinish).</summary>
        public long Money;
        /// <summary>Paid when the extra show ends (MachineExtraPlayFinish): a bonus game or a jackpot.</summary>
        public long Extra;
        /// <summary>The record's reward case of this win (0: none).</summary>
        public int RecordCase;
        public int Jackpot;
    }

    /// <summary>The machines and jackpots of one slot game.</summary>
    public sealed class SlotRoom
    {
        public const int MachineCount = 30;
        public const int CountPerPage = 10;
        const int RecordsKept = 20;

        public readonly uint Platform;
        public readonly SlotMachine[] Machines = new SlotMachine[MachineCount];
        public readonly List<SlotRecord> Jp1Records = new List<SlotRecord>();
        public readonly List<SlotRecord> Jp2Records = new List<SlotRecord>();
        public readonly Dictionary<Player, List<SlotRecord>> Mine = new Dictionary<Player, List<SlotRecord>>();
        public long Jp1;
        public long Jp2;
        readonly long _jp1Start;
        readonly long _jp2Start;
        readonly Queue<int[]> _rigged = new Queue<int[]>();
        SlotPaytable _pays;

        public SlotRoom(uint game, long jp1, long jp2)
        {
            Platform = game;
            Jp1 = _jp1Start = jp1;
            Jp2 = _jp2Start = jp2;
            for (int i = 0; i < MachineCount; i++)
            {
                Machines[i] = new SlotMachine { No = (uint)i + 1 };
            }
        }

        public bool IsSlot1
        {
            get { return Platform == SlotRooms.Slot1; }
        }

        /// <summary>The bets of a line (slot1: PanelSlot1Play.BET_MONEY_TYPE) and the lines of a spin.</summary>
        public int[] Bets
        {
            get { return IsSlot1 ? new[] { 20, 50, 100, 300 } : new[] { 10, 20, 50, 100 }; }
        }

        public int MaxLines
        {
            get { return IsSlot1 ? global::Game.Project.Definition.Slot1DiskDefine.LineDefine.Length : global::Game.Project.Player.Slot2Data.MAX_LINE; }
        }

        SlotPaytable Pays
        {
            get
            {
                if (_pays == null)
                {
                    string assets = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? ChecksumKeys.DefaultAssetsDir();
                    _pays = SlotPaytable.Load(Path.Combine(assets, "Game", "ngui", "prefabs", "panels", "panel_slot" + (IsSlot1 ? 1 : 2) + "_paytable.prefab"));
                }
                return _pays;
            }
        }

        public SlotMachine Machine(uint no)
        {
            return no >= 1 && no <= MachineCount ? Machines[no - 1] : null;
        }

        public SlotMachine SeatOf(Player p)
        {
            return Machines.FirstOrDefault(m => m.Seated == p);
        }

        public SlotMachine KeptBy(Player p, uint now)
        {
            return Machines.FirstOrDefault(m => m.Keeper == p && m.KeepUntil > now);
        }

        /// <summary>The next spins of this room show these symbols, cell by cell (a test's own call).</summary>
        public void Rig(params int[] pics)
        {
            lock (this)
            {
                _rigged.Enqueue(pics);
            }
        }

        // the symbols of the reels and how often each stands in a cell
        static readonly int[] Slot1Symbols = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };
        static readonly int[] Slot1Weights = { 1, 1, 22, 40, 32, 24, 16, 12, 9, 7, 5, 4, 3 };
        static readonly int[] Slot2Symbols = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 13, 14 };
        static readonly int[] Slot2Weights = { 24, 18, 13, 9, 7, 5, 4, 3, 9, 1, 1 };

        int[] Draw(Random random)
        {
            lock (this)
            {
                if (_rigged.Count > 0)
                {
                    return _rigged.Dequeue();
                }
            }
            int[] symbols = IsSlot1 ? Slot1Symbols : Slot2Symbols;
            int[] weights = IsSlot1 ? Slot1Weights : Slot2Weights;
            int total = weights.Sum();
            var pics = new int[IsSlot1 ? 15 : 9];
            for (int i = 0; i < pics.Length; i++)
            {
                int roll = random.Next(total);
                int k = 0;
                while (roll >= weights[k])
                {
                    roll -= weights[k++];
                }
                pics[i] = symbols[k];
            }
            return pics;
        }

        /// <summary>Draws a spin of bet a line on lines lines and works out what it pays.</summary>
        public SlotSpin Spin(int bet, int lines, Random random)
        {
            int[] pics = Draw(random);
            return IsSlot1 ? Slot1(pics, bet, lines, random) : Slot2(pics, bet, lines);
        }

        // Slot1: 15 lines over the 5x3 disk (Slot1DiskDefine.LineDefine), paid from the left reel for
        // 3 to 5 symbols alike; PlayerSlot1Play's reward cases (Slot1Data.RewardCase).
        SlotSpin Slot1(int[] pics, int bet, int lines, Random random)
        {
            var spin = new SlotSpin { Case = 1, Pics = pics, Lines = new int[15], LineRewards = new int[15] };
            string[] defs = global::Game.Project.Definition.Slot1DiskDefine.LineDefine;
            int best = -1;
            long bestPay = 0;
            string special = null;
            int specialLine = -1;
            for (int l = 0; l < lines && l < defs.Length; l++)
            {
                int[] cells = defs[l].Split(',').Select(int.Parse).ToArray();
                int symbol = pics[cells[0]];
                int count = 1;
                while (count < cells.Length && pics[cells[count]] == symbol)
                {
                    count++;
                }
                if (count < 3)
                {
                    continue;
                }
                string pay = Pays.Pay(symbol.ToString(), "Pay" + count);
                int multiple;
                if (int.TryParse(pay, out multiple))
                {
                    spin.Lines[l] = count;
                    spin.LineRewards[l] = bet * multiple;
                    spin.Money += bet * multiple;
                    if (bet * multiple > bestPay)
                    {
                        bestPay = bet * multiple;
                        best = l;
                    }
                }
                else if (pay != null && special == null)
                {
                    special = pay;
                    specialLine = l;
                    spin.Lines[l] = count;
                }
            }
            if (special == "JP1" || special == "JP2")
            {
                spin.Case = special == "JP1" ? 13 : 14;
                spin.Jackpot = special == "JP1" ? 1 : 2;
                spin.MainLine = specialLine + 1;
                spin.RecordCase = spin.Jackpot;
            }
            else if (special == "BONUS1" || special == "BONUS2")
            {
                // the bonus game shows the main line's reward as the bet times one of the multiples it
                // knows: PanelSlot1Bonus1.FinalRound's, or the door multiples of PanelSlot1Bonus2 (UiSlotBonusPoke)
                int[] multiples = special == "BONUS1" ? new[] { 50, 125, 250, 500, 1000, 2000 } : new[] { 100, 300, 800, 1500, 3000 };
                int[] weights = special == "BONUS1" ? new[] { 40, 25, 15, 10, 7, 3 } : new[] { 40, 30, 15, 10, 5 };
                int roll = random.Next(weights.Sum());
                int k = 0;
                while (roll >= weights[k])
                {
                    roll -= weights[k++];
                }
                spin.Case = special == "BONUS1" ? 11 : 10;
                spin.MainLine = specialLine + 1;
                spin.LineRewards[specialLine] = bet * multiples[k];
                spin.Extra = bet * multiples[k];
                spin.RecordCase = spin.Case;
            }
            else
            {
                spin.MainLine = best + 1 > 0 ? best + 1 : 1;
                spin.RecordCase = spin.Money > 0 ? 30 : 0;
            }
            return spin;
        }

        // Slot2: 8 lines over the 3x3 disk (PanelSlot2Play.LineDiskId) paid for 3 alike, a full board
        // of one kind, fruit or bars, and two or more red 7s (Slot2Data.SpecialRewardCase).
        static readonly int[][] Slot2Lines =
        {
            new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8 }, new[] { 0, 3, 6 },
            new[] { 1, 4, 7 }, new[] { 2, 5, 8 }, new[] { 0, 4, 8 }, new[] { 2, 4, 6 },
        };
        const int Red7 = 9;

        SlotSpin Slot2(int[] pics, int bet, int lines)
        {
            var spin = new SlotSpin { Case = 1, Pics = pics, Lines = new int[Slot2Lines.Length] };
            for (int l = 0; l < lines && l < Slot2Lines.Length; l++)
            {
                int[] cells = Slot2Lines[l];
                int symbol = pics[cells[0]];
                if (pics[cells[1]] != symbol || pics[cells[2]] != symbol)
                {
                    continue;
                }
                string pay = Pays.Pay(symbol.ToString(), "Line");
                int multiple;
                spin.Lines[l] = 1;
                if (int.TryParse(pay, out multiple))
                {
                    spin.Money += bet * multiple;
                }
                else if ((pay == "JP1" || pay == "JP2") && spin.Jackpot == 0)
                {
                    spin.Jackpot = pay == "JP1" ? 1 : 2;
                    spin.Case = pay == "JP1" ? 11 : 12;
                }
            }
            bool same = pics.All(s => s == pics[0]);
            int red7s = pics.Count(s => s == Red7);
            if (same && pics[0] <= Red7)
            {
                spin.SpecialCase = pics[0] + 2;
                spin.Money += bet * Pays.Multiple(pics[0].ToString(), "All");
            }
            else if (pics.All(s => s >= 1 && s <= 5))
            {
                spin.SpecialCase = 1;
                spin.Money += bet * Pays.Multiple("AllFruit", "All");
            }
            else if (pics.All(s => s >= 6 && s <= 8))
            {
                spin.SpecialCase = 2;
                spin.Money += bet * Pays.Multiple("AllBar", "All");
            }
            else if (red7s >= 2)
            {
                int n = Math.Min(red7s, 5);
                spin.SpecialCase = 10 + n;
                spin.Money += bet * Pays.Multiple(Red7.ToString(), "Red" + n);
            }
            for (int i = 0; i < pics.Length; i++)
            {
                if (pics[i] == Red7 && red7s >= 2)
                {
                    spin.Red7s.Add(i + 1);
                }
            }
            spin.RecordCase = spin.Jackpot != 0 ? 10 + spin.Jackpot : spin.Money > 0 ? 1 : 0;
            return spin;
        }

        /// <summary>A stake of a spin goes partly to the jackpots; a jackpot won pays its pool and starts again.</summary>
        public long Jackpot(int which, long stake)
        {
            Jp1 += stake / 50;
            Jp2 += stake / 100;
            if (which == 1)
            {
                long won = Jp1;
                Jp1 = _jp1Start;
                return won;
            }
            if (which == 2)
            {
                long won = Jp2;
                Jp2 = _jp2Start;
                return won;
            }
            return 0;
        }

        public void Record(Player p, SlotMachine m, SlotSpin spin, int bet, int totalBet, uint now)
        {
            long money = spin.Money + spin.Extra;
            if (spin.RecordCase == 0 || money <= 0)
            {
                return;
            }
            var r = new SlotRecord { Machine = m.No, Money = money, Name = p.Nickname, Time = now, Bet = bet, TotalBet = totalBet, Case = spin.RecordCase };
            List<SlotRecord> mine;
            if (!Mine.TryGetValue(p, out mine))
            {
                Mine[p] = mine = new List<SlotRecord>();
            }
            Keep(mine, r);
            if (spin.Jackpot == 1)
            {
                Keep(Jp1Records, r);
            }
            else if (spin.Jackpot == 2)
            {
                Keep(Jp2Records, r);
            }
        }

        static void Keep(List<SlotRecord> list, SlotRecord r)
        {
            // the records are told apart by their time: a second win in the same second takes the next one
            while (list.Any(x => x.Time == r.Time))
            {
                r.Time++;
            }
            list.Insert(0, r);
            if (list.Count > RecordsKept)
            {
                list.RemoveAt(list.Count - 1);
            }
        }
    }

    /// <summary>The slot games' rooms of a world, and what each player has won but not yet been paid.</summary>
    public sealed class SlotRooms
    {
        public const uint Slot1 = 3;
        public const uint Slot2 = 4;

        public readonly SlotRoom Slot1Room = new SlotRoom(Slot1, 200000, 50000);
        public readonly SlotRoom Slot2Room = new SlotRoom(Slot2, 100000, 20000);
        public readonly Random Random = new Random();
        /// <summary>The spin of each player whose show has not ended, with the bet it was made at.</summary>
        public readonly Dictionary<Player, SlotSpin> Pending = new Dictionary<Player, SlotSpin>();

        /// <summary>A seated player who has not spun for this long is asked whether they still play.</summary>
        public uint IdleSeconds = 300;
        /// <summary>How long the player has to answer that notice before the machine is freed.</summary>
        public uint NoticeReplySeconds = 30;

        public SlotRoom Room(uint platform)
        {
            return platform == Slot1 ? Slot1Room : platform == Slot2 ? Slot2Room : null;
        }
    }
}
