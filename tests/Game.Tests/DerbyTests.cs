// Jobs 19-22: the derby entered from the platform lobby's Derby button: bets, the race the server's result
// gives, the settlement, horse info, history and tips, run from the shared start (StartFixture) against the
// stand-in server's rounds (shortened here), in step with the clock the rounds run on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using com.telveza.mars;
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Player;
using Game.RpcImplement;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class DerbyTests
    {
        const string Bet = "SceneDerbyBet/Center/panel_derby_bet(Clone)";
        const string Bets = Bet + "/Group_AllBet/Btn_Bet_";
        const string Info = "SceneDerbyBet/Center/panel_derby_horseinfo(Clone)";
        const string Play = "SceneDerbyPlay/Center/panel_derby_play(Clone)";
        const string Settle = "SceneDerbyPlay/Center/panel_derby_settle(Clone)";
        const string Popup = "SceneGlobal/Center/Panel_popup(Clone)";

        readonly StartFixture _start;

        public DerbyTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
            GameServer.DerbyTrack track = _start.World.Derby;
            track.BetSeconds = 8;
            track.CountdownSeconds = 3;
            track.RaceSeconds = 45;
        }

        static DerbyData Derby
        {
            get { return SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>(); }
        }

        static SceneBase Scene
        {
            get { return SingletonBase<SceneManager>.Instance.CurScene; }
        }

        /// <summary>Runs frames in step with the clock (the server's rounds run on it) until done; fails with the screen.</summary>
        void Live(Func<bool> done, double seconds, string what)
        {
            var watch = Stopwatch.StartNew();
            double last = 0;
            while (!done())
            {
                double now = watch.Elapsed.TotalSeconds;
                Assert.True(now < seconds, what + " not reached; the screen shows:\n" + global::Player.Commands.Screen());
                Host.Step((float)Math.Min(now - last, 0.1));
                last = now;
                Thread.Sleep(10);
            }
        }

        /// <summary>From the lobby into the bet scene, with its first ranking popup closed.</summary>
        void Enter()
        {
            Assert.True(_start.Click(StartFixture.Lobby + "/Games/04_5/BtnDerby"));
            Live(() => _start.Find(Bet) != null && Derby.BetData.dataReady && Scene.Progress >= 1, 30, "the bet panel");
            Live(() =>
            {
                if (Scene.CurSubScene != null)
                {
                    Scene.CloseCurSubScene();
                }
                return Scene.CurSubScene == null;
            }, 10, "the bet scene alone");
        }

        /// <summary>Into the bet scene while betting is open for a few seconds more.</summary>
        void EnterToBet()
        {
            // 10000 gold as the scene opens: the bet panel's chip is 1000
            SolbeNix.ServerRpc.GMCmd("/gold " + (10000 - _start.ServerPlayer.Gold));
            Live(() => _start.Player.Info.Gold == 10000, 10, "10000 gold");
            Enter();
            Live(() =>
            {
                if (Scene.CurSubScene != null)
                {
                    Scene.CloseCurSubScene();
                }
                return Derby.TimeState == DerbyData.TimesStateBet && Derby.TimeStampBetEnd - GameTime.instance.GetAdjustTime() >= 5;
            }, 70, "betting open");
        }

        /// <summary>The message box's button of that label.</summary>
        void ClickPopup(string label)
        {
            string button = new[] { "BtnLeft", "BtnMiddle", "BtnRight" }.First(b => _start.Text(Popup + "/" + b + "/Label") == label);
            Assert.True(_start.Click(Popup + "/" + button));
            Live(() => _start.Find(Popup) == null, 5, "the message box closed");
        }

        /// <summary>The lowest of the odds the bet panel shows for these keys, with its key.</summary>
        KeyValuePair<string, string> Lowest(IEnumerable<string> keys)
        {
            string key = keys.OrderBy(k => float.Parse(Odds(k))).First();
            return new KeyValuePair<string, string>(key, Odds(key));
        }

        string Odds(string key)
        {
            return _start.Text(Bets + key.Replace("|", "") + "/Label_Odd");
        }

        // Job 19: bets on a horse and on a pair take the stakes from the gold; a stake above the gold and a bet
        // after betting closed are refused by the server's and the panel's checks with the game's messages.
        [Fact]
        public void BetsOnAHorseAndAPairAndRefusesWhatTheChecksRefuse()
        {
            EnterToBet();
            SolbeNix.ServerRpc.GMCmd("/gold " + (10000 - _start.ServerPlayer.Gold));
            Live(() => _start.Text(Bet + "/FrontPanel/Group_Bottom/lobby_player_info/Label_money") == "10000", 10, "10000 gold");
            Assert.Equal("money1000", _start.Find(Bet + "/FrontPanel/Group_Bottom/Croup_ChangeBet/Sprite_Icon_Betmoney").GetComponent<UISprite>().spriteName);

            Assert.True(_start.Click(Bets + "3"));
            Assert.True(_start.Click(Bets + "25"));
            Live(() => _start.Text(Bets + "3/Label_BetMoney") == "1000" && _start.Text(Bets + "25/Label_BetMoney") == "1000", 10, "both stakes");
            Live(() => _start.Text(Bet + "/FrontPanel/Group_Bottom/lobby_player_info/Label_money") == "8000", 10, "the stakes paid");
            Assert.Equal("2000", _start.Text(Bet + "/FrontPanel/Group_Bottom/Croup_ChangeBet/Label_JpMoney"));
            Assert.Equal(8000, _start.ServerPlayer.Gold);

            // ten times the bet value is more than the gold left
            for (int i = 0; i < 3; i++)
            {
                Assert.True(_start.Click(Bet + "/FrontPanel/Group_Bottom/Croup_ChangeBet/Btn_AddBetValue"));
            }
            Assert.Equal("money10000", _start.Find(Bet + "/FrontPanel/Group_Bottom/Croup_ChangeBet/Sprite_Icon_Betmoney").GetComponent<UISprite>().spriteName);
            Assert.True(_start.Click(Bets + "1"));
            Live(() => _start.Text(Popup + "/Content") == DefString.GetString(3064), 10, "the not-enough-gold message");
            Assert.Equal(8000, _start.ServerPlayer.Gold);
            Assert.Equal("0", _start.Text(Bets + "1/Label_BetMoney"));
            ClickPopup(DefString.Cancel);
            Assert.True(_start.Click(Bet + "/FrontPanel/Group_Bottom/Croup_ChangeBet/Btn_ReduceBetValue"));

            // betting closed: the panel refuses at once, the server refuses a bet that reaches it
            Live(() => Derby.TimeState == DerbyData.TimeStateCountdown, 15, "betting closed");
            Assert.True(_start.Click(Bets + "4"));
            Live(() => _start.Text(Popup + "/Content") == DefString.GetString(3657), 5, "the betting-closed message");
            ClickPopup(DefString.Confirm);
            RpcSender.DerbyServerCmd(DerbyRpcCmdDefine.RequestBet, "{\"bet\":{\"4\":1000}}");
            Live(() => _start.Text(Popup + "/Content") == DefString.GetString(3657), 5, "the server's refusal");
            Assert.Equal(8000, _start.ServerPlayer.Gold);
            Assert.Equal(new[] { "2|5", "3" }, Derby.BetData.BetKey2PlayerBet.Keys.OrderBy(k => k));
            _start.ToLobby();
        }

        // Jobs 19-21: five bet values staked in a round earn a race ticket (the notice counts down to it) and feed the
        // pool the panel shows; the race runs the server's result, the ticket's order, to the finish line; the
        // settlement shows the pair bet's payout and the pool won, the gold follows, and the big win is shared on Facebook.
        [Fact]
        public void RaceRunsTheServersResultAndTheSettlementPaysTheBetAndTheJackpot()
        {
            const string Notice = Bet + "/FrontPanel/Group_Bottom/Group_NewStake_Msg/Label_Msg";
            SingletonBase<LoginManager>.Instance.BindFacebook_Mars(false);
            EnterToBet();
            double gold = _start.ServerPlayer.Gold;
            long pool = Derby.BetData.jpMoney;
            for (int i = 0; i < 3; i++)
            {
                Assert.True(_start.Click(Bet + "/FrontPanel/Group_Bottom/Croup_ChangeBet/Btn_ReduceBetValue"));
            }
            Assert.True(_start.Click(Bets + "1"));
            Live(() => _start.Text(Notice) == string.Format(DefString.GetString(3658), 4000), 10, "a ticket 4000 away");
            for (int i = 0; i < 4; i++)
            {
                Assert.True(_start.Click(Bets + "1"));
            }
            Live(() => _start.Text(Notice) == DefString.GetString(3659), 10, "the ticket earned");

            // the race is made to end in the ticket's order, and the ticket's first two are bet on as a pair
            int[] rank = _start.World.Derby.TicketOf(_start.ServerPlayer).ToArray();
            _start.World.Derby.FixNextResult(GameServer.DerbyTrack.Normal, rank);
            string pair = Math.Min(rank[0], rank[1]) + "|" + Math.Max(rank[0], rank[1]);
            long pairWin = (long)Math.Round(1000 * float.Parse(Odds(pair)));
            long horseWin = rank[0] == 1 ? (long)Math.Round(5000 * float.Parse(Odds("1"))) : 0;
            Assert.True(_start.Click(Bets + pair.Replace("|", "")));
            Live(() => _start.Text(Bets + pair.Replace("|", "") + "/Label_BetMoney") == "1000", 10, "the stake");
            Live(() => Derby.BetData.jpMoney >= pool + 300 && _start.Text(Bet + "/Group_Jp/Label_JpMoney") == Derby.BetData.jpMoney.ToString(), 10, "the pool grown by the stakes");
            pool = Derby.BetData.jpMoney;
            Live(() => _start.Find(Play) != null, 30, "the race");
            long win = pool + pairWin + horseWin;

            // the race: the horses cross the line in the server's order, the first two are shown on their banners
            Live(() => _start.Find(Play + "/FinalRank/Banner_2") != null, 90, "the finish");
            for (int place = 1; place <= 6; place++)
            {
                Assert.Equal("ingamenumber_" + rank[place - 1], _start.Find(Play + "/Ranking/Num_" + place).GetComponent<UISprite>().spriteName);
            }
            Assert.Equal(Derby.horseInfoData.horseNumber2horseDesignData[rank[0]].namech, _start.Text(Play + "/FinalRank/Banner_1/Name"));
            Assert.Equal(DefString.GetString(3652), _start.Text(Play + "/FinalRank/Banner_1/Place"));

            // the settlement: the winning pair's row, the ticket's numbers each hit, the pool and the total the server paid
            Live(() => _start.Find(Settle) != null && _start.Text(Settle + "/TotalWin") == win.ToString() && _start.Text(Settle + "/JpMoney") == pool.ToString(), 40, "the settlement");
            Assert.Equal("1000", _start.Text(Settle + "/Detail/SecondWinRow(Clone)/Bet"));
            Assert.Equal(pairWin.ToString(), _start.Text(Settle + "/Detail/SecondWinRow(Clone)/Win"));
            Assert.Equal(DefString.GetString(3641), _start.Text(Settle + "/BigWin"));
            Assert.NotNull(_start.Find(Settle + "/Jp"));
            for (int i = 0; i < 6; i++)
            {
                Assert.Equal("number_" + rank[i], _start.Find(Settle + "/Lottery/Num_" + (i + 1)).GetComponent<UISprite>().spriteName);
                Assert.NotNull(_start.Find(Settle + "/Lottery/Num_" + (i + 1) + "/Hit"));
            }

            // a big win is offered for sharing: the screenshot goes to Facebook
            var posted = new List<string>();
            dMsgProcessDelegate listen = args => posted.Add(args[0]);
            FacebookPlatform.doMsgProcessCallbackOnSuccess += listen;
            try
            {
                Assert.True(_start.Click(Settle + "/BtnPostFB"));
                Live(() => posted.Contains("Post_Photo"), 10, "the Facebook post");
            }
            finally
            {
                FacebookPlatform.doMsgProcessCallbackOnSuccess -= listen;
                // the SDK stand-in's account as it was: not bound to Facebook
                object account = typeof(FacebookPlatform).Assembly.GetType("com.telveza.mars.MarsService")
                    .GetProperty("Current", BindingFlags.Public | BindingFlags.Static).GetValue(null);
                account.GetType().GetField("FacebookUid").SetValue(account, string.Empty);
            }
            Assert.NotEmpty(Directory.GetFiles(Application.persistentDataPath, "Screenshot_*.png"));

            // back to betting with the winnings in the gold
            Assert.True(_start.Click(Settle + "/BtnEnd"));
            Live(() => _start.Find(Bet) != null && Scene.Progress >= 1, 30, "the bet scene again");
            Live(() => _start.ServerPlayer.Gold == gold - 6000 + win, 30, "the winnings and the pool paid");
            Live(() => _start.Text(Bet + "/FrontPanel/Group_Bottom/lobby_player_info/Label_money") == ((long)(gold - 6000 + win)).ToString(), 10, "the gold shown");
            _start.ToLobby();
        }
    
        // A dead heat (DoubleLine): the first two share first place on the banners, and the settlement pays a
        // win bet on either of them and a pair of any two of the first three, as the server counted it.
        [Fact]
        public void DeadHeatSharesFirstPlaceAndPaysAsTheServerCounted()
        {
            EnterToBet();
            _start.World.Derby.FixNextResult(GameServer.DerbyTrack.DoubleLine, 4, 1, 6, 2, 3, 5);
            long win = (long)Math.Round(1000 * float.Parse(Odds("1"))) + (long)Math.Round(1000 * float.Parse(Odds("1|6")));
            foreach (string key in new[] { "1", "6", "16" })
            {
                Assert.True(_start.Click(Bets + key));
            }
            Live(() => Derby.BetData.CaculateTotalBet() == 3000, 10, "the three stakes");

            Live(() => _start.Find(Play + "/FinalRank/Banner_3") != null, 90, "the finish");
            Assert.Equal(new[] { "4", "1", "6" }, new[] { 1, 2, 3 }.Select(b => _start.Find(Play + "/FinalRank/Banner_" + b + "/Number").GetComponent<UISprite>().spriteName.Replace("ingamenumber_", "")));
            Assert.Equal(new[] { DefString.GetString(3652), DefString.GetString(3652), DefString.GetString(3653) },
                new[] { 1, 2, 3 }.Select(b => _start.Text(Play + "/FinalRank/Banner_" + b + "/Place")));
            Live(() => _start.Find(Settle) != null && _start.Text(Settle + "/TotalWin") == win.ToString(), 40, "the settlement");
            Assert.Equal("title_3", _start.Find(Settle + "/Title").GetComponent<UISprite>().spriteName);
            _start.ToLobby();
        }

        // Job 22: the horse info drawer shows the server's horses, the favourites by the odds, the races run and
        // the tips; its tip page's close button closes the drawer and its page.
        [Fact]
        public void HorseInfoShowsTheHorsesTheFavouritesTheHistoryAndTheTips()
        {
            Enter();
            Assert.True(_start.Click(Info + "/BtnInfo"));
            Live(() => _start.Text(Info + "/HorseInfo/Horse_6/Name") == "Golden Dawn", 10, "the horses");
            Assert.Equal("derbyHorseInfo", Scene.CurSubScene.SceneName);
            Assert.Equal(DefString.GetString(3613), _start.Text(Info + "/HorseInfo/Horse_6/Speed"));
            Assert.Equal(DefString.GetString(3615), _start.Text(Info + "/HorseInfo/Horse_5/Speed"));
            Assert.Equal(DateTime.UtcNow.DayOfYear, int.Parse(_start.Text(Info + "/RaceNumber")) / 1000000);

            // the favourites: the lowest odds of a horse and of a pair
            Assert.True(_start.Click(Info + "/Tabs/BtnHotInfo"));
            Live(() => _start.Find(Info + "/HotInfo") != null, 5, "the favourites");
            Assert.Null(_start.Find(Info + "/HorseInfo"));
            var horse = Lowest(Enumerable.Range(1, 6).Select(h => h.ToString()));
            Assert.Equal(horse.Value, _start.Text(Info + "/HotInfo/Alone_1/Odd"));
            Assert.Equal("number_" + horse.Key, _start.Find(Info + "/HotInfo/Alone_1/Number").GetComponent<UISprite>().spriteName);
            var pair = Lowest(Enumerable.Range(1, 6).SelectMany(a => Enumerable.Range(a + 1, 6 - a).Select(b => a + "|" + b)));
            Assert.Equal(pair.Value, _start.Text(Info + "/HotInfo/Double_1/Odd"));

            // the history, after a race was run: the newest first, its finishing order, the winner's places
            Live(() => _start.World.Derby.LastRank != null, 70, "a race run");
            List<int> rank = _start.World.Derby.LastRank;
            Scene.CloseCurSubScene();
            Assert.True(_start.Click(Info + "/BtnInfo"));
            Assert.True(_start.Click(Info + "/Tabs/BtnHistory"));
            Live(() => _start.Text(Info + "/History/ScrollView/Item_0/Result") == string.Join("-", rank), 10, "the last race in the history");
            Assert.Equal("1", _start.Text(Info + "/History/ScrollView/Item_0/Order"));
            Assert.True(_start.Click(Info + "/Tabs/BtnHorseInfo"));
            Live(() => _start.Find(Info + "/HorseInfo") != null, 5, "the horses again");
            Assert.StartsWith("1", _start.Text(Info + "/HorseInfo/Horse_" + rank[0] + "/Record"));

            // the tips, closed by their own button
            Assert.True(_start.Click(Info + "/Tabs/BtnTip"));
            Live(() => _start.Find(Info + "/Tip/Text") != null, 5, "the tips");
            Assert.Null(_start.Find(Info + "/History"));
            Assert.True(_start.Click(Info + "/Tip/BtnClose"));
            Live(() => Scene.CurSubScene == null, 5, "the drawer closed");
            Assert.Null(_start.Find(Info + "/Tip"));
            _start.ToLobby();
        }
    }
}
