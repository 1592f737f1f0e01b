/*
 * Shared limits for asynchronous operations.
 */
namespace Game.Core.Async
{
    public static class AsyncOpDefine
    {

        /// <summary>
        /// Zero stands for running with no timeout.
        /// </summary>
        public const float WITHOUT_TIMEOUT = 0f;

        public const float DEFAULT_TIMEOUT = 120f;

        /// <summary>
        /// This is a count of operations, not a time.
        /// </summary>
        public const int MAX_MANAGED_COUNT = 1024;

    }
}
