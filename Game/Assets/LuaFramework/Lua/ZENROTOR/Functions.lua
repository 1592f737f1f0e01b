-- ZenrotorFunctions: helpers the C# calls (ProjLuaCalls, LuaCommScene, SceneBase).
ZenrotorFunctions = {}

local function platform_rows()
    if not LuaDesignMgr.is_ready() then LuaDesignMgr.load_all_design() end
    return LuaDesignMgr.get_rows("GamePlatform")
end

-- Name of the Lua scene now shown ("" when the scene is one of the C#'s).
function ZenrotorFunctions.get_cur_scene_name()
    return LuaSceneMgr.get_cur_scene_name()
end

function ZenrotorFunctions.close_sub_scene(force)
    return LuaSceneMgr.close_sub_scene(force)
end

function ZenrotorFunctions.get_game_name_by_id(game_id)
    for _, row in ipairs(platform_rows()) do
        if row.id == tonumber(game_id) then return row.name end
    end
    return ""
end

function ZenrotorFunctions.get_game_id_by_name(game_name)
    for _, row in ipairs(platform_rows()) do
        if row.name == game_name then return row.id end
    end
    return 0
end

local subThemes = {}

-- Loads the sub-theme module ZENROTOR/theme/sub/<name>.lua once; answers its readiness check (or nil).
function ZenrotorFunctions.scene_add_sub_theme(theme_name)
    local theme = subThemes[theme_name]
    if theme == nil then
        theme = require("ZENROTOR.theme.sub." .. theme_name)
        subThemes[theme_name] = theme
    end
    return theme.IsReady
end

function ZenrotorFunctions.scene_remove_sub_theme(theme_name)
    local theme = subThemes[theme_name]
    if theme == nil then return false end
    if theme.Hide then theme.Hide() end
    subThemes[theme_name] = nil
    package.loaded["ZENROTOR.theme.sub." .. theme_name] = nil
    return true
end

return ZenrotorFunctions
