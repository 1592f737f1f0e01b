-- LuaPanelMgr: panels driven by a Lua table. LoadPanel loads the panel prefab under parent through the
-- C# PanelManager once, then binds the table (ZENROTOR/panel/...) to it with HLuaBehaviour, or hands the panel
-- to on_loaded (the themes, which bind it themselves); GetPanel answers the panel's GameObject once it is there
-- (the C# polls it).
LuaPanelMgr = {}

local panels = {}
local loading = {}

-- A panel destroyed with its scene is still a userdata here; like every destroyed Unity object it prints "null".
local function alive(panel)
    return panel ~= nil and tostring(panel) ~= "null"
end

function LuaPanelMgr.LoadPanel(panel_name, parent, table_path, table_name, on_loaded)
    if alive(panels[panel_name]) or loading[panel_name] then return LuaPanelMgr.GetPanel(panel_name) end
    if table_path ~= nil then require(string.gsub(string.gsub(table_path, "%.lua$", ""), "/", ".")) end
    loading[panel_name] = true
    Game.Core.Gui.Panel.PanelManager.Instance:LoadPanelAndActive(panel_name, parent.transform,
        function(name, panel_go, exception, args)
            loading[panel_name] = nil
            if panel_go == nil then
                logger.error("LoadPanel %s failed: %s", panel_name, tostring(exception))
                return
            end
            if table_name ~= nil then HLuaBehaviour.Create(panel_go, table_name) end
            panels[panel_name] = panel_go
            if on_loaded ~= nil then on_loaded(panel_go) end
        end)
    return nil
end

function LuaPanelMgr.GetPanel(panel_name)
    if alive(panels[panel_name]) then return panels[panel_name] end
    return nil
end

return LuaPanelMgr
