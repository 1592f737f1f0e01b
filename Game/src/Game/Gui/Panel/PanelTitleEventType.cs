/*
 * Declares one int event number, NONE, equal to 0.
 */
namespace Game.Gui.Panel
{
    public static class PanelTitleEventType
    {
        public const int NONE = 0;
    }
}
