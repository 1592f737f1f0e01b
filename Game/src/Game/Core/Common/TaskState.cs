namespace Game.Core.Common
{
	/// <summary>
	/// Moves in one order: not executed, executing, executed.
	/// </summary>
	public enum TaskState
	{
		/// <summary>
		/// 未执行
		/// </summary>
		NotExecuted	=	0,

		/// <summary>
		/// 执行中
		/// </summary>
		Executing	=	1,

		/// <summary>
		/// 已执行
		/// </summary>
		Executed	=	2
	}
}
