/*
 * Billing-specific web API exception whose message formatting and error numbers come unchanged
 * from the WebApi base types.
 */
using Game.Core.WebApi;

namespace Game.Project.Player.Billing
{
	public sealed class BillingException : WebApiException
	{
		public BillingException(int no, params object[] args)
			: base(no, args)
		{
		}

		protected override string ToMessage(int no, params object[] args)
		{
			return base.ToMessage(no, args);
		}
	}

	public class BillingExceptionNo : WebApiExceptionNo { }
}
