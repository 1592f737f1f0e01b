/*
 * Sends web requests for game setup and reporting, and turns their JSON replies into typed
 * results. WebGameApiVersionReq sends a key and a player id to a URI given by the caller. It
 * rejects a reply missing any of ten required fields, and otherwise copies those fields plus up to
 * five optional ones into properties. Requests derived from WebGameApiRequest instead get their
 * URI and checksum key from ConfigWebApis for the Game module, chosen by API id. WebGameApis is
 * the entry point for three of them: each helper creates a managed async operation with a timeout
 * of 120 and calls Execute only when creation set no Error. Each request fills in the OnExecute
 * hook to build and send its payload, and OnApiOk or OnApiError to read the reply.
 */
using System;
using Game.Core.Async;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Game.Core.WebApi;
using Game.Project;
using Game.Core.Conf;
using Game.Core.Common;
using Game.Core.Util;
using com.telveza.mars;

namespace Game.Conf.Setup
{
    /// <summary>
    /// 取得遊戲版本設定請求
    /// </summary>
    public sealed class WebGameApiVersionReq : WebApiRequest
    {
        /// <summary>
        /// This is the server error number that OnApiError turns into a
        /// WEB_API_HOLDER_FILE_NOT_FOUND exception carrying the requested URI and key.
        /// </summary>
        private const int _ERRNO_VERSION_NOT_FOUND = 16;
        private const string _REQUEST_JSONKEY_KEY = "key";
        private const string _REQUEST_JSONKEY_UID = "uid";
        private const string _RESPONSE_JSONKEY_VERSION = "version";
        private const string _RESPONSE_JSONKEY_SERVER = "server";
        private const string _RESPONSE_JSONKEY_PATH = "patch";
        private const string _RESPONSE_JSONKEY_WEB = "web";
        private const string _RESPONSE_JSONKEY_APP = "app";
        private const string _RESPONSE_JSONKEY_MARS = "mars";
        private const string _RESPONSE_JSONKEY_FACEBOOKID = "facebookId";
        private const string _RESPONSE_JSONKEY_DISABLED = "disabled";
        /// <summary>
        /// Property and indexer lookups on the reply match these strings exactly, so each literal
        /// must be spelled as the reply writes it, this one included.
        /// </summary>
        private const string _RESPONSE_JSONKEY_DOWNWARD_COMPATIBLE = "downwardCapatible";
        private const string _RESPONSE_JSONKEY_GET_NEW_APP = "getNewApp";
        private const string _RESPONSE_JSONKEY_ENABLE_LIST = "enableList";
        private const string _RESPONSE_JSONKEY_PLAYERPREFS_OVERWRITE_LIST = "ppOverwriteList";
        private const string _RESPONSE_JSONKEY_TITAN_CONSOLE = "titanConsole";
        private const string _RESPONSE_JSONKEY_FORCE_ENABLE_TRACE_POINTER = "forceEnableTracePointer";
        private const string _RESPONSE_JSONKEY_FORCE_DISABLE_TRACE_POINTER = "forceDisableTracePointer";

        // 回應中必須存在的欄位
        private static readonly string[] _REQUIRED_RESPONSE_KEYS = new string[]
        {
            _RESPONSE_JSONKEY_VERSION,
            _RESPONSE_JSONKEY_SERVER,
            _RESPONSE_JSONKEY_PATH,
            _RESPONSE_JSONKEY_WEB,
            _RESPONSE_JSONKEY_APP,
            _RESPONSE_JSONKEY_MARS,
            _RESPONSE_JSONKEY_FACEBOOKID,
            _RESPONSE_JSONKEY_DISABLED,
            _RESPONSE_JSONKEY_DOWNWARD_COMPATIBLE,
            _RESPONSE_JSONKEY_GET_NEW_APP,
        };

        /// <summary>
        /// These keep copies of the URI and key from OnExecute, only so that OnApiError can put
        /// them in its error message.
        /// </summary>
        private string backupUri;
        private string backupKey;

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="id">操作編號</param>
        /// <param name="timeout">超時時間(0以下代表無限)</param>
        public WebGameApiVersionReq(ulong id, float timeout)
            : base(id, timeout)
        {
            // empty
        }

        /// <summary>
        /// 版本
        /// </summary>
        public string Version
        {
            get;
            private set;
        }

