-- LuaPanelMgr: panels driven by a Lua table. LoadPanel loads the panel prefab under parent through the
-- C# PanelManager, then binds the table (ZENROTOR/panel/...) to it with HLuaBehaviour; GetPanel answers the
-- panel's GameObject once it is there (the C# polls it).
LuaPanelMgr = {}

local panels = {}
local loading = {}

-- A panel destroyed with its scene is still a userdata here; like every destroyed Unity object it prints "null".
local function alive(panel)
    return panel ~= nil and tostring(panel) ~= "null"
end

function LuaPanelMgr.LoadPanel(panel_name, parent, table_path, table_name)
    if alive(panels[panel_name]) or loading[panel_name] then return LuaPanelMgr.GetPanel(panel_name) end
    require(string.gsub(string.gsub(table_path, "%.lua$", ""), "/", "."))
    loading[panel_name] = true
    Game.Core.Gui.Panel.PanelManager.Instance:LoadPanelAndActive(panel_name, parent.transform,
        function(name, panel_go, exception, args)
            loading[panel_name] = nil
            if panel_go == nil then
                logger.error("LoadPanel %s failed: %s", panel_name, tostring(exception))
                return
            end
            HLuaBehaviour.Create(panel_go, table_name)
            panels[panel_name] = panel_go
        end)
    return nil
end

function LuaPanelMgr.GetPanel(panel_name)
    if alive(panels[panel_name]) then return panels[panel_name] end
    return nil
end

return LuaPanelMgr
