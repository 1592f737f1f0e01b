-- events: the Lua event bus. Listeners added by name; NoCorutineBrocast calls them at once, in order.
events = {}
local listeners = {}

function events.AddListener(name, fn)
    local list = listeners[name]
    if list == nil then
        list = {}
        listeners[name] = list
    end
    list[#list + 1] = fn
end

function events.RemoveListener(name, fn)
    local list = listeners[name]
    if list == nil then return end
    for i = #list, 1, -1 do
        if list[i] == fn then table.remove(list, i) end
    end
end

-- Calls every listener of name with the arguments; returns how many were called.
function events.NoCorutineBrocast(name, ...)
    local list = listeners[name]
    if list == nil then return 0 end
    local copy = { unpack(list) }
    for i = 1, #copy do copy[i](...) end
    return #copy
end

return events
