namespace Game.Core.Event
{
    /// <summary>
    /// Base of the events carried by EventDispatcher; each subclass holds its own data.
    /// </summary>
    public class EventBase
    {
        public EventBase()
        {
        }
    }
}
