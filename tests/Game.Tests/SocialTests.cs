// Jobs 44-47: mail, friends, Facebook invites and the invited friends' missions, chat and the message board, run
// from the shared start (StartFixture) by the player's clicks; the other players are players made in the server's
// World, on line through a second connection on the game's wire code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Game.Common;
using Game.Core.Common;
using Game.Project.Player;
using Game.RpcImplement;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class SocialTests
    {
        const string Global = "SceneGlobal/Center";
        const string Title = Global + "/panel_Title(Clone)";
        const string Popup = Global + "/Panel_popup(Clone)";
        const string Mail = "ScenePlatformLobby/Center/panel_message_center(Clone)";
        const string MailRows = Mail + "/Message/MessageObj/ScrollView/Grid";
        const string MailDetail = "ScenePlatformLobby/Center/Panel_message_detail(Clone)";
        const string Friends = "ScenePlatformLobby/Center/panel_friend(Clone)";
        const string Board = Global + "/panel_platform_messageboard(Clone)";
        const string GotItem = Global + "/panel_getoneitem(Clone)";

        readonly StartFixture _start;

        public SocialTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
        }

        /// <summary>The path of the active row under list whose label child shows text, or null.</summary>
        string Row(string list, string label, string text)
        {
            GameObject go = _start.Find(list);
            if (go == null)
            {
                return null;
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                string row = list + "/" + go.transform.GetChild(i).name;
                if (_start.Find(row) != null && _start.Text(row + "/" + label) == text)
                {
                    return row;
                }
            }
            return null;
        }

        void Click(string path)
        {
            Assert.True(_start.Click(path), "nothing to click at " + path);
        }

        void Type(string path, string text)
        {
            Assert.True(global::Player.Commands.Type(path, text), "no input at " + path);
        }

        void Back()
        {
            Click(Title + "/BtnBack");
            _start.Must(() => _start.InLobby, 10, "the lobby");
        }

        void ClosePopup(string button = "BtnMiddle")
        {
            Click(Popup + "/" + button);
            _start.Must(() => _start.Find(Popup) == null, 5, "the popup closed");
        }

        List<int> Codes(int friendEvent)
        {
            var codes = new List<int>();
            SingletonBase<Game.Project.PlayerData>.Instance.PlayerFriend.Event.AddListener(friendEvent, e =>
            {
                if (e.paramsList != null && e.paramsList.Length > 0)
                {
                    codes.Add(Convert.ToInt32(e.paramsList[0]));
                }
            });
            return codes;
        }

        // Job 44: two mails with attachments are claimed (the gold reaches the purse, the charm the bag), the one
        // without is deleted, and the claimed mail's second claim finds nothing (107, the list asked again).
        [Fact]
        public void MailListsClaimsAndDeletes()
        {
            SocialState social = _start.World.Social;
            GameServer.Player me = _start.ServerPlayer;
            Mail gold = social.SendMail(me, new Mail { Subject = "Gold gift", Content = "Some gold.", ItemId = 2, Amount = 700 });
            social.SendMail(me, new Mail { Subject = "Charm gift", Content = "A charm.", ItemId = 2001, Amount = 2 });
            social.SendMail(me, new Mail { Subject = "Hello", Content = "Just a note." });
            double before = me.Gold;

            Click(StartFixture.TitleBar + "/BtnMail");
            _start.Must(() => Row(MailRows, "Subject", "Hello") != null, 10, "the three mails");
            Assert.NotNull(Row(MailRows, "Subject", "Gold gift"));
            Assert.NotNull(_start.Find(Row(MailRows, "Subject", "Charm gift") + "/Gift"));
            Assert.Null(_start.Find(Row(MailRows, "Subject", "Charm gift") + "/BtnDelete"));

            Click(Row(MailRows, "Subject", "Gold gift"));
            _start.Must(() => _start.Text(MailDetail + "/WithIcon/Amount") == "700", 5, "the gold mail opened");
            Assert.Equal("Some gold.", _start.Text(MailDetail + "/WithIcon/Contents"));
            Click(MailDetail + "/WithIcon/BtnGet");
            _start.Must(() => Row(MailRows, "Subject", "Gold gift") == null && _start.Text(Title + "/Gold") == (before + 700).ToString(), 10, "the gold claimed");
            Assert.Equal(before + 700, me.Gold);

            Click(Row(MailRows, "Subject", "Charm gift"));
            _start.Must(() => _start.Find(MailDetail + "/WithIcon/BtnGet") != null, 5, "the charm mail opened");
            Click(MailDetail + "/WithIcon/BtnGet");
            _start.Must(() => _start.Text(GotItem + "/Name") == "Lucky charm", 10, "the charm's popup");
            Assert.Equal("2", _start.Text(GotItem + "/Amount"));
            Assert.Equal(2u, me.Items[2001]);
            Assert.Equal(2u, _start.Player.Backpack.GetItemAmount(2001));
            Click(GotItem + "/BtnClose");

            Click(Row(MailRows, "Subject", "Hello") + "/BtnDelete");
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(801), 5, "the delete question");
            ClosePopup("BtnRight");
            _start.Must(() => _start.Text(Mail + "/Message/Empty/Info") == DefString.GetString(804), 10, "the empty mailbox");
            Assert.Empty(social.Mailbox(me));

            bool listed = false;
            _start.Player.Message.Event.AddListener(MessageEventType.ReplyMessageList, e => listed = true);
            RpcSender.MessageConfirm(gold.FormatId, gold.Uid);
            _start.Must(() => listed, 5, "the answer to a second claim");
            Assert.Equal(before + 700, me.Gold);
            Back();
        }

        // Job 44: claim-all with the bag full: the server can't give the attachment, and the mailbox comes back
        // usable with the mail still there.
        [Fact]
        public void MailClaimAllWithTheBagFullReleasesTheMailbox()
        {
            GameServer.Player me = _start.ServerPlayer;
            uint capacity = me.BackpackCapacity;
            me.BackpackCapacity = 0;
            Mail pearl = _start.World.Social.SendMail(me, new Mail { Subject = "Pearl gift", Content = "A pearl.", ItemId = 2004, Amount = 1 });
            try
            {
                Click(StartFixture.TitleBar + "/BtnMail");
                _start.Must(() => Row(MailRows, "Subject", "Pearl gift") != null, 10, "the mail");
                Click(Mail + "/Message/BtnGetAll");
                _start.Must(() => _start.Find(Global + "/Panel_loading(Clone)") == null, 10, "the mailbox released");
                Assert.NotNull(Row(MailRows, "Subject", "Pearl gift"));
                Back();
            }
            finally
            {
                me.BackpackCapacity = capacity;
                _start.World.Social.TakeMail(me, pearl.Uid);
            }
        }

        // Job 45: the other player is recommended and invited, accepts on their own connection, both are on the
        // list, and the guest removes them; a name nobody has finds nothing, an unknown id or oneself is refused.
        [Fact]
        public void FriendsInviteAcceptListAndRemove()
        {
            using (var dora = new Peer(_start, "Dora"))
            {
                GameServer.Player me = _start.ServerPlayer;
                Click(StartFixture.TitleBar + "/BtnFriend");
                _start.Must(() => _start.Find(Friends + "/Facebook") != null, 10, "the friends panel (no friends: the Facebook page)");
                Click(Friends + "/Tabs/BtnInvite");
                _start.Must(() => Row(Friends + "/Invite/Players", "Name", "Dora") != null, 10, "Dora recommended");

                Type(Friends + "/Invite/Search", "nobody-has-this-name");
                _start.Must(() => Row(Friends + "/Invite/Players", "Name", "Dora") == null, 5, "the search finding nobody");
                Click(Friends + "/Invite/BtnRefresh");
                _start.Must(() => Row(Friends + "/Invite/Players", "Name", "Dora") != null, 5, "the recommendations again");

                Click(Row(Friends + "/Invite/Players", "Name", "Dora") + "/BtnInvite");
                _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(3371), 5, "the invitation sent");
                ClosePopup();
                Assert.Contains(me, _start.World.Social.Invitations(dora.Player));
                dora.WaitFor(r => r.index == 1051339114 && r.uint32[0].args[0] == 16, "Dora's remind flag");

                List<int> codes = Codes(FriendEventType.SEND_INVITATION_REPLY);
                RpcSender.FriendsServerCmd(5, "{\"friend_uid\":\"no-such-player\"}");
                RpcSender.FriendsServerCmd(5, "{\"friend_uid\":\"" + me.Auid + "\"}");
                _start.Must(() => codes.Count == 2, 5, "the two refusals");
                Assert.Equal(new[] { 15, 17 }, codes);

                dora.Send(1057335036, r =>
                {
                    Args.PushUInt32(r, 7);
                    Args.PushString(r, "{\"friend_uid\":\"" + me.Auid + "\",\"option\":1}");
                });
                dora.WaitFor(r => r.index == 1051339114 && r.uint32[0].args[0] == 8 && r.uint32[1].args[0] == 0, "Dora's acceptance");

                Click(Friends + "/Tabs/BtnFriendList");
                _start.Must(() => Row(Friends + "/FriendList/List", "Name", "Dora") != null, 10, "Dora on the list");
                Assert.NotNull(Row(Friends + "/FriendList/List", "Name", _start.Nickname));
                Assert.Equal("1/50", _start.Text(Friends + "/FriendList/Count"));

                Click(Row(Friends + "/FriendList/List", "Name", "Dora") + "/BtnRemove");
                _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(3368), 5, "the remove question");
                ClosePopup("BtnRight");
                _start.Must(() => _start.Text(Friends + "/FriendList/Count") == "0/50", 10, "Dora removed");
                Assert.False(_start.World.Social.AreFriends(me, dora.Player));
                Back();
            }
        }

        // Job 45: three friends ranked above the guest put the guest's row 4th, so the list's first fill scrolls the
        // view and its panel's clip offset to it, and then counts the three friends.
        [Fact]
        public void FriendListWithTheGuestFourthCountsTheFriends()
        {
            GameServer.Player me = _start.ServerPlayer;
            GameServer.Player[] above = { Peer.NewPlayer(_start.World, "Ann"), Peer.NewPlayer(_start.World, "Bob"), Peer.NewPlayer(_start.World, "Cid") };
            foreach (GameServer.Player p in above)
            {
                p.Level = me.Level + 1;
                _start.World.Social.MakeFriends(me, p);
            }
            // the list scrolls on its first fill only and the panel is loaded once a session: an earlier case may have
            // filled it, so it is made first again
            typeof(Game.Gui.Component.UiFriendList).GetField("_first_time", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(SingletonBase<Game.Core.Gui.Panel.PanelManager>.Instance.GetPanel<Game.Gui.Panel.PanelFriend>("panel_friend").GetComponentInChildren<Game.Gui.Component.UiFriendList>(true), true);
            try
            {
                Click(StartFixture.TitleBar + "/BtnFriend");
                _start.Must(() => Row(Friends + "/FriendList/List", "Name", "Ann") != null, 10, "the friend list");
                Assert.Equal("4", _start.Text(Row(Friends + "/FriendList/List", "Name", _start.Nickname) + "/Rank"));
                Assert.Equal("3/50", _start.Text(Friends + "/FriendList/Count"));
                Back();
            }
            finally
            {
                foreach (GameServer.Player p in above)
                {
                    _start.World.Social.EndFriendship(me, p);
                }
            }
        }

        // Job 46: the Facebook page shows the server's three missions and, for a guest with no Facebook, the
        // game's message instead of an invite; a friend who joined on the guest's invite and reached level 5 has
        // the first two rewards to claim: the first is claimed (its gold lands) and cannot be claimed twice.
        [Fact]
        public void FacebookMissionsAndInvitedFriendsRewards()
        {
            GameServer.Player me = _start.ServerPlayer;
            GameServer.Player evan = Peer.NewPlayer(_start.World, "Evan");
            evan.Level = 5;
            Assert.True(_start.World.Social.AddInvitee(me, evan, 20));

            Click(StartFixture.TitleBar + "/BtnFriend");
            _start.Must(() => _start.Find(Friends + "/Tabs") != null, 10, "the friends panel");
            Click(Friends + "/Tabs/BtnFacebook");
            _start.Must(() => _start.Text(Friends + "/Facebook/Missions/Mission3/Title") == "Level 10", 10, "the missions");
            Assert.Equal("Welcome", _start.Text(Friends + "/Facebook/Missions/Mission1/Title"));
            Assert.Equal("1000", _start.Text(Friends + "/Facebook/Missions/Mission1/RewardAmount"));
            Assert.Contains(" ~ ", _start.Text(Friends + "/Facebook/Time"));
            Click(Friends + "/Facebook/BtnInvite");
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(3360), 5, "the no-Facebook message");
            ClosePopup();

            Click(Friends + "/Tabs/BtnActivity");
            string row = null;
            _start.Must(() => (row = Row(Friends + "/Activity/List", "Name", "Evan")) != null, 10, "Evan on the invited friends' list");
            Assert.Equal("1/20", _start.Text(Friends + "/Activity/Count"));
            Assert.Equal("arrow_receive", _start.Find(row + "/MissionTwo").GetComponent<UISprite>().spriteName);
            Assert.Equal("arrow_carriedout", _start.Find(row + "/MissionThree").GetComponent<UISprite>().spriteName);

            double before = me.Gold;
            Click(row + "/MissionOne");
            _start.Must(() => _start.Text(GotItem + "/Name") == "Gold", 10, "the reward's popup");
            _start.Must(() => _start.Find(row + "/MissionOneGot") != null, 10, "the first reward taken");
            Assert.Equal(before + 1000, me.Gold);
            Click(GotItem + "/BtnClose");

            List<int> codes = Codes(FriendEventType.GET_REWARD_REPLY);
            RpcSender.FbInviteServerCmd(3, "{\"friend_uid\":\"" + evan.Auid + "\",\"id\":1}");
            _start.Must(() => codes.Count == 1, 5, "the answer to a second claim");
            Assert.Equal(3, codes[0]);
            Assert.Equal(before + 1000, me.Gold);
            Back();
        }

        // Job 46: a claim-all whose first reward (Fay's item; the other rewards are taken) finds the bag full
        // stops there: the loading screen goes and the game offers to expand the bag.
        [Fact]
        public void ClaimAllIntoAFullBagOffersTheExpansion()
        {
            GameServer.Player me = _start.ServerPlayer;
            GameServer.Player fay = Peer.NewPlayer(_start.World, "Fay");
            fay.Level = 10;
            Assert.True(_start.World.Social.AddInvitee(me, fay, 20));
            foreach (GameServer.Player p in _start.World.Social.Invitees(me))
            {
                for (int m = p == fay ? 2 : 3; m > 0; m--)
                {
                    _start.World.Social.TakeMissionReward(me, p, m);
                }
            }
            uint capacity = me.BackpackCapacity;
            _start.World.Lock(() => { me.Items.Remove(2001); me.BackpackCapacity = (uint)me.Items.Count; });
            try
            {
                Click(StartFixture.TitleBar + "/BtnFriend");
                _start.Must(() => _start.Find(Friends + "/Facebook") != null, 10, "the friends panel (no friends: the Facebook page)");
                Click(Friends + "/Tabs/BtnActivity");
                _start.Must(() => Row(Friends + "/Activity/List", "Name", "Fay") != null, 10, "Fay on the invited friends' list");
                Click(Friends + "/Activity/BtnGetAll");
                _start.Must(() => _start.Text(Global + "/Panel_coin_popup(Clone)/Content") == DefString.GetString(402), 10, "the offer to expand the bag");
                Assert.False(Game.Core.Scene.SceneGlobal.Instance.Loading.IsActive);
                Click(Global + "/Panel_coin_popup(Clone)/BtnLeft");
                Back();
            }
            finally
            {
                me.BackpackCapacity = capacity;
            }
        }

        // Job 47: a public line from another player shows on the guest's board, the guest's line (its filtered
        // word masked) reaches both other players, an empty line is not sent; a private line reaches one of them
        // only, and their answer shows on the guest's private page. Back in the lobby, the title bar's ticker runs
        // the newest public line.
        [Fact]
        public void ChatPublicAndPrivateLines()
        {
            using (var finn = new Peer(_start, "Finn"))
            using (var gus = new Peer(_start, "Gus"))
            {
                Click(StartFixture.TitleBar + "/BtnMessageBoard");
                try
                {
                    _start.Must(() => _start.Find(Board + "/Public/BtnSend") != null, 10, "the message board");
                    finn.Send(-1268195895, r =>
                    {
                        Args.PushUInt32(r, 1);
                        Args.PushString(r, string.Empty);
                        Args.PushString(r, "Hello from Finn");
                    });
                    _start.Must(() => Row(Board + "/Public/ScrollView/Table", "Talk", "Hello from Finn") != null, 10, "Finn's line");

                    Click(Board + "/Public/BtnSend");
                    Type(Board + "/Public/Input", "no scam here");
                    Click(Board + "/Public/BtnSend");
                    gus.WaitFor(r => r.index == -562296213 && Line(r).Contains("no **** here"), "the guest's line at Gus");
                    _start.Must(() => Row(Board + "/Public/ScrollView/Table", "Talk", "no **** here") != null, 10, "the guest's line");
                    Assert.Equal(2, gus.Count(r => r.index == -562296213));

                    Type(Board + "/Players/Search", "Finn");
                    Click(Board + "/Players/BtnSearch");
                    _start.Must(() => _start.Text(Board + "/SearchFriend/searchfriend/Name") == "Finn", 10, "Finn found");
                    Click(Board + "/SearchFriend/BtnChat");
                    _start.Must(() => _start.Text(Board + "/Players/playerlist/choose/Name") == "Finn" && _start.Find(Board + "/Private/BtnSend") != null, 10, "the private page with Finn");
                    Type(Board + "/Private/Input", "just for you");
                    Click(Board + "/Private/BtnSend");
                    finn.WaitFor(r => r.index == -562296213 && r.uint32[0].args[0] == 3 && Line(r).Contains("just for you"), "the private line at Finn");
                    Assert.Equal(_start.Nickname, (string)JObject.Parse(Line(finn.Received().Last(r => r.index == -562296213)))["3"]);
                    _start.Must(() => Row(Board + "/Private/ScrollView/Table", "Talk", "just for you") != null, 10, "the guest's own private line");
                    Assert.Equal(0, gus.Count(r => r.index == -562296213 && r.uint32[0].args[0] == 3));

                    finn.Send(-1268195895, r =>
                    {
                        Args.PushUInt32(r, 3);
                        Args.PushString(r, _start.Nickname);
                        Args.PushString(r, "thanks");
                    });
                    _start.Must(() => Row(Board + "/Private/ScrollView/Table", "Talk", "thanks") != null, 10, "Finn's answer");
                }
                finally
                {
                    Click(Board + "/BtnClose");
                    _start.Must(() => _start.InLobby, 10, "the lobby");
                }
                _start.Must(() => _start.Text(StartFixture.TitleBar + "/Chat/Text") == _start.Nickname + "：no **** here", 10, "the line on the title bar's ticker");
            }
        }

        static string Line(rpc.Rpc r)
        {
            return r.@string.Count > 0 && r.@string[0].args.Count > 0 ? Encoding.UTF8.GetString(r.@string[0].args[0]) : string.Empty;
        }

        /// <summary>
        /// Another player, made in the server's World and logged in on a second connection with the game's wire
        /// code (frames, RC4, the titan and rpc contracts); keeps what the server sends.
        /// </summary>
        sealed class Peer : IDisposable
        {
            readonly StartFixture _start;
            readonly TcpClient _client;
            readonly NetworkStream _stream;
            readonly TitanUtil.RC4 _send = new TitanUtil.RC4(new byte[8]);
            readonly TitanUtil.RC4 _recv = new TitanUtil.RC4(new byte[8]);
            readonly List<rpc.Rpc> _received = new List<rpc.Rpc>();

            public GameServer.Player Player { get; private set; }

            public static GameServer.Player NewPlayer(World world, string name)
            {
                GameServer.Player p = world.AccountOfDevice("social-" + Guid.NewGuid().ToString("N"));
                p.Nickname = name;
                return p;
            }

            public Peer(StartFixture start, string name)
            {
                _start = start;
                Player = NewPlayer(start.World, name);
                _client = new TcpClient("127.0.0.1", start.Tcp.Port);
                _stream = _client.GetStream();
                Write(Wire.MessageTypeLogin, new titan.Client
                {
                    cmd = Wire.CmdTypeLogin,
                    login = new titan.Login { username = start.World.NewToken(Player), password = new byte[0], json_data = "{}" },
                });
                new Thread(Read) { IsBackground = true }.Start();
                _start.Must(() => _start.Tcp.IsOnline(Player), 5, name + " on line");
            }

            void Write(byte type, titan.Client msg)
            {
                int size;
                byte[] body = SolbeNix.Protocol.encode(msg, out size);
                var frame = new byte[Wire.HeaderLength + size];
                Wire.EncodeHeader(type, (ushort)size, frame);
                Buffer.BlockCopy(body, 0, frame, Wire.HeaderLength, size);
                _send.crypt(frame, 0, frame.Length);
                _stream.Write(frame, 0, frame.Length);
            }

            bool ReadFully(byte[] buf)
            {
                for (int off = 0; off < buf.Length;)
                {
                    int n = _stream.Read(buf, off, buf.Length - off);
                    if (n <= 0)
                    {
                        return false;
                    }
                    off += n;
                }
                _recv.crypt(buf, 0, buf.Length);
                return true;
            }

            void Read()
            {
                try
                {
                    var header = new byte[Wire.HeaderLength];
                    byte type;
                    ushort size;
                    while (ReadFully(header) && Wire.DecodeHeader(header, out type, out size))
                    {
                        var body = new byte[size];
                        if (!ReadFully(body))
                        {
                            return;
                        }
                        titan.Client msg = SolbeNix.Protocol.decode(body, body.Length);
                        lock (_received)
                        {
                            _received.AddRange(msg.rpc_pack);
                        }
                    }
                }
                catch (Exception)
                {
                    // the connection closed
                }
            }

            public void Send(int index, Action<rpc.Rpc> args)
            {
                var r = new rpc.Rpc { index = index };
                args(r);
                var call = new titan.Client { cmd = Wire.CmdTypeRPC };
                call.rpc_pack.Add(r);
                Write(Wire.MessageTypeRPC, call);
            }

            public List<rpc.Rpc> Received()
            {
                lock (_received)
                {
                    return new List<rpc.Rpc>(_received);
                }
            }

            public int Count(Func<rpc.Rpc, bool> what)
            {
                return Received().Count(what);
            }

            public void WaitFor(Func<rpc.Rpc, bool> what, string description)
            {
                _start.Must(() => Count(what) > 0, 10, description);
            }

            public void Dispose()
            {
                _client.Close();
                _start.Pump(() => !_start.Tcp.IsOnline(Player), 5);
            }
        }
    }
}
