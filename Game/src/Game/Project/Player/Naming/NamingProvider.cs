using UnityEngine;
using Game.Utility;

namespace Game.Project.Player.Naming
{
	/// <summary>
	/// Client-side exception numbers; they overlap NamingRpcErrno values, since 16 and 17 mean
	/// different things in each.
	/// </summary>
	public static class NamingExceptionNo
    {
		/// <summary>
		/// RPC 非同步操作逾時，請稍後重試
		/// </summary>
		public const int RPC_ASYNC_OP_TIMEOUT = 16;
		/// <summary>
		/// RPC 非同步操作失敗，請稍後重試
		/// </summary>
		public const int RPC_ASYNC_OP_ERROR = 17;
		/// <summary>
		/// 不合法的角色名稱
		/// </summary>
		public const int INVALID_NAME = 18;
		/// <summary>
		/// 指定的角色名稱長度有誤
		/// </summary>
		public const int INVALID_NAME_WIDTH = 19;

		/// <summary>
		/// 修改角色名稱的冷卻時間未結束
		/// </summary>
		public const int RPC_COOLDOWN_NOT_OVER = 32;
		/// <summary>
		/// RPC 操作失敗，原因未明
		/// </summary>
		public const int RPC_UNKNOWN_ERROR = 33;
	}

	/// <summary>
	/// CooldownNotOver is 255, apart from the other codes.
	/// </summary>
	public enum NamingRpcErrno
    {
		Success = 0,
		InvalidName = 16,
		AlreadyNamed = 17,
		CooldownNotOver = 255,
	}

	/// <summary>
	/// Retrieve is 1 and 2, and submit is 16 and 17.
	/// </summary>
	public enum NamingRpcCmd
    {
		RetrieveRequest = 1,
		RetrieveReply	= 2,
		SubmitRequest	= 16,
		SubmitReply		= 17,
	}

	public static class NamingDefine {
		/// <summary>
		/// A name must be 2 to 16 long.
		/// </summary>
		public const int MIN_NAME_WIDTH = 2;
		public const int MAX_NAME_WIDTH = 16;
	}
}
