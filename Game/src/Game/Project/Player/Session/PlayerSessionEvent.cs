using System;
using Game.Core.Event;

namespace Game.Project.Player.Session
{
    /// <summary>
    /// Event ids raised on PlayerSession.Event (the SessionEventType codes).
    /// </summary>
    public static class PlayerSessionEventType
    {
        public const int DISCONNECTED = SessionEventType.SESSION_DISCONNECTED;
        public const int LOGGED_IN = SessionEventType.SESSION_LOGGED_IN;
        public const int LOGGED_OUT = SessionEventType.SESSION_LOGGED_OUT;
        public const int CONCURRENT = SessionEventType.SESSION_CONCURRENT;
        public const int TOO_MANY_HEARTBEATS_LOST = SessionEventType.SESSION_TOO_MANY_HEARTBEATS_LOST;
        public const int SEND_NOT_CONNECTED = SessionEventType.SESSION_SEND_NOT_CONNECTED;
    }

    /// <summary>
    /// A session event; EventArgs carries the details some events have (SessionLoggedOutEventArgs).
    /// </summary>
    public class SessionEvent : EventBase
    {
        public int Id { get; private set; }
        public EventArgs EventArgs { get; private set; }

        public SessionEvent(int id, EventArgs args)
        {
            Id = id;
            EventArgs = args;
        }

        public override string ToString()
        {
            return string.Format("SessionEvent({0}{1})", Id, EventArgs == null ? string.Empty : ", " + EventArgs);
        }
    }

    public class SessionLoggedOutEventArgs : EventArgs
    {
        public LogoutReason Reason { get; private set; }

        public SessionLoggedOutEventArgs(LogoutReason reason)
        {
            Reason = reason;
        }

        public override string ToString()
        {
            return "LoggedOut: " + Reason;
        }
    }

    /// <summary>
    /// Why a session could not be established; No is a SessionExceptionNo code.
    /// </summary>
    public class SessionException : Exception
    {
        public int No { get; private set; }

        public SessionException(int no, string message) : base(message)
        {
            No = no;
        }

        public override string ToString()
        {
            return string.Format("SessionException({0}): {1}", No, Message);
        }
    }

    /// <summary>
    /// The pending Establish: done once the server notified the session established (success) or
    /// the attempt failed (SessionException set). It can be yielded in a coroutine.
    /// </summary>
    public class EstablishSessionRequest : System.Collections.IEnumerator
    {
        public bool IsDone { get; private set; }
        public SessionException SessionException { get; private set; }

        internal void Finish(SessionException error)
        {
            if (IsDone)
            {
                return;
            }
            SessionException = error;
            IsDone = true;
        }

        public object Current { get { return null; } }
        public bool MoveNext() { return !IsDone; }
        public void Reset() { }
    }
}
