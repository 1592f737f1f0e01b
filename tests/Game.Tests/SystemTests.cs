// Jobs 53-57 and the debug, console and Lua-bound surface: settings, notices, the web page, the Lua protocol,
// telemetry, the debug console commands, the version answer's console switch, and every wrap bound, run from the
// shared start (StartFixture) by the player's clicks and the game's own calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Game.Conf.Setup;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Project.Data;
using Game.Project.Manager;
using Game.RpcImplement;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class SystemTests
    {
        const string Global = "SceneGlobal/Center";
        const string Menu = Global + "/panel_menu(Clone)/Menu";
        const string Config = "ScenePlatformLobby/Center/panel_config(Clone)";
        const string Title = Global + "/panel_Title(Clone)";

        readonly StartFixture _start;

        public SystemTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
        }

        void OpenFromMenu(string button, string panel)
        {
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMenu"));
            _start.Must(() => _start.Find(Menu + "/" + button) != null, 5, "the menu's " + button);
            Assert.True(_start.Click(Menu + "/" + button));
            _start.Must(() => _start.Find(panel) != null, 10, panel);
        }

        /// <summary>The log lines written while act runs (and, with until, the frames until it answers true).</summary>
        List<string> Logged(Action act, Func<List<string>, bool> until = null)
        {
            var logged = new List<string>();
            Application.LogCallback hook = (text, stack, type) => logged.Add(text);
            Application.logMessageReceived += hook;
            try
            {
                act();
                if (until != null)
                {
                    _start.Must(() => until(logged), 10, "the log line");
                }
            }
            finally
            {
                Application.logMessageReceived -= hook;
            }
            return logged;
        }

        void AskVersion()
        {
            var req = SingletonBase<ConfigSetupAgent>.Instance.RequestInfo();
            _start.Must(() => req.IsDone, 10, "the version answer");
        }

        // Job 53: the settings' switches snap to on or off, change the volumes and the push switch and are kept
        // in PlayerPrefs for the next start; with push off nothing is scheduled when the app goes away.
        [Fact]
        public void SettingsSwitchTheVolumesAndPushAndKeepThem()
        {
            OpenFromMenu("BtnConfig", Config);
            Assert.Equal("Music", _start.Text(Config + "/ConfigSetting/Bgm/Name"));
            Assert.Equal(_start.Player.Account.Pwd, _start.Text(Config + "/Password"));
            Assert.Null(_start.Find(Config + "/BtnDescription"));
            try
            {
                Assert.True(global::Player.Commands.Type(Config + "/ConfigSetting/Bgm/Slider", "0"));
                Assert.True(global::Player.Commands.Type(Config + "/ConfigSetting/Push/Slider", "0.3"));
                Assert.Equal(0f, ClientPrefs.VolumeBgm);
                Assert.Equal(0f, AudioCtrl.GetVolume(AudioType.Bgm));
                Assert.Equal(0, ClientPrefs.IsPushNotificationOn);
                Assert.Equal(0f, _start.Find(Config + "/ConfigSetting/Push/Slider").GetComponent<UISlider>().value);
                Assert.NotNull(_start.Find(Config + "/ConfigSetting/Push/Prohibit"));
                Assert.Null(_start.Find(Config + "/ConfigSetting/Sound/Prohibit"));

                // the next start reads them back: the saved file, and a new settings panel's switches
                PlayerPrefs.Save();
                string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"));
                Assert.Contains("\"IsPushNotificationOn\"", saved);
                var prefab = UnityEditor.AssetDatabase.LoadAssetAtPath<GameObject>("Assets/Game/ngui/prefabs/panels/panel_config.prefab");
                var fresh = (GameObject)UnityEngine.Object.Instantiate(prefab);
                Assert.Equal(0f, fresh.transform.Find("ConfigSetting/Bgm/Slider").GetComponent<UISlider>().value);
                Assert.Equal(1f, fresh.transform.Find("ConfigSetting/Sound/Slider").GetComponent<UISlider>().value);
                UnityEngine.Object.Destroy(fresh);

                var notices = SingletonBase<SceneGlobal>.Instance.GetComponent<Game.Project.Notification.NotificationBehaviour>();
                MethodInfo pause = notices.GetType().GetMethod("OnApplicationPause", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.DoesNotContain(Logged(() => pause.Invoke(notices, new object[] { true })), l => l.StartsWith("[Notification"));
                Assert.True(global::Player.Commands.Type(Config + "/ConfigSetting/Push/Slider", "1"));
                var scheduled = Logged(() => pause.Invoke(notices, new object[] { true }));
                Assert.Equal(2, scheduled.Count(l => l.StartsWith("[Notification") && l.Contains("2035-01-0")));
                pause.Invoke(notices, new object[] { false });
            }
            finally
            {
                global::Player.Commands.Type(Config + "/ConfigSetting/Bgm/Slider", "1");
                global::Player.Commands.Type(Config + "/ConfigSetting/Push/Slider", "1");
            }
            Assert.Equal(1f, ClientPrefs.VolumeBgm);
            Assert.True(_start.Click(Title + "/BtnBack"));
            _start.Must(() => _start.InLobby, 10, "the lobby after the settings");
        }

        // Job 54: the server's two notices come once each as marquee lines, shown in turn on the lobby's title bar
        // and the sub-scene title; the bulletin board (Rpc.GetBulletinBoard, no caller in the game) lists them by page.
        [Fact]
        public void ServerNoticesScrollOnTheMarqueeAndFillTheBulletinBoard()
        {
            _start.World.Admin.AddNotice("Maintenance|Servers restart at 03:00");
            _start.World.Admin.AddNotice("Weekend bonus|Double gold all weekend");
            new Game.Project.Player.SystemNotice().Check();
            _start.Must(() => _start.Text(StartFixture.TitleBar + "/Marquee/Clip/Text") == "Servers restart at 03:00", 10, "the first notice on the title bar");
            new Game.Project.Player.SystemNotice().Check();
            _start.Wait(1);
            Assert.Equal(1, SingletonBase<MarqueeManager>.Instance.Count());

            OpenFromMenu("BtnConfig", Config);
            _start.Must(() => _start.Text(Title + "/Marquee/Clip/Text") == "Double gold all weekend", 20, "the second notice");
            Assert.Equal(0, SingletonBase<MarqueeManager>.Instance.Count());

            var board = SingletonBase<BulletinBoardManager>.Instance;
            RpcSender.GetBulletinBoard(1);
            RpcSender.GetBulletinBoard(2);
            _start.Must(() => board.IsPageDataExist(1) && board.IsPageDataExist(2), 10, "the bulletin pages");
            List<BulletinBoardData> page = board.GetPageData(1);
            Assert.Contains(page, b => b.Title == "Maintenance" && b.Content == "Servers restart at 03:00");
            Assert.Contains(page, b => b.Title == "Weekend bonus");
            Assert.Empty(board.GetPageData(2));
            _start.ToLobby();
        }

        // Job 55: the menu's news button opens the web page in PanelWebView (the stand-in loads and shows it) and
        // its close button brings the lobby back; once the server turns OPEN_WEB off the menu has no news button.
        [Fact]
        public void NewsButtonOpensTheWebPageUntilTheServerTurnsItOff()
        {
            const string web = Global + "/panel_webView(Clone)";
            OpenFromMenu("btn_post", web);
            var view = _start.Find(web + "/WebView").GetComponent<UniWebView>();
            _start.Must(() => view.currentUrl == "http://news.example/loader/news.php", 5, "the news page loaded");
            Assert.True(_start.Click(web + "/BtnClose"));
            _start.Must(() => _start.InLobby && _start.Find(web) == null && _start.Find(Global + "/panel_menu(Clone)") == null, 10, "the lobby after the page");

            try
            {
                _start.World.Admin.EnableList = "OPEN_WEB:0";
                AskVersion();
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMenu"));
                _start.Must(() => _start.Find(Menu + "/BtnConfig") != null, 5, "the menu");
                Assert.Null(_start.Find(Menu + "/btn_post"));
            }
            finally
            {
                _start.World.Admin.EnableList = string.Empty;
                AskVersion();
            }
            _start.ToLobby();
        }

        // Job 56 and the Lua-bound surface: every wrap class is bound; the scene keeps its Lua sub-scene; Lua sends
        // the Lua protocol's test commands through the rpc wraps and hears the server's answers through RpcHooker;
        // without a Lua handler the C# receiver takes them; an unknown protocol gets no answer.
        [Fact]
        public void LuaSendsTheLuaProtocolThroughTheWrapsAndHearsTheServer()
        {
            var listed = ((string[][])typeof(LuaBinder).GetField("Modules", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
                .SelectMany(m => m.Skip(1));
            var wraps = typeof(LuaBinder).Assembly.GetTypes()
                .Where(t => t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(LuaState) }, null) != null)
                .Select(t => t.Name);
            Assert.Empty(wraps.Except(listed));
            Assert.Empty(LuaBinder.Unbound);
            SceneBase lua = SingletonBase<SceneManager>.Instance.CurScene.GetSubScene(SceneBase.LuaCommandSubSceneName);
            Assert.True(lua is Game.Scene.SubSceneLua && lua.IsPreloadDone);

            LuaState state = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaScriptMgr").CurrState;
            state.DoString(@"
                local U = TitanRpcUtilforLuaWrap
                SysLua = { heard = {} }
                function SysLua.on_s2c(_, r)
                    SysLua.heard[#SysLua.heard + 1] = U.pop_uint32(r, 0) .. ',' .. U.pop_uint32(r, 1) .. ',' .. U.pop_string(r, 0)
                end
                function SysLua.send(protocol, number, text)
                    local r = rpc.Rpc.New()
                    r.index = 1478072920
                    U.push_uint32(r, protocol)
                    U.push_uint32(r, number)
                    U.push_string(r, text)
                    TitanServerRpcSender.Send(r)
                end
                require('ZENROTOR.network.RpcHooker').register(-1828240153, '', 'SysLua', 'on_s2c')
                SysLua.send(1, 0, '')
                SysLua.send(2, 0, 'abc')
                SysLua.send(9, 0, 'wrong')
                SysLua.send(3, 42, '')");
            try
            {
                _start.Must(() => (double)state.DoString("return #SysLua.heard")[0] >= 3, 10, "the server's Lua answers");
                _start.Wait(1);
                Assert.Equal(new object[] { "1,0,", "2,0,abc", "3,42," }, state.DoString("return unpack(SysLua.heard)"));
            }
            finally
            {
                state.DoString("require('ZENROTOR.network.RpcHooker').unregister(-1828240153)");
            }

            Logged(() => LuaRpcSender.C2SLuaCmd_TestEchoString("xyz"), logged => logged.Any(l => l.EndsWith("[C#] S2CLuaCmd------>")));
        }

        // Job 57: DebugTracer's errors (Rpc.ClientLogMsg) and TracePointer's points of the trace_point rows
        // (Rpc.ClientTracePoint) reach the server; the settings point (83) is sent at once.
        [Fact]
        public void ErrorsAndTracePointsReachTheServer()
        {
            string acc = _start.ServerPlayer.Acc;
            DebugTracer.Error(DebugTracer.KEY_ERROR, "boom {0}", 7);
            _start.Must(() => _start.World.Admin.Reports().Contains(acc + " log: boom 7"), 10, "the error line on the server");

            var tracer = SingletonBase<TracePointer>.Instance;
            tracer.SetForceEnableStatus((int)TracePointer.FORCE_ENABLE_STATUS.ENABLE);
            try
            {
                OpenFromMenu("BtnConfig", Config);
                _start.Must(() => _start.World.Admin.Reports().Any(r => r.StartsWith(acc + " trace points: ") && r.Contains("83:")), 10, "the settings trace point on the server");
            }
            finally
            {
                tracer.SetForceEnableStatus((int)TracePointer.FORCE_ENABLE_STATUS.DISABLE);
            }
            _start.ToLobby();
        }

        // The version answer's TitanConsole flag turns the console's camera on once an account is stored
        // (ConfigSetupAgent.SetTitanConsole); without the flag it stays off.
        [Fact]
        public void VersionAnswerTurnsTheTitanConsoleOn()
        {
            const string camera = "TitanConsole/Camera";
            AskVersion();
            Assert.Null(_start.Find(camera));
            try
            {
                _start.World.Admin.TitanConsole = true;
                AskVersion();
                Assert.NotNull(_start.Find(camera));
            }
            finally
            {
                _start.World.Admin.TitanConsole = false;
                GameObject.Find("TitanConsole").transform.Find("Camera").gameObject.SetActive(false);
            }
        }

        // The console's commands have no caller in the game: SceneGlobal.LocalCmd's "showdebug" lets debug lines
        // out; DebugTracer.InputCmd turns log keys on and off, and "save"/"remove" keep them in PlayerPrefs for
        // the next start.
        [Fact]
        public void DebugConsoleCommandsSwitchLogKeysAndKeepTheSavedOnes()
        {
            const string pool = "__DEBUG_TRACER_ENABLE_KEY_POOL";
            bool showDebug = TitanUtil.Log.ShowDebug;
            Assert.Equal(string.Empty, SceneGlobal.LocalCmd("no such command"));
            if (!showDebug)
            {
                Assert.Equal("showdebug enabled:True", SceneGlobal.LocalCmd("showdebug"));
            }
            Func<string, bool> shown = line => Logged(() => DebugTracer.Debug("sys_key", line)).Any(l => l.EndsWith(line));
            Func<string[]> saved = () => PlayerPrefs.GetString(pool, string.Empty).Split(',');
            Assert.False(shown("off at first"));

            Assert.Null(DebugTracer.InputCmd("enable SYS_KEY"));
            Assert.True(shown("enabled"));
            Assert.DoesNotContain("sys_key", saved());
            DebugTracer.InputCmd("disable sys_key");
            Assert.False(shown("disabled"));

            DebugTracer.InputCmd("save sys_key");
            Assert.True(shown("saved"));
            Assert.Equal(1, saved().Count(k => k == "sys_key"));
            DebugTracer.InputCmd("save sys_key");
            Assert.Equal(1, saved().Count(k => k == "sys_key"));

            Assert.DoesNotContain(Logged(() => DebugTracer.InputCmd("help")), l => l.Contains("cmd list"));
            DebugTracer.InputCmd("enable debugtracer");
            Assert.Contains(Logged(() => DebugTracer.InputCmd("help")), l => l.Contains("cmd list : show all, hide all"));
            DebugTracer.InputCmd("disable debugtracer");

            DebugTracer.InputCmd("remove sys_key");
            Assert.False(shown("removed"));
            Assert.DoesNotContain("sys_key", saved());
            DebugTracer.InputCmd("remove sys_key");
            Assert.DoesNotContain("sys_key", saved());

            DebugTracer.InputCmd("show all");
            Assert.True(shown("all shown"));
            DebugTracer.InputCmd("hide all");
            Assert.False(shown("all hidden"));

            if (!showDebug)
            {
                Assert.Equal("showdebug enabled:False", SceneGlobal.LocalCmd("showdebug"));
                DebugTracer.InputCmd("show all");
                Assert.False(shown("debug lines off"));
                DebugTracer.InputCmd("hide all");
            }
        }
    }
}
