namespace Game.Core.Async
{
    /// <summary>
    /// AsyncOp 事件枚举。
    /// </summary>
    public static class AsyncOpEventType
    {
		/// <summary>
		/// 异步操作异常捕获。
		/// </summary>
        public const int ERROR_CAPTURED = 1;
    }
}
