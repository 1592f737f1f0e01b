// Stand-in for UnityEngine (not Unity): coroutines, yield instructions, AsyncOperation, Time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        private enum Kind { Frame, EndOfFrame, Seconds, Realtime, Routine, Custom, Operation }

        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        internal readonly string MethodName;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal bool Done;
        private Kind _kind;
        private int _frame;
        private float _until;
        private object _on;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            Owner = owner;
            Root = root;
            MethodName = methodName;
            Stack.Push(root);
        }

        internal void Finish() { Done = true; Stack.Clear(); _on = null; }

        /// <summary>Takes what the routine yielded; true when it must wait, false to go on at once.</summary>
        internal bool Wait(object y)
        {
            _on = y;
            // WaitForFixedUpdate is handled the same as a null yield, so the routine resumes on
            // the next rendered frame. In Unity it resumes after the next FixedUpdate physics
            // step.
            if (y == null || y is WaitForFixedUpdate) { _kind = Kind.Frame; _frame = Time.frameCount; return true; }
            if (y is WaitForEndOfFrame) { _kind = Kind.EndOfFrame; return true; }
            var ws = y as WaitForSeconds;
            if (ws != null) { _kind = Kind.Seconds; _until = Time.time + ws.m_Seconds; return true; }
            var wr = y as WaitForSecondsRealtime;
            if (wr != null) { _kind = Kind.Realtime; _until = Time.realtimeSinceStartup + wr.waitTime; return true; }
            var co = y as Coroutine;
            if (co != null) { if (co.Done) return false; _kind = Kind.Routine; return true; }
            if (y is CustomYieldInstruction) { _kind = Kind.Custom; return true; }
            if (y is AsyncOperation) { if (((AsyncOperation)y).isDone) return false; _kind = Kind.Operation; return true; }
            var e = y as IEnumerator;
            if (e != null) { Stack.Push(e); return false; }
            _kind = Kind.Frame;
            _frame = Time.frameCount;
            return true;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (endOfFrame) return _kind == Kind.EndOfFrame;
            switch (_kind)
            {
                case Kind.Frame: return Time.frameCount > _frame;
                case Kind.Seconds: return Time.time >= _until;
                case Kind.Realtime: return Time.realtimeSinceStartup >= _until;
                case Kind.Routine: return ((Coroutine)_on).Done;
                case Kind.Operation: return ((AsyncOperation)_on).isDone;
                case Kind.Custom:
                    try { return !((CustomYieldInstruction)_on).keepWaiting; }
                    catch (Exception ex) { Debug.LogException(ex); Finish(); return false; }
                default: return false;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        private readonly float _until;
        public WaitForSecondsRealtime(float time) { waitTime = time; _until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < _until; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting { get { return !_predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;
        public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting { get { return _predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        private volatile bool _done;
        private float _progress;
        public bool isDone { get { return _done; } }
        public float progress { get { return _done ? 1f : _progress; } }
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;

        internal void SetProgress(float p) { _progress = p; }

        internal void SetDone()
        {
            if (_done) return;
            _progress = 1f;
            _done = true;
            var c = completed;
            if (c != null) c(this);
        }
    }

    public static class Time
    {
        private static float _timeScale = 1f;

        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This stub only advances realtimeSinceStartup when Advance adds the host's frame length,
        /// so it is the same as unscaledTime and holds still within a frame. In Unity it reads the
        /// real clock and keeps moving during a frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = Math.Max(0f, value); }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * _timeScale;   // the host decides the frame length: no clamp
            time += deltaTime;
        }

        internal static void ResetClock()
        {
            frameCount = 0;
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            _timeScale = 1f;
        }
    }
}
