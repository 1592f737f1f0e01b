using System;
using Game.Core.Common;

namespace Game.Core.Async
{
    /// <summary>
    /// An operation that finishes later. It is made and ticked by AsyncOpManager, started with
    /// Execute, and ends once with Done; a coroutine can yield it until IsDone. If it runs longer
    /// than its timeout (seconds, 0 = none) it ends with the internal error OP_TIMEOUT.
    /// </summary>
    public abstract class AsyncOpBase : IAsyncOpYieldable
    {
        private readonly ulong _id;
        private readonly float _timeout;
        private float _elapsed;
        private bool _isDone;
        private ExceptionBase _internalError;

        // Set by AsyncOpManager: told once when the op ends.
        internal Action<AsyncOpBase> OnFinished;

        protected AsyncOpBase(ulong id, float timeout)
        {
            _id = id;
            _timeout = timeout;
        }

        public ulong Id
        {
            get { return _id; }
        }

        public float Timeout
        {
            get { return _timeout; }
        }

        public bool IsDone
        {
            get { return _isDone; }
        }

        public virtual float Progress
        {
            get { return _isDone ? 1f : 0f; }
        }

        /// <summary>
        /// The op's failure, null on success. Subclasses give their own exception, made from
        /// InternalError when that is set.
        /// </summary>
        public virtual ExceptionBase Error
        {
            get { return _internalError; }
        }

        /// <summary>
        /// The error of the op itself (timeout, failed start) or the one passed to Done.
        /// </summary>
        protected ExceptionBase InternalError
        {
            get { return _internalError; }
        }

        public void Execute(params object[] args)
        {
            if (_isDone)
            {
                return;
            }
            try
            {
                OnExecute(args);
            }
            catch (Exception e)
            {
                Done(new AsyncOpException(AsyncOpExceptionNo.EXECUTE_OP_ERROR, e.ToString()));
            }
        }

        protected virtual void OnExecute(params object[] args)
        {
        }

        /// <summary>
        /// Called every frame while the op runs.
        /// </summary>
        protected virtual void OnTick()
        {
        }

        /// <summary>
        /// Ends the op; only the first call counts.
        /// </summary>
        protected void Done(ExceptionBase error = null)
        {
            if (_isDone)
            {
                return;
            }
            if (error != null)
            {
                _internalError = error;
            }
            _isDone = true;
            Action<AsyncOpBase> onFinished = OnFinished;
            OnFinished = null;
            if (onFinished != null)
            {
                onFinished(this);
            }
        }

        internal void Finish(ExceptionBase error)
        {
            Done(error);
        }

        internal void Tick(float deltaTime)
        {
            if (_isDone)
            {
                return;
            }
            OnTick();
            if (_isDone || _timeout <= AsyncOpDefine.WITHOUT_TIMEOUT)
            {
                return;
            }
            _elapsed += deltaTime;
            if (_elapsed >= _timeout)
            {
                Done(new AsyncOpException(AsyncOpExceptionNo.OP_TIMEOUT, _timeout));
            }
        }

        // IEnumerator: a coroutine yielding the op waits until it is done.
        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !_isDone;
        }

        public void Reset()
        {
        }

        public override string ToString()
        {
            return string.Format("{0}#{1}", GetType().Name, _id);
        }
    }
}
