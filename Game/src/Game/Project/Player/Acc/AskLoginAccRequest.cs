/*
 * Asks the server for the account UID tied to a server ID and device UID. PlayerAcc.AskLoginAcc
 * passes (sid, duid) to Execute. OnExecute sends them as JSON to the LoginAccCreate endpoint.
 * OnApiOk stores the returned auid, and OnApiError turns any failure into an AccException.
 */
using Newtonsoft.Json.Linq;
using Game.Conf;
using Game.Core.WebApi;

namespace Game.Project.Player.Acc
{
    public sealed class AskLoginAccRequest : FrontendWebRequest
    {
        private const string _REQUEST_JSONKEY_SID = "sid";
        private const string _REQUEST_JSONKEY_DUID = "duid";

        private const string _RESPONSE_JSONKEY_AUID = "auid";

        public AskLoginAccRequest(ulong id, float timeout)
            : base(id, timeout)
        {
            _method = WebApiMethod.GET;
            Auid = string.Empty;
        }
        public string Auid { get; private set; }

        protected override void OnExecute(params object[] args)
        {
            JObject requestJson = new JObject();
            // args must arrive as (int, string) in this order. A boxed value of another type
            // throws InvalidCastException here.
            requestJson[_REQUEST_JSONKEY_SID] = (int)args[0];
            requestJson[_REQUEST_JSONKEY_DUID] = (string)args[1];

            Send(ConfigWebApis.WebApiID.LoginAccCreate, requestJson);
        }

        protected override WebApiException OnApiOk(JObject data)
        {
            // A success reply that lacks an auid field still counts as a failure, error 19, and
            // Auid stays empty.
            if (data.Property(_RESPONSE_JSONKEY_AUID) == null)
                return new AccException(19);

            Auid = data[_RESPONSE_JSONKEY_AUID].ToString();

            return null;
        }

        protected override WebApiException OnApiError(int errno, JObject data)
        {
            switch (errno)
            {
                default:
                    // Every server errno becomes AccException 16, carrying the errno as its
                    // argument.
                    return new AccException(16, errno);
            }
        }
    }
}
