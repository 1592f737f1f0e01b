// Stand-in game server, the money side (not the real server): the deposit product list, the store
// (gold and bonus pages), the lucky deposit and prepaid promotion offers, the monthly card's daily
// reward and the bankruptcy relief, answered from the game's design tables (Design) and each
// player's MoneyState. Paid orders come from the billing stand-in's report (WebApiServer.Billing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// The game's design tables (Design) as rows by their numeric id.
    /// </summary>
    public static class DesignRows
    {
        static readonly Dictionary<string, SortedDictionary<int, JObject>> _tables = new Dictionary<string, SortedDictionary<int, JObject>>();

        public static SortedDictionary<int, JObject> Rows(string table)
        {
            lock (_tables)
            {
                SortedDictionary<int, JObject> rows;
                if (!_tables.TryGetValue(table, out rows))
                {
                    rows = new SortedDictionary<int, JObject>();
                    foreach (JObject row in Design.Rows(table))
                    {
                        rows[Design.Int(row, "id")] = row;
                    }
                    _tables[table] = rows;
                }
                return rows;
            }
        }

        public static JObject Row(string table, int id)
        {
            return Design.Row(table, id);
        }

        public static int Int(JObject row, string column)
        {
            return Design.Int(row, column);
        }

        /// <summary>A define_value row's number (0 when the row is missing).</summary>
        public static int Define(int id)
        {
            return Int(Row("define_value", id), "value");
        }
    }

    /// <summary>
    /// One player's deposits, store pages, offers, monthly card and relief claims.
    /// </summary>
    public sealed class MoneyState
    {
        public readonly Dictionary<int, JObject> Stores = new Dictionary<int, JObject>();
        public uint StoreDay;
        public uint StoreRefreshCount;
        public readonly HashSet<int> FirstBuysTaken = new HashSet<int>();
        public int DepositedNtd;
        public uint MonthCardEnd;
        public uint MonthCardNextReward;
        public readonly HashSet<int> PromotionsBought = new HashSet<int>();
        public uint LuckyId;
        public uint LuckyEnd;
        public uint NextLucky;
        public uint LoginDay;
        public bool FirstLoginToday;
        public readonly List<string> Log = new List<string>();
    }

    public sealed partial class GameRpc
    {
        // client -> server
        const int StoreItemList = -776953253;
        const int RefreshStore = 284773861;
        const int BuyStoreItem = 1947329482;
        const int DepositLog = 1221670784;
        const int PrepaidPromotion = -585811469;
        const int PrepaidPromotionFirstLogin = 166016050;
        const int PrepaidPromotionLog = 1672055328;
        const int GetLuckyDeposit = -25237892;
        const int GetLuckyDepositStatus = -1822288230;
        const int GetMonthlyCardReward = -647412086;

        // server -> client
        const int ReplyStoreItemList = 92767682;
        const int ReplyBuyStoreItem = -133785431;
        const int ReplyRefreshStore = -1662110074;
        const int ReplyUpdateDeposit = 2142689064;
        const int ReplyGetMonthlyCardReward = 61278899;
        const int ReplyLuckyDeposit = 485911441;
        const int ReplyLuckyDepositStatus = -230297345;
        const int ReplyPrepaidPromotion = 1303358770;

        // the store pages (StoreType) and their money (sell_type)
        const int GoldStore = 1;
        const int BonusStore = 2;
        const int SellBonus = 1;

        // ReplyBuyStoreItem results
        const uint BuyOk = 0;
        const uint BuyNoSuchItem = 1;
        const uint BuySoldOut = 2;
        const uint BuyNoMoney = 3;
        const uint BuyBagFull = 4;

        // the billing's product kinds (BillingManager.BillingType) and the monthly card's product key
        public const int BillingCommon = 1;
        public const int BillingMonthlyCard = 2;
        public const int BillingPromotion = 3;
        public const int BillingLuckyDeposit = 4;
        public const int MonthCardKey = 1000;
        const uint MonthCardDays = 30;

        // S2C_LUA_PROTOCOL: the bankruptcy relief's player data
        const uint LuaPlayerDataBankruptcyProtect = 1014;

        static readonly ConditionalWeakTable<Player, MoneyState> States = new ConditionalWeakTable<Player, MoneyState>();
        static readonly Dictionary<Player, Connection> Live = new Dictionary<Player, Connection>();

        public static MoneyState MoneyOf(Player p)
        {
            return States.GetValue(p, _ => new MoneyState());
        }

        MoneyState M
        {
            get { return MoneyOf(P); }
        }

        void Note(string text)
        {
            Console.WriteLine("money {0}: {1}", P.Acc, text);
            lock (M)
            {
                M.Log.Add(text);
            }
        }

        /// <summary>
        /// After login: the backpack, the deposit state, the monthly card, the offers and whether the
        /// relief is on.
        /// </summary>
        void AfterLoginMoney()
        {
            lock (Live)
            {
                Live[P] = _conn;
            }
            lock (M)
            {
                M.FirstLoginToday = M.LoginDay != Today;
                M.LoginDay = Today;
                OfferLucky();
            }
            // the backpack the store's goods go into
            var bag = new rpc.Rpc { index = ReplyItemList };
            Args.PushUInt32(bag, P.BackpackCapacity);
            Args.PushString(bag, JsonConvert.SerializeObject(P.Items));
            _conn.SendRpc(bag);
            _conn.SendRpc(UpdateDeposit(0));
            _conn.SendRpc(MonthCardInfo());
            _conn.SendRpc(LuckyStatus(ReplyLuckyDepositStatus));
            _conn.SendRpc(PromotionState());
            var relief = new rpc.Rpc { index = S2CLuaCmd };
            Args.PushUInt32(relief, LuaPlayerDataBankruptcyProtect);
            Args.PushUInt32(relief, 1);
            Args.PushString(relief, string.Empty);
            Args.PushUInt32Array(relief, new List<uint> { P.NextBankruptcyProtect });
            Args.PushStringArray(relief, new List<string>());
            _conn.SendRpc(relief);
        }

        bool AnswerMoney(rpc.Rpc r)
        {
            switch (r.index)
            {
                case DepositList:
                    {
                        uint billing = Args.PopUInt32(r, 0);
                        var list = DepositProducts();
                        Note(string.Format("deposit list (billing {0}): {1}", billing, string.Join(",", list.Select(x => (string)x["id"]))));
                        var reply = new rpc.Rpc { index = ReplyDepositList };
                        Args.PushString(reply, list.ToString(Formatting.None));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case DepositLog:
                    Note(string.Format("deposit log: show type {0}, step {1}, table {2}, NT {3}",
                        Args.PopUInt32(r, 0), Args.PopUInt32(r, 1), Args.PopUInt32(r, 2), Args.PopUInt32(r, 3)));
                    return true;

                case StoreItemList:
                    {
                        lock (M)
                        {
                            NewDayStores();
                            _conn.SendRpc(StorePage(ReplyStoreItemList, GoldStore));
                            _conn.SendRpc(StorePage(ReplyStoreItemList, BonusStore));
                        }
                        Note("store pages sent: gold " + Items(GoldStore) + "; bonus " + Items(BonusStore));
                    }
                    return true;

                case BuyStoreItem:
                    Buy((int)Args.PopUInt32(r, 0), Args.PopUInt32(r, 1));
                    return true;

                case RefreshStore:
                    Refresh();
                    return true;

                case GetLuckyDeposit:
                    lock (M)
                    {
                        OfferLucky();
                    }
                    _conn.SendRpc(LuckyStatus(ReplyLuckyDeposit));
                    return true;

                case GetLuckyDepositStatus:
                    _conn.SendRpc(LuckyStatus(ReplyLuckyDepositStatus));
                    return true;

                case PrepaidPromotion:
                case PrepaidPromotionFirstLogin:
                    _conn.SendRpc(PromotionState());
                    return true;

                case PrepaidPromotionLog:
                    Note(string.Format("prepaid promotion log: show status {0}, step {1}, type {2}",
                        Args.PopUInt32(r, 0), Args.PopUInt32(r, 1), Args.PopUInt32(r, 2)));
                    return true;

                case GetMonthlyCardReward:
                    MonthCardReward();
                    return true;

                case BankruptcyProtect:
                    Relief();
                    return true;
            }
            return false;
        }

        // ---- deposit -------------------------------------------------------------------------

        static bool OnSale(JObject row, uint now)
        {
            int year = DesignRows.Int(row, "start_year");
            if (year == 0)
            {
                return true;
            }
            var start = new DateTime(year, DesignRows.Int(row, "start_month"), DesignRows.Int(row, "start_day"), DesignRows.Int(row, "start_hour"), DesignRows.Int(row, "start_minute"), 0, DateTimeKind.Utc);
            var end = new DateTime(DesignRows.Int(row, "end_year"), DesignRows.Int(row, "end_month"), DesignRows.Int(row, "end_day"), DesignRows.Int(row, "end_hour"), DesignRows.Int(row, "end_minute"), 59, DateTimeKind.Utc);
            var at = DateTimeOffset.FromUnixTimeSeconds(now).UtcDateTime;
            return at >= start && at <= end;
        }

        /// <summary>
        /// The price list's rows on sale now (ProductInfo); a first-buy row (preferential_count 1) goes
        /// once the player bought it.
        /// </summary>
        JArray DepositProducts()
        {
            var list = new JArray();
            lock (M)
            {
                foreach (var kv in DesignRows.Rows("goldprice_list"))
                {
                    JObject row = kv.Value;
                    if (!OnSale(row, World.Now) || (DesignRows.Int(row, "preferential_count") == 1 && M.FirstBuysTaken.Contains(kv.Key)))
                    {
                        continue;
                    }
                    list.Add(new JObject
                    {
                        ["id"] = kv.Key,
                        ["product_id"] = DesignRows.Int(row, "product_id"),
                        ["preferential_percent"] = DesignRows.Int(row, "preferential_percent"),
                        ["preferential_count"] = DesignRows.Int(row, "preferential_count"),
                        ["item_id"] = DesignRows.Int(row, "item_id"),
                        ["item_number"] = DesignRows.Int(row, "item_number"),
                        ["sort"] = DesignRows.Int(row, "sort"),
                        ["email_string_id"] = DesignRows.Int(row, "email_string_id"),
                    });
                }
            }
            return list;
        }

        /// <summary>The deposit state: uint32[0] = a deposit was made (1), [1] = the price row just bought (0: none).</summary>
        rpc.Rpc UpdateDeposit(int bought)
        {
            var r = new rpc.Rpc { index = ReplyUpdateDeposit };
            Args.PushUInt32(r, M.DepositedNtd > 0 ? 1u : 0u);
            Args.PushUInt32(r, (uint)bought);
            return r;
        }

        /// <summary>Gold of a product (goldprice_setup) with its extra percent.</summary>
        static int GoldOf(int product, int percent)
        {
            int gold = DesignRows.Int(DesignRows.Row("goldprice_setup", product), "gold");
            return gold + gold * percent / 100;
        }

        /// <summary>
        /// Credits a paid order of the billing stand-in (web BillingGetGold): the product's gold by its
        /// kind, and what goes with it. Answers what was credited, or null when the key is not a
        /// product of that kind.
        /// </summary>
        internal static string Credit(Player p, int billingType, int key)
        {
            MoneyState m = MoneyOf(p);
            var pushes = new List<rpc.Rpc>();
            string done = null;
            lock (m)
            {
                switch (billingType)
                {
                    case BillingCommon:
                        {
                            JObject row = DesignRows.Row("goldprice_list", key);
                            if (row == null)
                            {
                                break;
                            }
                            int product = DesignRows.Int(row, "product_id");
                            int gold = GoldOf(product, DesignRows.Int(row, "preferential_percent"));
                            p.Gold += gold;
                            p.PrepaidGold += gold;
                            m.DepositedNtd += DesignRows.Int(DesignRows.Row("goldprice_setup", product), "NTD");
                            if (DesignRows.Int(row, "preferential_count") == 1)
                            {
                                m.FirstBuysTaken.Add(key);
                            }
                            int item = DesignRows.Int(row, "item_id");
                            int amount = DesignRows.Int(row, "item_number");
                            if (item != 0 && amount != 0)
                            {
                                pushes.Add(AddItem(p, (uint)item, (uint)amount));
                            }
                            done = string.Format("deposit row {0}: {1} gold", key, gold);
                        }
                        break;

                    case BillingMonthlyCard:
                        if (key == MonthCardKey)
                        {
                            m.MonthCardEnd = Math.Max(m.MonthCardEnd, World.Now) + MonthCardDays * 86400;
                            done = "monthly card until " + m.MonthCardEnd;
                        }
                        break;

                    case BillingPromotion:
                        foreach (var kv in DesignRows.Rows("prepaid_promotion"))
                        {
                            if (DesignRows.Int(kv.Value, "sdk_product_id") == key && !m.PromotionsBought.Contains(kv.Key))
                            {
                                int gold = GoldOf(DesignRows.Int(kv.Value, "product_id"), DesignRows.Int(kv.Value, "preferential_percent"));
                                p.Gold += gold;
                                p.PrepaidGold += gold;
                                m.PromotionsBought.Add(kv.Key);
                                done = string.Format("prepaid promotion type {0}: {1} gold", kv.Key, gold);
                                break;
                            }
                        }
                        break;

                    case BillingLuckyDeposit:
                        {
                            JObject row = DesignRows.Row("lucky_deposit", (int)m.LuckyId);
                            if (row == null || DesignRows.Int(row, "sdk_product_id") != key || World.Now > m.LuckyEnd)
                            {
                                break;
                            }
                            int gold = GoldOf(DesignRows.Int(row, "product_id"), DesignRows.Int(row, "preferential_percent"));
                            p.Gold += gold;
                            p.PrepaidGold += gold;
                            done = string.Format("lucky deposit {0}: {1} gold", m.LuckyId, gold);
                            m.LuckyId = 0;
                            m.LuckyEnd = 0;
                            m.NextLucky = World.Now + (uint)DesignRows.Int(row, "reset_time");
                        }
                        break;
                }
                if (done != null)
                {
                    m.Log.Add("credited " + done);
                }
            }
            if (done == null)
            {
                return null;
            }
            Console.WriteLine("money {0}: credited {1}", p.Acc, done);
            Connection c;
            lock (Live)
            {
                Live.TryGetValue(p, out c);
            }
            if (c != null)
            {
                var rpcs = new GameRpc(c);
                c.SendRpc(rpcs.Money(0));
                foreach (var push in pushes)
                {
                    c.SendRpc(push);
                }
                if (billingType == BillingCommon)
                {
                    c.SendRpc(rpcs.UpdateDeposit(key));
                }
                else if (billingType == BillingMonthlyCard)
                {
                    c.SendRpc(rpcs.MonthCardInfo());
                }
                else
                {
                    c.SendRpc(rpcs.PromotionState());
                    c.SendRpc(rpcs.LuckyStatus(ReplyLuckyDepositStatus));
                }
            }
            return done;
        }

        /// <summary>An item into the backpack, and its notice.</summary>
        static rpc.Rpc AddItem(Player p, uint item, uint amount)
        {
            uint had;
            p.Items.TryGetValue(item, out had);
            p.Items[item] = had + amount;
            var r = new rpc.Rpc { index = NotifyItemAdd };
            Args.PushUInt32(r, item);
            Args.PushUInt32(r, amount);
            return r;
        }

        // ---- store ---------------------------------------------------------------------------

        /// <summary>
        /// Fills each shelf of a store (store row's shelfN_group) with one row of its group, drawn by
        /// the rows' ratio; the store's discount applies to every shelf.
        /// </summary>
        static JObject MakeStore(int storeId, Random rng)
        {
            var items = new JObject();
            JObject store = DesignRows.Rows("store").Values.FirstOrDefault(s => DesignRows.Int(s, "store_id") == storeId);
            if (store == null)
            {
                return items;
            }
            for (int shelf = 1; shelf <= 10; shelf++)
            {
                int group = DesignRows.Int(store, "shelf" + shelf + "_group");
                var rows = DesignRows.Rows("store_group").Values.Where(g => group != 0 && DesignRows.Int(g, "group_id") == group).ToList();
                int total = rows.Sum(g => DesignRows.Int(g, "ratio"));
                if (total <= 0)
                {
                    continue;
                }
                int roll = rng.Next(total);
                JObject pick = rows.First(g => (roll -= DesignRows.Int(g, "ratio")) < 0);
                items[(storeId * 100 + shelf).ToString(CultureInfo.InvariantCulture)] = new JObject
                {
                    ["item_number"] = DesignRows.Int(pick, "item_number"),
                    ["vip"] = DesignRows.Int(store, "shelf" + shelf + "_vip"),
                    ["store_id"] = storeId,
                    ["sell_number"] = DesignRows.Int(pick, "sell_number"),
                    ["sell_type"] = DesignRows.Int(pick, "sell_type"),
                    ["item_id"] = DesignRows.Int(pick, "item_id"),
                    ["discount"] = DesignRows.Int(store, "discount"),
                    ["buy"] = false,
                    ["sort"] = shelf,
                };
            }
            return items;
        }

        /// <summary>The stores are drawn again each day (00:00 UTC), and the day's refreshes start over.</summary>
        void NewDayStores()
        {
            if (M.StoreDay == Today && M.Stores.Count > 0)
            {
                return;
            }
            var rng = new Random();
            M.StoreDay = Today;
            M.StoreRefreshCount = 0;
            M.Stores[GoldStore] = MakeStore(GoldStore, rng);
            M.Stores[BonusStore] = MakeStore(BonusStore, rng);
        }

        string Items(int store)
        {
            JObject items;
            lock (M)
            {
                if (!M.Stores.TryGetValue(store, out items))
                {
                    return string.Empty;
                }
                return string.Join(", ", items.Properties().Select(x => string.Format("{0}={1}x{2} for {3}{4}", x.Name, x.Value["item_id"], x.Value["item_number"],
                    (int)x.Value["sell_number"] * (int)x.Value["discount"] / 100, (int)x.Value["sell_type"] == SellBonus ? " bonus" : " gold")));
            }
        }

        /// <summary>
        /// A store page: string[0] = items, string[1] = store type, uint32[0] = refreshes today,
        /// [1] = when the stores are drawn again, [2] = when the refresh count starts over.
        /// </summary>
        rpc.Rpc StorePage(int index, int store)
        {
            var r = new rpc.Rpc { index = index };
            Args.PushString(r, M.Stores[store].ToString(Formatting.None));
            if (index == ReplyStoreItemList)
            {
                Args.PushString(r, store.ToString(CultureInfo.InvariantCulture));
            }
            Args.PushUInt32(r, M.StoreRefreshCount);
            Args.PushUInt32(r, Today + 86400);
            Args.PushUInt32(r, Today + 86400);
            return r;
        }

        static int Price(JToken entry)
        {
            return Convert.ToInt32((int)entry["sell_number"] * (int)entry["discount"] / 100d);
        }

        void Buy(int store, uint id)
        {
            uint result;
            JToken entry = null;
            var pushes = new List<rpc.Rpc>();
            lock (M)
            {
                JObject items;
                if (M.Stores.TryGetValue(store, out items))
                {
                    entry = items[id.ToString(CultureInfo.InvariantCulture)];
                }
                int price = entry == null ? 0 : Price(entry);
                bool bonus = entry != null && (int)entry["sell_type"] == SellBonus;
                if (entry == null)
                {
                    result = BuyNoSuchItem;
                }
                else if ((bool)entry["buy"])
                {
                    result = BuySoldOut;
                }
                else if ((bonus ? P.Bonus : P.Gold) < price)
                {
                    result = BuyNoMoney;
                }
                else if (!P.Items.ContainsKey((uint)entry["item_id"]) && P.Items.Count >= P.BackpackCapacity)
                {
                    result = BuyBagFull;
                }
                else
                {
                    result = BuyOk;
                    if (bonus)
                    {
                        P.Bonus -= price;
                    }
                    else
                    {
                        P.Gold -= price;
                    }
                    entry["buy"] = true;
                    pushes.Add(Money(0));
                    pushes.Add(AddItem(P, (uint)entry["item_id"], (uint)entry["item_number"]));
                }
                Note(string.Format("buy store {0} item {1}: result {2}, gold {3}, bonus {4}", store, id, result, P.Gold, P.Bonus));
            }
            foreach (var push in pushes)
            {
                _conn.SendRpc(push);
            }
            var reply = new rpc.Rpc { index = ReplyBuyStoreItem };
            Args.PushUInt32(reply, result);
            Args.PushUInt32(reply, id);
            _conn.SendRpc(reply);
        }

        /// <summary>
        /// A new draw of the gold store for the price of today's next refresh (store_refresh row
        /// refreshes + 1, the last row past the end); refused (no answer but the money) when short.
        /// </summary>
        void Refresh()
        {
            rpc.Rpc reply = null;
            lock (M)
            {
                NewDayStores();
                var rows = DesignRows.Rows("store_refresh");
                JObject row = rows.Count == 0 ? null : DesignRows.Row("store_refresh", (int)Math.Min(M.StoreRefreshCount + 1, (uint)rows.Keys.Max()));
                int cost = DesignRows.Int(row, "sell_number");
                bool bonus = DesignRows.Int(row, "sell_type") == SellBonus;
                if (row != null && (bonus ? P.Bonus : P.Gold) >= cost)
                {
                    if (bonus)
                    {
                        P.Bonus -= cost;
                    }
                    else
                    {
                        P.Gold -= cost;
                    }
                    M.StoreRefreshCount++;
                    M.Stores[GoldStore] = MakeStore(GoldStore, new Random());
                    reply = StorePage(ReplyRefreshStore, GoldStore);
                }
                Note(string.Format("refresh store for {0}: {1}", cost, reply != null ? "gold " + Items(GoldStore) : "refused"));
            }
            _conn.SendRpc(Money(0));
            if (reply != null)
            {
                _conn.SendRpc(reply);
            }
        }

        // ---- offers --------------------------------------------------------------------------

        /// <summary>
        /// A lucky deposit row whose range (lower_cost..upper_cost; the table does not say of what,
        /// here the player's gold) holds the player draws (show_percent) an offer lasting buy_time
        /// seconds; after it ends or is bought the next comes reset_time seconds later.
        /// </summary>
        void OfferLucky()
        {
            uint now = World.Now;
            if (M.LuckyId != 0 && now <= M.LuckyEnd)
            {
                return;
            }
            M.LuckyId = 0;
            M.LuckyEnd = 0;
            if (now < M.NextLucky)
            {
                return;
            }
            var rng = new Random();
            foreach (var kv in DesignRows.Rows("lucky_deposit"))
            {
                JObject row = kv.Value;
                if (P.Gold >= DesignRows.Int(row, "lower_cost") && P.Gold <= DesignRows.Int(row, "upper_cost")
                    && rng.Next(100) < DesignRows.Int(row, "show_percent"))
                {
                    M.LuckyId = (uint)kv.Key;
                    M.LuckyEnd = now + (uint)DesignRows.Int(row, "buy_time");
                    M.NextLucky = now + (uint)DesignRows.Int(row, "reset_time");
                    Note(string.Format("lucky deposit {0} offered until {1}", M.LuckyId, M.LuckyEnd));
                    return;
                }
            }
        }

        /// <summary>string[0] = {"is_first_login", "id", "end_buy_time"} (LuckyDepositData).</summary>
        rpc.Rpc LuckyStatus(int index)
        {
            var r = new rpc.Rpc { index = index };
            lock (M)
            {
                bool live = M.LuckyId != 0 && World.Now <= M.LuckyEnd;
                Args.PushString(r, new JObject
                {
                    ["is_first_login"] = M.FirstLoginToday,
                    ["id"] = live ? M.LuckyId : 0,
                    ["end_buy_time"] = live ? M.LuckyEnd : 0,
                }.ToString(Formatting.None));
            }
            return r;
        }

        /// <summary>
        /// string[0] = PrepaidPromotionData: each type (prepaid_promotion row) bought or not, offered
        /// today while one is left, until the next 00:00 UTC.
        /// </summary>
        rpc.Rpc PromotionState()
        {
            var r = new rpc.Rpc { index = ReplyPrepaidPromotion };
            lock (M)
            {
                bool left = DesignRows.Rows("prepaid_promotion").Keys.Any(type => !M.PromotionsBought.Contains(type));
                Args.PushString(r, new JObject
                {
                    ["is_buy_type_1"] = M.PromotionsBought.Contains(1) ? 1 : 0,
                    ["is_buy_type_2"] = M.PromotionsBought.Contains(2) ? 1 : 0,
                    ["is_played_today"] = left && M.LuckyId == 0 ? 1 : 0,
                    ["reset_time"] = Today + 86400,
                    ["first_login"] = M.FirstLoginToday,
                }.ToString(Formatting.None));
            }
            return r;
        }

        // ---- monthly card --------------------------------------------------------------------

        /// <summary>The card's end and the time its next daily reward can be taken (info keys 16, 17).</summary>
        rpc.Rpc MonthCardInfo()
        {
            var o = new JObject { ["16"] = M.MonthCardEnd, ["17"] = M.MonthCardNextReward };
            return PlayerInfo(InfoUpdate, new List<uint>(), new List<string> { o.ToString(Formatting.None) });
        }

        /// <summary>
        /// The day's reward of a card still running (monthly_card_daily_gold): once a day, the next
        /// from 00:00 UTC. Result 1 without a card, 2 when today's was taken.
        /// </summary>
        void MonthCardReward()
        {
            uint result;
            int gold = DesignRows.Define(31);
            lock (M)
            {
                uint now = World.Now;
                result = now > M.MonthCardEnd ? 1u : now < M.MonthCardNextReward ? 2u : 0u;
                if (result == 0)
                {
                    P.Gold += gold;
                    M.MonthCardNextReward = Today + 86400;
                }
                Note(string.Format("monthly card reward: result {0}, gold {1}", result, P.Gold));
            }
            if (result == 0)
            {
                _conn.SendRpc(Money(0));
            }
            var reply = new rpc.Rpc { index = ReplyGetMonthlyCardReward };
            Args.PushUInt32(reply, result);
            Args.PushUInt32(reply, M.MonthCardNextReward);
            _conn.SendRpc(reply);
        }

        // ---- bankruptcy relief ---------------------------------------------------------------

        /// <summary>
        /// Relief for a player whose gold is under the line (define_value 21): the bonus for a player
        /// without a verified phone (row 41), once a day (from 00:00 UTC). Result 1 when refused.
        /// </summary>
        void Relief()
        {
            uint result;
            lock (M)
            {
                result = P.Gold < DesignRows.Define(21) && World.Now >= P.NextBankruptcyProtect ? 0u : 1u;
                if (result == 0)
                {
                    P.Bonus += DesignRows.Define(41);
                    P.NextBankruptcyProtect = Today + 86400;
                }
                Note(string.Format("bankruptcy relief: result {0}, gold {1}, bonus {2}, next {3}", result, P.Gold, P.Bonus, P.NextBankruptcyProtect));
            }
            if (result == 0)
            {
                _conn.SendRpc(Money(0));
            }
            var reply = new rpc.Rpc { index = ReplyBankruptcyProtect };
            Args.PushUInt32(reply, result);
            Args.PushUInt32(reply, P.NextBankruptcyProtect);
            _conn.SendRpc(reply);
        }
    }
}
