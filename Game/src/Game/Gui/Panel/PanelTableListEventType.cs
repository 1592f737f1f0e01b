/*
 * Holds a single int event constant, NONE, whose value is 0.
 */
namespace Game.Gui.Panel
{
    public static class PanelTableListEventType
    {
        public const int NONE = 0;
    }
}
