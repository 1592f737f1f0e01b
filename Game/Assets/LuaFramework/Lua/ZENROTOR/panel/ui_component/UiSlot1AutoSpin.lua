-- UiSlot1AutoSpin: the auto-spin panel of slot1 (PanelSlot1Play), see AutoSpinPanel.
local AutoSpinPanel = require "ZENROTOR.panel.ui_component.AutoSpinPanel"

-- slot1 stops its auto spins on a win of 50 times the bet or more
UiSlot1AutoSpin = AutoSpinPanel.new({}, 50)

return UiSlot1AutoSpin
