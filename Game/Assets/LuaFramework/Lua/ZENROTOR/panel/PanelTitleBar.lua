-- PanelTitleBar: the Lua table bound to panel_title_bar. While Lua runs, the C# PanelTitleBar hands its Show and
-- Hide here: Show puts the player's name, gold and VIP rank on the bar and shows the buttons of the current game
-- (home outside the platform lobby, the machine buttons in the slot lobbies, phone verification until the phone is
-- verified, the offer button while a lucky deposit or a prepaid promotion is on, as the C# bar's lucky deposit
-- button); the buttons' clicks run the C# PanelTitleBar's handlers (their UIButton.onClick). The gold and the offer
-- follow the player's while the bar shows, and its marquee, chat ticker and big-win banner run (Hide stops them).
-- A new title's popup asking for the title menu opens the profile.
-- SceneGlobal waits until IsReady answers true, which is after the panel's first Start.
PanelTitleBar = {}

local LOBBY, SLOT1, SLOT2 = 1, 3, 4
-- LuckyDeposit.ShowType
local LUCKY_DEPOSIT, PREPAID_PROMOTION = 1, 2

-- a lucky deposit with its id, or a prepaid promotion the player may still buy
local function offer_on()
    local lucky = Game.Project.LuckyDeposit.Instance
    if lucky.NowType == LUCKY_DEPOSIT then return lucky.Id ~= 0 end
    if lucky.NowType == PREPAID_PROMOTION then
        return Game.Project.PlayerData.Instance.PrepaidPromotion:CheckShowPrepaidPromotion(false)
    end
    return false
end

local TITLE_MENU = 12 -- InfoEventType.TitleMenu

function PanelTitleBar.New(cls, behaviour, args)
    local self = { name = "PanelTitleBar", behaviour = behaviour, ready = false, gold = nil }
    local root = behaviour.transform

    local function part(path, type)
        return root:Find(path).gameObject:GetComponent(type)
    end

    local function set_text(path, text)
        root:Find(path).gameObject:GetComponent("UILabel").text = text
    end

    local function refresh()
        local info = Game.Project.PlayerData.Instance.Info
        self.gold = info.Gold
        set_text("Nickname", info.Nickname)
        set_text("Money", info:GetMoneyString(info.Gold))
        set_text("Vip", tostring(info.VipRank))
        root:Find("BtnLuckyDeposit").gameObject:SetActive(offer_on())
    end

    -- a new title's popup asks for the title menu: the profile, as the player-info button opens it
    local function open_title_menu()
        Game.Core.Scene.SceneManager.Instance.CurScene:CheckQueueAndSwitchSubScene("playerinfo", false)
    end

    function self.Start(this)
        self.ready = true
        Game.Project.PlayerData.Instance.Info.Event:AddListener(TITLE_MENU, open_title_menu)
    end
    function self.IsReady() return self.ready end

    local function follow()
        local lucky = Game.Project.LuckyDeposit.Instance
        local offer = lucky.NowType .. ":" .. lucky.Id
        if self.gold ~= Game.Project.PlayerData.Instance.Info.Gold or self.offer ~= offer then
            self.offer = offer
            refresh()
        end
    end

    -- while the player logs in again the configs are loaded anew (the offer can't be asked for a few frames): a
    -- failed frame is tried again on the next, as an error would unhook Update for good
    function self.Update()
        if not pcall(follow) then self.gold = nil end
    end

    function self.Show(finishCb)
        local platform = PlayerScene.get_now_platform()
        local slot = platform == SLOT1 or platform == SLOT2
        root:Find("BtnHome").gameObject:SetActive(platform ~= LOBBY)
        root:Find("BtnMachineInfo").gameObject:SetActive(slot)
        root:Find("BtnBigWinList").gameObject:SetActive(slot)
        root:Find("BtnPhoneIdentify").gameObject:SetActive(not com.telveza.mars.TelephoneVerifyPlatform.Instance():IsBind())
        behaviour.gameObject:SetActive(true)
        part("Marquee", "UiMarquee"):Show()
        part("Chat", "UiChatMessage"):Show()
        part("lobby_pop_congrats", "UiLobbyCertificate"):Show()
        refresh()
        if finishCb ~= nil then finishCb() end
    end

    function self.Hide(finishCb)
        part("Marquee", "UiMarquee"):Hide()
        part("Chat", "UiChatMessage"):Hide()
        part("lobby_pop_congrats", "UiLobbyCertificate"):Hide()
        behaviour.gameObject:SetActive(false)
        if finishCb ~= nil then finishCb() end
    end

    return self
end

return PanelTitleBar
