/*
 * Submits an account name, redeem code and device UID to the RedeemCodeSubmit endpoint. On success
 * it stores the account UID that the server returns. PlayerAcc.SubmitRedeemCode starts it with
 * (acc, code, duid). OnApiError translates the server's errnos 17–20 into the specific
 * AccExceptionNo values. Any other errno becomes the generic error 16.
 */
using Newtonsoft.Json.Linq;
using Game.Core.WebApi;
using Game.Conf;

namespace Game.Project.Player.Acc
{
    public sealed class SubmitRedeemCodeRequest : FrontendWebRequest
    {
        /// <summary>
        /// These are server-side errnos. They differ from the 33–40 AccExceptionNo values they are
        /// mapped to below.
        /// </summary>
        private const int _ERRNO_ACC_NOT_FOUND = 17;
        private const int _ERRNO_ACC_BLOCKED = 18;
        private const int _ERRNO_DUID_BLOCKED = 19;
        private const int _ERRNO_REDEEM_CODE_EXPIRED = 20;

        private const string _REQUEST_JSONKEY_ACC = "acc";
        private const string _REQUEST_JSONKEY_DUID = "duid";
        private const string _REQUEST_JSONKEY_CODE = "code";

        private const string _RESPONSE_JSONKEY_AUID = "auid";

        public SubmitRedeemCodeRequest(ulong id, float timeout)
            : base(id, timeout)
        {
            _method = WebApiMethod.GET;
            Auid = string.Empty;
        }
        public string Auid { get; private set; }

        protected override void OnExecute(params object[] args)
        {
            JObject requestJson = new JObject();
            // args[0] is the account name, args[1] the code and args[2] the device UID. The JSON
            // key order differs from the argument order.
            requestJson[_REQUEST_JSONKEY_ACC] = (string)args[0];
            requestJson[_REQUEST_JSONKEY_CODE] = (string)args[1];
            requestJson[_REQUEST_JSONKEY_DUID] = (string)args[2];

            Send(ConfigWebApis.WebApiID.RedeemCodeSubmit, requestJson);
        }

        protected override WebApiException OnApiOk(JObject data)
        {
            // A success reply without an auid fails with AccException 19, the value of
            // _ERRNO_DUID_BLOCKED. That is the same number the other requests use for a missing
            // reply field.
            if (data.Property(_RESPONSE_JSONKEY_AUID) == null)
                return new AccException(_ERRNO_DUID_BLOCKED);

            Auid = data[_RESPONSE_JSONKEY_AUID].ToString();

            return null;
        }

        protected override WebApiException OnApiError(int errno, JObject data)
        {
            switch (errno)
            {
                // An unknown account (17) and an expired code (20) both become error 34, "Account
                // or redeem code not found", so the caller cannot tell them apart.
                case _ERRNO_ACC_NOT_FOUND: case _ERRNO_REDEEM_CODE_EXPIRED:
                    return new AccException(AccExceptionNo.WEB_API_ACC_OR_CODE_NOT_FOUND);
                case _ERRNO_ACC_BLOCKED:
                    return new AccException(AccExceptionNo.WEB_API_ACC_BLOCKED);
                case _ERRNO_DUID_BLOCKED:
                    return new AccException(AccExceptionNo.WEB_API_DUID_BLOCKED);

                default:
                    // Any other errno becomes AccException 16, carrying the raw errno.
                    return new AccException(16, errno);
            }
        }
    }
}
