-- AutoSpinPanel: the auto-spin panel of the slot play panels (UiSlot1AutoSpin, UiSlot2AutoSpin). The player
-- picks how many spins run by themselves (buttons Count<n> of the panel object, CountMax for endless), quick
-- spin (Quick) and closes it (Close); opened while they run, it stops them (the count goes to 0). After each spin
-- the count goes down; a special result (a jackpot or a big win) stops the auto spins, and the award show then
-- waits for the player (is_special_stop).
local AutoSpinPanel = {}

local COUNTS = { 10, 20, 50, 100 }
local ENDLESS = 9999

function AutoSpinPanel.new(special_cases, big_win_rate)
    local self = { count = 0, quick = false, special_stop = false, panel = nil, on_close = nil }

    local function bind(path, fn)
        if self.panel == nil then return end
        local t = self.panel.transform:Find(path)
        if t == nil then return end
        UIEventListener.Get(t.gameObject).onClick = fn
    end

    local function close()
        self.hide()
        local cb = self.on_close
        self.on_close = nil
        if cb ~= nil then cb() end
    end

    function self.init(panel)
        self.panel = panel
        self.count, self.quick, self.special_stop = 0, false, false
        for _, n in ipairs(COUNTS) do
            bind("Count" .. n, function() self.count = n; self.special_stop = false; close() end)
        end
        bind("CountMax", function() self.count = ENDLESS; self.special_stop = false; close() end)
        bind("Quick", function() self.quick = not self.quick end)
        bind("Close", function() close() end)
        if panel ~= nil then panel:SetActive(false) end
    end

    function self.show(on_close)
        self.on_close = on_close
        if self.count > 0 then
            self.count = 0
            close()
            return
        end
        if self.panel ~= nil then self.panel:SetActive(true) end
    end

    function self.hide()
        if self.panel ~= nil then self.panel:SetActive(false) end
    end

    function self.get_auto_spin_count()
        return self.count
    end

    function self.is_quick_spin()
        return self.quick
    end

    -- count >= 0 sets the count; -1 reports a finished spin with its reward case and win rate (win / bet)
    function self.refresh_auto_spin_count(count, reward_case, win_rate)
        count = tonumber(count) or 0
        if count >= 0 then
            self.count = count
            if count > 0 then self.special_stop = false end
            return self.count
        end
        local special = special_cases[tonumber(reward_case)] or (tonumber(win_rate) or 0) >= big_win_rate
        self.special_stop = special and self.count > 0
        if self.special_stop then self.count = 0 end
        return self.count
    end

    function self.is_special_stop()
        return self.special_stop
    end

    return self
end

return AutoSpinPanel
