// Stand-in game server (not the game's real server): the mahjong RPCs of a connection (sign-up, the player's
// actions at the table, a reconnect to the table) and of the races (race info, leaderboard, records, the
// exchange of the race's item composites), with the messages the client's SolbeNix handlers read.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class GameRpc
    {
        // client -> server
        const int MjSignUp = 1743096255;
        const int MjReplyAction = -489021465;
        const int MjOtherAction = 1166332741;
        const int MjRaceInfo = -1553530665;
        const int MjLeaderboardList = -497053360;
        const int MjMahjongKingRecord = -603146866;
        const int MjCelebrityRecord = 1986839599;
        const int MjCardTypeRecord = 1203207160;

        // server -> client
        const int MjReplyRaceInfo = -1470556679;
        const int MjReplyLeaderboardList = -405356193;
        const int MjReplyMahjongKingRecord = 822082876;
        const int MjReplyCelebrityRecord = 1944425504;
        const int MjReplyCardTypeRecord = -827300033;

        // MJ_ConfirmSignUp event ids (JoinBoard.SignUpEnter): 0 seated, 2 the table is full, 6 not now
        // (already at a table, or the gold outside the table's limits), 10 no such table
        const uint SignUpFull = 2;
        const uint SignUpNotNow = 6;
        const uint SignUpNoTable = 10;

        /// <summary>The mahjong platform (GamePlatformEnum.Mahjong), where a table's player is.</summary>
        const uint MahjongPlatform = 2;

        /// <summary>Seconds from a sign-up to the deal (the join board's wait).</summary>
        const double SignUpWait = 2;

        MjHall Hall
        {
            get { return _conn.Server.World.Mahjong; }
        }

        /// <summary>The player sits at a table whose game runs.</summary>
        bool AtTable
        {
            get
            {
                var g = Hall.GameOf(P);
                return g != null && g.Playing;
            }
        }

        bool AnswerMahjong(rpc.Rpc r)
        {
            switch (r.index)
            {
                case MjSignUp:
                    SignUp(Args.PopUInt32(r, 0), Args.PopUInt32(r, 1));
                    return true;

                case MjReplyAction:
                    {
                        var g = Hall.GameOf(P);
                        if (g != null)
                        {
                            g.Reply(Args.PopUInt32(r, 0), r.uint32.Count > 1 ? Args.PopUInt32Array(r, 1) : new List<uint>());
                        }
                    }
                    return true;

                case MjOtherAction:
                    {
                        var g = Hall.GameOf(P);
                        if (g != null)
                        {
                            g.Other(Args.PopUInt32(r, 0));
                        }
                    }
                    return true;

                case MjRaceInfo:
                    {
                        uint race = Args.PopUInt32(r, 0);
                        var standing = Hall.Standing(race, _conn.Server.World.AllPlayers(), P);
                        var reply = new rpc.Rpc { index = MjReplyRaceInfo };
                        Args.PushUInt32(reply, race);
                        Args.PushString(reply, new JObject
                        {
                            ["rank"] = standing.Value,
                            ["prev_rank"] = Hall.PreviousRank(race, P),
                            ["jackpot"] = Design.Int(Design.Row("race_reward", Design.Int(Design.Row("race", race), "race_reward_id")), "base_amount"),
                        }.ToString(Formatting.None));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case MjLeaderboardList:
                    {
                        uint race = Args.PopUInt32(r, 0);
                        var standing = Hall.Standing(race, _conn.Server.World.AllPlayers(), P);
                        var top = new JObject();
                        int rank = 0;
                        foreach (var entry in standing.Key.Take(50))
                        {
                            rank++;
                            top[rank.ToString()] = new JObject
                            {
                                ["id"] = entry.Key.Auid,
                                ["name"] = entry.Key.Nickname,
                                ["acc_id"] = entry.Key.Acc,
                                ["rank"] = rank,
                                ["score"] = entry.Value,
                                ["role_id"] = entry.Key.RoleId,
                                ["title_id"] = 0,
                                ["title_expired_time"] = 0,
                            };
                        }
                        var reply = new rpc.Rpc { index = MjReplyLeaderboardList };
                        Args.PushUInt32(reply, race);
                        Args.PushString(reply, top.ToString(Formatting.None));
                        Args.PushUInt32(reply, standing.Value);
                        Args.PushUInt32(reply, Hall.Score(race, P));
                        _conn.SendRpc(reply);
                        Console.WriteLine("race {0} leaderboard for {1}: {2} ranked, rank {3}", race, P.Acc, rank, standing.Value);
                    }
                    return true;

                case MjMahjongKingRecord:
                    {
                        var reply = new rpc.Rpc { index = MjReplyMahjongKingRecord };
                        Args.PushUInt32(reply, 0);
                        Args.PushString(reply, Hall.Record(1, P).ToString(Formatting.None));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case MjCelebrityRecord:
                    {
                        var reply = new rpc.Rpc { index = MjReplyCelebrityRecord };
                        Args.PushString(reply, Hall.Record(2, P).ToString(Formatting.None));
                        _conn.SendRpc(reply);
                    }
                    return true;

                case MjCardTypeRecord:
                    {
                        // the card types of the hands the player won: {"card type": times}
                        var reply = new rpc.Rpc { index = MjReplyCardTypeRecord };
                        Args.PushString(reply, Hall.CardTypes(P).ToString(Formatting.None));
                        _conn.SendRpc(reply);
                    }
                    return true;

            }
            return false;
        }

        static rpc.Rpc ConfirmSignUp(uint result, uint table, uint eventId)
        {
            var r = new rpc.Rpc { index = MjMsg.ConfirmSignUpId };
            Args.PushUInt32(r, result);
            Args.PushUInt32(r, table);
            Args.PushUInt32(r, eventId);
            Args.PushUInt32(r, 0);
            Args.PushUInt32(r, 0);
            return r;
        }

        /// <summary>
        /// MJ_SignUp (type 0 sign up, 1 quit): a free table within its gold limits seats the player, who
        /// is dealt after the join board's wait; a quit before the deal frees the table.
        /// </summary>
        void SignUp(uint table, uint type)
        {
            var hall = Hall;
            var mine = hall.GameOf(P);
            if (type == 1)
            {
                bool quit = mine != null && mine.Table == table && mine.Cancel();
                _conn.SendRpc(ConfirmSignUp(1, table, quit ? 0u : 1u));
                Console.WriteLine("mahjong: {0} quits the sign-up at table {1}: {2}", P.Acc, table, quit ? "done" : "not signed up");
                return;
            }
            uint eventId = 0;
            long limit = Design.Int(Design.Row("gg_table", table), "gg_setting");
            long lower = Design.Int(Design.Row("gg_limit", limit), "lower_property");
            long upper = Design.Int(Design.Row("gg_limit", limit), "upper_property");
            MjGame game = null;
            if (!MjHall.TableExists(table))
            {
                eventId = SignUpNoTable;
            }
            else if (mine != null || (lower > 0 && P.Gold < lower) || (upper > 0 && P.Gold > upper))
            {
                eventId = SignUpNotNow;
            }
            else
            {
                game = hall.Open(table, P, _conn);
                if (game == null)
                {
                    eventId = SignUpFull;
                }
            }
            _conn.SendRpc(ConfirmSignUp(0, table, eventId));
            Console.WriteLine("mahjong: {0} signs up at table {1}: {2}", P.Acc, table,
                eventId == 0 ? "seated" : eventId == SignUpFull ? "the table is full" : eventId == SignUpNotNow ? "not now" : "no such table");
            if (game != null)
            {
                game.Bind(this, _conn);
                game.Begin(SignUpWait);
            }
        }

        /// <summary>After a login: a player still at a table gets it back.</summary>
        void ResumeTable()
        {
            var g = Hall.GameOf(P);
            if (g != null && g.Playing)
            {
                g.Bind(this, _conn);
                g.Resume();
            }
        }

        internal List<Player> Players()
        {
            return _conn.Server.World.AllPlayers();
        }

        internal void GoldChanged()
        {
            _conn.SendRpc(Money(0));
        }

        /// <summary>Back from the table to the mahjong lobby.</summary>
        internal void LeftTable()
        {
            _conn.SendRpc(MjMsg.PlatformMahjong(34));
            _conn.SendRpc(Scene(SceneEntryEnter, MahjongPlatform, false));
        }
    }

    /// <summary>
    /// The mahjong messages to the client, with the argument slots its SolbeNix handlers pop.
    /// </summary>
    public static class MjMsg
    {
        public const int ConfirmSignUpId = 176412735;

        static rpc.Rpc New(int index, params uint[] args)
        {
            var r = new rpc.Rpc { index = index };
            foreach (uint a in args)
            {
                Args.PushUInt32(r, a);
            }
            return r;
        }

        static rpc.Rpc Json(int index, JObject o)
        {
            var r = new rpc.Rpc { index = index };
            Args.PushString(r, o.ToString(Formatting.None));
            return r;
        }

        /// <summary>PlayerGamePlatformMahjongClientCmd: 33 the player is at a table, 34 left it.</summary>
        public static rpc.Rpc PlatformMahjong(uint cmd)
        {
            var r = New(949798173, cmd);
            Args.PushString(r, string.Empty);
            return r;
        }

        /// <summary>MJ_TableCheckage: 1 at a table, 2 not, 3 back at a table.</summary>
        public static rpc.Rpc TableCheckage(uint type) { return New(-1826516237, type); }

        public static rpc.Rpc TableInfo(uint rule, uint userWind, double multiple, List<uint> dice)
        {
            var r = New(603452434, rule, userWind);
            r.@double.Add(new rpc.Rpc.Double { args = { multiple } });
            Args.PushUInt32Array(r, dice);
            return r;
        }

        public static rpc.Rpc PlayerInfo(uint wind, string json)
        {
            var r = New(1109595290, wind);
            Args.PushString(r, json);
            return r;
        }

        public static rpc.Rpc NewGameRound(uint windRound, uint dealer, uint dealerSerial) { return New(1182431687, windRound, dealer, dealerSerial); }

        public static rpc.Rpc DealAllTiles(List<uint> hand, List<uint> replaced, string othersFlowers)
        {
            var r = new rpc.Rpc { index = 665594578 };
            Args.PushUInt32Array(r, hand);
            Args.PushUInt32Array(r, replaced);
            Args.PushString(r, othersFlowers);
            return r;
        }

        public static rpc.Rpc WhosTurn(uint wind) { return New(-376776100, wind); }

        public static rpc.Rpc DealOne(uint tile) { return New(-2124318809, tile); }

        public static rpc.Rpc Action(JObject actions) { return Json(-82952352, actions); }

        public static rpc.Rpc ShowAction(uint wind, uint action, List<uint> tiles)
        {
            var r = New(411424234, wind, action);
            Args.PushUInt32Array(r, tiles);
            return r;
        }

        public static rpc.Rpc RoundOver(JObject o) { return Json(-389863585, o); }

        public static rpc.Rpc RoundChangePoint(JObject o) { return Json(214767929, o); }

        public static rpc.Rpc GameOverAndFinalResult(JObject o) { return Json(626040086, o); }

        public static rpc.Rpc Reconstruct(JObject o) { return Json(-1584162182, o); }
    }
}
