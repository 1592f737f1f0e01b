using System;
using Game.Core.Common;
using Game.Core.Event;

namespace Game.Core.Async
{
    /// <summary>
    /// Event of AsyncOpManager (AsyncOpEventType); EventArgs holds the event's data.
    /// </summary>
    public class AsyncOpEvent : EventBase
    {
        public AsyncOpEvent(EventArgs eventArgs)
        {
            EventArgs = eventArgs;
        }

        public EventArgs EventArgs { get; private set; }
    }

    /// <summary>
    /// Data of AsyncOpEventType.ERROR_CAPTURED: the op that finished with an error.
    /// </summary>
    public class AsyncOpErrorCapturedEventArgs : EventArgs
    {
        public AsyncOpErrorCapturedEventArgs(AsyncOpBase op, ulong id, ExceptionBase error)
        {
            Op = op;
            Id = id;
            Error = error;
        }

        public AsyncOpBase Op { get; private set; }
        public ulong Id { get; private set; }
        public ExceptionBase Error { get; private set; }
    }
}
