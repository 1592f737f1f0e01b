-- ThemePlayerProfile: the profile while Lua runs (SubScenePlayerInfo shows and hides it). Show loads
-- panel_profile under the global centre anchor with three tabs: the player's info (PlayerData.Info), the
-- statistics of each game and the titles (asked for with TitleSystemRequest and listed by the C#
-- GridItemPersonalInfoTitle, where putting one in use goes out too; the answers come back as Info's RefreshTitle). ViewPlayer shows another player's info and
-- statistics on the same panel over the screen shown (a ranking row opens it). Both ask with PlayerInfoServerCmd
-- VIEW_PLAYER_INFO; the answer (info JSON, statistics JSON) comes as Info's ReplyBattleRecord event.
ThemePlayerProfile = {}

local json = require "ZENROTOR.core.json"
require "ZENROTOR.managers.LuaPanelMgr"

local PANEL = "panel_profile"
local CENTER = 8 -- UIAnchor.Side.Center
local VIEW_PLAYER_INFO = 3
local REPLY_PROFILE, REFRESH_TITLE = 2, 10 -- InfoEventType.ReplyBattleRecord, RefreshTitle
local TITLE_LIST = 1 -- TitleSystemRequest: the titles earned
local ROWS = 6

-- the statistics shown for each game: (key of the statistics JSON, string id of its title), as PanelProfile has them
local STATS = {
    mj = { { "RoundTotal", 1301 }, { "WinRoundTotal", 1302 }, { "DrawRoundTotal", 1303 }, { "LoseRoundTotal", 1304 },
        { "SelfPickCount", 1307 }, { "WinCount", 1311 } },
    slot1 = { { "Spin", 1331 }, { "BestGold", 1332 }, { "FreeSpin", 1339 } },
    slot2 = { { "Spin", 1351 }, { "BestGold", 1352 }, { "Fruit", 1367 } },
    derby = { { "Round", 1313 }, { "Win", 1314 }, { "BestGold", 1305 } },
}
local GAMES = { "mj", "slot1", "slot2", "derby" }

local panelGo = nil
local wanted = nil   -- the uid to show once the panel is there (own or another player's)
local mode = nil     -- "self" or "other"
local viewing = nil  -- the uid shown
local stats = {}
local statGame = "mj"

local function info() return Game.Project.PlayerData.Instance.Info end
local function str(id) return Game.Common.DefString.GetString(id) end
local function node(path) return panelGo.transform:Find(path) end
local function set_text(path, text) node(path).gameObject:GetComponent("UILabel").text = tostring(text) end
local function show(path, on) node(path).gameObject:SetActive(on) end
local function on_click(path, fn) UIEventListener.Get(node(path).gameObject).onClick = fn end
local function titles() return node("Titles").gameObject:GetComponent("GridItemPersonalInfoTitle") end

local function fill_stats()
    local data = stats[statGame] or {}
    local rows = STATS[statGame]
    for i = 1, ROWS do
        local row = rows[i]
        show("Statistics/Rows/Row" .. i, row ~= nil)
        if row ~= nil then
            set_text("Statistics/Rows/Row" .. i .. "/Title", str(row[2]))
            set_text("Statistics/Rows/Row" .. i .. "/Value", data[row[1]] or 0)
        end
    end
end

local function open_tab(name)
    show("Personal", name == "Personal")
    show("Statistics", name == "Statistics")
    if name == "Titles" then
        show("Titles", true)
        titles():Show()
        Game.RpcImplement.RpcSender.TitleSystemRequest(TITLE_LIST, 0)
    else
        show("Titles", false)
    end
    if name == "Statistics" then fill_stats() end
end

local function fill_own()
    local i = info()
    set_text("Personal/Nickname", i.Nickname)
    set_text("Personal/Level", i.Level)
    set_text("Personal/Experience", string.format("%d / %d", i.Experience, i.NextExperience))
    set_text("Personal/Gold", i:GetMoneyString(i.Gold))
    set_text("Personal/Bonus", string.format("%.0f", i.Bonus))
    set_text("Personal/Vip", i.VipRank)
    set_text("Personal/Title", i.Title or "")
end

local function on_profile(evt)
    if panelGo == nil then return end
    local p = evt.paramsList
    local player = json.decode(p[0])
    if player["23"] ~= viewing then return end
    stats = p.Length > 1 and json.decode(p[1]) or {}
    if mode == "other" then
        set_text("Personal/Nickname", player["1"] or "")
        set_text("Personal/Level", player["2"] or 0)
        set_text("Personal/Experience", player["3"] or 0)
        set_text("Personal/Gold", player.gold or 0)
        set_text("Personal/Bonus", "")
        set_text("Personal/Vip", player["5"] or 0)
        set_text("Personal/Title", player["8"] or "")
    end
    fill_stats()
end

local function on_titles()
    if panelGo == nil then return end
    if mode == "self" then fill_own() end
    if node("Titles").gameObject.activeSelf then titles():RefreshTitle() end
end

local listening = false
local function listen(on)
    if listening == on then return end
    listening = on
    local event = info().Event
    if on then
        event:AddListener(REPLY_PROFILE, on_profile)
        event:AddListener(REFRESH_TITLE, on_titles)
    else
        event:RemoveListener(REPLY_PROFILE, on_profile)
        event:RemoveListener(REFRESH_TITLE, on_titles)
    end
end

local function close()
    if mode == "self" then
        Game.Core.Scene.SceneManager.Instance.CurScene:CloseCurSubScene()
    else
        ThemePlayerProfile.HidePlayer()
    end
end

local function bind()
    on_click("BtnPersonal", function() open_tab("Personal") end)
    on_click("BtnStatistics", function() open_tab("Statistics") end)
    on_click("BtnTitles", function() open_tab("Titles") end)
    on_click("BtnClose", close)
    for _, g in ipairs(GAMES) do
        on_click("Statistics/Games/" .. g, function()
            statGame = g
            fill_stats()
        end)
    end
end

local function open(uid)
    viewing = uid
    panelGo:SetActive(true)
    listen(true)
    stats = {}
    statGame = "mj"
    show("BtnTitles", mode == "self")
    open_tab("Personal")
    if mode == "self" then
        fill_own()
    else
        for _, f in ipairs({ "Nickname", "Level", "Experience", "Gold", "Bonus", "Vip", "Title" }) do set_text("Personal/" .. f, "") end
    end
    Game.RpcImplement.RpcSender.PlayerInfoServerCmd(VIEW_PLAYER_INFO, {}, { uid })
end

local function load(uid, m)
    mode = m
    wanted = uid
    if panelGo ~= nil then
        open(uid)
        return
    end
    LuaPanelMgr.LoadPanel(PANEL, Game.Core.Scene.SceneGlobal.Instance:GetAnchor(CENTER), nil, nil, function(go)
        panelGo = go
        bind()
        if wanted ~= nil then open(wanted) else go:SetActive(false) end
    end)
end

function ThemePlayerProfile.Show()
    load(info().PlayerUid, "self")
    return true
end

function ThemePlayerProfile.Hide()
    if mode == "self" then ThemePlayerProfile.HidePlayer() end
end

-- another player's info and statistics over the screen shown
function ThemePlayerProfile.ViewPlayer(uid)
    load(uid, "other")
end

function ThemePlayerProfile.HidePlayer()
    wanted = nil
    if panelGo ~= nil and panelGo.activeSelf then
        listen(false)
        panelGo:SetActive(false)
    end
end

return ThemePlayerProfile
