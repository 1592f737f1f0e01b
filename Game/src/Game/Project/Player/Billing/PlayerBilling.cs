/*
 * Starts billing web calls for a player: product list, gold, purchase status update, and two MP
 * calls. Each method creates a request of the matching type through the shared AsyncOpManager and
 * calls Execute only when that request has no Error at creation. It returns the request either
 * way, so callers must check Error or wait on the op. Execute arguments are positional and must
 * match the order and types that the request's OnExecute unpacks.
 */
using Game.RpcImplement;
using Game.Core.Async;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.WebApi;
using Game.Core.Event;
using Game.Conf;


namespace Game.Project.Player.Billing
{
	public sealed class PlayerBilling
	{
		public BillingGetListRequest SendWebProductList(int platform)
		{
			BillingGetListRequest request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<BillingGetListRequest>(120);

			if (null == request.Error)
			{
				request.Execute(platform);
			}

			return request;
		}

		public BillingGetGoldRequest SendWebGetGold(int sid, string acc, string playerID, int billingType)
		{
			BillingGetGoldRequest request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<BillingGetGoldRequest>(120);
			if (null == request.Error)
			{
				request.Execute(sid, acc, playerID, billingType);
			}
			return request;
		}

		public BillingPurchaseUpdateRequest SendWebPurchaseUpdate(string acc, int platform, string tradeNo, string status)
		{
			BillingPurchaseUpdateRequest request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<BillingPurchaseUpdateRequest>(120);
			if (null == request.Error)
			{
				request.Execute(acc, platform, tradeNo, status);
			}
			return request;
		}

		public BillingGetMPApiRequest SendWebGetMPPrepay(int sid, string acc, int platform)
		{
			BillingGetMPApiRequest request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<BillingGetMPApiRequest>(120);
			if (null == request.Error)
			{
				// Prepay and report share one request type; the showHeader flag, true here and
				// false for report, and the API id select the call, and location is always 0 from
				// this class.
				request.Execute(sid, acc, platform, true, 0, ConfigWebApis.WebApiID.BillingGetMPPrepay);
			}
			return request;
		}

		public BillingGetMPApiRequest SendWebGetMPReport(int sid, string acc, int platform)
		{
			BillingGetMPApiRequest request = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<BillingGetMPApiRequest>(120);

			if (null == request.Error)
			{
				request.Execute(sid, acc, platform, false, 0, ConfigWebApis.WebApiID.BillingGetMPReport);
			}

			return request;
		}
	}
}
