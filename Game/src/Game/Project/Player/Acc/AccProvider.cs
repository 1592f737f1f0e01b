/*
 * Sets ACC width bounds of 9 to 16 and a code width fixed at 16, both ends equal, and numbers the
 * frontend web API calls with gaps between them.
 */
using UnityEngine;
using Game.Utility;
using Game.Common;

namespace Game.Project.Player.Acc
{
	public static class AccDefine {
		public const int MIN_ACC_WIDTH = 9;
		public const int MAX_ACC_WIDTH = 16;

		public const int MIN_CODE_WIDTH = 16;
		public const int MAX_CODE_WIDTH = 16;
	}

	public enum FrontendWebApiId : int {
		LoginAccCreate = 1,
		LoginTokenCreate = 2,
		RedeemCodeCreate = 17,
		RedeemCodeStatus = 18,
		RedeemCodeSubmit = 19,
		PasswordCreate = 49,
		PasswordLogin = 50,
	}
}
