-- RpcHooker: the server RPCs that Lua handles. s2c_lookup answers, for an incoming RPC index, the Lua
-- handler as "unit;Table.func" (SolbeNix.LuaHookRT calls it with the rpc), or nil when C# handles it.
RpcHooker = {}

local handlers = {}

function RpcHooker.register(index, unit, table_name, func_name)
    handlers[index] = unit .. ";" .. table_name .. "." .. func_name
end

function RpcHooker.unregister(index)
    handlers[index] = nil
end

function RpcHooker.s2c_lookup(_, index)
    return handlers[index]
end

return RpcHooker
