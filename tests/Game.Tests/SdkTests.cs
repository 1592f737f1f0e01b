// Tests of the game's code over the SDK stand-ins: the game's Lua binding of the phone-verify SDK.
using System;
using System.IO;
using com.telveza.mars;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class SdkTests
    {
        [Fact]
        public void LuaHearsThePhoneVerifyAnswersThroughTheGameBinding()
        {
            // Host.Reset gives a fresh engine, and persistentDataPath is pointed at a unique temp
            // folder so anything the SDK writes stays in this run; the finally block restores both
            // and deletes the folder.
            Host.Reset();
            string oldPath = Application.persistentDataPath;
            string path = Path.Combine(Path.GetTempPath(), "sdk-tests-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = path;
            try
            {
                // no service URL set by a game: the SDK's own (local) service
                MarsFunction.SetServiceUrl(string.Empty);
                MarsFunction.LoginByOneClickV2();
                // One engine step lets the login started above run before the binding is
                // exercised.
                Host.Step(1f / 30);

                using (LuaState lua = new LuaState())
                {
                    // Bind registers the game's C# types in the Lua state, and the scripts below
                    // reach TelephoneVerifyPlatform only through it, so it must come before Start
                    // and DoString.
                    LuaBinder.Bind(lua);
                    lua.Start();
                    lua.DoString(@"
                        local P = com.telveza.mars.TelephoneVerifyPlatform
                        heard = {}
                        P.doEventVerifyCodeReady = function() heard[#heard + 1] = 'ready' end
                        P.doEventBindFailed = function() heard[#heard + 1] = 'failed' end
                        P.Instance():StartTelephoneBind('0912345678')");
                    // Each step lets the platform deliver its answer to the call just made; the
                    // Lua callbacks append to heard in arrival order, giving "ready,failed".
                    Host.Step(1f / 30);
                    lua.DoString("com.telveza.mars.TelephoneVerifyPlatform.Instance():DoTelephoneBind('WRONG123')");
                    Host.Step(1f / 30);

                    object[] r = lua.DoString(@"
                        local t = com.telveza.mars.TelephoneVerifyPlatform.Instance()
                        return table.concat(heard, ','), t:IsBind(), t:GetBindFailCount(), t:GetVerifyCodeExpiryTime() > 0");
                    Assert.Equal("ready,failed", r[0]);
                    Assert.Equal(false, r[1]);
                    // Lua numbers come back to C# as double, so the fail count is compared with
                    // 1.0 rather than 1.
                    Assert.Equal(1.0, r[2]);
                    Assert.Equal(true, r[3]);
                }
            }
            finally
            {
                // The callbacks are static fields that still hold functions of the disposed
                // LuaState, so they are cleared to keep later tests from calling into it.
                TelephoneVerifyPlatform.doEventVerifyCodeReady = null;
                TelephoneVerifyPlatform.doEventBindFailed = null;
                Application.persistentDataPath = oldPath;
                Host.Reset();
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
            }
        }
    }
}
