// Jobs 23 to 26: the mahjong lobby's tables, the sign-up, a hand played against the stand-in server's seats
// (with a reconnect in the middle of one), and the races, run from the shared start (StartFixture) by clicks.
using System.Linq;
using Game.Common;
using Game.Core.Common;
using Game.Gui.Component;
using Game.Gui.Panel;
using Game.Project.Mj;
using Game.Project.Player;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class MahjongTests
    {
        const string MjLobby = "SceneLobby/Center/panel_lobby(Clone)";
        const string Tables = "SceneLobby/Center/Panel_tableList(Clone)/RaceTables/Grid/List";
        const string Popup = "SceneGlobal/Center/Panel_popup(Clone)";
        const string Play = "ScenePlay/Center/panel_play";
        const string Race = "SceneLobby/Center/panel_race(Clone)";

        readonly StartFixture _start;

        public MahjongTests(StartFixture start)
        {
            _start = start;
            _start.World.Mahjong.RobotDelay = 0.05;
            _start.World.Mahjong.OpeningDelay = 3;
            // a game an earlier test left is played out by the server
            var left = _start.World.Mahjong.GameOf(_start.ServerPlayer);
            if (left != null)
            {
                left.Other(11);
                left.Other(3);
                _start.Pump(() => _start.World.Mahjong.GameOf(_start.ServerPlayer) == null, 60);
            }
            _start.ToLobby();
        }

        MjData Mj
        {
            get { return _start.Player.GetPlatformGameData<MjData>(); }
        }

        void EnterMahjong()
        {
            _start.EnterGameLobby(StartFixture.Lobby + "/Games/01_2/BtnMahjong", () => PanelRanking.MjShowed,
                () => _start.Find(MjLobby + "/BtnPickingPlay") != null && _start.Find(StartFixture.TitleBar) != null, "the mahjong lobby");
        }

        void OpenTables()
        {
            Assert.True(_start.Click(MjLobby + "/BtnPickingPlay"));
            _start.Must(() => _start.Find(Tables + "/Item2/Info") != null, 10, "the table list");
        }

        void Gold(double amount)
        {
            double want = _start.ServerPlayer.Gold + amount;
            SolbeNix.ServerRpc.GMCmd("/gold " + amount);
            _start.Must(() => _start.Player.Info.Gold == want, 10, "the gold after the GM command");
        }

        // Job 23: the server's tables (the table design) listed, the ones the guest's gold signs up for first.
        [Fact]
        public void TablesAreListedByWhatTheGuestsGoldSignsUpFor()
        {
            EnterMahjong();
            OpenTables();
            Assert.Equal(new[] { "Bet 500 / tai 100", "Beginner table: bet 100 / tai 20", "Bet 2000 / tai 400" },
                Enumerable.Range(0, 3).Select(i => _start.Text(Tables + "/Item" + i + "/Info")));
            Assert.Null(_start.Find(Tables + "/Item0/Btn/Lock"));
            Assert.NotNull(_start.Find(Tables + "/Item1/Btn/Lock"));
            Assert.NotNull(_start.Find(Tables + "/Item2/Btn/Lock"));

            // with 3000 gold the beginner table (up to 5000) comes first
            double gold = _start.ServerPlayer.Gold;
            Gold(3000 - gold);
            try
            {
                _start.ToLobby();
                EnterMahjong();
                OpenTables();
                Assert.Equal(new[] { "Beginner table: bet 100 / tai 20", "Bet 500 / tai 100", "Bet 2000 / tai 400" },
                    Enumerable.Range(0, 3).Select(i => _start.Text(Tables + "/Item" + i + "/Info")));
                Assert.Null(_start.Find(Tables + "/Item0/Btn/Lock"));
            }
            finally
            {
                Gold(gold - 3000);
            }
            _start.ToLobby();
        }

        // Job 24: the code refuses a table above the guest's gold and the server a full one; a free table
        // seats the guest (the join board) until the guest quits.
        [Fact]
        public void SignUpIsRefusedOrSeatsTheGuest()
        {
            EnterMahjong();
            OpenTables();
            Assert.True(_start.Click(Tables + "/Item2/Btn"));
            _start.Must(() => _start.Find(Popup) != null, 5, "the gold message");
            Assert.Equal(string.Format(DefString.GetString(1102), 50000 - _start.Player.Info.Gold), _start.Text(Popup + "/Content"));
            Assert.Null(_start.World.Mahjong.GameAt(3));
            Assert.True(_start.Click(Popup + "/BtnLeft"));

            var rival = _start.World.AccountOfDevice("mj-rival");
            var taken = _start.World.Mahjong.Open(2, rival, null);
            try
            {
                Assert.True(_start.Click(Tables + "/Item0/Btn"));
                _start.Must(() => _start.Text(Popup + "/Content") == string.Format(DefString.GetString(1601), 2), 10, "the full table's message");
                Assert.True(_start.Click(Popup + "/BtnMiddle"));
            }
            finally
            {
                taken.Cancel();
            }

            Assert.True(_start.Click(Tables + "/Item0/Btn"));
            _start.Must(() => _start.Find("SceneGlobal/Center/Panel_join(Clone)/BtnCancel") != null, 10, "the join board");
            Assert.Equal("[F9FA00]500", _start.Text("SceneGlobal/Center/Panel_join(Clone)/Bet"));
            Assert.NotNull(_start.World.Mahjong.GameAt(2));
            Assert.True(_start.Click("SceneGlobal/Center/Panel_join(Clone)/BtnCancel"));
            _start.Must(() => _start.World.Mahjong.GameAt(2) == null, 10, "the quit sign-up");
            _start.ToLobby();
        }

        /// <summary>Signs up at the table the guest's gold fits (bet 500) and waits for the dealt hand.</summary>
        GameServer.MjGame SitDown(int seed)
        {
            _start.World.Mahjong.Seed = seed;
            EnterMahjong();
            OpenTables();
            Assert.True(_start.Click(Tables + "/Item0/Btn"));
            _start.Must(() => _start.Find(Play + "/Tiles/Main/Hand/T15/Stand") != null, 40, "the dealt hand");
            // the opening sets every seat's flowers aside in its flower row and fills their places: it ends with the
            // hand sorted on screen, no flower in it
            _start.Must(() =>
            {
                var hand = Mj.TilesData.PlayerTiles.handList;
                int flowers = Enumerable.Range(1, 4).Sum(w => Mj.TilesData.GetTiles((uint)w).flowerList.Count);
                int shown = new[] { "Main", "Right", "Opposite", "Left" }.Sum(seat => Enumerable.Range(0, 8).Count(i => _start.Find(Play + "/Tiles/" + seat + "/Flower/F0" + i + "/Sleep") != null));
                return flowers == shown && hand.All(t => t < 51)
                    && Enumerable.Range(0, 16).All(i => _start.Find(Play + "/Tiles/Main/Hand/T" + i.ToString("00") + "/Stand")?.GetComponent<UISprite>().spriteName == "mj_" + hand[i]);
            }, 10, "the opening's end, no flower in the hand");
            return _start.World.Mahjong.GameOf(_start.ServerPlayer);
        }

        /// <summary>The player's answer to the call showing: a win, a pong or a chow before a pass; the discard asked for.</summary>
        bool Answer(ref int claims, ref int discards)
        {
            var menu = _start.Find(Play + "/Board/ActionMenu").GetComponent<UiMjActionChoiceMenu>();
            var hand = _start.Find(Play + "/Tiles/Main/Hand").GetComponent<UiMjHandTiles>();
            if (_start.Find(Play + "/Board/TileMenu/Chow/C0") != null)
            {
                return _start.Click(Play + "/Board/TileMenu/Chow/C0");
            }
            if (menu.IsMoveIn)
            {
                var actions = Mj.TilesData.Directive;
                string pick = actions.Win ? "Win" : actions.Pong.Count > 0 ? "Pong" : actions.Chow.Count > 0 ? "Chow" : "Pass";
                if (pick == "Pong" || pick == "Chow")
                {
                    claims++;
                }
                return _start.Click(Play + "/Board/ActionMenu/" + pick);
            }
            if (hand.TouchActive && Mj.TilesData.Directive.Discard.Count > 0)
            {
                string tile = "mj_" + Mj.TilesData.Directive.Discard[0];
                var stand = new[] { "Take" }.Concat(Enumerable.Range(0, 16).Select(i => "T" + i.ToString("00")))
                    .Select(n => Play + "/Tiles/Main/Hand/" + n + "/Stand")
                    .FirstOrDefault(p => _start.Find(p) != null && _start.Find(p).GetComponent<UISprite>().spriteName == tile);
                discards++;
                return stand != null && _start.Click(stand);
            }
            return false;
        }

        // Job 25: a hand from the deal to its end: the player's discards and claims answered by clicks, the
        // server's seats, the GM "at off" (no count-down), the score moving the gold; back to the lobby.
        [Fact]
        public void AHandIsPlayedToItsEndAndScored()
        {
            double gold = _start.ServerPlayer.Gold;
            var game = SitDown(3);
            Assert.Equal(16, Enumerable.Range(0, 16).Count(i => _start.Find(Play + "/Tiles/Main/Hand/T" + i.ToString("00") + "/Stand") != null));

            Mj.Gm.Cmd("at off");
            int claims = 0, discards = 0;
            bool timerSeen = false;
            _start.Must(() =>
            {
                timerSeen |= _start.Find(Play + "/Board/Timer/Clock") != null;
                if (Answer(ref claims, ref discards))
                {
                    _start.Wait(0.3);
                }
                return game.Result != null;
            }, 240, "the end of the hand");
            Assert.True(discards > 0);
            Assert.True(claims > 0);
            Assert.False(timerSeen);

            // the round's result, then the game's; leaving takes the player back to the mahjong lobby
            _start.Must(() => _start.Find(Play + "/Settlement/Total/Normal/BtnLeave") != null, 30, "the game's result");
            double gain = (double)game.Result["gain"];
            Assert.NotEqual(0, gain);
            Assert.True(_start.Click(Play + "/Settlement/Total/Normal/BtnLeave"));
            _start.Must(() => _start.Find(MjLobby + "/BtnPickingPlay") != null, 30, "the mahjong lobby after the game");
            _start.Must(() => _start.Player.Info.Gold == gold + gain, 10, "the gold after the game");
            Assert.Equal(gold + gain, _start.ServerPlayer.Gold);
            // a game played today may bring the day's rating offer over the lobby: it is closed by its button
            _start.Must(() => !_start.Click("SceneLobby/Center/panel_evaluation(Clone)/BtnClose")
                && _start.Text(StartFixture.TitleBar + "/Money") == _start.Player.Info.GetMoneyString(gold + gain), 10, "the gold on the title bar");
            Assert.Null(_start.World.Mahjong.GameOf(_start.ServerPlayer));
            _start.ToLobby();
        }

        // Job 25: the session drops in the middle of a hand; the background login gets the table back through
        // the server's snapshot (Reconstructs) and the hand goes on to its end (played for the player).
        [Fact]
        public void AReconnectInTheMiddleOfAHandRebuildsTheTable()
        {
            // a wall that deals the player (the dealer) a flower replaced by a flower and a flower as the 17th tile, and
            // a flower replaced by a flower to the seat on its left
            var game = SitDown(7648);
            int claims = 0, discards = 0;
            _start.Must(() => Answer(ref claims, ref discards) && discards >= 2, 60, "two discards");

            _start.Tcp.AnswerHeartbeats = false;
            int answered = _start.Tcp.HeartbeatsAnswered;
            try
            {
                _start.Must(() => SingletonBase<Game.Project.Manager.LoginManager>.Instance.IsOffLineMode, 30, "the dropped session");
            }
            finally
            {
                _start.Tcp.AnswerHeartbeats = true;
            }
            _start.Must(() => _start.Tcp.HeartbeatsAnswered > answered && _start.Find(Play + "/Tiles/Main/Hand/T15/Stand") != null
                && game.PlayerHand.OrderBy(t => t).SequenceEqual(Mj.TilesData.PlayerTiles.handList.OrderBy(t => t)), 60, "the table rebuilt");

            // the server plays the seat to the end of the hand
            Assert.True(_start.Click(Play + "/Board/BtnAi"));
            _start.Must(() => _start.Find(Play + "/Settlement/Total/Normal/BtnLeave") != null, 240, "the game's result");
            Assert.True(_start.Click(Play + "/Settlement/Total/Normal/BtnLeave"));
            _start.Must(() => _start.Find(MjLobby + "/BtnPickingPlay") != null, 30, "the mahjong lobby after the game");
            _start.ToLobby();
        }

        // Job 26: the race list, a race with its info (the server's jackpot), leaderboard and record, and its
        // exchange (gold for a prize; a prize beyond the gold stays locked).
        [Fact]
        public void RacesShowTheirLeaderboardAndExchange()
        {
            var rival = _start.World.AccountOfDevice("mj-race-rival");
            rival.Nickname = "rival";
            _start.World.Mahjong.Counted(rival, 3, 40, true, false, _start.World.AllPlayers());
            Gold(10000);
            double gold = _start.ServerPlayer.Gold;

            EnterMahjong();
            Assert.True(_start.Click(MjLobby + "/BtnRewardPlay"));
            const string List = "SceneLobby/Center/panel_raceList(Clone)/Races/Grid";
            _start.Must(() => _start.Find(List + "/Item1/Round") != null, 10, "the race list");
            // running races first, then the higher race type: race 2 (22:00-23:00 UTC+8) leads while it runs
            bool race2Runs = GameServer.MjHall.Running(2);
            string race1 = List + (race2Runs ? "/Item1" : "/Item0"), race2 = List + (race2Runs ? "/Item0" : "/Item1");
            Assert.Equal("Win hands at the tables to score", _start.Text(race1 + "/Round"));
            Assert.Equal(DefString.GetString(1003), _start.Text(race1 + "/TimeSE"));
            Assert.Equal("Celebrity hands score double", _start.Text(race2 + "/Round"));

            Assert.True(_start.Click(race1 + "/Btn"));
            _start.Must(() => _start.Text(Race + "/Sheets/Race/Info/Jackpot") == "$ 100,000", 10, "the race's jackpot");

            Assert.True(_start.Click(Race + "/Tabs/BtnRank"));
            _start.Must(() => _start.Text(Race + "/Sheets/Rank/RankSheet/List/First/Name") == "rival", 10, "the leaderboard");
            Assert.Equal("[3c2424]550", _start.Text(Race + "/Sheets/Rank/RankSheet/List/First/Score"));
            Assert.Equal(_start.Nickname, _start.Text(Race + "/Sheets/Rank/RankSheet/Mine/Name"));
            uint rank = _start.World.Mahjong.Standing(1, _start.World.AllPlayers(), _start.ServerPlayer).Value;
            Assert.Equal(rank == 0 ? DefString.GetString(5115) : rank.ToString(), _start.Text(Race + "/Sheets/Rank/RankSheet/Mine/Rank"));

            Assert.True(_start.Click(Race + "/Tabs/BtnRecord"));
            _start.Must(() => _start.Text(Race + "/Sheets/Record/Record/List/Grid/Item0/Name") == DefString.GetString(5121), 10, "the record");

            Assert.True(_start.Click(Race + "/Tabs/BtnExchange"));
            const string Exchange = Race + "/Sheets/Exchange/Exchange";
            _start.Must(() => _start.Find(Exchange + "/Item1/Btn") != null, 10, "the exchange");
            Assert.False(_start.Find(Exchange + "/Item1/Btn").GetComponent<UIButton>().isEnabled);
            Assert.True(_start.Click(Exchange + "/Item0/Btn"));
            _start.Must(() => _start.Find(Popup + "/BtnRight") != null, 5, "the exchange's question");
            Assert.True(_start.Click(Popup + "/BtnRight"));
            _start.Must(() => _start.Text(Race + "/ItemPopup/Name") == "Mahjong king badge", 10, "the prize");
            Assert.Equal(gold - 5000, _start.ServerPlayer.Gold);
            Assert.Equal(1u, _start.ServerPlayer.Items[90101]);
            Assert.True(_start.Click(Race + "/ItemPopup/Btn"));
            _start.Must(() => _start.Find(Race + "/ItemPopup") == null, 10, "the prize popup closed");

            // the title's back: the race, then the race list, then the mahjong lobby
            const string Back = "SceneGlobal/Center/panel_Title(Clone)/BtnBack";
            Assert.True(_start.Click(Back));
            _start.Must(() => _start.Find(List + "/Item0/Btn") != null && _start.Find(Race) == null, 10, "the race list again");
            _start.Wait(1);
            Assert.True(_start.Click(Back));
            _start.Must(() => _start.Find(MjLobby + "/BtnRewardPlay") != null, 10, "the mahjong lobby from the race list");
            _start.ToLobby();
        }
    }
}
