-- UiSlotColumnDisk: the reels of the slot disks. A reel spins until it is told where to stop; it stops after
-- spinning at least min_frames, stop_gap frames after the reel before it. A cell that carries the game's reel
-- widget (Game.Gui.Component.UiSlotDisk) is spun and stopped by it (the reel counts as stopped when its widgets
-- report done); a cell with only a UISprite shows running symbols and then its result.
-- The speeds can be changed at run time (SceneGlobal's debug commands change_scroll_speed/change_scroll_parm).
UiSlotColumnDisk = {}

local setting = {
    start_gap = 2,     -- frames between two reels starting
    symbols_per_frame = 1,
    min_frames = 24,   -- frames a reel spins at least
    quick_min_frames = 6,
    stop_gap = 6,      -- frames between two reels stopping
    quick_stop_gap = 2,
}

function UiSlotColumnDisk.change_scroll_speed(start_gap, symbols_per_frame)
    setting.start_gap = tonumber(start_gap) or setting.start_gap
    setting.symbols_per_frame = tonumber(symbols_per_frame) or setting.symbols_per_frame
end

function UiSlotColumnDisk.change_scroll_parm(min_frames, stop_gap)
    setting.min_frames = tonumber(min_frames) or setting.min_frames
    setting.stop_gap = tonumber(stop_gap) or setting.stop_gap
end

local function find_sprite(parent, path)
    if parent == nil then return nil end
    local t = parent.transform:Find(path)
    if t == nil then return nil end
    return t.gameObject:GetComponent("UISprite")
end
UiSlotColumnDisk.find_sprite = find_sprite

-- The UiSlotDisk on the object at path under parent (nil when there is none), set up to show ids 1..symbol_count.
function UiSlotColumnDisk.find_reel_widget(parent, path, index, symbol_count)
    if parent == nil then return nil end
    local t = parent.transform:Find(path)
    if t == nil then return nil end
    local widget = t.gameObject:GetComponent("UiSlotDisk")
    if widget == nil then return nil end
    local ids = {}
    for i = 1, symbol_count do ids[i] = i end
    widget.Index = index
    widget.ShowPicIds = ids
    widget:Init()
    return widget
end

-- A set of reels: reels[i] = { sprites = { UISprite or false per cell }, widgets = { UiSlotDisk or false per cell } };
-- sprite_fmt names a symbol's sprite from its id.
function UiSlotColumnDisk.new(reels, symbol_count, sprite_fmt)
    local disk = { reels = reels, symbol_count = symbol_count, sprite_fmt = sprite_fmt, frame = 0, state = "idle" }

    local function show(sprite, id)
        if sprite ~= nil then sprite.spriteName = string.format(sprite_fmt, id) end
    end

    -- (quick, on_any_start(order), on_all_start())
    function disk.play(quick, on_any_start, on_all_start)
        disk.state = "starting"
        disk.quick = quick and true or false
        disk.frame = 0
        disk.started = 0
        disk.stopped = 0
        disk.issued = 0
        disk.results = nil
        disk.on_any_start, disk.on_all_start = on_any_start, on_all_start
        for _, reel in ipairs(reels) do reel.spinning = false; reel.spun = 0; reel.stopping = false end
    end

    local function start_reel(reel)
        reel.spinning = true
        for _, widget in pairs(reel.widgets or {}) do
            if widget then widget:RepeatScroll() end
        end
    end

    local function reel_done(order)
        disk.stopped = disk.stopped + 1
        if disk.on_any_stop then disk.on_any_stop(order) end
        if disk.stopped == #reels then
            disk.state = "stopped"
            if disk.on_all_stop then disk.on_all_stop() end
        end
    end

    -- shows the results on the reel's cells; its widgets report done when they have landed
    local function stop_reel(reel, order)
        reel.stopping = true
        reel.spinning = false
        local ids = disk.results[order] or {}
        local pending = 0
        local widgets = reel.widgets or {}
        for i, widget in pairs(widgets) do
            if widget then pending = pending + 1 end
        end
        for i, sprite in pairs(reel.sprites) do
            if sprite and not widgets[i] then show(sprite, ids[i] or 1) end
        end
        if pending == 0 then reel_done(order) return end
        for i, widget in pairs(widgets) do
            if widget then
                widget.TargetPicId = ids[i] or 1
                widget.StopScrollDone = function()
                    pending = pending - 1
                    if pending == 0 then reel_done(order) end
                end
                widget:StopRepeatScroll()
            end
        end
    end

    -- results[order] = { symbol id per cell of that reel }
    function disk.stop(results, on_any_stop, on_all_stop)
        disk.results = results
        disk.on_any_stop, disk.on_all_stop = on_any_stop, on_all_stop
        disk.last_stop = disk.frame
        if disk.state ~= "starting" then disk.state = "stopping" end
    end

    -- one frame
    function disk.update()
        if disk.state == "idle" or disk.state == "stopped" then return end
        disk.frame = disk.frame + 1
        for _, reel in ipairs(reels) do
            if reel.spinning then
                reel.spun = reel.spun + 1
                for i, sprite in pairs(reel.sprites) do
                    if sprite and not (reel.widgets and reel.widgets[i]) then
                        show(sprite, (disk.frame * setting.symbols_per_frame + i) % symbol_count + 1)
                    end
                end
            end
        end
        if disk.state == "starting" then
            if disk.frame >= disk.started * setting.start_gap then
                disk.started = disk.started + 1
                start_reel(reels[disk.started])
                if disk.on_any_start then disk.on_any_start(disk.started) end
                if disk.started == #reels then
                    disk.state = disk.results and "stopping" or "spinning"
                    if disk.on_all_start then disk.on_all_start() end
                end
            end
        elseif disk.state == "stopping" then
            local order = disk.issued + 1
            local reel = reels[order]
            local min = disk.quick and setting.quick_min_frames or setting.min_frames
            local gap = disk.quick and setting.quick_stop_gap or setting.stop_gap
            if reel ~= nil and reel.spun >= min and disk.frame - disk.last_stop >= gap then
                disk.issued = order
                disk.last_stop = disk.frame
                stop_reel(reel, order)
            end
        end
    end

    -- runs the disk to its end at once (no frame driver)
    function disk.finish()
        local guard = 0
        while disk.state ~= "stopped" and disk.state ~= "idle" and guard < 100000 do
            if disk.state == "spinning" or disk.issued == #reels then return end
            disk.update()
            guard = guard + 1
        end
    end

    return disk
end

-- Drives disk.update() every frame through an HLuaBehaviour on go (the table named driver_table must
-- answer New(cls, behaviour, args) with an entity that has Update). Returns whether a driver runs.
function UiSlotColumnDisk.attach_driver(go, driver_table)
    if go == nil then return false end
    local ok, behaviour = pcall(HLuaBehaviour.Create, go, driver_table)
    return ok and behaviour ~= nil
end

return UiSlotColumnDisk
