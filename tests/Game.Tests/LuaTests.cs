// Tests of the Lua layer: the game's own binding (LuaBinder and the *Wrap classes) on the Lua runtime, and the
// game's calls into the Lua modules (HLUA.CallMethod) once _ElvoLix has brought Lua up.
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class LuaTests
    {
        [Fact]
        public void LuaMakesAPlayerInfoThroughTheGameBinding()
        {
            using (LuaState lua = new LuaState())
            {
                LuaBinder.Bind(lua);
                lua.Start();
                object[] r = lua.DoString(@"
                    local info = Game.Project.Player.Info.New()
                    info.Nickname = 'Ann'
                    info.Level = 7
                    info:SetMoneyInfo('2', 1234.6, 10, 0)
                    local ok, err = pcall(info.SetMoneyInfo, info, '2')
                    return info.Nickname, info.Level, info.Gold, info:GetMoneyString(), ok, err");
                Assert.Equal("Ann", r[0]);
                Assert.Equal(7.0, r[1]);
                Assert.Equal(1234.6, r[2]);
                Assert.Equal("1235", r[3]);
                Assert.Equal(false, r[4]);
                Assert.Contains("wrong number of arguments: 2 given, 5 expected", (string)r[5]);
            }
        }

        // An empty Lua table still takes its array slot, so the value pushed after it keeps its index.
        [Fact]
        public void AnEmptyLuaTableStillTakesItsRpcSlot()
        {
            using (LuaState lua = new LuaState())
            {
                LuaBinder.Bind(lua);
                lua.Start();
                var rpc = (rpc.Rpc)lua.DoString(@"
                    local r = rpc.Rpc.New()
                    TitanRpcUtilforLuaWrap.push_luaTable_uint32(r, {})
                    TitanRpcUtilforLuaWrap.push_uint32(r, 7)
                    return r")[0];
                Assert.Empty(GameServer.Args.PopUInt32Array(rpc, 0));
                Assert.Equal(7u, GameServer.Args.PopUInt32(rpc, 1));
            }
        }
    }
}
