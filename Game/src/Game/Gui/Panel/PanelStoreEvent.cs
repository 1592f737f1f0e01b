/*
 * Event carrying one arbitrary object payload, set only through the constructor and read back
 * through Value; the parameterless form leaves it null.
 */
using Game.Core.Event;

namespace Game.Gui.Panel
{
    /// <summary>
    /// PanelStore Event with value.
    /// </summary>
    public sealed class PanelStoreEvent : EventBase
    {
        private object _value;

        public PanelStoreEvent() { }
        public PanelStoreEvent(object value)
        {
            _value = value;
        }


        public object Value
        {
            get { return _value; }
        }

    }
}
