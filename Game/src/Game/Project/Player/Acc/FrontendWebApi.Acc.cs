/*
 * Wraps three login web API calls (password creation, password login and token login) as request
 * classes on one shared base class. Each constructor fixes the HTTP method in the inherited
 * _method field. OnExecute builds a JSON body from positional arguments and passes it to the base
 * Send, which always targets the Login module and looks up the URI and a per-API checksum key from
 * ConfigWebApis. On a successful reply, OnApiOk checks that the expected keys are present, copies
 * them into properties with private setters and returns null. OnApiError maps each API's own
 * numeric error codes to AccExceptionCode values, and any code it does not know is passed through.
 */
namespace Game.Project.Player.Acc
{
    using Game.Conf;
    using Game.Core.Common;
    using Game.Core.Conf;
    using Game.Core.Util;
    using Game.Core.WebApi;
    using Game.Project.Data;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// 索取密码创立请求实际行为类。
    /// </summary>
    public sealed class AskPasswordCreateRequest : FrontendWebRequest
    {
        /// <summary>
        /// 用户数据对应关系错误。
        /// </summary>
        private const int _ERRNO_ACC_NOT_FOUND = 17;

        /// <summary>
        /// 密码已经创立。
        /// </summary>
        private const int _ERRNO_PASSWORD_EXISTS = 18;

        /// <summary>
        /// 请求参数。
        /// </summary>
        private const string _REQUEST_JSONKEY_AUID = "auid";

        /// <summary>
        /// 响应参数。
        /// </summary>
        private const string _RESPONSE_JSONKEY_ACC = "acc";

        /// <summary>
        /// 响应参数。
        /// </summary>
        private const string _RESPONSE_JSONKEY_PWD = "pwd";

        /// <summary>
        /// 初始化<see cref="AskPasswordCreateRequest"/>类新实例。
        /// </summary>
        /// <param name="id"> 请求识别 ID 。</param>
        /// <param name="timeout">连线逾时间隔。</param>
        public AskPasswordCreateRequest(ulong id, float timeout)
            :
            base(id, timeout)
        {
            // The base Send reads _method, so this GET setting decides how the call goes out. The
            // result properties start empty rather than null, so callers reading them before a
            // reply get an empty string.
            this._method = WebApiMethod.GET;
            this.Acc = string.Empty;
            this.Pwd = string.Empty;
        }

        /// <summary>
        /// 获取或者设置（自动生成）通行证帐号。
        /// </summary>
        public string Acc { get; private set; }

        /// <summary>
        /// 获取或者设置（自动生成）通行证密码。
        /// </summary>
        public string Pwd { get; private set; }

        /// <summary>
        /// 请求动作。
        /// </summary>
        /// <param name="args">请求参数集合。</param>
        protected override void OnExecute(params object[] args)
        {
            JObject data = new JObject();
            // args[0] must be a string; a missing element throws IndexOutOfRangeException, and any
            // other type throws InvalidCastException before anything is sent.
            data[AskPasswordCreateRequest._REQUEST_JSONKEY_AUID] = (string)args[0];
            // The API ID picks the checksum key inside the base Send; the URI is the same for
            // every API in the Login module.
            this.Send(ConfigWebApis.WebApiID.PasswordCreate, data);
        }

        /// <summary>
        /// API 处理成功的反应动作。
        /// </summary>
        /// <param name="data">响应参数。</param>
        /// <returns>API 执行过程的例外对象。</returns>
        protected override WebApiException OnApiOk(JObject data)
        {
            // Both keys must be present or the reply is rejected as a whole, so Acc and Pwd are
            // never set one without the other. Property returns null only when the key is absent;
            // a key present with a JSON null value passes this check.
            if (data.Property(AskPasswordCreateRequest._RESPONSE_JSONKEY_ACC) == null || data.Property(AskPasswordCreateRequest._RESPONSE_JSONKEY_PWD) == null)
            {
                /* 响应参数不足 */
                return new AccException((int)AccExceptionCode.FRONTEND_API_RESPONSE_DATA_LACKING);
            }
            else
            {
                // For a JSON string value, ToString yields the raw text without quotes; for any
                // other token type it yields that token's JSON text.
                this.Acc = data[AskPasswordCreateRequest._RESPONSE_JSONKEY_ACC].ToString();
                this.Pwd = data[AskPasswordCreateRequest._RESPONSE_JSONKEY_PWD].ToString();
                // Returning null means no exception object is produced for this reply, which is
                // how success is reported here.
                return null;
            }
        }

