// The system group: settings, notices, the web page, the Lua protocol, telemetry, the debug console commands
// and the Lua-bound surface, through the game's own classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.Core.Util;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class SystemTests
    {
        // Every wrap class of the game is in the binder's list and binds; a Lua call goes through a wrap into its
        // C# member and its answer comes back to Lua.
        [Fact]
        public void LuaBinderRegistersEveryWrapAndLuaReachesTheirMembers()
        {
            var listed = ((string[][])typeof(LuaBinder).GetField("Modules", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
                .SelectMany(m => m.Skip(1)).ToList();
            var wraps = typeof(LuaBinder).Assembly.GetTypes()
                .Where(t => t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(LuaState) }, null) != null)
                .Select(t => t.Name).ToList();
            Assert.Empty(wraps.Except(listed));
            using (LuaState lua = new LuaState())
            {
                LuaBinder.Bind(lua);
                lua.Start();
                Assert.Empty(LuaBinder.Unbound);
                object[] r = lua.DoString(@"
                    local rpc = rpc.Rpc.New()
                    rpc.index = 42
                    TitanRpcUtilforLuaWrap.push_string(rpc, 'hello')
                    TitanRpcUtilforLuaWrap.push_uint32(rpc, 7)
                    return rpc.index, TitanRpcUtilforLuaWrap.pop_string(rpc, 0), TitanRpcUtilforLuaWrap.pop_uint32(rpc, 0),
                        Game.Scene.SceneNameDefine.MAIN_SCENE_LOGIN");
                Assert.Equal(new object[] { 42.0, "hello", 7.0, "login" }, r);
            }
        }

        // DebugTracer.InputCmd has no caller in the game (the console calls it): its commands turn log keys on
        // and off, and "save"/"remove" keep them in PlayerPrefs for the next start.
        [Fact]
        public void DebugConsoleCommandsSwitchLogKeysAndKeepTheSavedOnes()
        {
            const string pool = "__DEBUG_TRACER_ENABLE_KEY_POOL";
            var logged = new List<string>();
            Application.LogCallback hook = (text, stack, type) => logged.Add(text);
            Application.logMessageReceived += hook;
            Func<string, bool> shown = line => { logged.Clear(); DebugTracer.Debug("sys_key", line); return logged.Any(l => l.EndsWith(line)); };
            Func<string[]> saved = () => PlayerPrefs.GetString(pool, string.Empty).Split(',');
            try
            {
                DebugTracer.Init();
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

                logged.Clear();
                DebugTracer.InputCmd("help");
                Assert.DoesNotContain(logged, l => l.Contains("cmd list"));
                DebugTracer.InputCmd("enable debugtracer");
                DebugTracer.InputCmd("help");
                Assert.Contains(logged, l => l.Contains("cmd list : show all, hide all"));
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
            }
            finally
            {
                Application.logMessageReceived -= hook;
            }
        }
    }
}
