-- ThemeRanking: the ranking of the lobbies while Lua runs (SubSceneRanking shows and hides it; the C# views of
-- PanelRanking stand down under Lua). Show loads panel_ranking once under the global centre anchor and opens the
-- view asked for (PanelRanking.RankingObj: 1 the game lobby's popup, 2 a rank list, else the top page) for the
-- game of PlayerRanking.Game. The requests go out as RankingServerCmd; the C# PlayerRanking keeps each answer
-- and raises its event, whose JSON the views show. A row of a list opens that player's profile.
ThemeRanking = {}

local json = require "ZENROTOR.core.json"
require "ZENROTOR.managers.LuaPanelMgr"

local PANEL = "panel_ranking"
local CENTER = 8 -- UIAnchor.Side.Center
local POPUP, RANK_LIST, TOP_PAGE = 1, 2, 3
local TOP_REPLY, BY_GAME_REPLY, RANK_DATA_REPLY, POPUP_BY_UID_REPLY = 1, 2, 3, 5 -- RankingEventType of the replies
local GET_TOP, GET_BY_GAME, GET_RANK_DATA, GET_POPUP_BY_UID = 1, 3, 5, 9
local ROWS = 10
local S_NOT_RANKED, S_NEXT_SCORE, S_RANK = 3415, 3422, 3427
local S_RANK_TITLE, S_NAME_TITLE, S_SCORE_TITLE, S_RANK_LIST_BTN = 3416, 3417, 3418, 3419

local panelGo = nil
local wanted = nil
local view = nil     -- "top", "list" or "popup"
local tab = 1        -- the game's ranking type shown (1..3)
local topJson = nil
local uids = {}      -- ranking uid shown -> its list JSON

local function ranking() return Game.Project.PlayerData.Instance.PlayerRanking end
local function game() return Game.Project.Player.PlayerRanking.Game end
local function str(id) return Game.Common.DefString.GetString(id) end
local function node(path) return panelGo.transform:Find(path) end
local function set_text(path, text) node(path).gameObject:GetComponent("UILabel").text = text end
local function show(path, on) node(path).gameObject:SetActive(on) end
local function on_click(path, fn) UIEventListener.Get(node(path).gameObject).onClick = fn end

local function fmt(format, value) return (string.gsub(format, "{0}", tostring(value))) end
local function score_text(rankingType, score)
    return fmt(Game.Gui.Panel.PanelRanking.GetCountingStringFormatByRankingType(rankingType), score)
end
local function ranking_type() return ranking():GetRankingTypeByGame(game(), tab - 1) end

local function request(cmd, args)
    local parts = {}
    for k, v in pairs(args or {}) do parts[#parts + 1] = string.format('"%s":"%s"', k, tostring(v)) end
    Game.RpcImplement.RpcSender.RankingServerCmd(cmd, "{" .. table.concat(parts, ",") .. "}")
end

local function open_view(name)
    view = name
    show("TopPage", name == "top")
    show("RankList", name == "list")
    show("Popup", name == "popup")
    set_text("Message", "")
end

-- the ranking types' names of the game on the tabs of a list
local function set_type_tabs(root)
    local names = ranking():GetRankingNameIdByGame(game())
    for i = 1, 3 do
        set_text(root .. "/Types/Type" .. i .. "/Label", names.Count >= i and str(names[i - 1]) or "")
    end
end

-- the top page: the king of each of the game's ranking types
local function fill_top()
    local top = topJson and topJson.top or {}
    local names = ranking():GetRankingNameIdByGame(game())
    for i = 1, 3 do
        local t = ranking():GetRankingTypeByGame(game(), i - 1)
        local king = top[tostring(t)]
        local path = "TopPage/Kings/King" .. i
        set_text(path .. "/Title", names.Count >= i and str(names[i - 1]) or "")
        set_text(path .. "/Name", king and king.Name or "")
        set_text(path .. "/Score", king and score_text(t, king.Score) or "")
    end
end

-- a list's rows and the player's own rank, from the answer's JSON
local function fill_rows(root, data, rows)
    local list = data and data.list or {}
    local t = ranking_type()
    for i = 1, rows do
        local entry = list[i]
        local path = root .. "/Rows/Row" .. i
        show(path, entry ~= nil)
        if entry ~= nil then
            set_text(path .. "/Rank", tostring(entry.Rank))
            set_text(path .. "/Name", entry.Name)
            set_text(path .. "/Score", score_text(t, entry.Score))
            on_click(path, function() ThemePlayerProfile.ViewPlayer(entry.PlayerUid) end)
        end
    end
    local rank = data and data.rank or 0
    local score = data and data.score or 0
    set_text(root .. "/Mine/Name", Game.Project.PlayerData.Instance.Info.Nickname)
    set_text(root .. "/Mine/Rank", rank > 0 and fmt(str(S_RANK), rank) or str(S_NOT_RANKED))
    set_text(root .. "/Mine/Score", score_text(t, score))
    local next = rank > 1 and math.max(data.next_score - score, 1) or " ---- "
    set_text(root .. "/Mine/Next", fmt(str(S_NEXT_SCORE), next))
    if data and data.code ~= 0 then set_text("Message", str(S_NOT_RANKED)) end
end

local function fill_list()
    local uid = ranking():GetLatestRankingUid(ranking_type())
    set_type_tabs(view == "popup" and "Popup" or "RankList")
    fill_rows(view == "popup" and "Popup" or "RankList", uids[uid], view == "popup" and 5 or ROWS)
end

-- the ranking type of a tab: its latest ranking's list, asked for once
local function select_tab(i)
    tab = i
    local uid = ranking():GetLatestRankingUid(ranking_type())
    if uid == "" then
        uids[uid] = nil
        fill_list()
    elseif ranking():IsNeedGetRankDataFromServer(uid) or uids[uid] == nil then
        request(view == "popup" and GET_POPUP_BY_UID or GET_RANK_DATA, { ranking_uid = uid })
    else
        fill_list()
    end
end

local function on_reply(cmd, evt)
    if panelGo == nil then return end
    local p = evt.paramsList
    if cmd == TOP_REPLY then
        topJson = json.decode(p[1])
        fill_top()
    elseif cmd == BY_GAME_REPLY then
        if view == "list" or view == "popup" then select_tab(tab) end
    else
        uids[p[1]] = json.decode(p[2])
        fill_list()
    end
end

local handlers = {}
for _, cmd in ipairs({ TOP_REPLY, BY_GAME_REPLY, RANK_DATA_REPLY, POPUP_BY_UID_REPLY }) do
    handlers[cmd] = function(evt) on_reply(cmd, evt) end
end

local listening = false
local function listen(on)
    if listening == on then return end
    listening = on
    local event = ranking().Event
    for cmd, fn in pairs(handlers) do
        if on then event:AddListener(cmd, fn) else event:RemoveListener(cmd, fn) end
    end
end

local function open_list(name)
    open_view(name)
    uids = {}
    tab = 1
    request(GET_BY_GAME, { game_type = game(), ranking_type = ranking():GetFirstRankingTypeByGame(game()) })
end

local function select_game(g)
    Game.Project.Player.PlayerRanking.Game = g
    fill_top()
end

local function close()
    Game.Core.Scene.SceneManager.Instance.CurScene:CloseCurSubScene()
end

local function bind()
    set_text("TopPage/BtnRankList/Label", str(S_RANK_LIST_BTN))
    for _, root in ipairs({ "RankList", "Popup" }) do
        set_text(root .. "/Header/Rank", str(S_RANK_TITLE))
        set_text(root .. "/Header/Name", str(S_NAME_TITLE))
        set_text(root .. "/Header/Score", str(S_SCORE_TITLE))
        for i = 1, 3 do on_click(root .. "/Types/Type" .. i, function() select_tab(i) end) end
    end
    for g = 1, ranking():GetGameTypeCount() do
        on_click("TopPage/Games/Game" .. g, function() select_game(g) end)
    end
    on_click("TopPage/BtnRankList", function() open_list("list") end)
    on_click("TopPage/BtnClose", close)
    on_click("RankList/BtnBack", function()
        open_view("top")
        fill_top()
    end)
    on_click("Popup/BtnClose", close)
end

local function open(ranking_obj)
    panelGo:SetActive(true)
    listen(true)
    if game() < 1 then Game.Project.Player.PlayerRanking.Game = 1 end
    if ranking_obj == RANK_LIST then
        open_list("list")
    elseif ranking_obj == POPUP then
        open_list("popup")
    else
        open_view("top")
        fill_top()
        request(GET_TOP)
    end
end

function ThemeRanking.Show(ranking_obj, game_type)
    wanted = tonumber(ranking_obj) or TOP_PAGE
    if panelGo ~= nil then
        open(wanted)
        return true
    end
    LuaPanelMgr.LoadPanel(PANEL, Game.Core.Scene.SceneGlobal.Instance:GetAnchor(CENTER), nil, nil, function(go)
        panelGo = go
        bind()
        if wanted ~= nil then open(wanted) else go:SetActive(false) end
    end)
    return true
end

function ThemeRanking.Hide()
    wanted = nil
    if panelGo ~= nil then
        listen(false)
        panelGo:SetActive(false)
    end
    if ThemePlayerProfile ~= nil then ThemePlayerProfile.HidePlayer() end
end

require "ZENROTOR.theme.sub.ThemePlayerProfile"

return ThemeRanking
