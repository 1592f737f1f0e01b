/*
 * Runs platform lobby popups one after another: callbacks wait in a first-in, first-out queue, and
 * ProcessQueue launches the oldest only while no popup is marked in progress. This class does not
 * clear the busy flag after a popup runs. To move on, Processing must be set to false (or Init
 * called) and ProcessQueue called again.
 */
using System.Collections.Generic;
using Game.Core.Event;
using UnityEngine;

namespace Game.Project.Player
{
    public sealed class PlatformLobbyPopupManager
    {
        private bool _processing;
        private Queue<EventDelegate.Callback> _queue;

        public PlatformLobbyPopupManager()
        {
            _queue = new Queue<EventDelegate.Callback>();
            Event = new EventDispatcher<PlatformLobbyPopupEvent>();
        }


        public EventDispatcher<PlatformLobbyPopupEvent> Event { get; private set; }

        /// <summary>Event ids: Reset is the "popup closed" id, so the next queued popup runs.</summary>
        public static class ID { public const int Reset = PlatformLobbyPopupEventType.PopupClosed; }

        public bool Processing
        {
            
            get { return _processing; }
            set { _processing = value; }
        }

        public void Enqueue(EventDelegate.Callback popupAction)
        {
            _queue.Enqueue(popupAction);
        }

        public EventDelegate.Callback Dequeue()
        {
            return _queue.Dequeue();
        }

        public int QueueCount()
        {
            return _queue.Count;
        }

        public void Init()
        {
            // Drops every pending popup and clears the busy flag, while the Event dispatcher and
            // its listeners stay as they were.
            _queue.Clear();
            _processing = false;
        }

        public void ProcessQueue()
        {
            if (QueueCount() == 0)
                return;
            if (_processing)
                return;

            // The flag is set before the callback runs, so re-entrant ProcessQueue calls made from
            // within it are ignored.
            _processing = true;
            var action = Dequeue();
            action();
        }
    }

    public class PlatformLobbyPopupEvent : EventBase
    {
        public PlatformLobbyPopupEvent()
        { }

        public PlatformLobbyPopupEvent(params object[] list)
        {
            paramsList = list;
        }

        public object[] paramsList { get; private set; }
    }
}
