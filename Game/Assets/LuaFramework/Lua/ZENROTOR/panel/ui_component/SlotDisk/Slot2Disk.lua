-- Slot2Disk: the 3x3 disk of slot2 (PanelSlot2Play): nine wheels, one per cell, Cell1..Cell9 (row by row)
-- under the disk object, each carrying a UISprite (and its UiSlotDisk reel widget, when it has one). The C# gets the cells' sprites by cell index 0..8 (init,
-- and again when the wheels have stopped); a joker result then plays on one wheel (play_joker).
Slot2Disk = {}

require "ZENROTOR.panel.ui_component.UiSlotColumnDisk"

local CELLS, SYMBOLS = 9, 10
local SPRITE_FMT = "slot2_pic_%d"
local disk = nil
local sprites = {}
local driven = false
local joker = nil

local function fill(dic)
    for i = 1, CELLS do
        if sprites[i] then dic:set_Item(i - 1, sprites[i]) end
    end
end

function Slot2Disk.init(disk_go, center_sprite_dic)
    local reels = {}
    for i = 1, CELLS do
        sprites[i] = UiSlotColumnDisk.find_sprite(disk_go, "Cell" .. i) or false
        reels[i] = { sprites = { sprites[i] }, widgets = { UiSlotColumnDisk.find_reel_widget(disk_go, "Cell" .. i, i, SYMBOLS) or false } }
    end
    fill(center_sprite_dic)
    disk = UiSlotColumnDisk.new(reels, SYMBOLS, SPRITE_FMT)
    driven = UiSlotColumnDisk.attach_driver(disk_go, "Slot2Disk")
end

local function update_joker()
    if joker == nil then return end
    joker.frames = joker.frames - 1
    if joker.frames > 0 then return end
    local j = joker
    joker = nil
    local sprite = sprites[j.order]
    if sprite then sprite.spriteName = string.format(SPRITE_FMT, j.pic_id) end
    j.on_finish()
end

function Slot2Disk.New(cls, behaviour, args)
    local entity = { name = "Slot2Disk" }
    function entity.Update(self)
        if disk ~= nil then disk.update() end
        update_joker()
    end
    return entity
end

function Slot2Disk.play(on_all_played, on_any_played, quick_spin)
    disk.play(quick_spin, function(order) on_any_played(order) end, function() on_all_played() end)
    if not driven then disk.finish() end
end

-- result: the nine symbol ids, cell by cell; center_sprite_dic gets the cells' sprites back
function Slot2Disk.stop(on_all_stopped, on_any_stopped, result, center_sprite_dic)
    local results = {}
    for i = 1, CELLS do results[i] = { (i - 1) < result.Length and result[i - 1] or 1 } end
    disk.stop(results, function(order) on_any_stopped(order) end, function()
        fill(center_sprite_dic)
        on_all_stopped(center_sprite_dic)
    end)
    if not driven then disk.finish() end
end

-- the joker lands on cell order (1..9, or 0..8), shows pic_id, then on_finish
function Slot2Disk.play_joker(order, pic_id, on_finish)
    local cell = math.floor(tonumber(order) or 1)
    if cell < 1 then cell = cell + 1 end
    if cell > CELLS then cell = CELLS end
    joker = { order = cell, pic_id = pic_id, frames = driven and 15 or 0, on_finish = function() on_finish() end }
    if not driven then update_joker() end
end

return Slot2Disk