        /// <summary>
        /// 伺服器
        /// </summary>
        public string Server
        {
            get;
            private set;
        }

        /// <summary>
        /// 更新資源位址
        /// </summary>
        public string Patch
        {
            get;
            private set;
        }

        /// <summary>
        /// Web位址
        /// </summary>
        public string Web
        {
            get;
            private set;
        }

        /// <summary>
        /// App位址
        /// </summary>
        public string App
        {
            get;
            private set;
        }

        /// <summary>
        /// Mars設定
        /// </summary>
        public string Mars
        {
            get;
            private set;
        }

        /// <summary>
        /// Facebook編號
        /// </summary>
        public string FacebookId
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否停用
        /// </summary>
        public bool Disabled
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否向下相容
        /// </summary>
        public bool DownwardCapatible
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否需要取得新的App
        /// </summary>
        public bool GetNewApp
        {
            get;
            private set;
        }

        /// <summary>
        /// 啟用清單
        /// </summary>
        public string EnableList
        {
            // Optional reply fields such as this one are assigned only when the reply contains
            // them. Otherwise they keep their previous value, which on a fresh request is null for
            // strings and false for bools.
            get;
            private set;
        }

        /// <summary>
        /// PlayerPrefs覆寫清單
        /// </summary>
        public string PPOverwriteList
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否開啟主控台
        /// </summary>
        public bool TitanConsole
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否強制開啟指標提交
        /// </summary>
        public bool ForceEnableTracePointer
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否強制關閉指標提交
        /// </summary>
        public bool ForceDisableTracePointer
        {
            get;
            private set;
        }

        /// <summary>
        /// 將執行時的例外轉換成設定程式例外
        /// </summary>
        /// <returns>錯誤物件(null代表沒有錯誤)</returns>
        public ConfigSetupAgentException ConvertException()
        {
            // Any exception recorded by the base request is wrapped under WEB_API_BAES_ERROR, with
            // its ToString text as args[0], which ConfigSetupAgentException.ToMessage then returns
            // as the message.
            if (Exception != null)
            {
                return new ConfigSetupAgentException(ConfigSetupAgentExceptionNo.WEB_API_BAES_ERROR, Exception.ToString());
            }
            return null;
        }

        /// <summary>
        /// 執行非同步操作事件
        /// </summary>
        /// <param name="args">執行物件參數(位址, 金鑰)</param>
        protected override void OnExecute(params object[] args)
        {
            // args must hold the URI at index 0 and the key at index 1, both as strings. A missing
            // entry throws IndexOutOfRangeException and a non-string throws InvalidCastException.
            string uri = (string)args[0];
            string key = (string)args[1];
            string uid = MarsFunction.GetPlayerId();
            backupUri = uri;
            backupKey = key;
            // The request body is a JSON object with exactly two entries, key and uid.
            JObject data = new JObject();
            data[_REQUEST_JSONKEY_KEY] = key;
            data[_REQUEST_JSONKEY_UID] = uid;
            // This goes through the private Send below, which issues a GET with no API id or
            // checksum key.
            Send(uri, data);
        }

