using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Answers to the social calls: mail (list, claim or delete one), friends (list, invite,
    /// answer, find, recommend, remove), Facebook invites and their missions, and chat (public
    /// lines to every player on line, private lines to one, the private chat lists). The state is
    /// World.Social; lines and notices go to the other players' connections.
    /// </summary>
    public sealed partial class GameRpc
    {
        // client -> server
        const int MessageConfirm = -1482150919;
        const int FriendsServerCmd = 1057335036;
        const int SendChat = -1268195895;
        const int PlayerChatServerCmd = 2075090111;

        // server -> client
        const int ReplyMessageConfirm = 783234878;
        const int FriendsClientCmd = 1051339114;
        const int PlayerChatClientCmd = 2046874409;

        // FriendPpcCmdDefine (requests; the reply is the request + 1) and FriendRpcCmdErrorDefine
        const uint FriendList = 1, FriendDelete = 3, FriendInvite = 5, FriendAnswer = 7, FriendFind = 9;
        const uint FriendInvitations = 11, FriendRecommend = 13, FriendRemindFlag = 15;
        const uint FriendParamsError = 3, FriendInvitationCountOver = 6, FriendNicknameNotFound = 8;
        const uint FriendMyListOver = 9, FriendOtherListOver = 10, FriendInvitationNotFound = 11;
        const uint FriendUidNotFound = 15, FriendCannotBeSelf = 17, FriendAlready = 18;
        const int FriendMax = 50, InvitationMax = 20, RecommendCount = 5;

        // FriendActivityRpcCmdDefine and SYS_ERROR
        const uint FbSendUid = 1, FbGetReward = 3, FbAddInviters = 5, FbSetInvited = 7;
        const uint FbMissionData = 9, FbRewardData = 11, FbAddFriends = 13;
        const uint FbBackpackFull = 1, FbParamsError = 3;
        const int FbInviteeMax = 20;

        // the Facebook invite missions: a friend who joined on the player's invite reaching a level
        // earns the player the reward (item table ids)
        sealed class FbMission
        {
            public int Id, Step;
            public uint Level, ItemId, Amount;
            public string Name, Description;
        }

        static readonly FbMission[] FbMissions =
        {
            new FbMission { Id = 1, Step = 1, Level = 1, ItemId = 2, Amount = 1000, Name = "Welcome", Description = "Your friend joins the game." },
            new FbMission { Id = 2, Step = 2, Level = 5, ItemId = 2, Amount = 3000, Name = "Level 5", Description = "Your friend reaches level 5." },
            new FbMission { Id = 3, Step = 3, Level = 10, ItemId = 2001, Amount = 1, Name = "Level 10", Description = "Your friend reaches level 10." },
        };

        // ChatType; a line keeps this many of the public lines
        const uint ChatPublic = 1, ChatPrivate = 3;
        // ChatType.CERTIFICATE, and the string the certificate line formats: the winner, the reward, the gold won
        const uint ChatCertificate = 10;
        const string CertificateText = "3084";
        // PlayerChatServerCmd requests (the reply is the request + 1)
        const uint ChatPlayerInfo = 1, ChatPlayerList = 3, ChatPlayerListUpdate = 5;

        SocialState Social
        {
            get { return _conn.Server.World.Social; }
        }

        World TheWorld
        {
            get { return _conn.Server.World; }
        }

        void SendTo(Player p, rpc.Rpc r)
        {
            _conn.Server.SendTo(p, r);
        }

        static rpc.Rpc MailCount(int count)
        {
            var r = new rpc.Rpc { index = MessageCount };
            Args.PushUInt32(r, (uint)count);
            return r;
        }

        bool AnswerSocial(rpc.Rpc r)
        {
            switch (r.index)
            {
                case GetMessageList:
                    {
                        var data = new JObject();
                        List<Mail> box = Social.Mailbox(P);
                        foreach (Mail m in box)
                        {
                            var o = new JObject
                            {
                                ["type"] = 1,
                                ["format_id"] = m.FormatId,
                                ["subject"] = m.Subject,
                                ["content"] = m.Content,
                                ["sender_name"] = m.Sender,
                                ["time"] = m.Time,
                                ["valid_time"] = m.ValidTime,
                            };
                            if (m.ItemId != 0)
                            {
                                o["attachments"] = new JObject { [m.ItemId.ToString()] = m.Amount };
                            }
                            data[m.Uid] = o;
                        }
                        var reply = new rpc.Rpc { index = ReplyMessageList };
                        Args.PushString(reply, new JObject { ["data"] = data, ["flag"] = 0 }.ToString(Formatting.None));
                        _conn.SendRpc(reply);
                        _conn.SendRpc(MailCount(box.Count));
                        Console.WriteLine("mail list to {0}: {1} mails", P.Acc, box.Count);
                    }
                    return true;

                case MessageConfirm:
                    {
                        // the mail read and done with: its attachment given, then taken away;
                        // 107 when it is not there (any more), 1 when the attachment cannot be given
                        string uid = Args.PopString(r, 0);
                        Mail m = Social.TakeMail(P, uid);
                        uint code = 0;
                        if (m == null)
                        {
                            code = 107;
                        }
                        else if (m.ItemId != 0 && !Give(m.ItemId, m.Amount))
                        {
                            Social.ReturnMail(P, m);
                            code = 1;
                        }
                        var reply = new rpc.Rpc { index = ReplyMessageConfirm };
                        Args.PushUInt32(reply, code);
                        Args.PushString(reply, uid);
                        _conn.SendRpc(reply);
                        _conn.SendRpc(MailCount(Social.Mailbox(P).Count));
                        Console.WriteLine("mail {0} of {1}: code {2}{3}", uid, P.Acc, code,
                            code == 0 && m.ItemId != 0 ? string.Format(", item {0} x{1} given (gold {2})", m.ItemId, m.Amount, P.Gold) : string.Empty);
                    }
                    return true;

                case FriendsServerCmd:
                    {
                        uint cmd = Args.PopUInt32(r, 0);
                        string json = Args.PopString(r, 0);
                        JObject request = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
                        uint code;
                        JObject answer = Friends(cmd, request, out code);
                        _conn.SendRpc(FriendsCmd(cmd + 1, code, answer));
                        Console.WriteLine("friends cmd {0} from {1} {2}: code {3}", cmd, P.Acc, json, code);
                    }
                    return true;

                case FbInviteServerCmd:
                    {
                        uint cmd = Args.PopUInt32(r, 0);
                        string json = Args.PopString(r, 0);
                        JToken request = string.IsNullOrEmpty(json) ? new JObject() : JToken.Parse(json);
                        uint code;
                        JObject answer = FbInvite(cmd, request, out code);
                        var reply = new rpc.Rpc { index = FbInviteClientCmd };
                        Args.PushUInt32(reply, cmd + 1);
                        Args.PushUInt32(reply, code);
                        Args.PushString(reply, answer.ToString(Formatting.None));
                        _conn.SendRpc(reply);
                        Console.WriteLine("fb invite cmd {0} from {1} {2}: code {3}", cmd, P.Acc, json, code);
                    }
                    return true;

                case SendChat:
                    Chat(Args.PopUInt32(r, 0), Args.PopString(r, 0), Args.PopString(r, 1));
                    return true;

                case PlayerChatServerCmd:
                    {
                        uint cmd = Args.PopUInt32(r, 0);
                        string name = Args.PopString(r, 0);
                        Player other = ByNickname(name);
                        JObject answer;
                        if (cmd == ChatPlayerInfo)
                        {
                            // the player asked for by name: found (0) or not (1)
                            answer = other == null
                                ? new JObject { ["result"] = 1, ["name"] = name }
                                : new JObject { ["result"] = 0, ["name"] = other.Nickname, ["uid"] = other.Auid, ["credit_type"] = 0, ["payer_credit"] = 0, ["payee_credit"] = 0 };
                        }
                        else
                        {
                            // the list; an update puts the named player in it, read
                            if (cmd == ChatPlayerListUpdate && other != null && other != P)
                            {
                                Social.Contact(P, other, true, false);
                            }
                            answer = ChatListJson(P);
                        }
                        var reply = new rpc.Rpc { index = PlayerChatClientCmd };
                        Args.PushUInt32(reply, cmd + 1);
                        Args.PushString(reply, answer.ToString(Formatting.None));
                        _conn.SendRpc(reply);
                        Console.WriteLine("chat cmd {0} from {1} '{2}': {3}", cmd, P.Acc, name, other == null ? "no such player" : other.Acc);
                    }
                    return true;
            }
            return false;
        }

        static rpc.Rpc FriendsCmd(uint cmd, uint code, JObject answer)
        {
            var r = new rpc.Rpc { index = FriendsClientCmd };
            Args.PushUInt32(r, cmd);
            Args.PushUInt32(r, code);
            Args.PushString(r, answer.ToString(Formatting.None));
            return r;
        }

        JObject PlayerJson(Player p)
        {
            return new JObject
            {
                ["acc_id"] = p.Acc,
                ["player_uid"] = p.Auid,
                ["name"] = p.Nickname,
                ["level"] = p.Level,
                ["gold"] = (long)p.Gold,
                ["role_id"] = p.RoleId,
                ["title"] = p.TitleInUse,
                ["last_online_time"] = p.LastLoginTime,
                ["online"] = _conn.Server.IsOnline(p),
                ["fb_id"] = Social.FbId(p),
            };
        }

        Player Friend(JObject request)
        {
            Player p = TheWorld.ByAuid((string)request["friend_uid"]);
            return p == null || string.IsNullOrEmpty(p.Nickname) ? null : p;
        }

        JObject Friends(uint cmd, JObject request, out uint code)
        {
            code = 0;
            var answer = new JObject();
            Player other;
            switch (cmd)
            {
                case FriendList:
                    {
                        // the friends and the player among them (none when there are no friends)
                        var list = new JArray();
                        foreach (Player f in Social.Friends(P))
                        {
                            list.Add(PlayerJson(f));
                        }
                        if (list.Count > 0)
                        {
                            list.Add(PlayerJson(P));
                        }
                        answer["max"] = FriendMax;
                        answer["player_uid"] = P.Auid;
                        answer["player_data"] = list;
                    }
                    break;

                case FriendDelete:
                    other = Friend(request);
                    if (other == null || !Social.EndFriendship(P, other))
                    {
                        code = FriendUidNotFound;
                    }
                    break;

                case FriendInvite:
                    other = Friend(request);
                    if (other == null)
                    {
                        code = FriendUidNotFound;
                    }
                    else if (other == P)
                    {
                        code = FriendCannotBeSelf;
                    }
                    else if (Social.AreFriends(P, other))
                    {
                        code = FriendAlready;
                    }
                    else if (Social.Friends(P).Count >= FriendMax)
                    {
                        code = FriendMyListOver;
                    }
                    else if (Social.Invitations(other).Count >= InvitationMax || !Social.Invite(P, other))
                    {
                        code = FriendInvitationCountOver;
                    }
                    else
                    {
                        // the invited player's friend button lights up
                        SendTo(other, FriendsCmd(FriendRemindFlag + 1, 0, new JObject { ["open"] = true }));
                    }
                    break;

                case FriendAnswer:
                    other = Friend(request);
                    if (other == null || !Social.TakeInvitation(other, P))
                    {
                        code = FriendInvitationNotFound;
                    }
                    else if ((int?)request["option"] == 1)
                    {
                        if (Social.Friends(P).Count >= FriendMax)
                        {
                            code = FriendMyListOver;
                        }
                        else if (Social.Friends(other).Count >= FriendMax)
                        {
                            code = FriendOtherListOver;
                        }
                        else
                        {
                            Social.MakeFriends(P, other);
                        }
                    }
                    break;

                case FriendFind:
                    other = ByNickname((string)request["name"]);
                    if (other == null)
                    {
                        code = FriendNicknameNotFound;
                    }
                    else
                    {
                        answer = PlayerJson(other);
                    }
                    break;

                case FriendInvitations:
                    {
                        var list = new JArray();
                        foreach (Player f in Social.Invitations(P))
                        {
                            list.Add(PlayerJson(f));
                        }
                        answer["max"] = InvitationMax;
                        answer["data"] = list;
                    }
                    break;

                case FriendRecommend:
                    {
                        // named players who are neither friends nor invited by the player yet,
                        // those on line first, then by level
                        var list = new JArray();
                        var friends = new HashSet<Player>(Social.Friends(P));
                        var recommended = TheWorld.AllPlayers()
                            .Where(p => p != P && !string.IsNullOrEmpty(p.Nickname) && !friends.Contains(p) && !Social.Invitations(p).Contains(P))
                            .OrderByDescending(p => _conn.Server.IsOnline(p)).ThenByDescending(p => p.Level).Take(RecommendCount);
                        foreach (Player p in recommended)
                        {
                            list.Add(PlayerJson(p));
                        }
                        answer["data"] = list;
                    }
                    break;

                case FriendRemindFlag:
                    answer["open"] = Social.Invitations(P).Count > 0;
                    break;

                default:
                    code = FriendParamsError;
                    break;
            }
            return answer;
        }

        JObject FbInvite(uint cmd, JToken request, out uint code)
        {
            code = 0;
            var answer = new JObject();
            uint start = Today;
            uint end = start + 30 * 86400;
            switch (cmd)
            {
                case FbSendUid:
                    Social.SetFbId(P, (string)request["fb_id"]);
                    Console.WriteLine("rpc FbInviteServerCmd 1 from {0}: Facebook user {1}", P.Acc, P.FbUid);
                    break;

                case FbAddInviters:
                    // the player joined on these Facebook users' invites
                    foreach (Player inviter in Social.ByFbIds(request.Values<string>()))
                    {
                        if (Social.AddInvitee(inviter, P, FbInviteeMax))
                        {
                            Console.WriteLine("fb invite: {0} joined on {1}'s invite", P.Acc, inviter.Acc);
                        }
                    }
                    break;

                case FbAddFriends:
                    // the player's Facebook friends who play become friends
                    foreach (Player f in Social.ByFbIds(request.Values<string>()))
                    {
                        if (f != P)
                        {
                            Social.MakeFriends(P, f);
                        }
                    }
                    break;

                case FbSetInvited:
                    Console.WriteLine("fb invite: {0} has sent {1} invites", P.Acc, Social.CountFbInvite(P));
                    break;

                case FbMissionData:
                    {
                        var missions = new JArray();
                        foreach (FbMission m in FbMissions)
                        {
                            missions.Add(new JObject
                            {
                                ["id"] = m.Id, ["step"] = m.Step, ["item_id"] = m.ItemId, ["item_amount"] = m.Amount,
                                ["name"] = m.Name, ["description"] = m.Description,
                            });
                        }
                        answer["start_timestamp"] = start;
                        answer["end_timestamp"] = end;
                        answer["mission_data"] = missions;
                    }
                    break;

                case FbRewardData:
                    {
                        // each invitee, and the missions they have done: true once the reward is taken
                        var players = new JArray();
                        var rewards = new JObject();
                        foreach (Player invitee in Social.Invitees(P))
                        {
                            players.Add(PlayerJson(invitee));
                            var done = new JObject();
                            foreach (FbMission m in FbMissions.Where(m => invitee.Level >= m.Level))
                            {
                                done[m.Id.ToString()] = Social.MissionRewardTaken(P, invitee, m.Id);
                            }
                            rewards[invitee.Auid] = done;
                        }
                        answer["max"] = FbInviteeMax;
                        answer["start_timestamp"] = start;
                        answer["end_timestamp"] = end;
                        answer["player_data"] = players;
                        answer["reward_data"] = rewards;
                    }
                    break;

                case FbGetReward:
                    {
                        Player invitee = TheWorld.ByAuid((string)request["friend_uid"]);
                        int id = (int?)request["id"] ?? 0;
                        FbMission m = FbMissions.FirstOrDefault(x => x.Id == id);
                        if (invitee == null || m == null || !Social.Invitees(P).Contains(invitee) || invitee.Level < m.Level
                            || !Social.TakeMissionReward(P, invitee, m.Id))
                        {
                            code = FbParamsError;
                        }
                        else if (!Give(m.ItemId, m.Amount))
                        {
                            code = FbBackpackFull;
                        }
                        else
                        {
                            answer["item_id"] = m.ItemId;
                            answer["item_amount"] = m.Amount;
                        }
                    }
                    break;

                default:
                    code = FbParamsError;
                    break;
            }
            return answer;
        }

        /// <summary>
        /// The chat_filter table's words in the line masked with '*'.
        /// </summary>
        static string Filter(string line)
        {
            var text = new StringBuilder(line);
            foreach (var row in Design.Rows("chat_filter"))
            {
                string word = (string)row["msg"];
                if (string.IsNullOrEmpty(word))
                {
                    continue;
                }
                for (int at = line.IndexOf(word, StringComparison.OrdinalIgnoreCase); at >= 0; at = line.IndexOf(word, at + word.Length, StringComparison.OrdinalIgnoreCase))
                {
                    for (int i = 0; i < word.Length; i++)
                    {
                        text[at + i] = '*';
                    }
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// A chat line as the client reads it (AbstractChatData): type, name, whether it is the
        /// sender's own private line, the text, time, credit, uid and title.
        /// </summary>
        JObject ChatLine(uint type, string name, bool ownPrivate, string text)
        {
            return new JObject
            {
                ["1"] = type,
                ["3"] = name,
                ["4"] = ownPrivate,
                ["10"] = new JObject { ["11"] = "2", ["12"] = text },
                ["23"] = World.Now,
                ["24"] = new JObject { ["type"] = 0, ["payer"] = 0, ["payee"] = 0 },
                ["25"] = P.Auid,
                ["26"] = P.TitleInUse,
            };
        }

        static rpc.Rpc ChatRpc(uint type, JObject line)
        {
            var r = new rpc.Rpc { index = RecvChat };
            Args.PushUInt32(r, type);
            Args.PushString(r, line.ToString(Formatting.None));
            return r;
        }

        /// <summary>
        /// A public line goes to every player on line; a private one to the named player (and back
        /// to the sender), and each finds the other in their chat list. An empty line is dropped.
        /// </summary>
        void Chat(uint type, string to, string text)
        {
            text = (text ?? string.Empty).Trim();
            if (text.Length == 0)
            {
                Console.WriteLine("chat from {0}: empty line dropped", P.Acc);
                return;
            }
            string shown = Filter(text);
            if (type == ChatPrivate)
            {
                Player other = ByNickname(to);
                if (other == null || other == P)
                {
                    Console.WriteLine("chat from {0} to '{1}': no such player", P.Acc, to);
                    return;
                }
                Social.Contact(P, other, true, true);
                Social.Contact(other, P, false, true);
                _conn.SendRpc(ChatRpc(ChatPrivate, ChatLine(ChatPrivate, other.Nickname, true, shown)));
                SendTo(other, ChatRpc(ChatPrivate, ChatLine(ChatPrivate, P.Nickname, false, shown)));
                SendTo(other, ChatListRpc(other));
                Console.WriteLine("chat private {0} -> {1}: {2}", P.Nickname, other.Nickname, shown);
                return;
            }
            var line = ChatLine(ChatPublic, P.Nickname, false, shown);
            int sent = _conn.Server.SendToAll(ChatRpc(ChatPublic, line));
            Console.WriteLine("chat public {0} (to {1} players): {2}", P.Nickname, sent, shown);
        }

        /// <summary>
        /// The stand-in's rule: a big win (a slot jackpot or slot1 bonus game paid, a derby jackpot, star prize
        /// or big win) is told to every player on line as a certificate line (CertificateData): the game as its
        /// sub type, the winner's name, the reward code of that game and the gold won.
        /// </summary>
        internal void TellBigWin(int game, string reward, long won)
        {
            var line = ChatLine(ChatCertificate, P.Nickname, false, string.Empty);
            line["10"] = new JObject { ["11"] = "1", ["12"] = CertificateText, ["13"] = new JArray(P.Nickname, reward, won.ToString("N0")) };
            line["21"] = game;
            int sent = _conn.Server.SendToAll(ChatRpc(ChatCertificate, line));
            Console.WriteLine("big win of {0} (game {1}, reward {2}, {3} gold) told to {4} players", P.Nickname, game, reward, won, sent);
        }

        /// <summary>
        /// The owner's private chat list as the client reads it (ChatPlayerInfo.JsonChatPlayer).
        /// </summary>
        JObject ChatListJson(Player owner)
        {
            var list = new JArray();
            foreach (ChatContact c in Social.ChatList(owner))
            {
                list.Add(new JObject
                {
                    ["uid"] = c.Other.Auid,
                    ["name"] = c.Other.Nickname,
                    ["role_id"] = c.Other.RoleId,
                    ["is_read"] = c.Read,
                    ["last_chat_time"] = c.LastChat,
                    ["credit_type"] = 0,
                    ["payer_credit"] = 0,
                    ["payee_credit"] = 0,
                });
            }
            return new JObject { ["list"] = list };
        }

        rpc.Rpc ChatListRpc(Player owner)
        {
            var r = new rpc.Rpc { index = PlayerChatClientCmd };
            Args.PushUInt32(r, ChatPlayerListUpdate + 1);
            Args.PushString(r, ChatListJson(owner).ToString(Formatting.None));
            return r;
        }
    }
}
