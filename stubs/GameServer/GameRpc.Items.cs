// Stand-in server (not the game's real server): the backpack (list, use, sell, compose, expand), the daily
// reward, the daily missions, the events, the download reward and the rating reward. Items, claims and
// progress are kept in memory per player; rewards, prices and limits come from the game's design tables
// (Design).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// A player's claims and progress of the reward screens.
    /// </summary>
    public sealed class Rewards
    {
        /// <summary>The daily reward calendar in use (year * 100 + month) and its boxes taken (box id -> every part taken).</summary>
        public int DailyMonth;
        public Dictionary<int, bool> DailyBoxes = new Dictionary<int, bool>();

        /// <summary>The day the missions were dealt for, and each mission's progress and claim.</summary>
        public uint MissionDay;
        public Dictionary<int, uint> MissionValue = new Dictionary<int, uint>();
        public HashSet<int> MissionGot = new HashSet<int>();

        /// <summary>The rating rewards taken (Evaluation.EvaluationType 1..3) and the day the prompt was shown.</summary>
        public bool[] EvaluationGot = new bool[4];
        public uint EvaluationShown;
    }

    public sealed partial class GameRpc
    {
        // client -> server
        const int ItemUse = -620416310;
        const int ItemSell = 24041269;
        const int ItemComposite = -214681815;
        const int ItemCompositeList = -2022042410;
        const int BackpackExtends = 1029319344;
        const int GetDailyMissionReward = -1597380933;
        const int GetEvaluationReward = -240057690;
        const int UpdateEvaluationRewardState = 1679015073;

        // server -> client
        const int ReplyItemUse = 1053768965;
        const int ReplyItemSell = 173064731;
        const int ReplyItemComposite = 654512304;
        const int ReplyItemCompositeList = 1804164196;
        const int ReplyBackpackExtends = 953383615;
        const int NotifyItemAdd = -1235063111;
        const int ReplyDailyReward = -1151239782;
        const int ReplyGetDailyMissionReward = -15294209;
        const int ReplyUpdateDailyMissison = -1090557357;

        // item types (Game.Project.Definition.ItemType) and money kinds (Definition.MoneyType)
        const int MoneyType = 1;
        const int Box = 3;
        const int Bag = 4;
        const int MoneyBonus = 1;
        const int MoneyGold = 2;

        /// <summary>What the daily missions and the events count (their "type" and "type1" columns).</summary>
        public enum Activity
        {
            Login = 1,
            Spin = 2,
            ItemUsed = 3,
            ItemSold = 4,
        }

        // slots a backpack extension adds; the gold a rating pays (no design table gives them)
        const uint BackpackExtendSlots = 10;
        const uint EvaluationRewardGold = 1000;

        static readonly Random Dice = new Random();

        Rewards R
        {
            get { return P.Rewards; }
        }

        bool AnswerItems(rpc.Rpc r)
        {
            switch (r.index)
            {
                case ItemList:
                    _conn.SendRpc(ItemListReply());
                    return true;

                case ItemUse:
                    UseItem(Args.PopUInt32(r, 0));
                    return true;

                case ItemSell:
                    SellItem(Args.PopUInt32(r, 0), Args.PopUInt32(r, 1));
                    return true;

                case ItemCompositeList:
                    {
                        var reply = new rpc.Rpc { index = ReplyItemCompositeList };
                        Args.PushString(reply, Composites().ToString(Formatting.None));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case ItemComposite:
                    Compose(Args.PopUInt32(r, 0));
                    return true;

                case BackpackExtends:
                    {
                        // the price of define_value extend_money_amount, paid in gold
                        uint cost = (uint)Design.Define(29, "extend_money_amount");
                        uint result = P.Gold < cost ? 1u : 0u;
                        if (result == 0)
                        {
                            P.Gold -= cost;
                            P.BackpackCapacity += BackpackExtendSlots;
                            _conn.SendRpc(Money(0));
                        }
                        Console.WriteLine("backpack of {0}: extend for {1} gold -> result {2}, capacity {3}", P.Acc, cost, result, P.BackpackCapacity);
                        var reply = new rpc.Rpc { index = ReplyBackpackExtends };
                        Args.PushUInt32(reply, result);
                        Args.PushUInt32(reply, P.BackpackCapacity);
                        _conn.SendRpc(reply);
                    }
                    return true;

                case GetDailyReward:
                    ClaimDailyBox((int)Args.PopUInt32(r, 0), false);
                    return true;

                case GetVipDailyReward:
                    ClaimDailyBox((int)Args.PopUInt32(r, 0), true);
                    return true;

                case DailyMissisonList:
                    _conn.SendRpc(MissionList());
                    return true;

                case GetDailyMissionReward:
                    ClaimMission((int)Args.PopUInt32(r, 0));
                    return true;

                case EventSystemRequest:
                    {
                        uint request = Args.PopUInt32(r, 0);
                        uint result = request == EventList ? 0u : ClaimEvent((int)Args.PopUInt32(r, 1));
                        var reply = new rpc.Rpc { index = ReplyEventSystem };
                        Args.PushUInt32(reply, request);
                        Args.PushUInt32(reply, result);
                        Args.PushString(reply, Events().ToString(Formatting.None));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case DownloadReward:
                    {
                        // once per player: the gold of define_value download_reward_amount
                        uint result = P.DownloadRewardTaken ? 1u : 0u;
                        uint gold = (uint)Design.Define(23, "download_reward_amount");
                        if (result == 0)
                        {
                            P.DownloadRewardTaken = true;
                            Give(MoneyItem(MoneyGold), gold);
                        }
                        Console.WriteLine("download reward of {0}: result {1}, gold {2}", P.Acc, result, P.Gold);
                        var reply = new rpc.Rpc { index = ReplyDownloadReward };
                        Args.PushUInt32(reply, result);
                        Args.PushUInt32(reply, MoneyItem(MoneyGold));
                        Args.PushUInt32(reply, gold);
                        _conn.SendRpc(reply);
                    }
                    return true;

                case Evaluation:
                    _conn.SendRpc(EvaluationState());
                    return true;

                case GetEvaluationReward:
                    {
                        // the rating of a type (1 Android, 2 iOS, 3 Facebook) pays its reward once
                        uint type = Args.PopUInt32(r, 0);
                        bool paid = type >= 1 && type <= 3 && !R.EvaluationGot[type];
                        if (paid)
                        {
                            R.EvaluationGot[type] = true;
                            Give(MoneyItem(MoneyGold), EvaluationRewardGold);
                        }
                        R.EvaluationShown = Today;
                        Console.WriteLine("rating reward of {0}: type {1} -> {2}, gold {3}", P.Acc, type, paid ? "paid" : "refused", P.Gold);
                        _conn.SendRpc(EvaluationState());
                    }
                    return true;

                case UpdateEvaluationRewardState:
                    // the prompt was turned down: not shown again today
                    R.EvaluationShown = Today;
                    _conn.SendRpc(EvaluationState());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// What the player's screens need after a login: the backpack, the daily reward calendar and the
        /// day's missions; the login counts for the missions and events.
        /// </summary>
        void ItemsAfterLogin()
        {
            _conn.SendRpc(ItemListReply());
            _conn.SendRpc(DailyRewardState());
            _conn.SendRpc(MissionList());
            Count(Activity.Login, 1);
        }

        // ---- backpack

        rpc.Rpc ItemListReply()
        {
            var reply = new rpc.Rpc { index = ReplyItemList };
            Args.PushUInt32(reply, P.BackpackCapacity);
            Args.PushString(reply, JsonConvert.SerializeObject(P.Items));
            return reply;
        }

        static uint MoneyItem(int kind)
        {
            foreach (JObject row in Design.Rows("item"))
            {
                if (Design.Int(row, "item_type") == MoneyType && Design.Int(row, "case_no") == kind)
                {
                    return (uint)Design.Int(row, "id");
                }
            }
            return 0;
        }

        uint Held(uint itemId)
        {
            JObject row = Design.Row("item", itemId);
            if (Design.Int(row, "item_type") == MoneyType)
            {
                return (uint)Math.Min(uint.MaxValue, Design.Int(row, "case_no") == MoneyGold ? P.Gold : P.Bonus);
            }
            uint amount;
            return P.Items.TryGetValue(itemId, out amount) ? amount : 0;
        }

        /// <summary>
        /// Gives an item: money to the player's money (and the client's), others into the backpack,
        /// announced by NotifyItemAdd when notify. Refused (false) for an unknown item or a new kind
        /// of item in a full backpack.
        /// </summary>
        bool Give(uint itemId, uint amount, bool notify = true)
        {
            JObject row = Design.Row("item", itemId);
            if (row == null || amount == 0)
            {
                return false;
            }
            if (Design.Int(row, "item_type") == MoneyType)
            {
                if (Design.Int(row, "case_no") == MoneyGold)
                {
                    P.Gold += amount;
                }
                else
                {
                    P.Bonus += amount;
                }
                _conn.SendRpc(Money(0));
                return true;
            }
            if (!P.Items.ContainsKey(itemId) && P.Items.Count >= P.BackpackCapacity)
            {
                return false;
            }
            uint held;
            P.Items.TryGetValue(itemId, out held);
            P.Items[itemId] = held + amount;
            if (notify)
            {
                var add = new rpc.Rpc { index = NotifyItemAdd };
                Args.PushUInt32(add, itemId);
                Args.PushUInt32(add, amount);
                _conn.SendRpc(add);
            }
            return true;
        }

        /// <summary>
        /// Takes an item the player holds enough of (money from the player's money).
        /// </summary>
        void Take(uint itemId, uint amount)
        {
            JObject row = Design.Row("item", itemId);
            if (Design.Int(row, "item_type") == MoneyType)
            {
                if (Design.Int(row, "case_no") == MoneyGold)
                {
                    P.Gold -= amount;
                }
                else
                {
                    P.Bonus -= amount;
                }
                _conn.SendRpc(Money(0));
                return;
            }
            P.Items[itemId] -= amount;
            if (P.Items[itemId] == 0)
            {
                P.Items.Remove(itemId);
            }
        }

        /// <summary>
        /// The items of the numbered columns prefix1/num1 .. prefixN/numN of a row.
        /// </summary>
        static List<KeyValuePair<uint, uint>> RowItems(JObject row, string item, string num, int count)
        {
            var items = new List<KeyValuePair<uint, uint>>();
            for (int i = 1; i <= count; i++)
            {
                int id = Design.Int(row, item + i);
                if (id > 0)
                {
                    items.Add(new KeyValuePair<uint, uint>((uint)id, (uint)Design.Int(row, num + i)));
                }
            }
            return items;
        }

        /// <summary>
        /// Use one item: a gift bag (item_bag row case_no) gives all its items, a box (item_box row
        /// case_no) "count" of its items drawn at random. Errors: 1 not held, 17 not usable here.
        /// </summary>
        void UseItem(uint itemId)
        {
            JObject row = Design.Row("item", itemId);
            int type = Design.Int(row, "item_type");
            var rewards = new List<KeyValuePair<uint, uint>>();
            uint error = 0;
            if (!P.Items.ContainsKey(itemId))
            {
                error = 1;
            }
            else if (type == Bag)
            {
                rewards = RowItems(Design.Row("item_bag", Design.Int(row, "case_no")), "item", "item_num", 15);
            }
            else if (type == Box)
            {
                JObject box = Design.Row("item_box", Design.Int(row, "case_no"));
                var pool = RowItems(box, "item", "item_num", 5);
                for (int i = Design.Int(box, "count"); i > 0 && pool.Count > 0; i--)
                {
                    int pick = Dice.Next(pool.Count);
                    rewards.Add(pool[pick]);
                    pool.RemoveAt(pick);
                }
            }
            else
            {
                error = 17;
            }
            var got = new JObject();
            if (error == 0)
            {
                Take(itemId, 1);
                foreach (var reward in rewards)
                {
                    Give(reward.Key, reward.Value);
                    got[reward.Key.ToString()] = ((uint?)got[reward.Key.ToString()] ?? 0) + reward.Value;
                }
                Count(Activity.ItemUsed, 1);
            }
            Console.WriteLine("item use of {0}: item {1} -> error {2}, got {3}", P.Acc, itemId, error, got.ToString(Formatting.None));
            var reply = new rpc.Rpc { index = ReplyItemUse };
            Args.PushUInt32(reply, error);
            Args.PushUInt32(reply, itemId);
            Args.PushUInt32(reply, error == 0 ? 1u : 0u);
            Args.PushString(reply, got.ToString(Formatting.None));
            _conn.SendRpc(reply);
        }

        /// <summary>
        /// Sell items for the row's sell_item_id x sell_item_amount each. Errors: 2 fewer held than
        /// asked (or none asked), 3 not for sale.
        /// </summary>
        void SellItem(uint itemId, uint amount)
        {
            JObject row = Design.Row("item", itemId);
            uint priceItem = (uint)Design.Int(row, "sell_item_id");
            uint price = (uint)Design.Int(row, "sell_item_amount");
            uint held;
            P.Items.TryGetValue(itemId, out held);
            uint error = amount == 0 || amount > held ? 2u : priceItem == 0 || price == 0 ? 3u : 0u;
            if (error == 0)
            {
                Take(itemId, amount);
                Give(priceItem, price * amount);
                Count(Activity.ItemSold, amount);
            }
            Console.WriteLine("item sell of {0}: {1} x item {2} (held {3}) -> error {4}, gold {5}", P.Acc, amount, itemId, held, error, P.Gold);
            var reply = new rpc.Rpc { index = ReplyItemSell };
            Args.PushUInt32(reply, error);
            Args.PushUInt32(reply, itemId);
            Args.PushUInt32(reply, error == 0 ? amount : 0u);
            Args.PushUInt32(reply, error == 0 ? priceItem : 0u);
            Args.PushUInt32(reply, error == 0 ? price * amount : 0u);
            _conn.SendRpc(reply);
        }

        /// <summary>
        /// The recipes on now (item_composite rows active and between their start and end):
        /// {"id": {"end", "item", "amount", "materials": {"itemId": amount}}}.
        /// </summary>
        static JObject Composites()
        {
            var list = new JObject();
            foreach (JObject row in Design.Rows("item_composite"))
            {
                if (!CompositeOn(row))
                {
                    continue;
                }
                var materials = new JObject();
                foreach (var m in RowItems(row, "material_id", "material_amount", 4))
                {
                    materials[m.Key.ToString()] = m.Value;
                }
                list[(string)row["id"]] = new JObject
                {
                    ["end"] = Design.Time(row, "end"),
                    ["item"] = Design.Int(row, "item_id"),
                    ["amount"] = Design.Int(row, "item_amount"),
                    ["materials"] = materials,
                };
            }
            return list;
        }

        static bool CompositeOn(JObject row)
        {
            return row != null && Design.Int(row, "composite_active") == 1 && Design.Time(row, "start") <= World.Now && World.Now < Design.Time(row, "end");
        }

        /// <summary>
        /// Compose a recipe's item from its materials. Errors: 1 no such recipe on now, 2 materials
        /// missing, 3 the backpack is full.
        /// </summary>
        void Compose(uint compositeId)
        {
            JObject row = Design.Row("item_composite", compositeId);
            var materials = RowItems(row, "material_id", "material_amount", 4);
            uint error = CompositeOn(row) ? 0u : 1u;
            foreach (var m in materials)
            {
                if (error == 0 && Held(m.Key) < m.Value)
                {
                    error = 2;
                }
            }
            uint item = (uint)Design.Int(row, "item_id");
            uint amount = (uint)Design.Int(row, "item_amount");
            if (error == 0 && !P.Items.ContainsKey(item) && P.Items.Count >= P.BackpackCapacity)
            {
                error = 3;
            }
            if (error == 0)
            {
                foreach (var m in materials)
                {
                    Take(m.Key, m.Value);
                }
                Give(item, amount, false);
            }
            Console.WriteLine("compose of {0}: recipe {1} -> error {2}, items {3}", P.Acc, compositeId, error, JsonConvert.SerializeObject(P.Items));
            // the backpack after it, then the result
            _conn.SendRpc(ItemListReply());
            var reply = new rpc.Rpc { index = ReplyItemComposite };
            Args.PushUInt32(reply, error);
            Args.PushUInt32(reply, error == 0 ? item : 0u);
            Args.PushUInt32(reply, error == 0 ? amount : 0u);
            _conn.SendRpc(reply);
        }

        // ---- daily reward

        /// <summary>
        /// The calendar in use: this month's daily_reward rows, or while the table has none for this
        /// month, its latest month's.
        /// </summary>
        static int CalendarMonth()
        {
            var now = DateTimeOffset.FromUnixTimeSeconds(World.Now).UtcDateTime;
            int month = now.Year * 100 + now.Month;
            int latest = 0;
            foreach (JObject row in Design.Rows("daily_reward"))
            {
                int rowMonth = Design.Int(row, "year") * 100 + Design.Int(row, "month");
                if (rowMonth == month)
                {
                    return month;
                }
                latest = Math.Max(latest, rowMonth);
            }
            return latest;
        }

        /// <summary>
        /// The calendar's boxes in box order.
        /// </summary>
        static List<JObject> CalendarBoxes(int month)
        {
            var boxes = Design.Rows("daily_reward").FindAll(row => Design.Int(row, "year") * 100 + Design.Int(row, "month") == month);
            boxes.Sort((a, b) => Design.Int(a, "box_id").CompareTo(Design.Int(b, "box_id")));
            return boxes;
        }

        /// <summary>
        /// A box a day in box order; when every box of the calendar is taken, the next claim opens
        /// with the next month.
        /// </summary>
        uint NextDailyClaim(int month)
        {
            if (R.DailyBoxes.Count >= CalendarBoxes(month).Count)
            {
                var now = DateTimeOffset.FromUnixTimeSeconds(World.Now).UtcDateTime;
                return (uint)new DateTimeOffset(now.Year, now.Month, 1, 0, 0, 0, TimeSpan.Zero).AddMonths(1).ToUnixTimeSeconds();
            }
            return P.LastDailyReward >= Today ? Today + 86400 : Today;
        }

        /// <summary>
        /// ReplyDailyReward: uint32[0] = year, [1] = month, [2] = boxes taken, [3] = next claim time,
        /// string[0] = the boxes taken {"boxId": every part taken}.
        /// </summary>
        rpc.Rpc DailyRewardState()
        {
            int month = CalendarMonth();
            if (R.DailyMonth != month)
            {
                R.DailyMonth = month;
                R.DailyBoxes.Clear();
            }
            var boxes = new JObject();
            foreach (var kv in R.DailyBoxes)
            {
                boxes[kv.Key.ToString()] = kv.Value;
            }
            var reply = new rpc.Rpc { index = ReplyDailyReward };
            Args.PushUInt32(reply, (uint)(month / 100));
            Args.PushUInt32(reply, (uint)(month % 100));
            Args.PushUInt32(reply, (uint)R.DailyBoxes.Count);
            Args.PushUInt32(reply, NextDailyClaim(month));
            Args.PushString(reply, boxes.ToString(Formatting.None));
            return reply;
        }

        /// <summary>
        /// A daily box: the next box of the calendar once a day (a VIP rank of the row's vip_bonus
        /// takes its VIP part too), or (vip) the VIP part of a box taken without it. Errors: 1 not
        /// the box to take now or taken today, 2 the VIP rank is too low.
        /// </summary>
        void ClaimDailyBox(int boxId, bool vip)
        {
            rpc.Rpc state = DailyRewardState();
            JObject box = CalendarBoxes(R.DailyMonth).Find(row => Design.Int(row, "box_id") == boxId);
            int vipBonus = Design.Int(box, "vip_bonus");
            bool all;
            int error = 0;
            if (vip)
            {
                error = box == null || !R.DailyBoxes.TryGetValue(boxId, out all) || all || vipBonus == 0 ? 1 : P.VipRank < vipBonus ? 2 : 0;
            }
            else
            {
                var boxes = CalendarBoxes(R.DailyMonth);
                error = World.Now < NextDailyClaim(R.DailyMonth) || R.DailyBoxes.Count >= boxes.Count || Design.Int(boxes[R.DailyBoxes.Count], "box_id") != boxId ? 1 : 0;
            }
            uint item = (uint)Design.Int(box, "item_id");
            uint amount = (uint)Design.Int(box, "item_amount");
            if (error == 0)
            {
                all = vipBonus == 0 || P.VipRank >= vipBonus;
                R.DailyBoxes[boxId] = all;
                if (!vip)
                {
                    P.LastDailyReward = World.Now;
                    P.DailyRewardCount = (uint)R.DailyBoxes.Count;
                }
                Give(item, vip || vipBonus == 0 || !all ? amount : amount * 2);
                state = DailyRewardState();
            }
            Console.WriteLine("daily reward of {0}: box {1}{2} -> error {3}, boxes taken {4}, gold {5}", P.Acc, boxId, vip ? " (VIP part)" : string.Empty, error, R.DailyBoxes.Count, P.Gold);
            _conn.SendRpc(state);
            var reply = new rpc.Rpc { index = vip ? ReplyGetVipDailyReward : ReplyGetDailyReward };
            if (vip)
            {
                Args.PushUInt32(reply, (uint)error);
                Args.PushUInt32(reply, (uint)boxId);
            }
            else
            {
                Args.PushSInt32(reply, error);
                Args.PushSInt32(reply, boxId);
                Args.PushUInt32(reply, (uint)R.DailyBoxes.Count);
                Args.PushUInt32(reply, NextDailyClaim(R.DailyMonth));
            }
            _conn.SendRpc(reply);
        }

        // ---- daily missions

        /// <summary>
        /// Today's missions: one daily_mission row per group_id, drawn by the rows' weight, dealt anew
        /// each day.
        /// </summary>
        void DealMissions()
        {
            if (R.MissionDay == Today)
            {
                return;
            }
            R.MissionDay = Today;
            R.MissionValue.Clear();
            R.MissionGot.Clear();
            var groups = new SortedDictionary<int, List<JObject>>();
            foreach (JObject row in Design.Rows("daily_mission"))
            {
                int group = Design.Int(row, "group_id");
                if (!groups.ContainsKey(group))
                {
                    groups[group] = new List<JObject>();
                }
                groups[group].Add(row);
            }
            foreach (var group in groups.Values)
            {
                int total = 0;
                group.ForEach(row => total += Math.Max(1, Design.Int(row, "weight")));
                int pick = Dice.Next(total);
                foreach (JObject row in group)
                {
                    pick -= Math.Max(1, Design.Int(row, "weight"));
                    if (pick < 0)
                    {
                        R.MissionValue[Design.Int(row, "id")] = 0;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// ReplyDailyMissisonList: uint32[0] = the next reset, string[0] = {"id": {type, now, require,
        /// item_id, item_amount, got}}.
        /// </summary>
        rpc.Rpc MissionList()
        {
            DealMissions();
            var list = new JObject();
            foreach (var kv in R.MissionValue)
            {
                JObject row = Design.Row("daily_mission", kv.Key);
                list[kv.Key.ToString()] = new JObject
                {
                    ["type"] = Design.Int(row, "type"),
                    ["now"] = kv.Value,
                    ["require"] = Design.Int(row, "require_value"),
                    ["item_id"] = Design.Int(row, "item_id"),
                    ["item_amount"] = Design.Int(row, "item_amount"),
                    ["got"] = R.MissionGot.Contains(kv.Key),
                };
            }
            var reply = new rpc.Rpc { index = ReplyDailyMissisonList };
            Args.PushUInt32(reply, Today + 86400);
            Args.PushString(reply, list.ToString(Formatting.None));
            return reply;
        }

        /// <summary>
        /// A mission's reward. Results: 2 not finished, 3 no such mission today, 4 taken already.
        /// </summary>
        void ClaimMission(int id)
        {
            DealMissions();
            JObject row = Design.Row("daily_mission", id);
            uint now;
            uint result = !R.MissionValue.TryGetValue(id, out now) ? 3u
                : R.MissionGot.Contains(id) ? 4u
                : now < Design.Int(row, "require_value") ? 2u : 0u;
            if (result == 0)
            {
                R.MissionGot.Add(id);
                Give((uint)Design.Int(row, "item_id"), (uint)Design.Int(row, "item_amount"));
            }
            Console.WriteLine("mission reward of {0}: mission {1} ({2}/{3}) -> result {4}", P.Acc, id, now, Design.Int(row, "require_value"), result);
            var reply = new rpc.Rpc { index = ReplyGetDailyMissionReward };
            Args.PushUInt32(reply, result);
            Args.PushUInt32(reply, (uint)id);
            _conn.SendRpc(reply);
        }

        /// <summary>
        /// Counts what the player did for today's missions of that type (each change told to the
        /// client) and for the events that count it.
        /// </summary>
        public void Count(Activity action, uint amount)
        {
            if (action == Activity.Spin && !P.PlayedToday)
            {
                // the day's first play changes the rating's state: the client is told
                P.PlayedToday = true;
                _conn.SendRpc(EvaluationState());
                Console.WriteLine("rating of {0}: played today, the state sent", P.Acc);
            }
            DealMissions();
            foreach (int id in new List<int>(R.MissionValue.Keys))
            {
                if (Design.Int(Design.Row("daily_mission", id), "type") != (int)action || R.MissionGot.Contains(id))
                {
                    continue;
                }
                R.MissionValue[id] += amount;
                Console.WriteLine("mission of {0}: mission {1} now {2}", P.Acc, id, R.MissionValue[id]);
                var update = new rpc.Rpc { index = ReplyUpdateDailyMissison };
                Args.PushUInt32(update, (uint)id);
                Args.PushUInt32(update, R.MissionValue[id]);
                _conn.SendRpc(update);
            }
            foreach (JObject row in Design.Rows("event"))
            {
                JObject count = EventCounting(row);
                if (count != null && Design.Int(count, "type1") == (int)action && EventOn(row))
                {
                    JObject ev = PlayerEvent(row);
                    ev["value"] = (int)ev["value"] + (int)amount;
                    ev["remind"] = EventClaimable(row, ev);
                }
            }
        }

        // ---- events

        // event types (PanelEvent.GetEventMoudle): 1 advert, 2 accumulate, 3 stage accumulate
        const int EventAdvert = 1;
        const int EventAccumulate = 2;
        const int EventStageAccumulate = 3;

        static bool EventOn(JObject row)
        {
            return Design.Time(row, "start") <= World.Now && World.Now < Design.Time(row, "end");
        }

        /// <summary>
        /// The row of event_accumulate or event_stage_accumulate that an event counts by (its sub_type).
        /// </summary>
        static JObject EventCounting(JObject row)
        {
            int type = Design.Int(row, "type");
            return type == EventAccumulate ? Design.Row("event_accumulate", Design.Int(row, "sub_type"))
                : type == EventStageAccumulate ? Design.Row("event_stage_accumulate", Design.Int(row, "sub_type")) : null;
        }

        /// <summary>
        /// The player's state of an event, made on first sight: {"value", "status" (claims, or stages
        /// claimed), "remind", "finish"}.
        /// </summary>
        JObject PlayerEvent(JObject row)
        {
            string id = (string)row["id"];
            var ev = P.Events[id] as JObject;
            if (ev == null)
            {
                ev = new JObject { ["value"] = 0, ["status"] = 0, ["remind"] = false, ["finish"] = false, ["day"] = Today };
                P.Events[id] = ev;
            }
            // a once-a-day claim (type5 2) opens again the next day
            if ((uint)ev["day"] != Today && Design.Int(EventCounting(row), "type5") == 2)
            {
                ev["status"] = 0;
            }
            ev["day"] = Today;
            return ev;
        }

        /// <summary>
        /// The score the next claim needs: the accumulate row's type2, or the next stage's score.
        /// </summary>
        static int EventTarget(JObject row, JObject ev)
        {
            JObject count = EventCounting(row);
            if (Design.Int(row, "type") == EventAccumulate)
            {
                return Design.Int(count, "type2");
            }
            return Design.Int(count, "stage" + ((int)ev["status"] + 1) + "_score");
        }

        static bool EventClaimable(JObject row, JObject ev)
        {
            JObject count = EventCounting(row);
            bool open = Design.Int(row, "type") == EventAccumulate
                ? (int)ev["status"] == 0 || Design.Int(count, "type5") == 3
                : (int)ev["status"] < Design.Int(count, "type2");
            return open && (int)ev["value"] >= EventTarget(row, ev);
        }

        /// <summary>
        /// The player's events on now, {"id": {...}} (PlayerEvent without its bookkeeping); an advert
        /// counts nothing and is listed as it is.
        /// </summary>
        JObject Events()
        {
            var list = new JObject();
            foreach (JObject row in Design.Rows("event"))
            {
                if ((EventCounting(row) != null || Design.Int(row, "type") == EventAdvert) && EventOn(row))
                {
                    JObject ev = (JObject)PlayerEvent(row).DeepClone();
                    ev.Remove("day");
                    list[(string)row["id"]] = ev;
                }
            }
            return list;
        }

        /// <summary>
        /// An event's reward: the accumulate row's items, or the next stage's (whose score is then
        /// spent). Result 1: no such event on now, its target not reached, or its claims used up.
        /// </summary>
        uint ClaimEvent(int id)
        {
            JObject row = Design.Row("event", id);
            JObject count = EventCounting(row);
            if (count == null || !EventOn(row))
            {
                Console.WriteLine("event reward of {0}: event {1} -> refused (not on)", P.Acc, id);
                return 1;
            }
            JObject ev = PlayerEvent(row);
            if (!EventClaimable(row, ev))
            {
                Console.WriteLine("event reward of {0}: event {1} ({2}/{3}, claimed {4}) -> refused", P.Acc, id, ev["value"], EventTarget(row, ev), ev["status"]);
                return 1;
            }
            var items = Design.Int(row, "type") == EventAccumulate
                ? RowItems(count, "item", "item_num", 3)
                : RowItems(count, "stage" + ((int)ev["status"] + 1) + "_item", "stage" + ((int)ev["status"] + 1) + "_item_num", 3);
            if (Design.Int(row, "type") == EventStageAccumulate)
            {
                ev["value"] = (int)ev["value"] - EventTarget(row, ev);
                ev["finish"] = (int)ev["status"] + 1 >= Design.Int(count, "type2");
            }
            ev["status"] = (int)ev["status"] + 1;
            ev["remind"] = EventClaimable(row, ev);
            foreach (var item in items)
            {
                Give(item.Key, item.Value);
            }
            Console.WriteLine("event reward of {0}: event {1} -> claimed ({2} time(s)), gold {3}", P.Acc, id, ev["status"], P.Gold);
            return 0;
        }

        // ---- rating

        /// <summary>
        /// ReplyEvaluation: the rewards taken (Android, iOS, Facebook), played today, shown today, the
        /// next reset.
        /// </summary>
        rpc.Rpc EvaluationState()
        {
            var reply = new rpc.Rpc { index = ReplyEvaluation };
            Args.PushUInt32(reply, R.EvaluationGot[1] ? 1u : 0u);
            Args.PushUInt32(reply, R.EvaluationGot[2] ? 1u : 0u);
            Args.PushUInt32(reply, R.EvaluationGot[3] ? 1u : 0u);
            Args.PushUInt32(reply, P.PlayedToday ? 1u : 0u);
            Args.PushUInt32(reply, R.EvaluationShown == Today ? 1u : 0u);
            Args.PushUInt32(reply, Today + 86400);
            return reply;
        }
    }
}
