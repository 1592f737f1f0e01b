-- PlayerScene: the player's game platform (Game.Project.Player.GamePlatform.PlayerGamePlatform keeps it here)
-- and the moves between the platform lobby, a game's lobby and its table.
PlayerScene = {}

local json = require "ZENROTOR.core.json"

local LOBBY = 1
local nowPlatform = LOBBY
local isPlayGame = 0

local function platform_row(id)
    if not LuaDesignMgr.is_ready() then LuaDesignMgr.load_all_design() end
    return LuaDesignMgr.get_row("GamePlatform", id)
end

local function switch_scene(name)
    Game.Core.Scene.SceneManager.Instance:SwitchScene(name)
end

-- Game.Core.Scene.SceneRpcCmd.GamePlatformSwitchingReq
local SWITCHING_REQ = 36

-- The machines of a slot game live on the server: it is told which game the player moves to, and a
-- game's lobby (SceneSlot1Lobby/SceneSlot2Lobby) waits for the player's reserved machine and the first
-- page of the machine list.
local function tell_server(to, from)
    if to.machine or (from ~= nil and from.machine) then
        Game.RpcImplement.RpcSender.SendSceneServerCmd(SWITCHING_REQ, { to.id }, {})
    end
end

local function ask_machines(row)
    if row.machine then
        Game.RpcImplement.RpcSender.MachineReserveData()
        Game.RpcImplement.RpcSender.MachineDataList(1)
    end
end

function PlayerScene.get_now_platform()
    return nowPlatform
end

function PlayerScene.set_now_platform(platform)
    nowPlatform = tonumber(platform) or LOBBY
end

function PlayerScene.get_is_play_game()
    return isPlayGame
end

function PlayerScene.set_is_play_game(value)
    isPlayGame = tonumber(value) or 0
end

-- Goes to the lobby of game_platform (the platform lobby for 1); an unknown platform changes nothing.
function PlayerScene.switch_game_platform(game_platform)
    local row = platform_row(tonumber(game_platform))
    if row == nil then
        logger.error("switch_game_platform: no platform %s", tostring(game_platform))
        return false
    end
    tell_server(row, platform_row(nowPlatform))
    nowPlatform = row.id
    isPlayGame = 0
    switch_scene(row.lobby_scene)
    ask_machines(row)
    return true
end

-- Sits down at a machine of the current game: sign_in_type 2 lets the server pick one, any other type
-- signs in to machine_no. The sign-in reply takes the player to the table (SceneSlot1Lobby/SceneSlot2Lobby).
function PlayerScene.enter_game(params)
    local p = type(params) == "string" and json.decode(params) or {}
    local row = platform_row(nowPlatform)
    if row == nil or not row.machine then
        if row and row.play_scene then
            isPlayGame = 1
            switch_scene(row.play_scene)
            return true
        end
        return false
    end
    if tonumber(p.sign_in_type) == 2 then
        Game.RpcImplement.RpcSender.MachineAutoSignIn()
    else
        Game.RpcImplement.RpcSender.MachineSignIn(tonumber(p.machine_no) or 0)
    end
    isPlayGame = 1
    return true
end

-- Leaves the table for the game's lobby (a machine is signed out, kept when reserve is true); from a
-- game's lobby (or with no table) back to the platform lobby.
function PlayerScene.leave_game(params)
    local p = type(params) == "string" and json.decode(params) or {}
    local row = platform_row(nowPlatform)
    if row ~= nil and row.machine and isPlayGame == 1 then
        Game.RpcImplement.RpcSender.MachineSignOut(p.reserve == true)
        isPlayGame = 0
        switch_scene(row.lobby_scene)
        ask_machines(row)
        return true
    end
    if row ~= nil and isPlayGame == 1 and row.play_scene then
        isPlayGame = 0
        switch_scene(row.lobby_scene)
        return true
    end
    return PlayerScene.switch_game_platform(LOBBY)
end

-- The jackpot now shown for a game platform (the room has no jackpot of its own here).
function PlayerScene.get_room_jp(platform_id, room_id)
    local info = Game.Project.PlayerData.Instance.GamePlatform:GetPlatformInfo(platform_id)
    if info == nil then return 0 end
    return info.jp
end

return PlayerScene
