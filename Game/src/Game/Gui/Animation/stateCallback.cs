/*
 * Declares a delegate type that takes no arguments and returns nothing.
 */
namespace Game.Gui.Animation
{
    public delegate void stateCallback();
}