        /// <summary>
        /// API執行成功
        /// </summary>
        /// <param name="data">回應資料</param>
        /// <returns>錯誤物件(null代表成功)</returns>
        protected override WebApiException OnApiOk(JObject data)
        {
            DebugTracer.Debug(DebugTracer.KEY_INFO, "OnApiOk");
            // 檢查必要欄位
            foreach (string key in _REQUIRED_RESPONSE_KEYS)
            {
                // Property returns null only when the key is absent, so a key that is present with
                // a JSON null value passes this check.
                if (data.Property(key) == null)
                {
                    // This returns at the first missing key, before any property is assigned, so a
                    // rejected reply leaves every property unchanged. Number 19 comes with no
                    // arguments, so its message comes from the base class's formatting.
                    return new ConfigSetupAgentException(19);
                }
            }
            // Required fields are read with explicit JToken casts: the first seven as strings, the
            // last three as bools.
            Version = (string)data[_RESPONSE_JSONKEY_VERSION];
            Server = (string)data[_RESPONSE_JSONKEY_SERVER];
            Patch = (string)data[_RESPONSE_JSONKEY_PATH];
            Web = (string)data[_RESPONSE_JSONKEY_WEB];
            App = (string)data[_RESPONSE_JSONKEY_APP];
            Mars = (string)data[_RESPONSE_JSONKEY_MARS];
            FacebookId = (string)data[_RESPONSE_JSONKEY_FACEBOOKID];
            Disabled = (bool)data[_RESPONSE_JSONKEY_DISABLED];
            DownwardCapatible = (bool)data[_RESPONSE_JSONKEY_DOWNWARD_COMPATIBLE];
            GetNewApp = (bool)data[_RESPONSE_JSONKEY_GET_NEW_APP];
            // 選擇性欄位
            if (data.Property(_RESPONSE_JSONKEY_ENABLE_LIST) != null)
            {
                EnableList = (string)data[_RESPONSE_JSONKEY_ENABLE_LIST];
            }
            if (data.Property(_RESPONSE_JSONKEY_PLAYERPREFS_OVERWRITE_LIST) != null)
            {
                PPOverwriteList = (string)data[_RESPONSE_JSONKEY_PLAYERPREFS_OVERWRITE_LIST];
            }
            if (data.Property(_RESPONSE_JSONKEY_TITAN_CONSOLE) != null)
            {
                TitanConsole = (bool)data[_RESPONSE_JSONKEY_TITAN_CONSOLE];
            }
            if (data.Property(_RESPONSE_JSONKEY_FORCE_ENABLE_TRACE_POINTER) != null)
            {
                ForceEnableTracePointer = (bool)data[_RESPONSE_JSONKEY_FORCE_ENABLE_TRACE_POINTER];
            }
            if (data.Property(_RESPONSE_JSONKEY_FORCE_DISABLE_TRACE_POINTER) != null)
            {
                ForceDisableTracePointer = (bool)data[_RESPONSE_JSONKEY_FORCE_DISABLE_TRACE_POINTER];
            }
            // Null tells the caller that the reply was accepted.
            return null;
        }

        /// <summary>
        /// API執行失敗
        /// </summary>
        /// <param name="errno">錯誤號碼</param>
        /// <param name="data">回應資料</param>
        /// <returns>錯誤物件(null代表忽略)</returns>
        protected override WebApiException OnApiError(int errno, JObject data)
        {
            // Only this server error becomes an exception. For URI U and key K, its message reads
            // "url: U", a newline, then "key: K".
            if (errno == _ERRNO_VERSION_NOT_FOUND)
            {
                return new ConfigSetupAgentException(
                    ConfigSetupAgentExceptionNo.WEB_API_HOLDER_FILE_NOT_FOUND,
                    string.Format("url: {0}\nkey: {1}", backupUri, backupKey));
            }
            // Any other error number gives null, which the doc comment above says means the error
            // is ignored.
            return null;
        }

        /// <summary>
        /// 發送
        /// </summary>
        /// <param name="uri">API位址</param>
        /// <param name="data">請求資料</param>
        private void Send(string uri, JObject data)
        {
            // Unlike WebGameApiRequest.Send, no API id or checksum key is looked up; the request
            // goes straight to the URI given in OnExecute.
            Send(WebApiMethod.GET, uri, null, null, data);
        }
    }

    /// <summary>
    /// Web遊戲 API 管理員
    /// </summary>
    public sealed class WebGameApis
    {
        /// <summary>
        /// 建構式
        /// </summary>
        public WebGameApis()
        {
            // empty
        }

        /// <summary>
        /// 發送取得遊戲可用伺服器列表
        /// </summary>
        /// <returns>讀取工作</returns>
        public static GetServerListReq SendGetServers()
        {
            // The request is returned even if creation set an Error, so the caller can check Error
            // and, on success, wait for GameServers to be filled.
            var req = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<GetServerListReq>(120.0f);
            if (req.Error == null)
            {
                req.Execute();
            }

            return req;
        }

        /// <summary>
        ///  發送遊戲資源載入失敗回報
        /// </summary>
        public static void SendABFailed2Web(string pars = null)
        {
            // Nothing is returned, so the caller never sees how this report turns out.
            var req = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<SendABFailedRequest>(120.0f);
            if (req.Error == null)
            {
                req.Execute(pars);
            }
        }

