/*
 * Event carrying an optional array of arguments in paramsList; the parameterless form leaves
 * paramsList null.
 */
using Game.Core.Event;

namespace Game.Gui.Panel
{
    /// <summary>
    /// PanelTableList Event with sender.
    /// </summary>
    public sealed class PanelTableListEvent : EventBase
    {
        public PanelTableListEvent()
        { }

        public PanelTableListEvent(params object[] list)
        {
            paramsList = list;
        }

        public object[] paramsList{ get; private set; }
    }
}
