/*
 * Event type that carries an arbitrary array of arguments from whoever raises it to its handlers.
 */
using Game.Core.Extension;
using Game.Core.Event;
using Game.Project.Data;
using Game.Project.Manager;
using TitanUtil;

namespace Game.Gui.Panel
{
    public sealed class PanelItemEvent : EventBase
    {
        public PanelItemEvent() { }
        public PanelItemEvent(params object[] list)
        {
            // The parameterless constructor leaves paramsList null.
            paramsList = list;
        }

        public object[] paramsList
        {
            get;
            private set;
        }
    }
}
