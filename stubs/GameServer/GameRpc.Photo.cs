// Stand-in game server, the companion girls (not the real server): the roles a player has and the clothes
// unlocked for each, the stamps toward the next clothes (bought with gold at the role_zh row's stamp cost),
// the clothes unlocked with enough stamps (define_value's stamp_count_0N), the companion and the clothes
// worn (RoleChange, RoleClothesChange, RoleExchangeClothes, BuyStampByGold, RoleStamp).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>A role a player has: the stamps toward its next clothes and the clothes unlocked (1, 2, ...).</summary>
    public sealed class RoleState
    {
        public int Stamps;
        public int Unlocked = 1;
    }

    public sealed partial class Player
    {
        /// <summary>The roles the player has (a new player has the first two, their first clothes on).</summary>
        public readonly SortedDictionary<uint, RoleState> Roles = new SortedDictionary<uint, RoleState>
        {
            { 1, new RoleState() }, { 2, new RoleState() },
        };
    }

    public sealed partial class GameRpc
    {
        // client -> server
        const int RoleChange = 1005111169;
        const int RoleClothesChange = 361938176;
        const int RoleExchangeClothes = -1603565361;
        const int RoleStamp = 1532793026;
        const int BuyStampByGold = 152020951;

        // server -> client
        const int ReplyRoleChange = 1563566456;
        const int ReplyRoleClothesChange = -111020622;
        const int ReplyRoleExchangeClothes = 245326244;
        const int ReplyRoleStamp = -2021547240;
        const int ReplyBuyStampByGold = -2146911472;
        const int UpdateRoleInfo = 1911509662;

        // the answers' codes: 0 done, 1 the role or clothes are not the player's, 2 not enough stamps or gold, 3 not for sale
        const int RoleOk = 0;
        const int RoleNotHeld = 1;
        const int RoleTooFew = 2;
        const int RoleNotForSale = 3;

        /// <summary>One role of the role list: owned, its clothes unlocked ("24" worn, "26" new).</summary>
        JObject RoleJson(uint id)
        {
            var clothes = new JObject();
            for (int n = 1; n <= P.Roles[id].Unlocked; n++)
            {
                clothes[(id * 100 + n).ToString()] = new JObject { ["24"] = id == P.RoleId && n == P.ClothNo ? 1 : 0, ["26"] = false };
            }
            return new JObject { ["21"] = 1, ["23"] = clothes, ["25"] = false };
        }

        JObject StampsJson()
        {
            var o = new JObject();
            foreach (var role in P.Roles)
            {
                o[role.Key.ToString()] = new JObject { ["rolestamp_count"] = role.Value.Stamps, ["exchange_count"] = role.Value.Unlocked };
            }
            return new JObject { ["20"] = o };
        }

        rpc.Rpc Reply(int index, JObject data)
        {
            var r = new rpc.Rpc { index = index };
            Args.PushString(r, data.ToString(Formatting.None));
            return r;
        }

        /// <summary>The stamps a role's clothes No. n need (define_value stamp_count_0n, rows 1 to 8).</summary>
        static int StampsFor(int n)
        {
            return Design.Int(DesignRows.Rows("define_value").GetValueOrDefault(Math.Min(Math.Max(n, 1), 8)), "value");
        }

        bool AnswerRoles(rpc.Rpc r)
        {
            switch (r.index)
            {
                case RoleStamp:
                    _conn.SendRpc(Reply(ReplyRoleStamp, StampsJson()));
                    return true;

                case RoleChange:
                    {
                        uint id = Args.PopUInt32(r, 0);
                        int code = P.Roles.ContainsKey(id) ? RoleOk : RoleNotHeld;
                        if (code == RoleOk)
                        {
                            P.RoleId = id;
                            P.ClothNo = 1;
                        }
                        Console.WriteLine("role change of {0} to {1}: code {2}", P.Acc, id, code);
                        var roles = new JObject { [P.RoleId.ToString()] = RoleJson(P.RoleId) };
                        _conn.SendRpc(Reply(ReplyRoleChange, new JObject { ["1"] = code, ["11"] = P.RoleId, ["12"] = P.RoleId * 100 + P.ClothNo, ["20"] = roles }));
                    }
                    return true;

                case RoleClothesChange:
                    {
                        // clothes id = role * 100 + n, of the companion's unlocked clothes
                        uint clothes = Args.PopUInt32(r, 0);
                        uint id = clothes / 100, n = clothes % 100;
                        int code = id == P.RoleId && n >= 1 && n <= P.Roles[id].Unlocked ? RoleOk : RoleNotHeld;
                        if (code == RoleOk)
                        {
                            P.ClothNo = n;
                        }
                        Console.WriteLine("clothes change of {0} to {1}: code {2}", P.Acc, clothes, code);
                        _conn.SendRpc(Reply(ReplyRoleClothesChange, new JObject { ["1"] = code, ["3"] = P.RoleId * 100 + P.ClothNo }));
                    }
                    return true;

                case RoleExchangeClothes:
                    {
                        // the next clothes of a role, for the stamps they need (which are used up)
                        uint id = Args.PopUInt32(r, 0);
                        int n = (int)Args.PopUInt32(r, 1);
                        RoleState role;
                        JObject row = DesignRows.Rows("role_clothes").GetValueOrDefault((int)id * 100 + n);
                        int code = !P.Roles.TryGetValue(id, out role) || n != role.Unlocked + 1 || Design.Int(row, "is_public") == 0 ? RoleNotHeld
                            : role.Stamps < StampsFor(n) ? RoleTooFew : RoleOk;
                        Console.WriteLine("clothes {0} of role {1} for {2}: {3}", n, id, P.Acc, code == RoleOk ? "unlocked" : "refused, code " + code);
                        if (code != RoleOk)
                        {
                            _conn.SendRpc(Reply(ReplyRoleExchangeClothes, new JObject { ["1"] = code }));
                            return true;
                        }
                        role.Stamps -= StampsFor(n);
                        role.Unlocked = n;
                        _conn.SendRpc(Reply(ReplyRoleExchangeClothes, StampsJson()));
                        var update = new rpc.Rpc { index = UpdateRoleInfo };
                        Args.PushUInt32(update, id);
                        Args.PushString(update, RoleJson(id).ToString(Formatting.None));
                        _conn.SendRpc(update);
                    }
                    return true;

                case BuyStampByGold:
                    {
                        // gold for the stamps of a role the player has, at its stamp cost; refused for
                        // too little gold or a role whose stamps are not for sale
                        uint id = Args.PopUInt32(r, 0);
                        uint gold = Args.PopUInt32(r, 1);
                        JObject row = DesignRows.Rows("role_zh").GetValueOrDefault((int)id);
                        int cost = Design.Int(row, "stamp_cost");
                        int code = row == null || Design.Int(row, "can_buy") == 0 || cost <= 0 ? RoleNotForSale
                            : !P.Roles.ContainsKey(id) ? RoleNotHeld : gold > P.Gold ? RoleTooFew : RoleOk;
                        uint stamps = code == RoleOk ? gold / (uint)cost : 0;
                        if (code == RoleOk)
                        {
                            P.Gold -= stamps * cost;
                            P.Roles[id].Stamps += (int)stamps;
                            _conn.SendRpc(Money(0));
                        }
                        Console.WriteLine("{0} stamps of role {1} for {2} gold to {3}: code {4}", stamps, id, gold, P.Acc, code);
                        var reply = new rpc.Rpc { index = ReplyBuyStampByGold };
                        Args.PushUInt32(reply, (uint)code);
                        Args.PushUInt32(reply, id);
                        Args.PushUInt32(reply, stamps);
                        _conn.SendRpc(reply);
                    }
                    return true;
            }
            return false;
        }
    }
}
