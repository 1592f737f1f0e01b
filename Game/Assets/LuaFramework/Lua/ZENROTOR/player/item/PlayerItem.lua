-- PlayerItem: which backpack items the player can use (Game.Project.Data.ItemDetail.Useable asks here).
PlayerItem = {}

local ItemType = Game.Project.Definition.ItemType
-- boxes and gift bags are opened, game tickets start a game, titles are worn
local usable = {
    [ItemType.Box] = true,
    [ItemType.Bag] = true,
    [ItemType.Slot1Ticket] = true,
    [ItemType.Slot2Ticket] = true,
    [ItemType.Slot3Ticket] = true,
    [ItemType.Title] = true,
}

function PlayerItem.is_usable(item_type)
    return usable[tonumber(item_type)] == true
end

return PlayerItem
