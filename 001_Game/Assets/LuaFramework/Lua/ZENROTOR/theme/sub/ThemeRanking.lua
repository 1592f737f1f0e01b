-- ThemeRanking: the ranking of the lobbies while Lua runs (SubSceneRanking shows and hides it; PanelRanking
-- leaves its views to it). Show loads panel_ranking once under the global centre anchor, then opens the view
-- asked for (PanelRanking.RankingObj: 2 a rank list, 4 the reward list, else the top page; the views read
-- PlayerRanking.Game themselves); Hide puts the panel away.
ThemeRanking = {}

local PANEL = "panel_ranking"
local CENTER = 8 -- UIAnchor.Side.Center
local RANK_LIST, REWARD_LIST, TOP_PAGE = 2, 4, 3

local panelGo = nil
local loading = false
local wanted = nil

local function open(ranking_obj)
    panelGo:SetActive(true)
    local panel = panelGo:GetComponent("PanelRanking")
    if panel == nil then return end
    if ranking_obj == RANK_LIST then
        panel:OpenRankList(1)
    elseif ranking_obj == REWARD_LIST then
        panel:OpenRewardList(1)
    else
        panel:OpenRankTopPage()
    end
end

function ThemeRanking.Show(ranking_obj, game)
    wanted = tonumber(ranking_obj) or TOP_PAGE
    if panelGo ~= nil then
        open(wanted)
        return true
    end
    if loading then return true end
    loading = true
    local anchor = Game.Core.Scene.SceneGlobal.Instance:GetAnchor(CENTER)
    Game.Core.Gui.Panel.PanelManager.Instance:LoadPanelAndActive(PANEL, anchor.transform,
        function(name, go, exception, args)
            loading = false
            if go == nil then
                logger.error("ThemeRanking: %s not loaded: %s", PANEL, tostring(exception))
                return
            end
            panelGo = go
            if wanted ~= nil then open(wanted) else go:SetActive(false) end
        end)
    return true
end

function ThemeRanking.Hide()
    wanted = nil
    if panelGo ~= nil then panelGo:SetActive(false) end
end

return ThemeRanking
