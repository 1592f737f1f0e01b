/*
 * Event payload for the naming panel that carries one optional object, readable through Value and
 * null when built with the parameterless constructor.
 */
namespace Game.Gui.Panel
{
    using Game.Core.Event;

    public sealed class PanelNamingEvent : EventBase
    {
        object _value;
                
        public PanelNamingEvent()
        {            
        }

        public PanelNamingEvent(object value)
        {
            this._value = value;
        }
        
        public object Value
        {
            get
            {
                return this._value;
            }
        }
    }
}
