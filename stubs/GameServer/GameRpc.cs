using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using SolbeNix;

namespace GameServer
{
    /// <summary>
    /// The RPCs of one connection: answers to the client's calls (ids of SolbeNix.ServerRpc) and
    /// the pushes after login, with the argument slots the client's handlers pop.
    /// </summary>
    public sealed partial class GameRpc
    {
        // client -> server (SolbeNix.ServerRpc)
        public const int PlayerSessionServerCmd = -1862137685;
        public const int CreateName = -1392094158;
        public const int ClientLogMsg = 737324075;
        public const int ClientTracePoint = 1927505858;
        public const int GMCmd = -891154868;
        public const int PlayerInfoServerCmd = 1488515301;
        public const int PlayerSceneServerCmd = 1269779636;
        public const int TitleSystemRequest = -1045380173;
        public const int RaceList = 740739480;
        public const int CheckSystemNotice = -1472429414;
        public const int GetMessageList = 1213644366;
        public const int FbInviteServerCmd = 307267756;
        public const int DailyMissisonList = 962758270;
        public const int Evaluation = 315923793;
        public const int DownloadReward = -974267160;
        public const int MachineSignIn = 1749435859;
        public const int MachineAutoSignIn = -1003080181;
        public const int MachineSignOut = 929245355;

        // server -> client (SolbeNix.ClientRpc)
        public const int PlayerSessionClientCmd = -1867675843;
        public const int Login_InitName = 1945357468;
        public const int PlayerInfoClientCmd = 1494712179;
        public const int ReplyCreateName = -874728757;
        public const int RoleList = -1924202480;
        public const int PlayerGamePlatformLobbyClientCmd = 1303816625;
        public const int PlayerSceneClientCmd = 1241563938;
        public const int ReplyTitleSystem = 2083376609;
        public const int ReplyRaceList = 655940790;
        public const int MessageCount = 1765988459;
        public const int ReplyMessageList = 2023835527;
        public const int FbInviteClientCmd = 335480634;
        public const int ReplyDailyMissisonList = -711864628;
        public const int ReplyEvaluation = 1947106216;
        public const int ReplyDownloadReward = 1290453039;
        public const int MachineReplySignIn = -954963885;
        public const int MachineReplySignOut = -629868122;


        // SceneRpcCmd
        const uint SceneEntryEnter = 33;
        const uint GamePlatformEnterReq = 34;
        const uint GamePlatformEnterRply = 35;
        const uint GamePlatformSwitchingReq = 36;
        const uint GamePlatformSwitchingRply = 37;
        const uint PlatformLobby = 1;

        // SessionRpcCmd
        public const uint SessionEstablished = 1;
        public const uint SessionClosed = 2;
        public const uint HeartbeatRequest = 16;
        public const uint HeartbeatReply = 17;

        // PlayerInfoClientCmd.CommandType
        const uint InfoUpdate = 1;
        const uint InfoMoney = 2;
        const uint InfoNewbie = 5;
        const uint InfoLogin = 6;
        const uint PlayerInfoFinishNewbie = 6;

        // ReplyCreateName results (PanelLogin: 1 empty, 3 bad character, 4 bad length; others by number)
        public const uint NameOk = 0;
        public const uint NameEmpty = 1;
        public const uint NameBadChar = 3;
        public const uint NameBadLength = 4;
        public const uint NameTaken = 6;

        static readonly HashSet<string> TakenNames = new HashSet<string>();

        readonly Connection _conn;

        public GameRpc(Connection conn)
        {
            _conn = conn;
        }

        Player P
        {
            get { return _conn.Player; }
        }

        public static rpc.Rpc SessionCmd(uint cmd, ulong arg)
        {
            var r = new rpc.Rpc { index = PlayerSessionClientCmd };
            Args.PushUInt32(r, cmd);
            Args.PushUInt64(r, arg);
            return r;
        }

        static rpc.Rpc PlayerInfo(uint cmd, List<uint> ints, List<string> strs)
        {
            var r = new rpc.Rpc { index = PlayerInfoClientCmd };
            Args.PushUInt32(r, cmd);
            Args.PushUInt32Array(r, ints);
            Args.PushStringArray(r, strs);
            return r;
        }

        /// <summary>
        /// The player's info JSON (PlayerInfoClientCmd keys "1".."23").
        /// </summary>
        string InfoJson()
        {
            var o = new JObject
            {
                ["1"] = P.Nickname,
                ["2"] = P.Level,
                ["3"] = P.Experience,
                ["5"] = P.VipRank,
                ["8"] = TitleName(P),
                ["19"] = P.PhoneBound,
                ["21"] = P.FbUid,
                ["22"] = P.Pwd ?? string.Empty,
                ["23"] = P.Auid,
            };
            return o.ToString(Newtonsoft.Json.Formatting.None);
        }

