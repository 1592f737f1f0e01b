// Stand-in web API, billing part (not the real billing service): the products for sale, the gold of
// the purchases the billing stand-in reports paid (POST mars/pay, as the store's own server would),
// purchase updates and the MyCard pages' addresses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Newtonsoft.Json.Linq;
using Game.Conf;

namespace GameServer
{
    public sealed partial class WebApiServer
    {
        // paid orders not yet credited: Mars player id -> product keys
        static readonly Dictionary<string, List<int>> PaidOrders = new Dictionary<string, List<int>>();

        /// <summary>
        /// A purchase the billing stand-in answered as paid: fields pid (the Mars player id, the
        /// account) and key (the product key); kept until BillingGetGold credits it.
        /// </summary>
        void MarsPay(HttpListenerContext ctx, Dictionary<string, string> fields)
        {
            string pid, keyText;
            fields.TryGetValue("pid", out pid);
            fields.TryGetValue("key", out keyText);
            int key;
            bool ok = !string.IsNullOrEmpty(pid) && int.TryParse(keyText, NumberStyles.Integer, CultureInfo.InvariantCulture, out key) && Keep(pid, key);
            Console.WriteLine("web: mars pay {0} product {1}: {2}", pid, keyText, ok ? "kept" : "refused");
            ctx.Response.StatusCode = ok ? 200 : 400;
            ctx.Response.OutputStream.Close();
        }

        static bool Keep(string pid, int key)
        {
            lock (PaidOrders)
            {
                List<int> keys;
                if (!PaidOrders.TryGetValue(pid, out keys))
                {
                    PaidOrders[pid] = keys = new List<int>();
                }
                keys.Add(key);
            }
            return true;
        }

        static JObject Product(int key, int product, int percent, string icon, int item, int itemAmount)
        {
            JObject setup = DesignRows.Row("goldprice_setup", product);
            int gold = DesignRows.Int(setup, "gold");
            return new JObject
            {
                ["key"] = key,
                ["amount"] = gold,
                ["extraAmount"] = gold * percent / 100,
                ["icon"] = icon ?? string.Empty,
                ["productID"] = "product" + key,
                ["itemID"] = item,
                ["itemParam1"] = itemAmount,
                ["itemParam2"] = 0,
                ["price"] = DesignRows.Int(setup, "NTD"),
            };
        }

        int Billing(ConfigWebApis.WebApiID id, JObject request, out JToken answer)
        {
            answer = new JObject();
            Player p = _world.ByAcc((string)request["acc"]);
            switch (id)
            {
                case ConfigWebApis.WebApiID.BillingGetList:
                    {
                        // every product key the billing knows: the price list's rows, the monthly card,
                        // the prepaid promotions and the lucky deposits
                        var list = new JArray();
                        foreach (var kv in DesignRows.Rows("goldprice_list"))
                        {
                            list.Add(Product(kv.Key, DesignRows.Int(kv.Value, "product_id"), DesignRows.Int(kv.Value, "preferential_percent"),
                                (string)kv.Value["ICON"], DesignRows.Int(kv.Value, "item_id"), DesignRows.Int(kv.Value, "item_number")));
                        }
                        list.Add(new JObject { ["key"] = GameRpc.MonthCardKey, ["productID"] = "product" + GameRpc.MonthCardKey, ["amount"] = DesignRows.Define(31) });
                        foreach (string table in new[] { "prepaid_promotion", "lucky_deposit" })
                        {
                            foreach (var row in DesignRows.Rows(table).Values)
                            {
                                list.Add(Product(DesignRows.Int(row, "sdk_product_id"), DesignRows.Int(row, "product_id"), DesignRows.Int(row, "preferential_percent"), null, 0, 0));
                            }
                        }
                        answer = new JObject { ["list"] = list };
                        return ErrnoOk;
                    }

                case ConfigWebApis.WebApiID.BillingGetGold:
                    {
                        // the paid orders of the Mars player pid, credited to the account acc by kind
                        if (p == null)
                        {
                            return ErrnoAccNotFound;
                        }
                        var credited = new JArray();
                        string pid = (string)request["pid"] ?? string.Empty;
                        int kind = (int?)request["billingType"] ?? 0;
                        lock (PaidOrders)
                        {
                            List<int> keys;
                            if (PaidOrders.TryGetValue(pid, out keys))
                            {
                                foreach (int key in keys.ToArray())
                                {
                                    string done = GameRpc.Credit(p, kind, key);
                                    if (done != null)
                                    {
                                        keys.Remove(key);
                                        credited.Add(done);
                                    }
                                }
                            }
                        }
                        answer = new JObject { ["credited"] = credited };
                        return ErrnoOk;
                    }

                case ConfigWebApis.WebApiID.BillingPurchaseUpdate:
                    if (p == null)
                    {
                        return ErrnoAccNotFound;
                    }
                    lock (GameRpc.MoneyOf(p))
                    {
                        GameRpc.MoneyOf(p).Log.Add(string.Format("trade {0} (platform {1}): {2}", request["tradeNo"], request["platform"], request["status"]));
                    }
                    return ErrnoOk;

                case ConfigWebApis.WebApiID.BillingGetMPPrepay:
                case ConfigWebApis.WebApiID.BillingGetMPReport:
                    // the MyCard store and its purchase record, as pages of the Mars service
                    if (p == null)
                    {
                        return ErrnoAccNotFound;
                    }
                    answer = new JObject
                    {
                        ["url"] = string.Format("{0}mars/{1}?acc={2}&sid={3}", Root, id == ConfigWebApis.WebApiID.BillingGetMPPrepay ? "prepay" : "report",
                            WebUtility.UrlEncode(p.Acc), request["sid"]),
                    };
                    return ErrnoOk;
            }
            return ErrnoBadInput;
        }
    }
}
