using System;
using System.Collections.Generic;

namespace Game.Core.Event
{
    /// <summary>
    /// Listeners by event type number. Dispatch calls the listeners of that type in the order they
    /// were added, as they were when it began (as a C# event does): a listener added during a
    /// dispatch is first called by the next one, one removed during a dispatch is still called by
    /// it (PanelGoldBank's transfer answer hides UiGoldBankInfo, whose own answer still runs).
    /// The same handler is added once per type.
    /// </summary>
    public class EventDispatcher<TEvent>
    {
        private readonly Dictionary<int, List<Action<TEvent>>> _listeners = new Dictionary<int, List<Action<TEvent>>>();

        public EventDispatcher()
        {
        }

        public void AddListener(int type, Action<TEvent> listener)
        {
            if (listener == null)
            {
                return;
            }
            List<Action<TEvent>> list;
            if (!_listeners.TryGetValue(type, out list))
            {
                list = new List<Action<TEvent>>();
                _listeners.Add(type, list);
            }
            if (!list.Contains(listener))
            {
                list.Add(listener);
            }
        }

        public void RemoveListener(int type, Action<TEvent> listener)
        {
            List<Action<TEvent>> list;
            if (listener == null || !_listeners.TryGetValue(type, out list))
            {
                return;
            }
            list.Remove(listener);
            if (list.Count == 0)
            {
                _listeners.Remove(type);
            }
        }

        public bool HasListener(int type, Action<TEvent> listener)
        {
            List<Action<TEvent>> list;
            return listener != null && _listeners.TryGetValue(type, out list) && list.Contains(listener);
        }

        /// <summary>
        /// Dispatches the type with no event data: listeners get null.
        /// </summary>
        public void Dispatch(int type)
        {
            Dispatch(type, default(TEvent));
        }

        // The same with the type number as uint, as many callers cast it.
        public void AddListener(uint type, Action<TEvent> listener)
        {
            AddListener((int)type, listener);
        }

        public void RemoveListener(uint type, Action<TEvent> listener)
        {
            RemoveListener((int)type, listener);
        }

        public bool HasListener(uint type, Action<TEvent> listener)
        {
            return HasListener((int)type, listener);
        }

        public void Dispatch(uint type)
        {
            Dispatch((int)type, default(TEvent));
        }

        public void Dispatch(uint type, TEvent e)
        {
            Dispatch((int)type, e);
        }

        public void Dispatch(int type, TEvent e)
        {
            List<Action<TEvent>> list;
            if (!_listeners.TryGetValue(type, out list))
            {
                return;
            }
            Action<TEvent>[] snapshot = list.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                snapshot[i](e);
            }
        }
    }
}
