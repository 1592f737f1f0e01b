using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Event;

namespace Game.Core.Async
{
    /// <summary>
    /// Makes async ops, ticks them every frame and times them out. An op stays managed until it
    /// is done; one that ends with an error is dispatched as AsyncOpEventType.ERROR_CAPTURED.
    /// </summary>
    public class AsyncOpManager : SingletonBase<AsyncOpManager>
    {
        private readonly Dictionary<ulong, AsyncOpBase> _ops = new Dictionary<ulong, AsyncOpBase>();
        private readonly List<AsyncOpBase> _ticking = new List<AsyncOpBase>();
        private ulong _lastId;
        private EventDispatcher<AsyncOpEvent> _event;

        public EventDispatcher<AsyncOpEvent> Event
        {
            get
            {
                if (_event == null)
                {
                    _event = new EventDispatcher<AsyncOpEvent>();
                }
                return _event;
            }
        }

        /// <summary>
        /// A new op of type T, built through its (ulong id, float timeout) constructor. Past
        /// MAX_MANAGED_COUNT running ops the new one is not managed and is already done with
        /// TOO_MANY_OPS.
        /// </summary>
        public T CreateManagedAsyncOp<T>(float timeout) where T : AsyncOpBase
        {
            ulong id = ++_lastId;
            T op = (T)Activator.CreateInstance(typeof(T),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { id, timeout }, null);

            op.OnFinished = OnOpFinished;
            if (_ops.Count >= AsyncOpDefine.MAX_MANAGED_COUNT)
            {
                ForceDone(op, new AsyncOpException(AsyncOpExceptionNo.TOO_MANY_OPS));
                return op;
            }
            _ops.Add(id, op);
            return op;
        }

        public bool HasManagedAsyncOp(ulong id)
        {
            return _ops.ContainsKey(id);
        }

        private void Update()
        {
            if (_ops.Count == 0)
            {
                return;
            }
            _ticking.Clear();
            _ticking.AddRange(_ops.Values);
            float deltaTime = Time.deltaTime;
            for (int i = 0; i < _ticking.Count; i++)
            {
                AsyncOpBase op = _ticking[i];
                try
                {
                    op.Tick(deltaTime);
                }
                catch (Exception e)
                {
                    ForceDone(op, new AsyncOpException(AsyncOpExceptionNo.EXECUTE_OP_ERROR, e.ToString()));
                }
            }
            _ticking.Clear();
        }

        private void OnOpFinished(AsyncOpBase op)
        {
            _ops.Remove(op.Id);
            ExceptionBase error = op.Error;
            if (error != null && _event != null)
            {
                _event.Dispatch(AsyncOpEventType.ERROR_CAPTURED,
                    new AsyncOpEvent(new AsyncOpErrorCapturedEventArgs(op, op.Id, error)));
            }
        }

        private static void ForceDone(AsyncOpBase op, ExceptionBase error)
        {
            op.Finish(error);
        }
    }
}
