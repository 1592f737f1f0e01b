// Job 2: the guest one-click login through the game's own LoginManager, the Mars SDK stand-in and the
// stand-in server's classes started in-process on free ports.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using com.telveza.mars;
using Game.Conf;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class LoginTests
    {
        static bool Pump(Func<bool> done, double seconds)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
            {
                Host.Step(1f / 30f);
                Thread.Sleep(10);
            }
            return done();
        }

        static GameObject Active(string name, Transform t = null)
        {
            if (t == null)
                return Host.Roots().Select(r => Active(name, r.transform)).FirstOrDefault(g => g != null);
            if (!t.gameObject.activeInHierarchy)
                return null;
            if (t.name == name)
                return t.gameObject;
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject found = Active(name, t.GetChild(i));
                if (found != null)
                    return found;
            }
            return null;
        }

        static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        static bool Shown(string name, Transform t = null)
        {
            if (t == null)
                return Host.Roots().Any(r => Shown(name, r.transform));
            if (!t.gameObject.activeInHierarchy)
                return false;
            if (t.name.StartsWith(name))
                return true;
            for (int i = 0; i < t.childCount; i++)
                if (Shown(name, t.GetChild(i)))
                    return true;
            return false;
        }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Boots in-process to the login scene (web root from setup_config pointed at a free port), then
        // drives LoginManager.LoginByOneClick_Mars: Mars SDK, web API 65, PlayerSession, the login
        // pushes, the nickname a new guest is asked for, and the switch to the platform lobby.
        [Fact]
        public void GuestOneClickLoginEstablishesTheSessionAndFillsThePlayerInfo()
        {
            Host.Reset();
            string oldPath = Application.persistentDataPath;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N"));
            var world = new GameServer.World();
            var tcp = new GameServer.TcpGameServer(world, 0);
            tcp.Start();
            int webPort = FreePort();
            var web = new GameServer.WebApiServer(world, GameServer.ChecksumKeys.Load(null), webPort, tcp.Port, "local");
            web.Start();
            try
            {
                // the setting the game reads its web root from (loaded once, like the editor's asset database)
                var setup = UnityEditor.AssetDatabase.LoadAssetAtPath<ConfigSetup>("Assets/Game/Resources/config/setup_config.asset");
                typeof(ConfigSetup).GetField("_askUris", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(setup, new[] { "http://127.0.0.1:" + webPort + "/game/service.php?" });
                global::Player.Scenes.Register();
                global::Player.Scenes.Open(global::Player.Scenes.First);
                Assert.True(Pump(() => GameRuntime.LoadedSceneName == "login" && SingletonBase<SceneManager>.Instance.LoadSceneProgress >= 1, 90), "login scene not reached: " + GameRuntime.LoadedSceneName + " / " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

                // the player's touch on panel_login's guest button (PanelLogin -> LoginManager.LoginByOneClick_Mars)
                // the start brought Lua up: the game's own call into a Lua module answers
                Assert.True(HLUA.IsLuaReady);
                Assert.Equal(new object[] { false }, HLUA.CallMethod("ZENROTOR/managers/LuaSceneMgr.lua", "LuaSceneMgr", "CsCallSwitchScene", "login"));

                GameObject button = Active("BtnLoginNoAccount");
                Assert.NotNull(button);
                Assert.True(global::Player.Commands.Click(PathOf(button.transform)));

                PlayerData player = SingletonBase<PlayerData>.Instance;
                Assert.True(Pump(() => player.Session.IsSessionEstablished && !string.IsNullOrEmpty(player.Info.PlayerUid), 15), "no session or player info");
                Assert.Equal(player.Account.Auid, player.Info.PlayerUid);
                Assert.True(player.Info.Level >= 1);

                // entering the lobby lists the player's events (SubSceneEvents -> EventSystemRequest)
                bool eventsListed = false;
                player.EventInfo.Event.AddListener(Game.Project.Player.EventInfoEventType.ReplyEventList, e => eventsListed = true);

                // a new guest is asked for a nickname (Login_InitName); PanelLogin's confirm sends it
                string name = "g" + player.Account.Acc;
                Game.RpcImplement.RpcSender.CreateName(name);
                Assert.True(Pump(() => player.Info.Nickname == name, 10), "nickname not taken");
                Assert.True(Pump(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "platformlobby"
                    && SingletonBase<SceneManager>.Instance.LoadSceneProgress >= 1 && Shown("panel_platform_lobby"), 30),
                    "platform lobby not shown: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " progress " + SingletonBase<SceneManager>.Instance.LoadSceneProgress);
                Assert.True(Pump(() => eventsListed, 10), "the lobby's event list was not answered");
            }
            finally
            {
                MarsPlatform.doMsgProcessDelegateSuccess = null;
                web.Stop();
                tcp.Stop();
                Host.Reset();
                Application.persistentDataPath = oldPath;
            }
        }
    }
}
