/*
 * Declares one int event number, equal to 1, for this panel.
 */
namespace Game.Gui.Panel
{
    public static class PanelRacingEventType
    {
        // 按下重新連線按鈕
        public const int CLICK_RECONNECT_BUTTON = 1;
    }
}
