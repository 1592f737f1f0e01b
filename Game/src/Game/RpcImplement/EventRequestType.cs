namespace Game.RpcExdata
{
    /// <summary>
    /// EventSystemRequest's first argument: 1 lists the events (ReplyEventSystem answers
    /// EventInfoEventType.ReplyEventList); any other claims a reward.
    /// </summary>
    public enum EventRequestType : uint
    {
        EVENT_RQ_EVENTLIST = 1,
    }
}

namespace Game.Project
{
    /// <summary>
    /// The event system's operations as the event panels send them (see EventRequestType).
    /// </summary>
    public static class Event_proto
    {
        public enum EVENT_OP : uint
        {
            EOP_EVENT_REWARD = 2,
        }
    }
}
