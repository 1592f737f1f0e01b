/*
 * Asks the server for the status of the redeem code belonging to an account UID and device UID.
 * The request, the reply fields and the error handling match AskRedeemCodeRequest. The only
 * difference is the target endpoint, RedeemCodeStatus instead of RedeemCodeCreate.
 * PlayerAcc.AskRedeemCodeStatus starts it with (auid, duid).
 */
using Newtonsoft.Json.Linq;
using System;
using Game.Conf;
using Game.Core.WebApi;

namespace Game.Project.Player.Acc
{
    public sealed class AskRedeemCodeStatusRequest : FrontendWebRequest
    {
        private const string _REQUEST_JSONKEY_AUID = "auid";
        private const string _REQUEST_JSONKEY_DUID = "duid";

        private const string _RESPONSE_JSONKEY_CODE = "code";
        private const string _RESPONSE_JSONKEY_LIFETIME = "lifetime";
        private const string _RESPONSE_JSONKEY_COOLDOWN = "cooldown";

        public AskRedeemCodeStatusRequest(ulong id, float timeout)
            : base(id, timeout)
        {
            _method = WebApiMethod.GET;
            Code = string.Empty;
            Lifetime = 0;
            // These defaults remain in place if the reply fails or lacks a field.
            Cooldown = 0;
        }
        public string Code { get; private set; }
        public int Lifetime { get; private set; }
        public int Cooldown { get; private set; }

        protected override void OnExecute(params object[] args)
        {
            JObject requestJson = new JObject();
            requestJson[_REQUEST_JSONKEY_AUID] = (string)args[0];
            requestJson[_REQUEST_JSONKEY_DUID] = (string)args[1];

            // Same JSON body as AskRedeemCodeRequest, sent to the status endpoint.
            Send(ConfigWebApis.WebApiID.RedeemCodeStatus, requestJson);
        }

        protected override WebApiException OnApiOk(JObject data)
        {
            // The code, lifetime and cooldown must all be present. Otherwise the request fails
            // with error 19 and the properties keep their defaults.
            if (data.Property(_RESPONSE_JSONKEY_CODE) == null ||
                data.Property(_RESPONSE_JSONKEY_LIFETIME) == null ||
                data.Property(_RESPONSE_JSONKEY_COOLDOWN) == null)
                return new AccException(19);

            Code = data[_RESPONSE_JSONKEY_CODE].ToString();
            // The values are parsed from their string form. Non-numeric text throws
            // FormatException, and out-of-range text throws OverflowException.
            Lifetime = Convert.ToInt32(data[_RESPONSE_JSONKEY_LIFETIME].ToString());
            Cooldown = Convert.ToInt32(data[_RESPONSE_JSONKEY_COOLDOWN].ToString());

            return null;
        }

        protected override WebApiException OnApiError(int errno, JObject data)
        {
            switch (errno)
            {
                default:
                    // Every server errno becomes AccException 16, carrying the errno.
                    return new AccException(16, errno);
            }
        }
    }
}
