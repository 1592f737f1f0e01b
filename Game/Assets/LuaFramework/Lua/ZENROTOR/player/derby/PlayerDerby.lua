-- PlayerDerby: the derby's Lua state: the racecourse the race is run on (SceneDerbyPlay loads
-- <RACECOURSEROOT>/<name>/<name>), the bet panel background ("atlas,sprite"; "" keeps the panel's own) and the
-- award records the server sends (DerbyClientCmd).
PlayerDerby = {}

local json = require "ZENROTOR.core.json"

local racecourseName = "c01"
local betBg = ""
local awardRecords = {}

function PlayerDerby.get_racecourse_name()
    return racecourseName
end

function PlayerDerby.get_bet_bg_name()
    return betBg
end

function PlayerDerby.set_derby_award_record_data(json_string)
    local data = json.decode(json_string)
    if type(data) ~= "table" then return false end
    awardRecords = data
    return true
end

function PlayerDerby.get_derby_award_record_data()
    return awardRecords
end

return PlayerDerby
