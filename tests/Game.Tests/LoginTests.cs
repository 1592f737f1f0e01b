// Job 2: the guest one-click login through the game's own LoginManager, the Mars SDK stand-in and the
// stand-in server's classes started in-process on free ports (the shared start, StartFixture).
using Game.Core.Common;
using Game.Project;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class LoginTests
    {
        readonly StartFixture _start;

        public LoginTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
        }

        // The start booted in-process to the login scene (web root from setup_config pointed at a free
        // port), clicked panel_login's guest button (LoginManager.LoginByOneClick_Mars: Mars SDK, web API
        // 65, PlayerSession, the login pushes), typed the nickname a new guest is asked for, and reached the
        // platform lobby, whose event list (SubSceneEvents -> EventSystemRequest) opened the events popup.
        [Fact]
        public void GuestOneClickLoginEstablishesTheSessionAndFillsThePlayerInfo()
        {
            // the start brought Lua up: the game's own call into a Lua module answers
            Assert.True(HLUA.IsLuaReady);
            Assert.Equal(new object[] { false }, HLUA.CallMethod("ZENROTOR/managers/LuaSceneMgr.lua", "LuaSceneMgr", "CsCallSwitchScene", "login"));

            PlayerData player = SingletonBase<PlayerData>.Instance;
            Assert.True(player.Session.IsSessionEstablished);
            Assert.Equal(player.Account.Auid, player.Info.PlayerUid);
            Assert.True(player.Info.Level >= 1);
            Assert.Equal(_start.Nickname, player.Info.Nickname);
            Assert.Equal(_start.Nickname, _start.ServerPlayer.Nickname);
            Assert.Contains("panel_event(Clone)", _start.StartPopups);
            Assert.True(_start.InLobby);
        }
    }
}
