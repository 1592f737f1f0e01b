/*
 * Billing web requests that turn positional Execute arguments into a JSON body and parse the JSON
 * reply. Each subclass's OnExecute builds a JObject and calls the shared Send, which POSTs it to
 * the Billing module's URI with that API's checksum key from ConfigWebApis. When the API answers
 * OK, OnApiOk reads the reply: returning null marks success, and returning a BillingException with
 * WEB_API_BAD_OUTPUT marks an unusable reply.
 */
using System;
using Game.Core.Async;
using Game.Core.Util;
using Game.Core.WebApi;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Conf;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using UnityEngine;

namespace Game.Project.Player.Billing
{
	public sealed class BillingGetListRequest : BillingWebRequest
	{
		/// <summary>
		/// One purchasable product, filled by field name from each element of the reply's list
		/// array.
		/// </summary>
		public class ProductItem
		{
			public int key;
			public int amount;
			public int extraAmount;
			public string icon;
			public string productID;
			public int itemID;
			public int itemParam1;
			public int itemParam2;
			public int price;
		}

		const string _REQUEST_JSONKEY_PLATFORM = "platform";
		const string _RESPONSE_JSONKEY_LIST = "list";
		public BillingGetListRequest(ulong id, float timeout) : base(id, timeout) { }

		public ProductItem[] ProductList { get; private set; }

		protected override void OnExecute(params object[] args)
		{
			JObject data = new JObject();
			// args[0] must be a boxed int; any other type throws InvalidCastException at the
			// unboxing cast.
			data[_REQUEST_JSONKEY_PLATFORM] = (int)args[0];
			Send(ConfigWebApis.WebApiID.BillingGetList, data);
		}
		protected override WebApiException OnApiOk(JObject data)
		{
			// Cleared first so a failed parse leaves ProductList null rather than holding an
			// earlier list. A missing list key also ends in the catch, because indexing the
			// JObject gives null and ToString then throws.
			ProductList = null;
			try
			{
				ProductList = JsonConvert.DeserializeObject<ProductItem[]>(data[_RESPONSE_JSONKEY_LIST].ToString());
			}
			catch (Exception e)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR, "convert web response data get error: {0}", e.ToString());
				return new BillingException(BillingExceptionNo.WEB_API_BAD_OUTPUT);
			}
			return null;
		}
	}
	public sealed class BillingGetGoldRequest : BillingWebRequest
	{
		const string _REQUEST_JSONKEY_SID = "sid";
		const string _REQUEST_JSONKEY_ACC = "acc";
		const string _REQUEST_JSONKEY_PID = "pid";
		const string _REQUEST_JSONKEY_BILLINGTYPE = "billingType";
		public BillingGetGoldRequest(ulong id, float timeout) : base(id, timeout) { }

		protected override void OnExecute(params object[] args)
		{
			JObject data = new JObject();
			data[_REQUEST_JSONKEY_SID] = (int)args[0];
			data[_REQUEST_JSONKEY_ACC] = (string)args[1];
			data[_REQUEST_JSONKEY_PID] = (string)args[2];
			data[_REQUEST_JSONKEY_BILLINGTYPE] = (int)args[3];
			Send(ConfigWebApis.WebApiID.BillingGetGold, data);
		}
		/// <summary>
		/// Nothing is read from the reply, so success only means the API answered OK.
		/// </summary>
		protected override WebApiException OnApiOk(JObject data)
		{
			return null;
		}
	}

	public sealed class BillingPurchaseUpdateRequest : BillingWebRequest
	{
		const string _REQUEST_JSONKEY_ACC = "acc";
		const string _REQUEST_JSONKEY_PLATFORM = "platform";
		const string _REQUEST_JSONKEY_TRADE_NO = "tradeNo";
		const string _REQUEST_JSONKEY_STATUS = "status";
		public BillingPurchaseUpdateRequest(ulong id, float timeout) : base(id, timeout) { }

		protected override void OnExecute(params object[] args)
		{
			JObject data = new JObject();
			data[_REQUEST_JSONKEY_ACC] = (string)args[0];
			data[_REQUEST_JSONKEY_PLATFORM] = (int)args[1];
			data[_REQUEST_JSONKEY_TRADE_NO] = (string)args[2];
			data[_REQUEST_JSONKEY_STATUS] = (string)args[3];
			Send(ConfigWebApis.WebApiID.BillingPurchaseUpdate, data);
		}
		/// <summary>
		/// Nothing is read from the reply; an OK answer is the whole result.
		/// </summary>
		protected override WebApiException OnApiOk(JObject data)
		{
			return null;
		}
	}

	public sealed class BillingGetMPApiRequest : BillingWebRequest
	{
		const string _REQUEST_JSONKEY_SID = "sid";
		const string _REQUEST_JSONKEY_ACC = "acc";
		const string _REQUEST_JSONKEY_PLATFORM = "platform";
		const string _REQUEST_JSONKEY_SHOWHEADER = "showHeader";
		const string _REQUEST_JSONKEY_LOCATION = "location";
		const string _RESPONSE_JSONKEY_URL = "url";
		public BillingGetMPApiRequest(ulong id, float timeout) : base(id, timeout) { }

		public string url { get; private set; }
		public string time { get; private set; }

		protected override void OnExecute(params object[] args)
		{
			JObject data = new JObject();
			data[_REQUEST_JSONKEY_SID] = (int)args[0];
			data[_REQUEST_JSONKEY_ACC] = (string)args[1];
			data[_REQUEST_JSONKEY_PLATFORM] = (int)args[2];
			data[_REQUEST_JSONKEY_SHOWHEADER] = (bool)args[3];
			data[_REQUEST_JSONKEY_LOCATION] = (int)args[4];

			// The last argument picks which API receives the same body, so one request type serves
			// both prepay and report.
			ConfigWebApis.WebApiID apiID = (ConfigWebApis.WebApiID)(int)args[5];
			Send(apiID, data);
		}

		protected override WebApiException OnApiOk(JObject data)
		{
			// A reply without a url property is rejected; a url that is present but null is still
			// accepted and stored as null.
			if (null == data.Property(_RESPONSE_JSONKEY_URL))
			{
				return new BillingException(BillingExceptionNo.WEB_API_BAD_OUTPUT);
			}

			url = (string)data[_RESPONSE_JSONKEY_URL];

			return null;
		}
	}

	public abstract class BillingWebRequest : WebApiRequest
	{
		public BillingWebRequest(ulong id, float timeout) : base(id, timeout) { }

		/// <summary>
		/// True when the request ended because its time ran out.
		/// </summary>
		public bool TimeOut { get { return InternalError != null && InternalError.No == AsyncOpExceptionNo.OP_TIMEOUT; } }

		/// <summary>
		/// Every billing API goes through the Billing module, so only the API id changes the
		/// checksum key; the config is looked up again on each send.
		/// </summary>
		protected void Send(ConfigWebApis.WebApiID apiID, JObject data)
		{
			ConfigWebApis conf = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigWebApis>();
			ConfigWebApis.WebModule module = ConfigWebApis.WebModule.Billing;
			this.Send(WebApiMethod.POST, conf.GetApiUri(module), (int)apiID, conf.GetApiChecksumKey(module, apiID), data);
		}
	}
}