        /// <summary>
        /// API 处理失败的反应动作。
        /// </summary>
        /// <param name="errno">错误码。</param>
        /// <param name="data">附加数据。</param>
        /// <returns>API 执行过程的例外对象。</returns>
        protected override WebApiException OnApiError(int errno, JObject data)
        {
            WebApiException ex;
            // These error numbers are specific to this API. The same number 18 means "password
            // already created" here and "password invalid" for the login request, so the mapping
            // cannot be shared between the classes.
            switch (errno)
            {
            case AskPasswordCreateRequest._ERRNO_ACC_NOT_FOUND:
                ex = new AccException((int)AccExceptionCode.LOGIN_BY_MARS_ACCOUNT_NOT_FOUND);
                break;

            case AskPasswordCreateRequest._ERRNO_PASSWORD_EXISTS:
                ex = new AccException((int)AccExceptionCode.PASSWORD_CREATE_ALREADY_CREATE);
                break;

            default:
                // Unmapped codes keep the server's raw errno as a second argument, so the original
                // value can still be seen. For example, errno 25 becomes FRONTEND_API_RESULT_ERRNO
                // carrying 25.
                ex = new AccException((int)AccExceptionCode.FRONTEND_API_RESULT_ERRNO, errno);
                break;
            }

            return ex;
        }
    }

    /// <summary>
    /// 口令登入请求实际行为类。
    /// </summary>
    public sealed class AskPasswordLoginRequest : FrontendWebRequest
    {
        /// <summary>
        /// 用户数据对应关系错误。
        /// </summary>
        private const int _ERRNO_ACC_NOT_FOUND = 17;

        /// <summary>
        /// 密码验证失败。
        /// </summary>
        private const int _ERRNO_PASSWORD_INVALID = 18;

        /// <summary>
        /// 该功能已关闭。
        /// </summary>
        private const int _ERRNO_PASSWORD_FUNCTION_DISABLED = 19;

        /// <summary>
        /// 封锁中。
        /// </summary>
        private const int _ERRNO_BLOCKED_TEMPORARILY = 20;

        /// <summary>
        /// 请求参数。
        /// </summary>
        private const string _REQUEST_JSONKEY_DUID = "duid";

        /// <summary>
        /// 请求参数。
        /// </summary>
        private const string _REQUEST_JSONKEY_ACC = "acc";

        /// <summary>
        /// 请求参数。
        /// </summary>
        private const string _REQUEST_JSONKEY_PWD = "pwd";

        /// <summary>
        /// 响应参数。
        /// </summary>
        private const string _RESPONSE_JSONKEY_AUID = "auid";

        /// <summary>
        /// 初始化<see cref="AskPasswordLoginRequest"/>类新实例。
        /// </summary>
        /// <param name="id"> 请求识别 ID 。</param>
        /// <param name="timeout">连线逾时间隔。</param>
        public AskPasswordLoginRequest(ulong id, float timeout)
            :
            base(id, timeout)
        {
            // This login call uses POST, unlike the GET used by the password-creation request.
            this._method = WebApiMethod.POST;
            this.Auid = string.Empty;
        }

        /// <summary>
        /// 获取或者设置（自动生成）通行证。
        /// </summary>
        public string Auid { get; private set; }

        /// <summary>
        /// 请求动作。
        /// </summary>
        /// <param name="args">请求参数集合。</param>
        protected override void OnExecute(params object[] args)
        {
            JObject data = new JObject();
            // The argument order is fixed as duid, acc, pwd. Each element must be a string, or the
            // cast throws before the request is sent.
            data[AskPasswordLoginRequest._REQUEST_JSONKEY_DUID] = (string)args[0];
            data[AskPasswordLoginRequest._REQUEST_JSONKEY_ACC] = (string)args[1];
            data[AskPasswordLoginRequest._REQUEST_JSONKEY_PWD] = (string)args[2];
            // The base Send wraps this body with the method, URI and checksum key, as the first
            // class does.
            this.Send(ConfigWebApis.WebApiID.PasswordLogin, data);
        }

        /// <summary>
        /// API 处理成功的反应动作。
        /// </summary>
        /// <param name="data">响应参数。</param>
        /// <returns>API 执行过程的例外对象。</returns>
        protected override WebApiException OnApiOk(JObject data)
        {
            // Only auid is required; any other keys in the reply are ignored.
            if (data.Property(AskPasswordLoginRequest._RESPONSE_JSONKEY_AUID) == null)
            {
                return new AccException((int)AccExceptionCode.FRONTEND_API_RESPONSE_DATA_LACKING);
            }

            this.Auid = data[AskPasswordLoginRequest._RESPONSE_JSONKEY_AUID].ToString();
            return null;
        }

