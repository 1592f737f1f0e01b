/*
 * Event holding one optional payload, read back through Value; the parameterless constructor
 * leaves it null.
 */
using Game.Core.Event;

namespace Game.Gui.Panel
{
    public sealed class PanelRacingEvent:EventBase
    {
        private object _value;

        public PanelRacingEvent() { }

        public PanelRacingEvent(object value)
        {
            this._value = value;
        }

        public object Value
        {
            get { return this._value; }
        }

    }
}
