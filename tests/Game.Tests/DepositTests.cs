// Jobs 31-36: deposit, first and lucky deposit, prepaid promotion, monthly card, bankruptcy relief and
// store, run from the shared start (StartFixture) by the player's clicks against the stand-in server.
using Game.Common;
using Game.Core.Common;
using Game.Project;
using GameServer;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class DepositTests
    {
        const string Global = "SceneGlobal/Center";
        const string Popup = Global + "/Panel_popup(Clone)";
        const string Store = "ScenePlatformLobby/Center/panel_store(Clone)";
        const string Relief = "ScenePlatformLobby/Center/panel_bankruptcy(Clone)";

        readonly StartFixture _start;

        public DepositTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
        }

        void SetGold(double gold)
        {
            SolbeNix.ServerRpc.GMCmd("/gold " + (gold - _start.ServerPlayer.Gold));
            _start.Must(() => _start.Player.Info.Gold == gold, 10, "the gold at " + gold);
        }

        // Job 35: under the line (define_value 21) the lobby offers the relief when it shows again; the
        // server grants the bonus (row 41) once a day, so the next showing offers nothing and the lobby's
        // relief button counts down to the next day.
        [Fact]
        public void BankruptcyReliefIsOfferedUnderTheLineOncePerDay()
        {
            double bonus = _start.Player.Info.Bonus;
            SetGold(Design.Define(21) - 500);
            for (int round = 0; round < 2; round++)
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnStore"));
                _start.Must(() => _start.Find(Store) != null, 10, "the store");
                Assert.True(_start.Click(Global + "/panel_Title(Clone)/BtnBack"));
                if (round == 0)
                {
                    _start.Must(() => _start.Find(Relief) != null, 10, "the relief popup");
                    Assert.Equal(Design.Define(41).ToString(), _start.Text(Relief + "/Bonus"));
                    Assert.Equal(DefString.GetString(605), _start.Text(Relief + "/Text"));
                    _start.Must(() => _start.Player.BankruptcyProtect.NextGetTime > 0, 10, "the relief's answer");
                    Assert.True(_start.Click(Relief + "/BtnClose"));
                }
                _start.Must(() => _start.InLobby, 10, "the lobby");
            }
            _start.Wait(2);
            Assert.Null(_start.Find(Relief));
            Assert.Equal(bonus + Design.Define(41), _start.Player.Info.Bonus);
            Assert.Equal(_start.ServerPlayer.NextBankruptcyProtect, (uint)_start.Player.BankruptcyProtect.NextGetTime);
            Assert.NotNull(_start.Find(StartFixture.Lobby + "/BankruptcyProtect/Countdown"));
            SetGold(10000);
        }
    }
}
