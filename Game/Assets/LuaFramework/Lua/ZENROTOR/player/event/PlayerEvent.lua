-- PlayerEvent: the links of the event panel (PanelEvent). A link type Lua handles is answered true;
-- the others (none here) are left to the C#.
PlayerEvent = {}

local linkHandlers = {}

function PlayerEvent.register_link(link_type, fn)
    linkHandlers[link_type] = fn
end

function PlayerEvent.event_link(link_type, url)
    local fn = linkHandlers[tonumber(link_type)]
    if fn == nil then return false end
    fn(url)
    return true
end

return PlayerEvent
