-- Slot1Disk: the 5x3 disk of slot1 (PanelSlot1Play). Cells are numbered row by row, 0-4 top, 5-9 middle,
-- 10-14 bottom (Slot1DiskDefine); the disk object holds Column1..Column5, each with Item1..Item3 (top to
-- bottom) carrying a UiSlotDisk reel widget or a UISprite. init gives the C# each cell's position; play/stop run the reels over the
-- frames (an HLuaBehaviour on the disk drives them) and call back the C# as each reel and the disk start/stop.
Slot1Disk = {}

require "ZENROTOR.panel.ui_component.UiSlotColumnDisk"

local COLUMNS, ROWS, SYMBOLS = 5, 3, 10
local SPRITE_FMT = "slot1_pic_%d"
local disk = nil
local driven = false

function Slot1Disk.init(disk_go, position_dic)
    local reels = {}
    for c = 1, COLUMNS do
        local reel = { sprites = {}, widgets = {} }
        for r = 1, ROWS do
            local path = "Column" .. c .. "/Item" .. r
            local cell = (r - 1) * COLUMNS + (c - 1)
            reel.widgets[r] = UiSlotColumnDisk.find_reel_widget(disk_go, path, cell, SYMBOLS) or false
            reel.sprites[r] = UiSlotColumnDisk.find_sprite(disk_go, path) or false
            local t = disk_go.transform:Find(path) or disk_go.transform
            position_dic:set_Item(tostring(cell), t.position)
        end
        reels[c] = reel
    end
    disk = UiSlotColumnDisk.new(reels, SYMBOLS, SPRITE_FMT)
    driven = UiSlotColumnDisk.attach_driver(disk_go, "Slot1Disk")
end

-- the entity HLuaBehaviour binds to the disk object: it moves the reels each frame
function Slot1Disk.New(cls, behaviour, args)
    local entity = { name = "Slot1Disk" }
    function entity.Update(self)
        if disk ~= nil then disk.update() end
    end
    return entity
end

function Slot1Disk.play(is_quick, all_start_cb, any_start_cb)
    disk.play(is_quick, function(order) any_start_cb(order) end, function() all_start_cb() end)
    if not driven then disk.finish() end
end

-- end_tbl: the 15 symbol ids, cell by cell
function Slot1Disk.stop(all_stop_cb, any_stop_cb, end_tbl)
    local results = {}
    for c = 1, COLUMNS do
        results[c] = {}
        for r = 1, ROWS do
            local cell = (r - 1) * COLUMNS + (c - 1)
            results[c][r] = cell < end_tbl.Length and end_tbl[cell] or 1
        end
    end
    disk.stop(results, function(order) any_stop_cb(order) end, function() all_stop_cb() end)
    if not driven then disk.finish() end
end

return Slot1Disk
