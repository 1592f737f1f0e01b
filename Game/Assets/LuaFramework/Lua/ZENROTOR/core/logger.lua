-- logger: the Lua log. Debug lines are shown only while LogDebugShowEnabled(true) is in force.
logger = {}
local showDebug = false

function LogDebugShowEnabled(enabled)
    showDebug = enabled and true or false
end

function logger.IsDebugShown()
    return showDebug
end

function logger.debug(fmt, ...)
    if showDebug then print("[lua] " .. string.format(fmt, ...)) end
end

function logger.error(fmt, ...)
    print("[lua error] " .. string.format(fmt, ...))
end

return logger
