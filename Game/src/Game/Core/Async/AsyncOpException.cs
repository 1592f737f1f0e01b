/*
 * Turns an async-operation error number into its message text, filling in the first extra argument
 * where a case needs one.
 */
using Game.Core.Common;

namespace Game.Core.Async
{
    /// <summary>
    /// An async op's own failure (AsyncOpExceptionNo): timeout, failed start, too many ops.
    /// </summary>
    public sealed class AsyncOpException : ExceptionBase
    {
        public AsyncOpException(int no, params object[] args)
            : base(no, args)
        {
        }

        protected override string ToMessage(int no, params object[] args)
        {
            switch (no)
            {
                case AsyncOpExceptionNo.GENERATE_ID_ERROR:
                    return "Failed to generate async operation id";
                case AsyncOpExceptionNo.EXECUTE_OP_ERROR:
                    // Only args[0] is shown, and an empty args array gives an empty tail instead
                    // of an index error; TOO_MANY_OPS ignores args and shows the limit constant
                    // instead.
                    return string.Format("Failed to execute async operation: {0}", args.Length > 0 ? args[0] : string.Empty);
                case AsyncOpExceptionNo.TOO_MANY_OPS:
                    return string.Format("Too many async operations (max {0})", AsyncOpDefine.MAX_MANAGED_COUNT);
                case AsyncOpExceptionNo.OP_TIMEOUT:
                    return string.Format("Async operation timeout after {0}s", args.Length > 0 ? args[0] : string.Empty);
                default:
                    return string.Empty;
            }
        }
    }
}
