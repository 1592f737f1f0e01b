// Jobs 48 to 52: the ranking, the profile, the titles, the VIP ranks and the companion girls' photo scene, run from
// the shared start (StartFixture) by the player's clicks; the other players are the stand-in server's (its --player
// accounts).
using System.Collections.Generic;
using System.Linq;
using com.telveza.mars;
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shares one StartFixture, whose client scenes and server world carry over from test to test.
    /// For that reason most tests put back, in a finally block, the server values they change.
    /// </summary>
    [Collection("Start")]
    public class RankingTests
    {
        /// <summary>
        /// The scene paths of the panels the tests find and click. "(Clone)" is the suffix Unity
        /// gives the name of an instantiated prefab.
        /// </summary>
        const string Ranking = "SceneGlobal/Center/panel_ranking(Clone)";
        const string Profile = "SceneGlobal/Center/panel_profile(Clone)";
        const string VipList = "SceneGlobal/Center/panel_vip_list(Clone)";
        const string Certificate = "ScenePlatformLobby/Center/panel_vip_certificate(Clone)";
        const string Popup = "SceneGlobal/Center/Panel_popup(Clone)";
        const string Photo = "ScenePhoto/Center/Panel_photo(Clone)";
        const string Coin = "SceneGlobal/Center/Panel_coin_popup(Clone)";

        readonly StartFixture _start;

        public RankingTests(StartFixture start)
        {
            _start = start;
            // Every test starts from the lobby, whatever the previous test left open.
            _start.ToLobby();
        }

        /// <summary>
        /// Adds a server player from a colon-separated spec and returns it, looked up by the spec's
        /// first field; "900000481:Top48:…" is found by "900000481". The remaining fields are read
        /// only by the server's AddPlayer.
        /// </summary>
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
            // The guest's gold before the test. The added player gets 100000 more, so it ranks
            // above the guest in gold.
            double gold = _start.ServerPlayer.Gold;
            GameServer.Player top = AddPlayer("900000481:Top48:" + (gold + 100000));
            // Key 5 is the score the spin test sets for the slot1 bets. Removing it leaves the
            // guest unranked in the Type2 list below.
            _start.ServerPlayer.RankScores.Remove(5);
            try
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnRanking"));
                // The top page counts as shown once its first king has a title text.
                _start.Must(() => !string.IsNullOrEmpty(_start.Text(Ranking + "/TopPage/Kings/King1/Title")), 10, "the ranking's top page");
                Assert.True(_start.Click(Ranking + "/TopPage/Games/Game1"));
                _start.Must(() => _start.Text(Ranking + "/TopPage/Kings/King3/Name") == "Top48", 10, "the king of the mahjong gold ranking");
                Assert.Equal(string.Format(DefString.GetString(3403), gold + 100000), _start.Text(Ranking + "/TopPage/Kings/King3/Score"));
                Assert.True(_start.Click(Ranking + "/TopPage/Games/Game2"));
                Assert.Equal(DefString.GetString(3434), _start.Text(Ranking + "/TopPage/Kings/King1/Title"));

                Assert.True(_start.Click(Ranking + "/TopPage/BtnRankList"));
                _start.Must(() => _start.Text(Ranking + "/RankList/Rows/Row1/Name") == "Top48", 10, "the slot1 gold list");
                // The expected rank is one plus the players that have a nickname and strictly more
                // gold than the guest. Players emptied by earlier tests' finally blocks drop out,
                // and a tie doesn't count as above. With Top48 alone above the guest, own is 2.
                int own = _start.World.AllPlayers().Count(p => p.Nickname.Length > 0 && p.Gold > gold) + 1;
                Assert.Equal(string.Format(DefString.GetString(3427), own), _start.Text(Ranking + "/RankList/Mine/Rank"));
                // The guest's own row is the row numbered by that rank.
                Assert.Equal(_start.Nickname, _start.Text(Ranking + "/RankList/Rows/Row" + own + "/Name"));

                Assert.True(_start.Click(Ranking + "/RankList/Types/Type2"));
                _start.Must(() => _start.Text(Ranking + "/RankList/Mine/Rank") == DefString.GetString(3415), 10, "not ranked in the slot1 bets");
                // A ranking no one is in has no rows at all, not even Row1.
                Assert.Null(_start.Find(Ranking + "/RankList/Rows/Row1"));

                Assert.True(_start.Click(Ranking + "/RankList/Types/Type1"));
                _start.Must(() => _start.Find(Ranking + "/RankList/Rows/Row1") != null, 10, "the slot1 gold list again");
                Assert.True(_start.Click(Ranking + "/RankList/Rows/Row1"));
                _start.Must(() => _start.Text(Profile + "/Personal/Nickname") == "Top48", 10, "the other player's profile");
                // The profile shows gold as a whole number, so the sum is cast to long, which cuts
                // off any fraction: 12345.6 + 100000 is shown as 112345.
                Assert.Equal(((long)(gold + 100000)).ToString(), _start.Text(Profile + "/Personal/Gold"));
                // Another player's profile has no titles button; the guest's own profile has one,
                // which the titles test uses.
                Assert.Null(_start.Find(Profile + "/BtnTitles"));
                Assert.True(_start.Click(Profile + "/BtnClose"));
                Assert.True(_start.Click(Ranking + "/RankList/BtnBack"));
                Assert.True(_start.Click(Ranking + "/TopPage/BtnClose"));
                _start.Must(() => _start.InLobby, 10, "the lobby");
            }
            finally
            {
                // An empty nickname keeps Top48 out of later tests' rank counts, which filter on
                // nicknames. The player itself stays in the world.
                top.Nickname = string.Empty;
            }
        }

        // Job 48 from play: a slot1 spin adds its stake to the guest's count in the "Slot1 bets" ranking, whose king
        // the guest then is.
        [Fact]
        public void SpinCountsItsStakeInTheBetsRanking()
        {
            const string Lobby1 = "SceneSlot1Lobby/Center/panel_slot1_lobby(Clone)", Slot1 = "SceneSlot1Play/Center/panel_slot1_ingame(Clone)";
            // A known starting bets score, so after one spin the ranking shows 1000 plus the
            // stake; a stake of 500 shows 1500.
            _start.ServerPlayer.RankScores[5] = 1000;
            Assert.True(_start.Click(StartFixture.Lobby + "/Games/02_3/BtnSlot1"));
            _start.Must(() => _start.Find(Lobby1) != null && _start.Find(StartFixture.TitleBar + "/BtnHome") != null, 20, "the slot1 lobby");
            Assert.True(_start.Click(Lobby1 + "/BtnAutoMatch"));
            _start.Must(() => _start.Text(Slot1 + "/BetSum") != null && _start.Find(Slot1 + "/BtnSpin") != null, 20, "the machine");
            // The stake is read from the machine's own bet label, so the test follows whatever bet
            // the machine opens with.
            long stake = long.Parse(_start.Text(Slot1 + "/BetSum"));
            // The guest gets the stake's worth of gold first, so the spin is paid for whatever the
            // guest already held.
            SolbeNix.ServerRpc.GMCmd("/gold " + stake);
            // no line of two alike from the left: the spin wins nothing
            _start.World.Slots.Room(GameServer.SlotRooms.Slot1).Rig(3, 6, 9, 10, 11, 4, 7, 9, 10, 11, 5, 8, 9, 10, 11);
            Assert.True(_start.Click(Slot1 + "/BtnSpin"));
            // The one-second wait lets the spin start, so the sprite check below isn't met by the
            // button as it was before the click.
            _start.Wait(1);
            _start.Must(() => _start.Find(Slot1 + "/BtnSpin")?.GetComponent<UISprite>().spriteName == "btn_spin_n", 20, "the spin ended");
            Assert.True(_start.Click(Slot1 + "/BtnBack"));
            // Must repeats the click until it returns true, that is, until the leave button is
            // there to be clicked.
            _start.Must(() => _start.Click("SceneSlot1Play/Center/panel_slot1_savemachine(Clone)/BtnLeave"), 10, "the keep-or-leave question");
            // Back in the slot1 lobby, the title bar must show the ranking button again before it
            // is clicked.
            _start.Must(() => _start.Find(Lobby1) != null && _start.Find(StartFixture.TitleBar + "/BtnRanking") != null, 20, "the slot1 lobby again");

            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnRanking"));
            _start.Must(() => !string.IsNullOrEmpty(_start.Text(Ranking + "/TopPage/Kings/King1/Title")), 10, "the ranking's top page");
            Assert.True(_start.Click(Ranking + "/TopPage/Games/Game2"));
            // King2 of the Game2 page holds the bets ranking, and its score must reach 1000 plus
            // the stake.
            _start.Must(() => _start.Text(Ranking + "/TopPage/Kings/King2/Score") == string.Format(DefString.GetString(3404), 1000 + stake), 10, "the guest's bets");
            Assert.Equal(_start.Nickname, _start.Text(Ranking + "/TopPage/Kings/King2/Name"));
            Assert.True(_start.Click(Ranking + "/TopPage/BtnClose"));
            // As with the leave button, the home click is retried until it succeeds.
            _start.Must(() => _start.Click(StartFixture.TitleBar + "/BtnHome"), 10, "the slot1 lobby's home");
            _start.Must(() => _start.InLobby, 20, "the lobby");
        }

        // Job 49: the title bar's profile shows the guest's info and the statistics the server keeps for each game.
        [Fact]
        public void ProfileShowsTheGuestsInfoAndStatistics()
        {
            // Only the "mj" statistics are set, so the mahjong page shows these numbers and every
            // other game shows zeros.
            _start.ServerPlayer.Statistics.Clear();
            _start.ServerPlayer.Statistics["mj"] = new Dictionary<string, int> { ["RoundTotal"] = 5, ["WinRoundTotal"] = 2, ["WinCount"] = 2 };
            try
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnPlayerInfo"));
                _start.Must(() => _start.Text(Profile + "/Personal/Nickname") == _start.Nickname, 10, "the guest's profile");
                // Gold is compared with the client's own formatted money string rather than a raw
                // number.
                Assert.Equal(_start.Player.Info.GetMoneyString(), _start.Text(Profile + "/Personal/Gold"));
                Assert.Equal(_start.Player.Info.VipRank.ToString(), _start.Text(Profile + "/Personal/Vip"));

                Assert.True(_start.Click(Profile + "/BtnStatistics"));
                // The wait keys on Row1's value, 5, which is RoundTotal, the one value of 5 set
                // above.
                _start.Must(() => _start.Text(Profile + "/Statistics/Rows/Row1/Value") == "5", 10, "the mahjong statistics");
                Assert.Equal(DefString.GetString(1301), _start.Text(Profile + "/Statistics/Rows/Row1/Title"));
                Assert.Equal("2", _start.Text(Profile + "/Statistics/Rows/Row6/Value"));
                Assert.True(_start.Click(Profile + "/Statistics/Games/derby"));
                Assert.Equal(DefString.GetString(1313), _start.Text(Profile + "/Statistics/Rows/Row1/Title"));
                // derby has no statistics on the server, so its first row shows 0. Its page has
                // fewer than four rows, so Row4 is absent.
                Assert.Equal("0", _start.Text(Profile + "/Statistics/Rows/Row1/Value"));
                Assert.Null(_start.Find(Profile + "/Statistics/Rows/Row4"));

                Assert.True(_start.Click(Profile + "/BtnClose"));
                _start.Must(() => _start.InLobby, 10, "the lobby");
            }
            finally
            {
                // Only "mj" is removed: the Clear at the start already dropped any other entries.
                _start.ServerPlayer.Statistics.Remove("mj");
            }
        }

        // Job 50: first in the mahjong wins (not in the gold; a gold title of an earlier test dropped), the guest earns that king's title: listed first and put
        // in use (its name shown), then taken off; a title not earned has no use button, and the server refuses to put
        // it in use.
        [Fact]
        public void TitleEarnedIsPutInUseAndOneNotEarnedIsRefused()
        {
            GameServer.Player guest = _start.ServerPlayer;
            // The other player's gold is 1000 above the guest's. The trailing ":0:1" fields are
            // read by the server's AddPlayer.
            GameServer.Player other = AddPlayer("900000501:Mj50:" + (guest.Gold + 1000) + ":0:1");
            // Titles and new titles are emptied, so the only title the guest has is the one its
            // rank score brings.
            guest.Titles.Clear();
            guest.NewTitles.Clear();
            guest.RankScores[1] = 5;
            try
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnPlayerInfo"));
                _start.Must(() => _start.Text(Profile + "/Personal/Nickname") == _start.Nickname, 10, "the profile");
                Assert.True(_start.Click(Profile + "/BtnTitles"));
                // The wait needs both the client's title list holding id 2 and the first cell
                // showing that title's icon with a use button.
                _start.Must(() => _start.Player.TitleInfo.PlayerTitleList.ContainsKey(2) && _start.Find(Profile + "/Titles/List/Cell1/Obtained/BtnUse") != null
                    && _start.Find(Profile + "/Titles/List/Cell1/Icon").GetComponent<UISprite>().spriteName == "t_mahjongking", 10, "the title earned, listed first");
                // Exactly one title is earned: id 2, the mahjong king's.
                Assert.Equal(new[] { 2 }, _start.Player.TitleInfo.PlayerTitleList.Keys.ToArray());
                Assert.NotNull(_start.Find(Profile + "/Titles/List/Cell2/NotObtained"));
                Assert.Null(_start.Find(Profile + "/Titles/List/Cell2/Obtained"));
                Assert.True(_start.Click(Profile + "/Titles/List/Cell2/BtnDescription"));
                // The description opens in the shared popup, and its middle button closes it.
                _start.Must(() => _start.Text(Popup + "/Content") == "First in a gold ranking of the day.", 5, "the description of a title not earned");
                Assert.True(_start.Click(Popup + "/BtnMiddle"));

                // The use request for title 3 is sent straight through the client's RPC, since
                // that title has no use button. Two seconds later, neither the client nor the
                // server may have a title in use.
                _start.Player.TitleInfo.SendTitleRpc(3, 1);
                _start.Wait(2);
                Assert.Equal(0, _start.Player.TitleInfo.InUseTitleId);
                Assert.Equal(0u, guest.TitleInUse);

                Assert.True(_start.Click(Profile + "/Titles/List/Cell1/Obtained/BtnUse"));
                // The remove button replaces the use button once the title is in use.
                _start.Must(() => _start.Find(Profile + "/Titles/List/Cell1/Obtained/BtnRemove") != null, 10, "the title in use");
                Assert.Equal(2, _start.Player.TitleInfo.InUseTitleId);
                Assert.True(_start.Click(Profile + "/BtnPersonal"));
                // The personal page shows the name of the title in use.
                _start.Must(() => _start.Text(Profile + "/Personal/Title") == "Mahjong Champion", 10, "the title's name");

                Assert.True(_start.Click(Profile + "/BtnTitles"));
                _start.Must(() => _start.Find(Profile + "/Titles/List/Cell1/Obtained/BtnRemove") != null, 10, "the titles again");
                Assert.True(_start.Click(Profile + "/Titles/List/Cell1/Obtained/BtnRemove"));
                // Removing the title gives back the use button and sets the client's title in use
                // to 0.
                _start.Must(() => _start.Player.TitleInfo.InUseTitleId == 0 && _start.Find(Profile + "/Titles/List/Cell1/Obtained/BtnUse") != null, 10, "the title taken off");
                Assert.True(_start.Click(Profile + "/BtnClose"));
                _start.Must(() => _start.InLobby, 10, "the lobby");
            }
            finally
            {
                // Whether the test passes or fails, this drops the other player from
                // nickname-filtered counts and puts the guest's ranks and titles back.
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
            // The title bar shows VIP 0 before any deposit.
            Assert.Equal("0", _start.Text(StartFixture.TitleBar + "/Vip"));
            Assert.True(_start.Click(VipList + "/BtnClose"));
            _start.Must(() => _start.Find(VipList) == null, 5, "the VIP list closed");

            // The deposit is set on the server before the new login, so the rank it reaches comes
            // to the client with that login.
            _start.ServerPlayer.PrepaidGold = 60000;
            try
            {
                // The forced return to the prelogin screen starts a fresh login with the same
                // account.
                SingletonBase<LoginManager>.Instance.ShowMsgBoxToSwitchToPrelogin("test: back to the login");
                _start.Must(() => _start.Find(Popup + "/BtnMiddle") != null, 5, "the prelogin message");
                Assert.True(_start.Click(Popup + "/BtnMiddle"));
                _start.Must(() => _start.Find("SceneLogin/Center/panel_login(Clone)/Panel1/BtnLogin") != null, 60, "the login screen");
                Assert.True(_start.Click("SceneLogin/Center/panel_login(Clone)/Panel1/BtnLogin"));
                string[] popups = { "SceneGlobal/Center/panel_first_deposit(Clone)", "SceneGlobal/Center/panel_deposit(Clone)",
                    "ScenePlatformLobby/Center/panel_event(Clone)", "SceneGlobal/Center/panel_gettitle(Clone)" };
                // Each poll closes whichever of the login popups are open, a second apart, before
                // checking for the certificate. They may come in any order or not at all, so they
                // are handled inside the wait.
                _start.Must(() =>
                {
                    foreach (string popup in popups.Where(p => _start.Find(p) != null))
                    {
                        _start.Click(popup + "/BtnClose");
                        _start.Wait(1);
                    }
                    return _start.Text(Certificate + "/Content") == string.Format(DefString.GetString(3201), 2);
                }, 60, "the VIP certificate after the login");
                // The client's player data holds the new rank, not only the certificate text.
                Assert.Equal(2, _start.Player.Info.VipRank);

                Assert.True(_start.Click(Certificate + "/BtnDescription"));
                _start.Must(() => _start.Find(VipList) != null, 5, "the VIP list from the certificate");
                Assert.True(_start.Click(VipList + "/BtnClose"));
                Assert.True(_start.Click(Certificate + "/BtnClose"));
                // The lobby must be back with the certificate gone before the title bar is read.
                _start.Must(() => _start.InLobby && _start.Find(Certificate) == null, 30, "the lobby");
                Assert.Equal("2", _start.Text(StartFixture.TitleBar + "/Vip"));
            }
            finally
            {
                // The deposit and the rank are put back on the server; the client keeps VIP 2
                // until its next login.
                _start.ServerPlayer.PrepaidGold = 0;
                _start.ServerPlayer.VipRank = 0;
            }
        }

        // A companion choice: the companion list's second role (the first is the companion) in her first clothes becomes
        // the companion on the server, in the player's data and on the role icons (the first, marked); the clothes close.
        void Choose(string clothes, uint role)
        {
            Assert.True(_start.Click(Photo + "/RoleIcon/BtnAccompany"));
            _start.Must(() => _start.Find(Photo + "/Accompany/List/Grid/Role2") != null, 10, "the companions");
            Assert.True(_start.Click(Photo + "/Accompany/List/Grid/Role2"));
            _start.Must(() => _start.Text(Photo + "/RoleClothes/Clothes/Grid/Cloth1/Name") == clothes, 10, "the clothes");
            // Lets the clothes list finish opening, since a tap during a tween is locked out.
            _start.Wait(1);
            Assert.True(_start.Click(Photo + "/RoleClothes/Clothes/Grid/Cloth1"));
            // All four must hold at once: the client's role and cloth, the first icon's sprite
            // named from the role number (icon_MM_2 for role 2), and the companion mark on that
            // icon.
            _start.Must(() => _start.Player.Role.CharNo == role && _start.Player.Role.ClothNo == 1
                && _start.Find(Photo + "/RoleIcon/Icons/Grid/Role1/Icon")?.GetComponent<UISprite>().spriteName == "icon_MM_" + role
                && _start.Find(Photo + "/RoleIcon/Icons/Grid/Role1/Accompany") != null, 10, clothes + " the companion's");
            Assert.Equal(role, _start.ServerPlayer.RoleId);
            Assert.Equal(1u, _start.ServerPlayer.ClothNo);
            // the clothes' closing tween done (a tap meanwhile is locked out; its end would close the next list)
            _start.Must(() => _start.Find(Photo + "/RoleClothes") == null, 10, "the clothes closed after the choice");
        }

        /// <summary>
        /// Builds the stamp line the role info shows from the clothes number, count and need. The
        /// count is coloured [FF0000] once it reaches the need and [0075A9] below it: Stamps(2, 10,
        /// 10) uses [FF0000], Stamps(2, 0, 10) uses [0075A9].
        /// </summary>
        static string Stamps(int clothes, int count, int need)
        {
            return string.Format(DefString.GetString(122), clothes, count >= need ? "[FF0000]" : "[0075A9]", count, "[FF0000]", need);
        }

        // Job 52: the photo scene from the title bar: Mia's stamps bought with gold unlock her next clothes, whose
        // popup shares them on Facebook; Yuna's stamps cost more gold than the guest has (the game's message); the
        // companion switches to Yuna, back to Mia and to Yuna again; back leads to the platform lobby.
        [Fact]
        public void PhotoUnlocksClothesWithStampsSharesThemAndSwitchesTheCompanion()
        {
            string menu = "SceneGlobal/Center/panel_menu(Clone)";
            // Records whether the client was already bound, so the finally block undoes only a
            // binding this test made.
            bool bound = FacebookFunction.IsBindFacebook();
            if (!bound)
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMenu"));
                _start.Must(() => _start.Find(menu + "/Menu/btn_FB_binding") != null, 5, "the menu's Facebook binding");
                Assert.True(_start.Click(menu + "/Menu/btn_FB_binding"));
                _start.Must(() => FacebookFunction.IsBindFacebook(), 5, "the binding");
                Assert.True(_start.Click(menu + "/Bk"));
            }
            GameServer.Player guest = _start.ServerPlayer;
            // gold for Mia's stamps but not for Yuna's
            SolbeNix.ServerRpc.GMCmd("/gold " + (15000 - (long)guest.Gold));
            _start.Must(() => _start.Player.Info.Gold == 15000, 10, "the guest's gold");
            var posts = new List<string>();
            // Facebook posts are observed through the log: every Unity log message starting with
            // "[Facebook]" is kept, so the share can be checked by its text.
            Application.LogCallback heard = (text, trace, type) => { if (text.StartsWith("[Facebook]")) posts.Add(text); };
            Application.logMessageReceived += heard;
            try
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnPhoto"));
                // Mia is shown first, with 0 of 10 stamps toward clothes 2.
                _start.Must(() => _start.Text(Photo + "/RoleName") == "Mia" && _start.Text(Photo + "/RoleInfo/StampCount") == Stamps(2, 0, 10), 30, "Mia in the photo scene");

                // a full photo of Mia's first clothes, its camera, a picture taken with her, and the way back
                Assert.True(_start.Click(Photo + "/RoleTop/BtnClothes"));
                _start.Must(() => _start.Find(Photo + "/RoleClothes/Clothes/Grid/Cloth1") != null, 10, "Mia's clothes");
                _start.Wait(1);
                Assert.True(_start.Click(Photo + "/RoleClothes/Clothes/Grid/Cloth1"));
                // Opening the full photo first asks to download it; the right button accepts.
                _start.Must(() => _start.Text(Popup + "/Content") == string.Format(DefString.GetString(104), "Mia", 1), 5, "the full photo's download");
                Assert.True(_start.Click(Popup + "/BtnRight"));
                _start.Must(() => _start.Find(Photo + "/RolePhoto/BtnCamera") != null, 10, "the full photo");
                Assert.True(_start.Click(Photo + "/RolePhoto/BtnCamera"));
                _start.Must(() => _start.Find(Photo + "/Camera/Landscape/Camera/TakePic") != null, 10, "the camera");
                _start.Wait(1);
                Assert.True(_start.Click(Photo + "/Camera/Landscape/Camera/TakePic"));
                _start.Must(() => _start.Find(Photo + "/Camera/Landscape/Picture/Share") != null, 10, "the picture taken");
                Assert.True(_start.Click(Photo + "/Camera/Landscape/BtnBack"));
                _start.Must(() => _start.Find(Photo + "/Camera/Landscape/Camera/TakePic") != null, 10, "the camera again");
                Assert.True(_start.Click(Photo + "/Camera/Landscape/BtnBack"));
                _start.Must(() => _start.Find(Photo + "/Camera") == null && _start.Find(Photo + "/RolePhoto/BtnCamera") != null, 10, "the full photo again");
                Assert.True(_start.Click(Photo + "/RolePhoto/BlackBg"));
                _start.Must(() => _start.Find(Photo + "/RolePhoto") == null, 10, "the full photo closed");
                Assert.True(_start.Click(Photo + "/RoleTop/BtnInfo"));
                _start.Must(() => _start.Find(Photo + "/RoleInfo/BtnStamp") != null, 10, "Mia's profile again");

                Assert.True(_start.Click(Photo + "/RoleInfo/BtnStamp"));
                // The price popup names Mia and clothes 2, and shows a cost of 1000 gold.
                _start.Must(() => _start.Text(Coin + "/Content") == string.Format(DefString.GetString(105), "Mia", 2), 5, "the stamps' price");
                Assert.Equal("1000", _start.Text(Coin + "/DownGold/Value"));
                Assert.True(_start.Click(Coin + "/BtnRight"));
                // After the purchase the client shows 10 of 10 stamps, and the server's Roles[1]
                // holds the same count.
                _start.Must(() => _start.Text(Photo + "/RoleInfo/StampCount") == Stamps(2, 10, 10), 10, "the stamps bought");
                Assert.Equal(10, guest.Roles[1].Stamps);

                // A second tap with the stamps full unlocks clothes 2 on the server. The popup for
                // it offers the share.
                Assert.True(_start.Click(Photo + "/RoleInfo/BtnStamp"));
                _start.Must(() => _start.Text(Popup + "/Content") == string.Format(DefString.GetString(106), 2, "Summer dress"), 10, "the clothes unlocked");
                Assert.Equal(2, guest.Roles[1].Unlocked);
                Assert.Equal(DefString.GetString(1700), _start.Text(Popup + "/BtnLeft/Label"));
                Assert.True(_start.Click(Popup + "/BtnLeft"));
                // The share is seen as a logged post with the clothes' text.
                _start.Must(() => posts.Any(p => p.Contains("Mia now wears the Summer dress.")), 5, "the post on Facebook");
                // After the unlock, the count starts over at 0 of 20 toward clothes 3.
                _start.Must(() => _start.Text(Photo + "/RoleInfo/StampCount") == Stamps(3, 0, 20), 10, "the next clothes' stamps");

                Assert.True(_start.Click(Photo + "/RoleIcon/Icons/Grid/Role2"));
                _start.Must(() => _start.Text(Photo + "/RoleName") == "Yuna", 10, "Yuna");
                Assert.True(_start.Click(Photo + "/RoleInfo/BtnStamp"));
                // Yuna's price of 20000 is above the 15000 set earlier, so the purchase ends in
                // the game's message and her stamp count stays 0.
                _start.Must(() => _start.Text(Coin + "/DownGold/Value") == "20000", 5, "Yuna's stamps' price");
                Assert.True(_start.Click(Coin + "/BtnRight"));
                _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(301), 5, "too little gold");
                Assert.True(_start.Click(Popup + "/BtnLeft"));
                Assert.Equal(0, guest.Roles[2].Stamps);

                // three choices, each of the companion list's second role in her first clothes (a list shown again
                // keeps its rows' places)
                Choose("School uniform", 2);
                Choose("Dealer uniform", 1);
                Choose("School uniform", 2);

                // The title bar's back button leaves the photo scene for the platform lobby.
                Assert.True(_start.Click("SceneGlobal/Center/panel_Title(Clone)/BtnBack"));
                _start.Must(() => _start.InLobby, 30, "the platform lobby");
            }
            finally
            {
                // The log handler is removed in every case, so later tests don't keep adding to
                // this test's list.
                Application.logMessageReceived -= heard;
                if (!bound)
                {
                    // the sign-in stand-in's account unbound again, as the start left it
                    object account = typeof(FacebookFunction).Assembly.GetType("com.telveza.mars.MarsService").GetProperty("Current").GetValue(null);
                    account.GetType().GetField("FacebookUid").SetValue(account, string.Empty);
                }
            }
        }
    }
}