        List<string> InfoStrings()
        {
            return new List<string> { InfoJson(), "[]", TitlesInfo().ToString(Newtonsoft.Json.Formatting.None) };
        }

        internal rpc.Rpc Money(uint outType)
        {
            var o = new JObject
            {
                ["2"] = new JObject { ["u"] = P.Gold, ["p"] = P.PrepaidGold },
                ["1"] = new JObject { ["u"] = P.Bonus, ["p"] = 0 },
            };
            return PlayerInfo(InfoMoney, new List<uint> { outType }, new List<string> { o.ToString(Newtonsoft.Json.Formatting.None) });
        }

        rpc.Rpc Roles()
        {
            // the roles the player has, their clothes unlocked, the companion's worn
            var roles = new JObject();
            foreach (uint id in P.Roles.Keys)
            {
                roles[id.ToString()] = RoleJson(id);
            }
            var r = new rpc.Rpc { index = RoleList };
            Args.PushUInt32(r, P.RoleId);
            Args.PushUInt32(r, P.ClothNo);
            Args.PushString(r, roles.ToString(Newtonsoft.Json.Formatting.None));
            return r;
        }

        /// <summary>
        /// The platform lobby's games (GamePlatformLobbyRpcCmdEnum cmd: 1 at login, 2 a refresh):
        /// string[0] = {"platform": [status, racing, jackpot, money limit, item limit]}.
        /// </summary>
        internal static rpc.Rpc Platforms(World world, uint cmd)
        {
            var o = new JObject();
            lock (world.Platforms)
            {
                foreach (var kv in world.Platforms)
                {
                    o[kv.Key.ToString()] = new JArray(kv.Value);
                }
            }
            string json = o.ToString(Newtonsoft.Json.Formatting.None);
            Console.WriteLine("platforms (cmd {0}): {1}", cmd, json);
            var r = new rpc.Rpc { index = PlayerGamePlatformLobbyClientCmd };
            Args.PushUInt32(r, cmd);
            Args.PushString(r, json);
            return r;
        }

        /// <summary>
        /// Where the player goes: sint32[0] = SceneRpcCmd, [1] = platform, string[0] = playing a
        /// game (0/1), string[1] = extra JSON.
        /// </summary>
        static rpc.Rpc Scene(uint cmd, uint platform, bool playing)
        {
            var r = new rpc.Rpc { index = PlayerSceneClientCmd };
            Args.PushSInt32(r, (int)cmd);
            Args.PushSInt32(r, (int)platform);
            Args.PushString(r, playing ? "1" : "0");
            Args.PushString(r, "{}");
            return r;
        }

        /// <summary>
        /// After a successful login: the session notice, then what the client needs to leave the
        /// login scene (a player without a name is first asked for one).
        /// </summary>
        public void AfterLogin()
        {
            _conn.SendRpc(SessionCmd(SessionEstablished, _conn.SessionId));
            LeaveSlotGame(PlatformLobby);
            uint last = P.LastLoginTime;
            P.LastLoginTime = World.Now;
            LoginStanding();
            _conn.SendRpc(PlayerInfo(InfoLogin, new List<uint> { last == 0 ? P.LastLoginTime : last, World.Now }, InfoStrings()));
            _conn.SendRpc(Money(0));
            _conn.SendRpc(Roles());
            _conn.SendRpc(Platforms(_conn.Server.World, 1));
            ItemsAfterLogin();
            _conn.SendRpc(MailCount(Social.Mailbox(P).Count));
            if (string.IsNullOrEmpty(P.Nickname))
            {
                _conn.SendRpc(new rpc.Rpc { index = Login_InitName });
            }
            else
            {
                _conn.SendRpc(Scene(SceneEntryEnter, AtTable ? MahjongPlatform : P.Platform, AtTable));
                ResumeTable();
            }
            AfterLoginMoney();
        }

        public void Handle(rpc.Rpc r)
        {
            try
            {
                Answer(r);
            }
            catch (ArgumentOutOfRangeException)
            {
                Console.Error.WriteLine("rpc {0}: arguments missing", r.index);
            }
        }