        /// <summary>
        ///  發送指標提交
        /// </summary>
        public static void TracePointerLog2Web(string pars = null)
        {
            // This follows the same pattern as SendABFailed2Web: the request is created with a
            // timeout of 120, executed only if creation set no Error, and not returned.
            var req = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<TracePointerLogRequest>(120.0f);
            if (req.Error == null)
            {
                req.Execute(pars);
            }
        }
    }

    /// <summary>
    /// 取得遊戲服伺服器列表請求
    /// </summary>
    public sealed class GetServerListReq : WebGameApiRequest
    {
        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="id">操作編號</param>
        /// <param name="timeout">超時時間(0以下代表無限)</param>
        public GetServerListReq(ulong id, float timeout)
            : base(id, timeout)
        {
            // empty
        }

        /// <summary>
        /// 遊戲伺服器集合
        /// </summary>
        public GameServer[] GameServers
        {
            get;
            private set;
        }

        /// <summary>
        /// 執行非同步操作事件
        /// </summary>
        /// <param name="args">執行物件參數</param>
        protected override void OnExecute(params object[] args)
        {
            // There is no payload; the API id alone selects the URI and checksum key in
            // WebGameApiRequest.Send.
            Send(ConfigWebApis.WebApiID.GameGetServerList, null);
        }

        /// <summary>
        /// 遊戲API執行成功
        /// </summary>
        /// <param name="data">回應資料</param>
        /// <returns>錯誤物件(null代表成功)</returns>
        protected override WebApiException OnApiOk(JArray data)
        {
            // 取得遊戲伺服器列表
            this.GameServers = JsonConvert.DeserializeObject<GameServer[]>(JsonConvert.SerializeObject(data));
            // GameServers was filled by serializing the JArray back to text and deserializing it
            // as GameServer[], so each array element becomes one GameServer. Returning null marks
            // success.
            return null;
        }
    }

    /// <summary>
    /// Web遊戲API請求
    /// </summary>
    public abstract class WebGameApiRequest : WebApiRequest
    {
        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="id">操作編號</param>
        /// <param name="timeout">超時時間(0以下代表無限)</param>
        public WebGameApiRequest(ulong id, float timeout)
            : base(id, timeout)
        {
            // empty
        }
        /// <summary>
        /// 發送
        /// </summary>
        /// <param name="apiID">API編號</param>
        /// <param name="data">遊戲數據</param>
        protected void Send(ConfigWebApis.WebApiID apiID, JObject data)
        {
            // 取得Web API設定
            var cfg = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigWebApis>();
            // Every WebGameApiRequest subclass is fixed to the Game module. The URI depends only
            // on the module, the checksum key depends on the module and apiID, and apiID is also
            // sent as its integer value.
            var module = ConfigWebApis.WebModule.Game;
            // 方法來說使用GET就好了
            Send(
                WebApiMethod.GET,
                cfg.GetApiUri(module),
                (int)apiID,
                cfg.GetApiChecksumKey(module, apiID),
                data);
        }
    }

    /// <summary>
    /// 遊戲資前載入失敗回傳請求
    /// </summary>
    public sealed class SendABFailedRequest : WebGameApiRequest
    {
        /// <summary>
        /// These are the JSON field names of the failure report body built in OnExecute.
        /// </summary>
        private const string _JSONKEY_UID = "uid";
        private const string _JSONKEY_VER = "ver";
        private const string _JSONKEY_SPACE_FREE = "spaceFree";
        private const string _JSONKEY_SPACE_SOC = "spaceOccupied";
        private const string _JSONKEY_SPACE_MDB = "maxDiskSpace";
        private const string _JSONKEY_READY = "ready";
        private const string _JSONKEY_SPACE_EPD = "expDelay";
        private const string _JSONKEY_CLIENT_DATA = "dataFromClient";

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="id">操作編號</param>
        /// <param name="timeout">超時時間(0以下代表無限)</param>
        public SendABFailedRequest(ulong id, float timeout)
            : base(id, timeout)
        {
            // empty
        }

