/*
 * Holds one int event constant, CHANGE_HINT, with the value 273.
 */
namespace Game.Gui.Panel
{
    public static class PanelTransitionsEventType
    {
        public const int CHANGE_HINT = 273;
    }
}
