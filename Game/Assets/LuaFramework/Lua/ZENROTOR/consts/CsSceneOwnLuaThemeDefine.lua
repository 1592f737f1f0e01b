-- CsSceneOwnLuaThemeDefine: which C# scenes hold Lua themes. For a C# scene: the sub-themes it preloads,
-- and which of its sub-scenes is shown by a Lua theme (through the "lua" sub-scene, Game.Scene.SubSceneLua).
CsSceneOwnLuaThemeDefine = {}

-- scene name -> { sub-theme names preloaded with the scene }
local subthemes = {}
-- scene name -> { C# sub-scene name -> Lua theme name }
local owned = {}
-- themes that hide the main panel of their scene while shown
local hideMainPanel = {}

function CsSceneOwnLuaThemeDefine.get_subthemes(scene_name)
    local list = subthemes[scene_name] or {}
    local copy = {}
    for i = 1, #list do copy[i] = list[i] end
    return copy
end

-- The Lua theme that shows sub-scene sub_scene_name of scene_name, or "" when the C# shows it.
function CsSceneOwnLuaThemeDefine.contain(scene_name, sub_scene_name)
    local scene = owned[scene_name]
    return scene and scene[sub_scene_name] or ""
end

function CsSceneOwnLuaThemeDefine.should_hide_main_panel(theme_name)
    return hideMainPanel[theme_name] == true
end

return CsSceneOwnLuaThemeDefine
