-- PanelPlatformLobby: the Lua table bound to panel_platform_lobby (its C# PanelPlatformLobby handles the
-- game buttons, which go through PlayerScene.switch_game_platform).
PanelPlatformLobby = {}

function PanelPlatformLobby.New(cls, behaviour, args)
    local self = { name = "PanelPlatformLobby", behaviour = behaviour, ready = false }
    function self.Start(this) self.ready = true end
    function self.IsReady() return self.ready end
    return self
end

return PanelPlatformLobby