        /// <summary>
        /// API 处理失败的反应动作。
        /// </summary>
        /// <param name="errno">错误码。</param>
        /// <param name="data">附加数据。</param>
        /// <returns>API 执行过程的例外对象。</returns>
        protected override WebApiException OnApiError(int errno, JObject data)
        {
            WebApiException ex;
            // Codes 17 to 20 map to account-not-found, invalid password, feature disabled and
            // banned. Any other code falls through to the generic errno exception.
            switch (errno)
            {
            case AskPasswordLoginRequest._ERRNO_ACC_NOT_FOUND:
                ex = new AccException((int)AccExceptionCode.LOGIN_BY_MARS_ACCOUNT_NOT_FOUND);
                break;

            case AskPasswordLoginRequest._ERRNO_PASSWORD_INVALID:
                ex = new AccException((int)AccExceptionCode.PASSWORD_LOGIN_PASSWORD_INVALID);
                break;

            case AskPasswordLoginRequest._ERRNO_PASSWORD_FUNCTION_DISABLED:
                ex = new AccException((int)AccExceptionCode.PASSWORD_LOGIN_FUNCTION_DISABLE);
                break;

            // Code 20 maps to PASSWORD_LOGIN_BANNED.
            case AskPasswordLoginRequest._ERRNO_BLOCKED_TEMPORARILY:
                ex = new AccException((int)AccExceptionCode.PASSWORD_LOGIN_BANNED);
                break;

            default:
                ex = new AccException((int)AccExceptionCode.FRONTEND_API_RESULT_ERRNO, errno);
                break;
            }

            return ex;
        }
    }

    /// <summary>
    /// Mars 通行证登入请求实际行为类。
    /// </summary>
    public sealed class AskMarsTokenLoginRequest : FrontendWebRequest
    {
        /// <summary>
        /// Mars响应结果的原始数据（通行凭证）格式不符合预期结构。
        /// </summary>
        private const int _ERRNO_MARS_RESPONSE_FORMAT_ERROR = 17;

        /// <summary>
        /// Mars 响应结果的通行验证不符合成功代码。
        /// </summary>
        private const int _ERRNO_MARS_RESPONSE_CODE_ERROR = 18;

        /// <summary>
        /// Mars 响应结果的原始数据（通行凭证）中识别帐户代号不存在。
        /// </summary>
        private const int _ERRNO_MARS_RESPONSE_PLAYER_ID_NOT_FOUND = 19;

        /// <summary>
        /// 玩家帐户数据对应关系错误。
        /// </summary>
        private const int _ERRNO_ACC_NOT_FOUND = 20;

        /// <summary>
        /// 处于封锁中或者待审核。
        /// </summary>
        private const int _ERRNO_UNKNOWN_ACCOUNT_STATUS = 21;

        /// <summary>
        /// 请求参数。
        /// </summary>
        private const string _REQUEST_JSONKEY_SID = "sid";

        /// <summary>
        /// 请求参数。
        /// </summary>
        private const string _REQUEST_JSONKEY_DUID = "duid";

        /// <summary>
        /// 请求参数。
        /// </summary>
        private const string _REQUEST_JSONKEY_MARS_TOKEN = "mars_token";

        /// <summary>
        /// 响应参数。
        /// </summary>
        private const string _RESPONSE_JSONKEY_ACC = "acc";

        /// <summary>
        /// 响应参数。
        /// </summary>
        private const string _RESPONSE_JSONKEY_AUID = "auid";

        /// <summary>
        /// 响应参数。
        /// </summary>
        private const string _RESPONSE_JSONKEY_TITAN_TOKEN = "titan_token";

        /// <summary>
        /// 响应参数。
        /// </summary>
        private const string _RESPONSE_JSONKEY_DEVICE = "device";

        /// <summary>
        /// 初始化<see cref="AskMarsTokenLoginRequest"/>类新实例。
        /// </summary>
        /// <param name="id"> 请求识别 ID 。</param>
        /// <param name="timeout">连线逾时间隔。</param>
        public AskMarsTokenLoginRequest(ulong id, float timeout)
            :
            base(id, timeout)
        {
            this._method = WebApiMethod.POST;
            this.Acc = string.Empty;
            this.TitanToken = string.Empty;
            this.Auid = string.Empty;
            this.Device = 0;
        }

        /// <summary>
        /// 获取或者设置（自动生成）通行证。
        /// </summary>
        public string Acc { get; private set;}

        /// <summary>
        /// 获取或者设置（自动生成）登入通行证。
        /// </summary>
        public string TitanToken { get; private set; }

        /// <summary>
        /// 获取或者设置（自动生成）通行证。
        /// </summary>
        public string Auid { get; private set; }

        /// <summary>
        /// 获取或者设置登入设备代号。
        /// </summary>
        public int Device { get; private set; }

