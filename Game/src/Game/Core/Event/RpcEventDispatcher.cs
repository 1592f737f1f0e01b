namespace Game.Core.Event
{
    /// <summary>
    /// One shared dispatcher per event type for events that come from server calls: the handler
    /// of the call dispatches here, and the panel that shows them listens on the same dispatcher.
    /// </summary>
    public static class RpcEventDispatcher
    {
        private static class Shared<TEvent>
        {
            public static readonly EventDispatcher<TEvent> Dispatcher = new EventDispatcher<TEvent>();
        }

        /// <summary>
        /// The shared dispatcher of events of type TEvent.
        /// </summary>
        public static EventDispatcher<TEvent> Of<TEvent>()
        {
            return Shared<TEvent>.Dispatcher;
        }

        public static void Dispatch<TEvent>(int type, TEvent e)
        {
            Shared<TEvent>.Dispatcher.Dispatch(type, e);
        }
    }
}