        /// <summary>
        /// 執行非同步操作事件
        /// </summary>
        /// <param name="args">執行物件參數</param>
        protected override void OnExecute(params object[] args)
        {
            JObject data = new JObject();
            data[_JSONKEY_UID] = SingletonBase<PlayerData>.Instance.Account.Acc;	// 所有請求都須要加入此欄位
            // 加入客戶端資料
            data[_JSONKEY_VER] = "V" + GameRuntime.APKVersion + "." + GameRuntime.ABVersion; // 資源版本
            // The ver field just above joins the versions as "V", the APK version, a dot, then the
            // AB version; for example, APKVersion 3 and ABVersion 12 give V3.12. The following
            // lines add Unity's asset cache figures: free space, occupied space, maximum available
            // disk space, readiness and expiration delay.
            data[_JSONKEY_SPACE_FREE] = UnityEngine.Caching.spaceFree;
            data[_JSONKEY_SPACE_SOC] = UnityEngine.Caching.spaceOccupied;
            data[_JSONKEY_SPACE_MDB] = UnityEngine.Caching.maximumAvailableDiskSpace;
            data[_JSONKEY_READY] = UnityEngine.Caching.ready;
            data[_JSONKEY_SPACE_EPD] = UnityEngine.Caching.expirationDelay;
            // dataFromClient is added only when an argument was given; when args is empty the
            // field is left out.
            if (args.Length > 0)
            {   // 客戶端給的參數
                // A non-string argument becomes null through the as cast instead of throwing.
                string jsonStr = args[0] as string;
                data[_JSONKEY_CLIENT_DATA] = jsonStr;
            }
            Send(ConfigWebApis.WebApiID.SendABFailed, data);
        }

    }

    /// <summary>
    /// 遊戲指標提交
    /// </summary>
    public sealed class TracePointerLogRequest : WebGameApiRequest
    {
        /// <summary>
        /// These are the JSON field names of the trace report body built in OnExecute.
        /// </summary>
        private const string _JSONKEY_SERVER_NAME = "sName";
        private const string _JSONKEY_UID = "uid";
        private const string _JSONKEY_NAME = "name";
        private const string _JSONKEY_VER = "ver";
        private const string _JSONKEY_CLIENT_DATA = "dataFromClient";

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="id">操作編號</param>
        /// <param name="timeout">超時時間(0以下代表無限)</param>
        public TracePointerLogRequest(ulong id, float timeout)
            : base(id, timeout)
        {
            // empty
        }

        /// <summary>
        /// （伺服端要求）預設伺服器名
        /// </summary>
        public static string DEFAULT_SERVER_NAME = "zenrotor_beta";

        /// <summary>
        /// 執行非同步操作事件
        /// </summary>
        /// <param name="args">執行物件參數</param>
        protected override void OnExecute(params object[] args)
        {
            JObject data = new JObject();
            string nickname = SingletonBase<PlayerData>.Instance.Info.Nickname;
            // An empty nickname is turned into null before being stored under name.
            if (string.IsNullOrEmpty(nickname))
            {   // 沒暱稱的時候不提交此欄位
                nickname = null;
            }
            // The server name falls back to DEFAULT_SERVER_NAME unless the setup config, its
            // Runtime, its ServerDefault and the GameServer looked up from it are all non-null, in
            // which case that server's Name is used.
            ConfigSetup cfgSetup = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigSetup>();
            string serverName = DEFAULT_SERVER_NAME;
            if (cfgSetup != null && cfgSetup.Runtime != null && cfgSetup.Runtime.ServerDefault != null)
            {
                GameServer server = cfgSetup.Runtime.GetGameServer(
                    cfgSetup.Runtime.ServerDefault);
                if (server != null)
                {
                    serverName = server.Name;
                }
            }
            data[_JSONKEY_SERVER_NAME] = serverName;	// （目前伺服器端要求）如果沒有找到，以預設名稱提交
            data[_JSONKEY_UID] = SingletonBase<PlayerData>.Instance.Account.Acc;	// 所有請求都須要加入此欄位
            data[_JSONKEY_NAME] = nickname;  // 此欄位有可能不會被送到伺服端
            // 加入客戶端資料
            data[_JSONKEY_VER] = "V" + GameRuntime.APKVersion + "." + GameRuntime.ABVersion; // 資源版本
            // 客戶端給的參數
            data[_JSONKEY_CLIENT_DATA] = (args.Length > 0) ? args[0] as string : string.Empty;
            // Unlike in SendABFailedRequest, dataFromClient is always set here: an empty string
            // when no argument was given, and null when the argument is not a string.
            Send(ConfigWebApis.WebApiID.TracePointerLog, data);
        }

    }
}
