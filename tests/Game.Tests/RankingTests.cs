// Jobs 48 to 51: the ranking, the profile, the titles and the VIP ranks, run from the shared start (StartFixture)
// by the player's clicks; the other players are the stand-in server's (its --player accounts).
using System.Collections.Generic;
using System.Linq;
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Manager;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class RankingTests
    {
        const string Ranking = "SceneGlobal/Center/panel_ranking(Clone)";
        const string Profile = "SceneGlobal/Center/panel_profile(Clone)";
        const string VipList = "SceneGlobal/Center/panel_vip_list(Clone)";
        const string Certificate = "ScenePlatformLobby/Center/panel_vip_certificate(Clone)";
        const string Popup = "SceneGlobal/Center/Panel_popup(Clone)";

        readonly StartFixture _start;

        public RankingTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
        }

        GameServer.Player AddPlayer(string spec)
        {
            GameServer.GameRpc.AddPlayer(_start.World, spec);
            return _start.World.ByAcc(spec.Split(':')[0]);
        }

        // Job 48: the top page shows each ranking's king, the rank list the players by their gold with the
        // guest's own rank; a ranking no one is in shows the guest not ranked; a row opens that player's profile.
        [Fact]
        public void RankingListsThePlayersByGoldAndOpensAnothersProfile()
        {
            double gold = _start.ServerPlayer.Gold;
            GameServer.Player top = AddPlayer("900000481:Top48:" + (gold + 100000));
            try
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnRanking"));
                _start.Must(() => _start.Text(Ranking + "/TopPage/Kings/King3/Name") == "Top48", 10, "the king of the mahjong gold ranking");
                Assert.Equal(string.Format(DefString.GetString(3403), gold + 100000), _start.Text(Ranking + "/TopPage/Kings/King3/Score"));
                Assert.True(_start.Click(Ranking + "/TopPage/Games/Game2"));
                Assert.Equal(DefString.GetString(3434), _start.Text(Ranking + "/TopPage/Kings/King1/Title"));

                Assert.True(_start.Click(Ranking + "/TopPage/BtnRankList"));
                _start.Must(() => _start.Text(Ranking + "/RankList/Rows/Row1/Name") == "Top48", 10, "the slot1 gold list");
                int own = _start.World.AllPlayers().Count(p => p.Nickname.Length > 0 && p.Gold > gold) + 1;
                Assert.Equal(string.Format(DefString.GetString(3427), own), _start.Text(Ranking + "/RankList/Mine/Rank"));
                Assert.Equal(_start.Nickname, _start.Text(Ranking + "/RankList/Rows/Row" + own + "/Name"));

                Assert.True(_start.Click(Ranking + "/RankList/Types/Type2"));
                _start.Must(() => _start.Text(Ranking + "/RankList/Mine/Rank") == DefString.GetString(3415), 10, "not ranked in the slot1 bets");
                Assert.Null(_start.Find(Ranking + "/RankList/Rows/Row1"));

                Assert.True(_start.Click(Ranking + "/RankList/Types/Type1"));
                _start.Must(() => _start.Find(Ranking + "/RankList/Rows/Row1") != null, 10, "the slot1 gold list again");
                Assert.True(_start.Click(Ranking + "/RankList/Rows/Row1"));
                _start.Must(() => _start.Text(Profile + "/Personal/Nickname") == "Top48", 10, "the other player's profile");
                Assert.Equal(((long)(gold + 100000)).ToString(), _start.Text(Profile + "/Personal/Gold"));
                Assert.Null(_start.Find(Profile + "/BtnTitles"));
                Assert.True(_start.Click(Profile + "/BtnClose"));
                Assert.True(_start.Click(Ranking + "/RankList/BtnBack"));
                Assert.True(_start.Click(Ranking + "/TopPage/BtnClose"));
                _start.Must(() => _start.InLobby, 10, "the lobby");
            }
            finally
            {
                top.Nickname = string.Empty;
            }
        }

        // Job 49: the title bar's profile shows the guest's info and the statistics the server keeps for each game.
        [Fact]
        public void ProfileShowsTheGuestsInfoAndStatistics()
        {
            _start.ServerPlayer.Statistics["mj"] = new Dictionary<string, int> { ["RoundTotal"] = 5, ["WinRoundTotal"] = 2, ["WinCount"] = 2 };
            try
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnPlayerInfo"));
                _start.Must(() => _start.Text(Profile + "/Personal/Nickname") == _start.Nickname, 10, "the guest's profile");
                Assert.Equal(_start.Player.Info.GetMoneyString(), _start.Text(Profile + "/Personal/Gold"));
                Assert.Equal(_start.Player.Info.VipRank.ToString(), _start.Text(Profile + "/Personal/Vip"));

                Assert.True(_start.Click(Profile + "/BtnStatistics"));
                _start.Must(() => _start.Text(Profile + "/Statistics/Rows/Row1/Value") == "5", 10, "the mahjong statistics");
                Assert.Equal(DefString.GetString(1301), _start.Text(Profile + "/Statistics/Rows/Row1/Title"));
                Assert.Equal("2", _start.Text(Profile + "/Statistics/Rows/Row6/Value"));
                Assert.True(_start.Click(Profile + "/Statistics/Games/derby"));
                Assert.Equal(DefString.GetString(1313), _start.Text(Profile + "/Statistics/Rows/Row1/Title"));
                Assert.Equal("0", _start.Text(Profile + "/Statistics/Rows/Row1/Value"));
                Assert.Null(_start.Find(Profile + "/Statistics/Rows/Row4"));

                Assert.True(_start.Click(Profile + "/BtnClose"));
                _start.Must(() => _start.InLobby, 10, "the lobby");
            }
            finally
            {
                _start.ServerPlayer.Statistics.Remove("mj");
            }
        }

        // Job 50: first in the mahjong wins (not in the gold), the guest earns that king's title: listed first and put
        // in use (its name shown), then taken off; a title not earned has no use button, and the server refuses to put
        // it in use.
        [Fact]
        public void TitleEarnedIsPutInUseAndOneNotEarnedIsRefused()
        {
            GameServer.Player guest = _start.ServerPlayer;
            GameServer.Player other = AddPlayer("900000501:Mj50:" + (guest.Gold + 1000) + ":0:1");
            guest.RankScores[1] = 5;
            try
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnPlayerInfo"));
                _start.Must(() => _start.Text(Profile + "/Personal/Nickname") == _start.Nickname, 10, "the profile");
                Assert.True(_start.Click(Profile + "/BtnTitles"));
                _start.Must(() => _start.Player.TitleInfo.PlayerTitleList.ContainsKey(2) && _start.Find(Profile + "/Titles/List/Cell1/Obtained/BtnUse") != null
                    && _start.Find(Profile + "/Titles/List/Cell1/Icon").GetComponent<UISprite>().spriteName == "t_mahjongking", 10, "the title earned, listed first");
                Assert.Equal(new[] { 2 }, _start.Player.TitleInfo.PlayerTitleList.Keys.ToArray());
                Assert.NotNull(_start.Find(Profile + "/Titles/List/Cell2/NotObtained"));
                Assert.Null(_start.Find(Profile + "/Titles/List/Cell2/Obtained"));
                Assert.True(_start.Click(Profile + "/Titles/List/Cell2/BtnDescription"));
                _start.Must(() => _start.Text(Popup + "/Content") == "First in a gold ranking of the day.", 5, "the description of a title not earned");
                Assert.True(_start.Click(Popup + "/BtnMiddle"));

                _start.Player.TitleInfo.SendTitleRpc(3, 1);
                _start.Wait(2);
                Assert.Equal(0, _start.Player.TitleInfo.InUseTitleId);
                Assert.Equal(0u, guest.TitleInUse);

                Assert.True(_start.Click(Profile + "/Titles/List/Cell1/Obtained/BtnUse"));
                _start.Must(() => _start.Find(Profile + "/Titles/List/Cell1/Obtained/BtnRemove") != null, 10, "the title in use");
                Assert.Equal(2, _start.Player.TitleInfo.InUseTitleId);
                Assert.True(_start.Click(Profile + "/BtnPersonal"));
                _start.Must(() => _start.Text(Profile + "/Personal/Title") == "Mahjong Champion", 10, "the title's name");

                Assert.True(_start.Click(Profile + "/BtnTitles"));
                _start.Must(() => _start.Find(Profile + "/Titles/List/Cell1/Obtained/BtnRemove") != null, 10, "the titles again");
                Assert.True(_start.Click(Profile + "/Titles/List/Cell1/Obtained/BtnRemove"));
                _start.Must(() => _start.Player.TitleInfo.InUseTitleId == 0 && _start.Find(Profile + "/Titles/List/Cell1/Obtained/BtnUse") != null, 10, "the title taken off");
                Assert.True(_start.Click(Profile + "/BtnClose"));
                _start.Must(() => _start.InLobby, 10, "the lobby");
            }
            finally
            {
                other.Nickname = string.Empty;
                guest.RankScores.Remove(1);
                guest.Titles.Clear();
                guest.NewTitles.Clear();
                guest.TitleInUse = 0;
            }
        }

        // Job 51: the VIP list shows the ranks of the vip table; the guest, VIP 0, becomes VIP 2 once its deposits
        // reach acc_vip_rank's threshold: the next login shows its certificate, whose button opens the list.
        [Fact]
        public void VipListAndTheCertificateOfTheRankTheDepositsReach()
        {
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnVip"));
            _start.Must(() => _start.Find(VipList) != null, 5, "the VIP list");
            Assert.Equal(DefString.GetString(3211), _start.Text(VipList + "/Vip1/Condition1"));
            Assert.Equal(string.Format(DefString.GetString(3212), 50), _start.Text(VipList + "/Vip2/Condition1"));
            Assert.Equal(DefString.GetString(3217), _start.Text(VipList + "/Vip5/TransferQuota"));
            Assert.Equal("0", _start.Text(StartFixture.TitleBar + "/Vip"));
            Assert.True(_start.Click(VipList + "/BtnClose"));
            _start.Must(() => _start.Find(VipList) == null, 5, "the VIP list closed");

            _start.ServerPlayer.PrepaidGold = 60000;
            try
            {
                SingletonBase<LoginManager>.Instance.ShowMsgBoxToSwitchToPrelogin("test: back to the login");
                _start.Must(() => _start.Find(Popup + "/BtnMiddle") != null, 5, "the prelogin message");
                Assert.True(_start.Click(Popup + "/BtnMiddle"));
                _start.Must(() => _start.Find("SceneLogin/Center/panel_login(Clone)/Panel1/BtnLogin") != null, 60, "the login screen");
                Assert.True(_start.Click("SceneLogin/Center/panel_login(Clone)/Panel1/BtnLogin"));
                string[] popups = { "SceneGlobal/Center/panel_first_deposit(Clone)", "SceneGlobal/Center/panel_deposit(Clone)",
                    "ScenePlatformLobby/Center/panel_event(Clone)", "SceneGlobal/Center/panel_gettitle(Clone)" };
                _start.Must(() =>
                {
                    foreach (string popup in popups.Where(p => _start.Find(p) != null))
                    {
                        _start.Click(popup + "/BtnClose");
                        _start.Wait(1);
                    }
                    return _start.Text(Certificate + "/Content") == string.Format(DefString.GetString(3201), 2);
                }, 60, "the VIP certificate after the login");
                Assert.Equal(2, _start.Player.Info.VipRank);

                Assert.True(_start.Click(Certificate + "/BtnDescription"));
                _start.Must(() => _start.Find(VipList) != null, 5, "the VIP list from the certificate");
                Assert.True(_start.Click(VipList + "/BtnClose"));
                Assert.True(_start.Click(Certificate + "/BtnClose"));
                _start.Must(() => _start.InLobby && _start.Find(Certificate) == null, 30, "the lobby");
                Assert.Equal("2", _start.Text(StartFixture.TitleBar + "/Vip"));
            }
            finally
            {
                _start.ServerPlayer.PrepaidGold = 0;
                _start.ServerPlayer.VipRank = 0;
            }
        }
    }
}
