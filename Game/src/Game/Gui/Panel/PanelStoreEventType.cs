/*
 * Holds one int event constant, CLICK_BUTTON, set to 1.
 */
namespace Game.Gui.Panel
{
    public static class PanelStoreEventType
    {
        /// <summary>
        /// 按下按鈕
        /// </summary>
        public const int CLICK_BUTTON = 1;
    }
}
