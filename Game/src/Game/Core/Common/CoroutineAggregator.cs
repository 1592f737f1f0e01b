using System.Collections;
using System.Collections.Generic;

namespace Game.Core.Common
{
    /// <summary>
    /// Runs a set of loading coroutines as one. Coroutines of the same priority run side by side, a
    /// step each per frame; priorities run one after the other, the lowest number first. A yielded
    /// IEnumerator (a nested coroutine or an async request) is run to its end before its parent
    /// goes on; anything else yielded waits one frame. Progress is the share of coroutines finished.
    /// </summary>
    public class CoroutineAggregator
    {
        private class Entry
        {
            public int Priority;
            public int Order;
            public Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        }

        private readonly List<Entry> _entries = new List<Entry>();
        private int _finished;

        public void AddCoroutine(IEnumerator routine, int priority = 0)
        {
            if (routine == null)
            {
                return;
            }
            Entry entry = new Entry();
            entry.Priority = priority;
            entry.Order = _entries.Count;
            entry.Stack.Push(routine);
            _entries.Add(entry);
        }

        public float Progress
        {
            get
            {
                if (_entries.Count == 0)
                {
                    return 1f;
                }
                return (float)_finished / _entries.Count;
            }
        }

        public IEnumerator ExecuteAll()
        {
            List<Entry> ordered = new List<Entry>(_entries);
            ordered.Sort((a, b) => a.Priority != b.Priority ? a.Priority.CompareTo(b.Priority) : a.Order.CompareTo(b.Order));

            int index = 0;
            while (index < ordered.Count)
            {
                int priority = ordered[index].Priority;
                List<Entry> running = new List<Entry>();
                while (index < ordered.Count && ordered[index].Priority == priority)
                {
                    running.Add(ordered[index]);
                    index++;
                }

                while (running.Count > 0)
                {
                    for (int i = running.Count - 1; i >= 0; i--)
                    {
                        if (!Step(running[i]))
                        {
                            running.RemoveAt(i);
                            _finished++;
                        }
                    }
                    if (running.Count > 0)
                    {
                        yield return null;
                    }
                }
            }
        }

        // Advances one coroutine by a frame; false once it has ended.
        private static bool Step(Entry entry)
        {
            while (entry.Stack.Count > 0)
            {
                IEnumerator top = entry.Stack.Peek();
                if (!top.MoveNext())
                {
                    entry.Stack.Pop();
                    continue;
                }
                IEnumerator nested = top.Current as IEnumerator;
                if (nested != null)
                {
                    entry.Stack.Push(nested);
                    continue;
                }
                return true;
            }
            return false;
        }
    }
}
