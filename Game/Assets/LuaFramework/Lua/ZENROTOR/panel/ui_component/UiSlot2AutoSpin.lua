-- UiSlot2AutoSpin: the auto-spin panel of slot2 (PanelSlot2Play), see AutoSpinPanel.
local AutoSpinPanel = require "ZENROTOR.panel.ui_component.AutoSpinPanel"

-- slot2 stops its auto spins on the fruit rewards and the jackpots (Slot2Data.RewardCase 8-12), or a win of
-- 50 times the bet or more
UiSlot2AutoSpin = AutoSpinPanel.new({ [8] = true, [9] = true, [10] = true, [11] = true, [12] = true }, 50)

return UiSlot2AutoSpin
