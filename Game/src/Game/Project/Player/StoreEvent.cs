/*
 * Event type for the store dispatcher, carrying free-form parameters in paramsList.
 */
using Game.Core.Event;
namespace Game.Project.Player
{
    public class StoreEvent : EventBase
    {
        public StoreEvent() { }
        public StoreEvent( params object[] list) { this.paramsList = list; }
        public object[] paramsList { get; private set; }
    }
}
