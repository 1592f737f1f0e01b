/*
 * Declares one int event constant, NONE, whose value is 0.
 */
namespace Game.Gui.Panel
{
    public static class PanelItemEventType
    {
        public const int NONE = 0;
    }
}
