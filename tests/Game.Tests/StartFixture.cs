// The shared start of the job tests: the stand-in server's classes in-process on free ports, the game booted
// from the init scene as the player boots it, a new guest logged in (one-click, then a nickname) and the start's
// lobby popups closed in turn, so every job test of the "Start" collection begins in the platform lobby.
using System;
using System.Collections.Generic;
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
using Game.Project.Player.GamePlatform;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [CollectionDefinition("Start")]
    public class StartCollection : ICollectionFixture<StartFixture>
    {
    }

    /// <summary>
    /// Boots once per test run. A job test takes it in its constructor ([Collection("Start")]), starts from
    /// the lobby (InLobby) and leaves it there again (ToLobby).
    /// </summary>
    public sealed class StartFixture : IDisposable
    {
        public const string Lobby = "ScenePlatformLobby/Center/panel_platform_lobby(Clone)";
        public const string TitleBar = "SceneGlobal/Center/panel_title_bar(Clone)";

        readonly string _oldPersistentPath;

        public GameServer.World World { get; private set; }
        public GameServer.TcpGameServer Tcp { get; private set; }
        public GameServer.WebApiServer Web { get; private set; }

        /// <summary>The guest's nickname.</summary>
        public string Nickname { get; private set; }

        /// <summary>The start's lobby popups, by panel name, in the order they showed (each was closed by its button).</summary>
        public List<string> StartPopups { get; } = new List<string>();

        /// <summary>The game's side of the guest.</summary>
        public PlayerData Player
        {
            get { return SingletonBase<PlayerData>.Instance; }
        }

        /// <summary>The server's side of the guest.</summary>
        public GameServer.Player ServerPlayer
        {
            get { return World.ByAuid(Player.Account.Auid); }
        }

        public StartFixture()
        {
            // the start's frames run the game's clock ahead of the server's: in the last half minute of the server's
            // day it would turn the day before the server and show the claimed daily reward again, so that is waited out
            uint dayLeft = 86400 - GameServer.World.Now % 86400;
            if (dayLeft < 30)
            {
                Thread.Sleep((int)dayLeft * 1000 + 1000);
            }
            Host.Reset();
            _oldPersistentPath = Application.persistentDataPath;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
            World = new GameServer.World();
            Tcp = new GameServer.TcpGameServer(World, 0);
            Tcp.Start();
            int webPort = FreePort();
            Web = new GameServer.WebApiServer(World, GameServer.ChecksumKeys.Load(null), webPort, Tcp.Port, "local");
            Web.Start();
            try
            {
                // the setting the game reads its web root from (loaded once, like the editor's asset database)
                var setup = UnityEditor.AssetDatabase.LoadAssetAtPath<ConfigSetup>("Assets/Game/Resources/config/setup_config.asset");
                typeof(ConfigSetup).GetField("_askUris", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(setup, new[] { "http://127.0.0.1:" + webPort + "/game/service.php?" });
                global::Player.Scenes.Register();
                global::Player.Scenes.Open(global::Player.Scenes.First);
                Must(() => GameRuntime.LoadedSceneName == "login" && SingletonBase<SceneManager>.Instance.LoadSceneProgress >= 1, 90, "the login scene");

                // the guest button, the OK under the new account's screenshot, then the nickname the server
                // asks a new player for
                Must(() => Active("BtnLoginNoAccount") != null, 5, "panel_login's guest button");
                Assert.True(Click(PathOf(Active("BtnLoginNoAccount"))));
                Must(() => Find("SceneLogin/Center/panel_login(Clone)/LoginScreenshot/BtnRight") != null, 20, "the new account's screenshot");
                Assert.True(Click("SceneLogin/Center/panel_login(Clone)/LoginScreenshot/BtnRight"));
                Must(() => Active("NicknameInput") != null, 20, "the nickname input");
                Nickname = "g" + Player.Account.Acc;
                Assert.True(global::Player.Commands.Type(PathOf(Active("NicknameInput")), Nickname));
                Assert.True(Click(PathOf(Active("BtnConfirm"))));
                Must(() => Player.Info.Nickname == Nickname && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "platformlobby", 30, "the nickname and the platform lobby");

                // the start's lobby popups (PlatformLobbyPopupManager), each closed by its own button
                string[] popups = { "SceneGlobal/Center/panel_getoneitem(Clone)", "ScenePlatformLobby/Center/panel_dailyReward(Clone)", "SceneGlobal/Center/panel_first_deposit(Clone)", "SceneGlobal/Center/panel_deposit(Clone)", "ScenePlatformLobby/Center/panel_event(Clone)" };
                Must(() =>
                {
                    foreach (string popup in popups)
                    {
                        // a sub-scene's popup is up while its sub-scene is open; the daily reward claims today's
                        // box as it shows and is closed once the claim's item popup is (the claim's new state can
                        // come a frame before its answer, which shows that popup)
                        var sub = SingletonBase<SceneManager>.Instance.CurScene.CurSubScene;
                        if ((popup.EndsWith("panel_dailyReward(Clone)") && (sub == null || sub.SceneName != "dailyReward" || !StartPopups.Contains("panel_getoneitem(Clone)")))
                            || (popup.EndsWith("panel_event(Clone)") && (sub == null || sub.SceneName != "events")))
                        {
                            continue;
                        }
                        if (Find(popup) != null)
                        {
                            StartPopups.Add(popup.Substring(popup.LastIndexOf('/') + 1));
                            Click(popup + "/BtnClose");
                            Wait(1);
                        }
                    }
                    return InLobby;
                }, 60, "the platform lobby after the start's popups");
                // the day's new-title popup counts as shown (the game told with the player's info): a test that makes the
                // guest a ranking's king (first in gold) pops it over no later test
                ServerPlayer.TitlesShownDay = GameServer.World.Now - GameServer.World.Now % 86400;
                SolbeNix.ServerRpc.GMCmd("/level " + ServerPlayer.Level);
                Must(() => Player.TitleInfo.IsShowToday == 1, 10, "the day's title popup counted shown");
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>The platform lobby is up: loaded, its panel and the title bar shown, no sub-scene open.</summary>
        public bool InLobby
        {
            get
            {
                var scenes = SingletonBase<SceneManager>.Instance;
                return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "platformlobby" && scenes.LoadSceneProgress >= 1
                    && scenes.CurScene != null && scenes.CurScene.Progress >= 1 && scenes.CurScene.CurSubScene == null
                    && Find(Lobby) != null && Find(TitleBar) != null;
            }
        }

        /// <summary>
        /// From the platform lobby into a game's lobby (slot1, slot2 or mahjong) by its button, until ready. The
        /// lobby's popups come in turn, the ranking's last and once a session (define_value ranking_enabled);
        /// while that one is still to come (rankingQueued false), the day's top-up offer and the lucky deposit
        /// before it and then the ranking's popup are closed by their buttons, as a player closes them.
        /// </summary>
        public void EnterGameLobby(string button, Func<bool> rankingQueued, Func<bool> ready, string what)
        {
            const string ranking = "SceneGlobal/Center/panel_ranking(Clone)/Popup";
            bool due = !rankingQueued();
            Assert.True(Click(button));
            Must(() =>
            {
                foreach (string popup in new[] { "panel_event_deposit(Clone)", "panel_lucky_deposit(Clone)" })
                {
                    if (due && Active(popup) != null)
                    {
                        Click(PathOf(Active(popup)) + "/BtnClose");
                        Wait(1);
                    }
                }
                if (due && Find(ranking + "/BtnClose") != null)
                {
                    due = !Click(ranking + "/BtnClose");
                    Wait(1);
                }
                return !due && ready() && Find(ranking) == null;
            }, 30, what);
        }

        /// <summary>
        /// Back to the platform lobby from wherever a test left the game: the open sub-scene closed, the menu
        /// and message popups hidden, and a game's scene left for the platform lobby (the title bar's home).
        /// </summary>
        public void ToLobby()
        {
            Must(() =>
            {
                if (InLobby)
                {
                    return true;
                }
                var scene = SingletonBase<SceneManager>.Instance.CurScene;
                if (scene != null && scene.CurSubScene != null)
                {
                    scene.CloseCurSubScene();
                }
                SceneGlobal global = SingletonBase<SceneGlobal>.Instance;
                global.PanelMenu.Hide();
                global.PanelMdPopup.Hide();
                if (global.PanelMsgBox.IsActive)
                {
                    global.PanelMsgBox.SetActive(false);
                }
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "platformlobby" && SingletonBase<SceneManager>.Instance.LoadSceneProgress >= 1)
                {
                    Player.GamePlatform.SwitchingGamePlatform(GamePlatformEnum.Lobby);
                }
                Wait(1);
                return InLobby;
            }, 60, "the platform lobby");
        }

        /// <summary>Runs frames until done answers true or the seconds (of real time) are up; answers done.</summary>
        public bool Pump(Func<bool> done, double seconds = 10)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds >= seconds)
                {
                    return false;
                }
                Host.Step(1f / 30f);
                Thread.Sleep(5);
            }
            return true;
        }

        /// <summary>Pump, failing the test with what the screen shows when it times out.</summary>
        public void Must(Func<bool> done, double seconds, string what)
        {
            Assert.True(Pump(done, seconds), what + " not reached; the screen shows:\n" + global::Player.Commands.Screen());
        }

        /// <summary>Runs the frames of that much game time.</summary>
        public void Wait(double seconds)
        {
            for (int i = 0; i < seconds * 30; i++)
            {
                Host.Step(1f / 30f);
                Thread.Sleep(2);
            }
        }

        /// <summary>The active object at a path as `screen` prints it ("Root/Child/..."), or null.</summary>
        public GameObject Find(string path)
        {
            return global::Player.Commands.Find(path);
        }

        /// <summary>The first active object of that name anywhere under the scene roots, or null.</summary>
        public GameObject Active(string name, Transform t = null)
        {
            if (t == null)
            {
                return Host.Roots().Select(r => Active(name, r.transform)).FirstOrDefault(g => g != null);
            }
            if (!t.gameObject.activeInHierarchy)
            {
                return null;
            }
            if (t.name == name)
            {
                return t.gameObject;
            }
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject found = Active(name, t.GetChild(i));
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static string PathOf(GameObject go)
        {
            if (go == null)
            {
                return string.Empty;
            }
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        /// <summary>The player's touch on the active object at path (as the typed `click`); false when none is there.</summary>
        public bool Click(string path)
        {
            return global::Player.Commands.Click(path);
        }

        /// <summary>The text of the label at path, or null when no active label is there.</summary>
        public string Text(string path)
        {
            GameObject go = Find(path);
            UILabel label = go == null ? null : go.GetComponent<UILabel>();
            return label == null ? null : label.text;
        }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            MarsPlatform.doMsgProcessDelegateSuccess = null;
            Web.Stop();
            Tcp.Stop();
            Host.Reset();
            Application.persistentDataPath = _oldPersistentPath;
        }
    }
}
