/*
 * Holds a single int event constant whose value is 1.
 */
namespace Game.Gui.Panel
{
    public static class PanelNamingEventType
    {
        // 按下確定按鈕
        public const int CLICK_CONFIRM_BUTTON = 1;
    }
}
