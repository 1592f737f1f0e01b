/*
 * Integer action codes for transfers, accepting transfers and GmSetBankCredit.
 */
namespace Game.Project.Definition
{
	public class ActionType
	{
		public const int Transfer = 45;
		public const int AcceptTransfer = 46;
		public const int GmSetBankCredit = 73;

		public ActionType()
		{
		}
	}
}
