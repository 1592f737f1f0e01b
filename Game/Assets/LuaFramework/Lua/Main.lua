-- Main: the entry of the Lua side. LuaManager runs this file, then calls Main().
-- Main loads the modules the C# calls by name and reports the Lua base ready (HLUA.LuaReportGameInitOK).

function Main()
    require "HLua.U3dObjGetterInfo"
    require "events"
    require "ZENROTOR.core.logger"
    require "ZENROTOR.Functions"
    require "ZENROTOR.managers.LuaDesignMgr"
    require "ZENROTOR.managers.LuaSceneMgr"
    require "ZENROTOR.managers.LuaPanelMgr"
    require "ZENROTOR.network.RpcHooker"
    require "ZENROTOR.receive_cs_msg.Agent"
    require "ZENROTOR.consts.CsSceneOwnLuaThemeDefine"
    require "ZENROTOR.player.scene.PlayerScene"
    HLUA.LuaReportGameInitOK()
end

-- Called by HLUA.DoAfterChangeScene once the Lua base is ready.
function OnLevelWasLoaded(level)
    LuaSceneMgr.OnLevelWasLoaded(level)
end
