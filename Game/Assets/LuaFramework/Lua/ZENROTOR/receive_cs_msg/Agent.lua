-- ReceiveCsMsgAgent: commands that C# objects (SendMsgToLuaAgent) send to Lua. Lua modules register a
-- handler per command; check_cmd_exists tells the C# whether one is there.
ReceiveCsMsgAgent = {}

local commands = {}

function ReceiveCsMsgAgent.register(cmd, fn)
    commands[tostring(cmd)] = fn
end

function ReceiveCsMsgAgent.check_cmd_exists(cmd)
    return commands[tostring(cmd)] ~= nil
end

function ReceiveCsMsgAgent.invoke(cmd, string_arg, obj_arg)
    local fn = commands[tostring(cmd)]
    if fn == nil then return false end
    fn(nil, string_arg, obj_arg)
    return true
end

function ReceiveCsMsgAgent.invoke_with_str(cmd, str, string_arg, obj_arg)
    local fn = commands[tostring(cmd)]
    if fn == nil then return false end
    fn(str, string_arg, obj_arg)
    return true
end

function ReceiveCsMsgAgent.invoke_with_object(cmd, obj, string_arg, obj_arg)
    local fn = commands[tostring(cmd)]
    if fn == nil then return false end
    fn(obj, string_arg, obj_arg)
    return true
end

return ReceiveCsMsgAgent
