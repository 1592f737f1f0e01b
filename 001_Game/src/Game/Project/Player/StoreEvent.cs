using Game.Core.Event;
namespace Game.Project.Player
{
    /// <summary>
    /// Event payload for the store; the arguments stay untyped in paramsList.
    /// </summary>
    public class StoreEvent : EventBase
    {
        public StoreEvent() { }
        public StoreEvent( params object[] list) { this.paramsList = list; }
        public object[] paramsList { get; private set; }

        // Event ids under the names the event and activity panels use (StoreEventType values).
        public static class ID { public const int LoadStore = StoreEventType.ReplyLoadStore; }
        public static class EventType { public const int LOAD_STORE = StoreEventType.ReplyLoadStore; }
    }
}
