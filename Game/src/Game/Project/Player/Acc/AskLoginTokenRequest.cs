/*
 * Asks the server for a login account name and token, given a server ID, account UID and device
 * UID. PlayerAcc.AskLoginToken calls Execute with (sid, auid, duid). OnExecute sends them as JSON
 * to LoginTokenCreate. OnApiOk fills Acc and Token only when both fields are present. OnApiError
 * maps the server's "account not found" errno to a specific AccException and every other errno to
 * a generic one.
 */
using Newtonsoft.Json.Linq;
using Game.Conf;
using Game.Core.WebApi;

namespace Game.Project.Player.Acc
{
    public sealed class AskLoginTokenRequest : FrontendWebRequest
    {
        /// <summary>
        /// This is the server-side errno. It is distinct from AccExceptionNo.WEB_API_ACC_NOT_FOUND
        /// (33), which it is translated into in OnApiError.
        /// </summary>
        private const int _ERRNO_ACC_NOT_FOUND = 17;

        private const string _REQUEST_JSONKEY_SID = "sid";
        private const string _REQUEST_JSONKEY_AUID = "auid";
        private const string _REQUEST_JSONKEY_DUID = "duid";

        private const string _RESPONSE_JSONKEY_ACC = "acc";
        private const string _RESPONSE_JSONKEY_TOKEN = "token";

        public AskLoginTokenRequest(ulong id, float timeout)
            : base(id, timeout)
        {
            _method = WebApiMethod.GET;
            Acc = string.Empty;
            Token = string.Empty;
        }

        public string Acc { get; set; }
        public string Token { get; set; }

        protected override void OnExecute(params object[] args)
        {
            JObject requestJson = new JObject();
            // args must be (int sid, string auid, string duid) in this order, matching
            // PlayerAcc.AskLoginToken.
            requestJson[_REQUEST_JSONKEY_SID] = (int)args[0];
            requestJson[_REQUEST_JSONKEY_AUID] = (string)args[1];
            requestJson[_REQUEST_JSONKEY_DUID] = (string)args[2];

            Send(ConfigWebApis.WebApiID.LoginTokenCreate, requestJson);
        }

        protected override WebApiException OnApiOk(JObject data)
        {
            // Both fields must be present. If either one is missing, the request fails with error
            // 19 and neither Acc nor Token is written.
            if (data.Property(_RESPONSE_JSONKEY_ACC) == null ||
                data.Property(_RESPONSE_JSONKEY_TOKEN) == null)
                return new AccException(19);

            Acc = data[_RESPONSE_JSONKEY_ACC].ToString();
            Token = data[_RESPONSE_JSONKEY_TOKEN].ToString();

            return null;
        }

        protected override WebApiException OnApiError(int errno, JObject data)
        {
            switch (errno)
            {
                // Server errno 17 becomes account error 33, "Account not found". Any other errno
                // falls to the generic 16 with the errno attached.
                case _ERRNO_ACC_NOT_FOUND:
                    return new AccException(AccExceptionNo.WEB_API_ACC_NOT_FOUND);

                default:
                    return new AccException(16, errno);
            }
        }
    }
}
