/*
 * Same queue-one-at-a-time popup scheduling as the first-slot manager, kept apart so the two
 * lobbies do not block each other. ProcessQueue starts the next callback only when the queue is
 * non-empty and Processing is false. Processing then stays true until it is reset through the
 * setter or Init.
 */
using Game.Common;
using Game.Core.Event;
using System.Collections.Generic;
namespace Game.Project.Player
{
    /// <summary>
    /// 為了不與Slot1的大廳彈出事件互相干擾,因此與Slot1的分開管理
    /// </summary>
    public sealed class Slot2LobbyPopupManager
    {
        /// <summary>
        /// While true, ProcessQueue starts nothing. Whoever handles the running popup's end must
        /// set it back to false and call ProcessQueue again to continue.
        /// </summary>
        private bool _processing;
        private Queue<EventDelegate.Callback> _queue;
        public Slot2LobbyPopupManager()
        {
            _queue = new Queue<EventDelegate.Callback>();
            this.Event = new EventDispatcher<Slot2LobbyPopupEvent>();
        }
        public EventDispatcher<Slot2LobbyPopupEvent> Event { get; private set; }
        public bool Processing { get { return _processing; } set { _processing = value; } }
        public void Enqueue(EventDelegate.Callback popupAction)
        {
            _queue.Enqueue(popupAction);
        }
        public EventDelegate.Callback Dequeue()
        {
            // Throws InvalidOperationException on an empty queue. ProcessQueue guards against this
            // with QueueCount.
            return _queue.Dequeue();
        }
        public int QueueCount()
        {
            return _queue.Count;
        }
        /// <summary>
        /// Empties the pending actions and clears the running flag.
        /// </summary>
        public void Init()
        {
            _queue.Clear();
            _processing = false;
        }
        public void ProcessQueue()
        {
            if (QueueCount() == 0)
                return;
            if (_processing)
                return;
            // Marking the popup as running before the callback runs keeps a nested ProcessQueue
            // call from starting a second one.
            _processing = true;
            var action = Dequeue();
            // Execute action
            action();
        }
    }
    public class Slot2LobbyPopupEvent : EventBase
    {
        public Slot2LobbyPopupEvent() { }
        public Slot2LobbyPopupEvent(params object[] list) { this.paramsList = list; }
        /// <summary>
        /// Exposes the PopupClosed event type under a shorter name on the event class.
        /// </summary>
        public const int Closed = Slot2LobbyPopupEventType.PopupClosed;
        public object[] paramsList { get; private set; }
    }
}