        /// <summary>
        /// 请求动作。
        /// </summary>
        /// <param name="args">请求参数集合。</param>
        protected override void OnExecute(params object[] args)
        {
            JObject data = new JObject();
            // args[0] must be a boxed int. A long or other numeric type fails the unboxing cast
            // even when its value fits in an int.
            data[AskMarsTokenLoginRequest._REQUEST_JSONKEY_SID] = (int)args[0];
            data[AskMarsTokenLoginRequest._REQUEST_JSONKEY_DUID] = (string)args[1];
            data[AskMarsTokenLoginRequest._REQUEST_JSONKEY_MARS_TOKEN] = (string)args[2];
            // The server-side result codes 17 to 21 are declared for this API, but only code 20
            // gets its own mapping in OnApiError.
            this.Send(ConfigWebApis.WebApiID.MarsTokenLogin, data);
        }

        /// <summary>
        /// API 处理成功的反应动作。
        /// </summary>
        /// <param name="data">响应参数。</param>
        /// <returns>API 执行过程的例外对象。</returns>
        protected override WebApiException OnApiOk(JObject data)
        {
            // Three keys are required: acc, titan_token and auid. The device key is not part of
            // this check.
            if (data.Property(AskMarsTokenLoginRequest._RESPONSE_JSONKEY_ACC) == null || data.Property(AskMarsTokenLoginRequest._RESPONSE_JSONKEY_TITAN_TOKEN) == null ||
                data.Property(AskMarsTokenLoginRequest._RESPONSE_JSONKEY_AUID) == null)
            {
                return new AccException((int)AccExceptionCode.FRONTEND_API_RESPONSE_DATA_LACKING);
            }

            this.Acc = data[AskMarsTokenLoginRequest._RESPONSE_JSONKEY_ACC].ToString();
            this.TitanToken = data[AskMarsTokenLoginRequest._RESPONSE_JSONKEY_TITAN_TOKEN].ToString();
            this.Auid = data[AskMarsTokenLoginRequest._RESPONSE_JSONKEY_AUID].ToString();
            // Device is read with an explicit int conversion of the JSON token under the device
            // key.
            this.Device = (int)data[AskMarsTokenLoginRequest._RESPONSE_JSONKEY_DEVICE];
            // Besides filling this request's properties, a successful reply also writes the device
            // into the shared PlayerData account. Other code reading LoginDevice therefore sees
            // the value from the latest successful token login.
            SingletonBase<PlayerData>.Instance.Account.LoginDevice = this.Device;
            return null;
        }

        /// <summary>
        /// API 处理失败的反应动作。
        /// </summary>
        /// <param name="errno">错误码。</param>
        /// <param name="data">附加数据。</param>
        /// <returns>API 执行过程的例外对象。</returns>
        protected override WebApiException OnApiError(int errno, JObject data)
        {
            WebApiException ex;
            switch (errno)
            {
            // Only code 20 gets a specific exception. Codes 17, 18, 19 and 21 take the default
            // branch with the raw errno attached.
            case AskMarsTokenLoginRequest._ERRNO_ACC_NOT_FOUND:
                ex = new AccException((int)AccExceptionCode.LOGIN_BY_MARS_ACCOUNT_NOT_FOUND);
                break;
            default:
                ex = new AccException((int)AccExceptionCode.FRONTEND_API_RESULT_ERRNO, errno);
                break;
            }

            return ex;
        }
    }

    /// <summary>
    /// 前端 Web API 请求基类。
    /// </summary>
    public abstract class FrontendWebRequest : WebApiRequest
    {
        /// <summary>
        /// 初始化<see cref="FrontendWebRequest"/>类新实例。
        /// </summary>
        /// <param name="id"> 请求识别 ID 。</param>
        /// <param name="timeout">连线逾时间隔。</param>
        public FrontendWebRequest(ulong id, float timeout)
            :
            base(id, timeout)
        {
        }

        /// <summary>
        /// 以登入模块发送请求。
        /// </summary>
        /// <param name="apiID">API 识别代号。</param>
        /// <param name="data">请求参数。</param>
        protected void Send(ConfigWebApis.WebApiID apiID, JObject data)
        {
            // The config is fetched on each Send call, not cached in the request.
            ConfigWebApis config = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigWebApis>();
            ConfigWebApis.WebModule module = ConfigWebApis.WebModule.Login;
            // Forwards to the WebApiRequest overload, using the method chosen in the subclass
            // constructor and the checksum key for this particular API ID.
            this.Send(this._method, config.GetApiUri(module), (int)apiID, config.GetApiChecksumKey(module, apiID), data);
        }
    }
}
