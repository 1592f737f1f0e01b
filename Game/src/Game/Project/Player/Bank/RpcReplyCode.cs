/*
 * Integer reply codes for bank RPC results: 0 is success and each other value names one failure
 * reason, from nickname and VIP checks to transfer limits, balance rules, mobile authorization and
 * data-store errors. The values run from 0 to 26 with no gaps and no repeats.
 */
namespace Game.Project.Player.Bank
{
	/// <summary>
	/// Holds constants only; codes are compared as plain ints, so a received value outside 0 to 26
	/// matches none of them.
	/// </summary>
	public sealed class RpcReplyCode
	{
		public const int SUCCESS = 0;
		public const int QUERY_UID_FAIL = 1;
		public const int NICKNAME_NOT_FOUND = 2;
		public const int NICKNAME_INVALID = 3;
		public const int NOT_VIP = 4;
		public const int TRANSFER_QUOTA_NOT_ENOUGH = 5;
		public const int TRANSFER_AMOUNT_MIN_ERROR = 6;
		public const int REMAINING_BALANCE_MIN_ERROR = 7;
		public const int AVAILABLE_BALANCE_NOT_ENOUGH = 8;
		public const int MONEY_NOT_ENOUGH = 9;
		public const int SPEND_MONEY_ERROR = 10;
		public const int BANK_MGR_ERROR = 11;
		public const int CANNOT_TRANSFER_TO_SELF = 12;
		public const int TRANSFER_LIST_NOT_ENOUGH = 13;
		public const int TRANSFER_LIST_QUERY_FAIL = 14;
		public const int QUERY_TRANSFER_HISTORY_FAIL = 15;
		public const int QUERY_TRANSFER_LISTFAIL = 16;
		public const int JSON_DECODE_FAIL = 17;
		public const int TRANSFER_STATUS_INVALID = 18;
		public const int MOBILE_AUTHORIZED_TIME_OVER = 19;
		public const int NO_MOBILE_AUTHORIZED = 20;
		public const int PAYEE_NO_MOBILE_BIND = 21;
		public const int IS_IN_SHUTDOWN = 22;
		public const int PAYEE_NO_VIP = 23;
		public const int GET_DATA_FROM_REDIS_FAIL = 24;
		public const int GET_CREDIT_FAIL = 25;
		public const int EXCEED_MAX_TRANSFER_AMOUNT = 26;
	}
}
