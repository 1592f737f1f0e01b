// Jobs 10 and 11: the platform lobby's game buttons built from the server's platform data, and the title
// bar, the menu and the lobby popups, run from the shared start (StartFixture) by the player's clicks.
using Game.Common;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class LobbyTests
    {
        const string Games = StartFixture.Lobby + "/Games";
        const string Global = "SceneGlobal/Center";

        readonly StartFixture _start;

        public LobbyTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
        }

        void SetPlatform(uint id, long status, long moneyLimit)
        {
            lock (_start.World.Platforms)
            {
                _start.World.Platforms[id] = new long[] { status, 0, 0, moneyLimit, 0 };
            }
            _start.Tcp.RefreshPlatforms();
        }

        // Job 10: one button per open game; a game under maintenance does not switch, a game the guest has
        // too little gold for shows the game's message.
        [Fact]
        public void PlatformLobbyOffersTheServersGames()
        {
            foreach (string game in new[] { "01_2/BtnMahjong", "02_3/BtnSlot1", "03_4/BtnSlot2", "04_5/BtnDerby" })
            {
                Assert.Equal(DefString.GetString(1411), _start.Text(Games + "/" + game + "/Describe"));
            }
            try
            {
                SetPlatform(5, 2, 0);
                SetPlatform(4, 1, (long)_start.ServerPlayer.Gold + 40000);
                _start.Must(() => _start.Text(Games + "/04_5/BtnDerby/Describe") == DefString.GetString(1413)
                    && _start.Find(Games + "/03_4/BtnSlot2/Qualified") != null, 10, "derby under maintenance, slot2 locked");

                Assert.True(_start.Click(Games + "/04_5/BtnDerby"));
                _start.Wait(1);
                Assert.True(_start.InLobby);

                Assert.True(_start.Click(Games + "/03_4/BtnSlot2/Qualified"));
                _start.Must(() => _start.Find(Global + "/Panel_md_popup(Clone)") != null, 5, "the money lock's message");
                Assert.Equal(string.Format(DefString.GetString(3319), 40000), _start.Text(Global + "/Panel_md_popup(Clone)/Content"));
                _start.ToLobby();
            }
            finally
            {
                SetPlatform(5, 1, 0);
                SetPlatform(4, 1, 0);
            }
            _start.Must(() => _start.Text(Games + "/04_5/BtnDerby/Describe") == DefString.GetString(1411)
                && _start.Find(Games + "/03_4/BtnSlot2/Qualified") == null, 10, "derby and slot2 open again");
        }

        // Job 11: the title bar shows the guest and follows the gold; its buttons and the menu's open their
        // panel alone and the panel's close button brings the lobby back; the start's popups came in turn.
        [Fact]
        public void TitleBarAndMenuOpenTheirPanelsAlone()
        {
            Assert.Equal(new[] { "panel_getoneitem(Clone)", "panel_dailyReward(Clone)", "panel_first_deposit(Clone)", "panel_deposit(Clone)", "panel_event(Clone)" }, _start.StartPopups);
            Assert.Equal(_start.Nickname, _start.Text(StartFixture.TitleBar + "/Nickname"));
            double gold = _start.ServerPlayer.Gold;
            Assert.Equal(_start.Player.Info.GetMoneyString(gold), _start.Text(StartFixture.TitleBar + "/Money"));
            SolbeNix.ServerRpc.GMCmd("/gold 500");
            _start.Must(() => _start.Text(StartFixture.TitleBar + "/Money") == _start.Player.Info.GetMoneyString(gold + 500), 10, "the new gold on the title bar");

            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnEvents"));
            _start.Must(() => _start.Find("ScenePlatformLobby/Center/panel_event(Clone)") != null, 10, "the events panel");
            Assert.Null(_start.Find(StartFixture.Lobby));
            Assert.Null(_start.Find(StartFixture.TitleBar));
            Assert.True(_start.Click("ScenePlatformLobby/Center/panel_event(Clone)/BtnClose"));
            _start.Must(() => _start.InLobby, 10, "the lobby after the events panel");

            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMenu"));
            _start.Must(() => _start.Find(Global + "/panel_menu(Clone)/Menu/BtnConfig") != null, 5, "the menu");
            Assert.True(_start.Click(Global + "/panel_menu(Clone)/Menu/BtnConfig"));
            _start.Must(() => _start.Find("ScenePlatformLobby/Center/panel_config(Clone)") != null, 10, "the settings panel");
            Assert.Null(_start.Find(Global + "/panel_menu(Clone)"));
            Assert.Null(_start.Find(StartFixture.Lobby));
            Assert.True(_start.Click(Global + "/panel_Title(Clone)/BtnBack"));
            _start.Must(() => _start.InLobby, 10, "the lobby after the settings panel");
        }
    }
}
