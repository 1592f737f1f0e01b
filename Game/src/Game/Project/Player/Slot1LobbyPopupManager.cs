/*
 * Runs queued lobby popup actions one at a time for the first slot. Enqueue adds a callback.
 * ProcessQueue starts the next one only when the queue is non-empty and no popup is already marked
 * as running. A separate EventDispatcher carries Slot1LobbyPopupEvent notifications, whose
 * free-form parameters sit in paramsList.
 */
using Game.Common;
using Game.Core.Event;
using System.Collections.Generic;
namespace Game.Project.Player
{
    /// <summary>
    /// 為了不與Slot2的大廳彈出事件互相干擾,因此與Slot2的分開管理
    /// </summary>
    public sealed class Slot1LobbyPopupManager
    {
        /// <summary>
        /// Set by ProcessQueue when it runs an action, and cleared only through the Processing
        /// setter or Init. Until it is cleared, no further queued action starts.
        /// </summary>
        private bool _processing;
        private Queue<EventDelegate.Callback> _queue;
        public Slot1LobbyPopupManager()
        {
            _queue = new Queue<EventDelegate.Callback>();
            this.Event = new EventDispatcher<Slot1LobbyPopupEvent>();
        }
        public EventDispatcher<Slot1LobbyPopupEvent> Event { get; private set; }
        public bool Processing { get { return _processing; } set { _processing = value; } }
        public void Enqueue(EventDelegate.Callback popupAction)
        {
            _queue.Enqueue(popupAction);
        }
        public EventDelegate.Callback Dequeue()
        {
            // Throws InvalidOperationException when the queue is empty. ProcessQueue checks the
            // count first for this reason.
            return _queue.Dequeue();
        }
        public int QueueCount()
        {
            return _queue.Count;
        }
        /// <summary>
        /// Drops every pending action and clears the running flag, so the next ProcessQueue call
        /// can start immediately.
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
            // The flag is set before the action runs. If the action enqueues more popups and calls
            // ProcessQueue itself, that call returns without starting a second popup.
            _processing = true;
            var action = Dequeue();
            // Execute action
            action();
        }
    }
    public class Slot1LobbyPopupEvent : EventBase
    {
        public Slot1LobbyPopupEvent() { }
        public Slot1LobbyPopupEvent(params object[] list) { this.paramsList = list; }
        public object[] paramsList { get; private set; }
    }
}
