-- PanelTitleBar: the Lua table bound to panel_title_bar (its C# PanelTitleBar does the work). SceneGlobal
-- waits until IsReady answers true, which is after the panel's first Start.
PanelTitleBar = {}

function PanelTitleBar.New(cls, behaviour, args)
    local self = { name = "PanelTitleBar", behaviour = behaviour, ready = false }
    function self.Start(this) self.ready = true end
    function self.IsReady() return self.ready end
    return self
end

return PanelTitleBar
