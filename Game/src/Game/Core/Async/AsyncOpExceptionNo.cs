namespace Game.Core.Async
{
    /// <summary>
    /// Codes are scoped to async ops and overlap with other modules' numbers.
    /// </summary>
    public static class AsyncOpExceptionNo
    {
		/// <summary>
		/// 生成Id失败。
		/// </summary>
		public const int GENERATE_ID_ERROR		=   1;

		/// <summary>
		/// 操作开始执行失败。
		/// </summary>
		public const int EXECUTE_OP_ERROR		=   2;
				
		/// <summary>
		/// 异步操作数量超过处理上线
		/// </summary>
		public const int TOO_MANY_OPS		=   3;

		/// <summary>
		/// 任务执行超时。
		/// </summary>
		public const int OP_TIMEOUT				=   4;

    }
}