        void Answer(rpc.Rpc r)
        {
            switch (r.index)
            {
                case PlayerSessionServerCmd:
                    {
                        uint cmd = Args.PopUInt32(r, 0);
                        ulong arg = Args.PopUInt64(r, 0);
                        if (cmd == HeartbeatRequest && _conn.Server.AnswerHeartbeats)
                        {
                            _conn.SendRpc(SessionCmd(HeartbeatReply, arg));
                            _conn.Server.CountHeartbeat();
                            CheckSlotIdle();
                        }
                    }
                    break;

                case CreateName:
                    {
                        string name = (Args.PopString(r, 0) ?? string.Empty).Trim();
                        uint result = NameOk;
                        if (name.Length == 0)
                        {
                            result = NameEmpty;
                        }
                        else if (name.Length > 12)
                        {
                            result = NameBadLength;
                        }
                        else if (name.IndexOfAny(new[] { ' ', '\t', '\n', '\r', '"', '\\' }) >= 0)
                        {
                            result = NameBadChar;
                        }
                        else
                        {
                            lock (TakenNames)
                            {
                                if (!TakenNames.Add(name))
                                {
                                    result = NameTaken;
                                }
                            }
                        }
                        if (result == NameOk)
                        {
                            P.Nickname = name;
                        }
                        var reply = new rpc.Rpc { index = ReplyCreateName };
                        Args.PushUInt32(reply, result);
                        _conn.SendRpc(reply);
                        if (result == NameOk)
                        {
                            _conn.SendRpc(PlayerInfo(InfoUpdate, new List<uint>(), InfoStrings()));
                            _conn.SendRpc(Scene(SceneEntryEnter, P.Platform, false));
                        }
                    }
                    break;

                case PlayerInfoServerCmd:
                    {
                        uint cmd = Args.PopUInt32(r, 0);
                        if (cmd == PlayerInfoFinishNewbie)
                        {
                            _conn.SendRpc(PlayerInfo(InfoNewbie, new List<uint> { 2 }, new List<string>()));
                        }
                        else if (cmd == InfoViewPlayer)
                        {
                            _conn.SendRpc(ViewPlayer(PopStrings(r, 0)));
                        }
                        else
                        {
                            _conn.SendRpc(PlayerInfo(InfoUpdate, new List<uint>(), InfoStrings()));
                        }
                    }
                    break;

                case PlayerSceneServerCmd:
                    {
                        uint cmd = Args.PopUInt32(r, 0);
                        List<uint> ints = Args.PopUInt32Array(r, 1);
                        if (cmd == GamePlatformEnterReq || cmd == GamePlatformSwitchingReq)
                        {
                            LeaveSlotGame(ints.Count > 0 ? ints[0] : PlatformLobby);
                            P.Platform = ints.Count > 0 ? ints[0] : PlatformLobby;
                            _conn.SendRpc(Scene(cmd == GamePlatformEnterReq ? GamePlatformEnterRply : GamePlatformSwitchingRply, P.Platform, false));
                        }
                        else
                        {
                            _conn.SendRpc(Scene(SceneEntryEnter, P.Platform, false));
                        }
                    }
                    break;

                case TitleSystemRequest:
                    Titles(Args.PopUInt32(r, 0), Args.PopUInt32(r, 1));
                    break;

                case RaceList:
                    {
                        // the active races of the race design, each in its window
                        var races = new JObject();
                        foreach (JObject row in Design.Rows("race").Where(x => Design.Int(x, "is_active") != 0))
                        {
                            long[] window = MjHall.Window((uint)Design.Int(row, "id"));
                            races[(string)row["id"]] = new JObject { ["id"] = Design.Int(row, "id"), ["race_type"] = Design.Int(row, "type"), ["start_time"] = window[0], ["end_time"] = window[1] };
                        }
                        var reply = new rpc.Rpc { index = ReplyRaceList };
                        Args.PushString(reply, races.ToString(Newtonsoft.Json.Formatting.None));
                        Console.WriteLine("race list of {0}: {1}", P.Acc, races.ToString(Newtonsoft.Json.Formatting.None));
                        _conn.SendRpc(reply);
                    }
                    break;

                case GMCmd:
                    Gm(Args.PopString(r, 0));
                    break;

                default:
                    if (!AnswerMore(r) && !AnswerSystem(r) && !AnswerAccount(r) && !AnswerBank(r) && !AnswerMoney(r) && !AnswerItems(r) && !AnswerSocial(r) && !AnswerDerby(r) && !AnswerPlayer(r) && !AnswerRoles(r) && !AnswerMahjong(r) && !AnswerSlot(r))
                    {
                        Console.WriteLine("rpc {0} from {1}: no answer", r.index, P.Acc);
                    }
                    break;
            }
        }

        /// <summary>
        /// GM commands: "/gold N" and "/bonus N" add money, "/level N" sets the level.
        /// </summary>
        void Gm(string line)
        {
            var parts = (line ?? string.Empty).Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            double amount;
            if (parts.Length != 2 || !double.TryParse(parts[1], out amount))
            {
                return;
            }
            switch (parts[0])
            {
                case "/gold":
                    P.Gold = Math.Max(0, P.Gold + amount);
                    _conn.SendRpc(Money(0));
                    break;
                case "/bonus":
                    P.Bonus = Math.Max(0, P.Bonus + amount);
                    _conn.SendRpc(Money(0));
                    break;
                case "/level":
                    P.Level = (uint)Math.Max(1, amount);
                    _conn.SendRpc(PlayerInfo(InfoUpdate, new List<uint>(), InfoStrings()));
                    break;
            }
        }
    }
}
