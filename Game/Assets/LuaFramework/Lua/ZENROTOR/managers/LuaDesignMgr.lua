-- LuaDesignMgr: the Lua design tables. load_all_design loads every one (ScenePrelogin waits on is_ready).
LuaDesignMgr = {}

local designFiles = {
    GamePlatform = "ZENROTOR.design.GamePlatformDesign",
}
local designs = {}
local ready = false

function LuaDesignMgr.load_all_design()
    ready = false
    designs = {}
    for name, module in pairs(designFiles) do
        package.loaded[module] = nil
        local rows = require(module)
        local byId = {}
        for _, row in ipairs(rows) do byId[row.id] = row end
        designs[name] = { rows = rows, byId = byId }
    end
    ready = true
    return ready
end

function LuaDesignMgr.is_ready()
    return ready
end

-- Row of design name with this id (nil when there is none).
function LuaDesignMgr.get_row(name, id)
    local d = designs[name]
    return d and d.byId[id]
end

function LuaDesignMgr.get_rows(name)
    local d = designs[name]
    return d and d.rows or {}
end

return LuaDesignMgr
