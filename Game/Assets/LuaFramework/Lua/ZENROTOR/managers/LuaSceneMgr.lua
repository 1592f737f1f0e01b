-- LuaSceneMgr: the scenes Lua owns. Every scene switch of the C# SceneManager is offered here first:
-- CsCallSwitchScene answers true only for a scene Lua shows itself, false ("not mine") for the C#'s scenes.
LuaSceneMgr = {}

-- Lua scenes by name: { show = function(), hide = function(), sub_scene = name or nil }
local luaScenes = {}
local curLuaScene = nil
local lastLevel = -1

function LuaSceneMgr.register_scene(name, scene)
    luaScenes[name] = scene
end

function LuaSceneMgr.CsCallSwitchScene(scene_name)
    local scene = luaScenes[scene_name]
    if scene == nil then
        -- a C# scene: leave the Lua scene shown before, the C# loads its own
        if curLuaScene ~= nil then
            local old = luaScenes[curLuaScene]
            curLuaScene = nil
            if old.hide then old.hide() end
        end
        return false
    end
    if curLuaScene ~= scene_name then
        local old = curLuaScene and luaScenes[curLuaScene]
        if old and old.hide then old.hide() end
        curLuaScene = scene_name
        if scene.show then scene.show() end
    end
    return true
end

function LuaSceneMgr.get_cur_scene_name()
    return curLuaScene or ""
end

function LuaSceneMgr.close_sub_scene(force)
    local scene = curLuaScene and luaScenes[curLuaScene]
    if scene == nil or scene.sub_scene == nil then return false end
    if scene.close_sub_scene then scene.close_sub_scene(force) end
    scene.sub_scene = nil
    return true
end

function LuaSceneMgr.OnLevelWasLoaded(level)
    lastLevel = level
end

function LuaSceneMgr.get_last_level()
    return lastLevel
end

return LuaSceneMgr
