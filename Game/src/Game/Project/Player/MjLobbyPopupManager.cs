/*
 * Runs queued lobby popup callbacks one at a time. ProcessQueue starts the oldest callback only
 * when nothing is in progress, then marks the manager busy. It stays busy until Processing is set
 * back to false or Init runs, and only then does another ProcessQueue call start the next popup.
 */
using System.Collections.Generic;
using Game.Core.Event;
using UnityEngine;

namespace Game.Project.Player
{
    public sealed class MjLobbyPopupManager
    {
        private bool _processing;
        private Queue<EventDelegate.Callback> _queue;

        public MjLobbyPopupManager()
        {
            _queue = new Queue<EventDelegate.Callback>();
            Event = new EventDispatcher<MjLobbyPopupEvent>();
        }


        public EventDispatcher<MjLobbyPopupEvent> Event { get; private set; }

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
            // Queue.Dequeue throws InvalidOperationException on an empty queue, which is why
            // ProcessQueue checks QueueCount first.
            return _queue.Dequeue();
        }

        public int QueueCount()
        {
            return _queue.Count;
        }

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

            _processing = true;
            var action = Dequeue();
            // The busy flag is raised before the callback is invoked, so a ProcessQueue call made
            // from inside the callback returns without starting a second popup.
            action();
        }
    }

    public class MjLobbyPopupEvent : EventBase
    {
        public MjLobbyPopupEvent()
        { }

        public MjLobbyPopupEvent(params object[] list)
        {
            paramsList = list;
        }

        public object[] paramsList { get; private set; }
    }
}
