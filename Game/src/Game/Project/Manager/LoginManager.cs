/*
 * Drives the client's start-up and login flow and keeps the game session alive afterwards. The
 * public step methods (design tables, asset bundles, version check, network check, reset) each
 * start a coroutine that calls back when done, so the caller chains them in whatever order it
 * needs. Login runs one of two ways. EstablishSession asks the account service for an account, a
 * password or a token. The MarsFunction SDK calls plus ProcessSuccess_Mars hand an access token to
 * EstablishSession_Mars. Both paths end in PlayerSession.Establish and the one-shot LoginResultCb.
 * Session events then feed the reconnect logic, which counts background relogins in
 * _OnSessionDisconnectCnt until a limit sends the player back to the prelogin scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Asset;
using Game.Core.Async;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.Form;
using Game.Core.Util;
using Game.Core.Gui.Panel;
using Game.Core.Res;
using Game.Core.Scene;
using Game.Conf;
using Game.Conf.Setup;
using Game.Common;
using Game.Login;
using Game.Project.Data;
using Game.Project.Mj;
using Game.Project.Player;
using Game.Project.Player.Acc;
using Game.Project.Player.Session;
using Game.Form.Table;
using Game.Core.Audio;

using com.telveza.mars;

namespace Game.Project.Manager
{
    /// <summary>
    /// Singleton component whose coroutines all run on this object. LoginManager is not among the
    /// types DestroySingletons removes, so its login and reconnect coroutines keep running across a
    /// reset.
    /// </summary>
    public class LoginManager : SingletonBase<LoginManager>
    {
        /// <summary>
        /// Set true when a session disconnect is handled outside the init, prelogin and login
        /// scenes. RunReconnectedProc only starts attempts while it is true, and reaching the retry
        /// limit sets it back to false.
        /// </summary>
        private bool _IsOffLineMode = false;

        public bool IsOffLineMode
        {
            get { return _IsOffLineMode; }
            set { _IsOffLineMode = value; }
        }

        /// <summary>
        /// When true, HasNewABHolderAndSwitchToPrelogin behaves as if AssetsAgent had reported a
        /// new asset-bundle version.
        /// </summary>
        public bool TestABPopup { get ; set; }

        /// <summary>
        /// Returns the number of background relogin attempts counted since the last LOGGED_IN
        /// event. It is 0 before the first attempt and goes back to 0 when the retry limit is
        /// reached.
        /// </summary>
        public uint GetSessionDisconnectCnt()
        {
            return _OnSessionDisconnectCnt;
        }

        /// <summary>
        /// True from the moment DoReconnectedPlatformInGame or DoReconnectedPlatformLobby starts a
        /// background relogin until the next LOGGED_IN session event clears it.
        /// </summary>
        public bool IsReloginInBackground = false;
        /// <summary>
        /// A value of 0 means the next reconnect attempt runs at once; any higher value makes the
        /// attempt wait _RECONNECTED_DELAY_TIME first.
        /// </summary>
        uint _OnSessionDisconnectCnt = 0;

        // Callback
        public System.Action LoginResultCb; // call on login success
        /// <summary>
        /// Invoked by the shared Confirm button of LoadVersionErrorHandler popups without a null
        /// check, so it must be assigned before LoadVersion can report an error.
        /// </summary>
        public System.Action PreLoginErrorCb;
        /// <summary>
        /// Receives the display version string built by UpdateVersion; while it is null,
        /// UpdateVersion returns without doing anything.
        /// </summary>
        public System.Action<string> SetVersionCb;
        /// <summary>
        /// Called by RunReconnectedProc on every network failure while the login scene is loaded,
        /// with no null check, so it must be set before that scene can see a failure.
        /// </summary>
        public System.Action OfflineByCreateNickNameCb;
        /// <summary>
        /// Receives the error number when a password login fails, from EstablishSession or
        /// ProcessError_Mars; if unset, only a warning is logged and the lock is still released.
        /// </summary>
        public System.Action<int> OnPasswordLoginFailCb;
               
        // Event
        public static System.Action RequestFriendListSuccessCb;
        /// <summary>
        /// Static hooks fired by ProcessCallbackOnSuccess according to the mode string in args[0].
        /// Each is null-checked, so a hook left unset just ignores that result.
        /// RequestInviterListSuccessCb receives args[1], so that mode needs at least two arguments.
        /// </summary>
        public static System.Action GameRequestSuccessCb;
        public static System.Action<string> RequestInviterListSuccessCb;

        // Credentials
        private string _account = string.Empty;
        /// <summary>
        /// Besides the typed or configured name, _username is overwritten with the token from
        /// AskLoginToken or the TitanToken from AskMarsTokenLogin, and that value is what
        /// PlayerSession.Establish receives as the user name.
        /// </summary>
        private string _username = string.Empty;
        /// <summary>
        /// _password is emptied as soon as a password login or a Mars token exchange succeeds, so
        /// PlayerSession.Establish receives an empty password on those paths. The editor path
        /// passes the configured password.
        /// </summary>
        private string _password = string.Empty;

        // Server
        private ServerAddress _serverAddress;
        /// <summary>
        /// _server and _serverAddress are filled once by InitServerInfo. _serverInfoInited stays
        /// false when the configured server is invalid, so the next login call tries the lookup
        /// again.
        /// </summary>
        private GameServer _server;
        private bool _serverInfoInited;

        /// <summary>
        /// Local error codes for LoadVersionErrorHandler. DoLoadVersion maps each server error
        /// number onto one of these, and the handler picks its popup text and buttons by them.
        /// </summary>
        private const int _LOAD_VERSION_ERROR_VERSION_NOT_FOUND            = 1;
        private const int _LOAD_VERSION_ERROR_HOLDER_ERROR                 = 2;
        private const int _LOAD_VERSION_ERROR_IN_MAINTENANCE               = 3;
        private const int _LOAD_VERSION_ERROR_NEED_UPDATE_APP              = 4;

        private const int _LOAD_VERSION_ERROR_WEB_API_MAINTAIN             = 5;
        private const int _LOAD_VERSION_ERROR_WEB_API_BAD_INPUT            = 6;
        private const int _LOAD_VERSION_ERROR_WEB_API_BAD_OUTPUT           = 7;
        private const int _LOAD_VERSION_ERROR_WEB_API_ERROR                = 8;
        private const int _LOAD_VERSION_ERROR_WEB_API_UNKNOWN_ERROR        = 9;
        private const int _LOAD_VERSION_ERROR_UNKNOWN                      = 10;
        private const int _LOAD_VERSION_ERROR_CLIENT_NEW_THEN_SERVER       = 11;

        /// <summary>
        /// The counter is unsigned, so with a show limit of 0 the popup test passes on every
        /// attempt and the popup opens whenever it is not already up. The 100 limit counts relogin
        /// attempts before giving up. The delay is the seconds waited before every attempt after
        /// the first.
        /// </summary>
        private const int _RECONNECTED_SHOW_LIMIT_CNT                      = 0; // 0
        private const int _RECONNECTED_MAX_LIMIT_CNT                       = 100; // 100
        private const int _RECONNECTED_SHOW_TIME                           = 3600; // 3600(s)
        private const float _RECONNECTED_DELAY_TIME                        = 6; // 6.0f

        /// <summary>
        /// Status codes read from ProcessError_Mars arguments: only 41004 in args[0] is acted on,
        /// and then args[1] is read as one of the password-login statuses 1 to 3, with anything
        /// else treated alike.
        /// </summary>
        private const int STATUS_INPUT_PARAMS_ERROR                        = 41001;
        private const int STATUS_PARAM_COUNT_ERROR                         = 41002;
        private const int STATUS_GET_ACCOUNT_ID_FAIL                       = 41003;
        private const int STATUS_GET_PLATFORM_MGR_EXCEPTION                = 41004;
        private const int STATUS_GET_UNKNOWN_EXCEPTION                     = 41005;
        private const int STATUS_SUCCESS                                   = 0;
        private const int STATUS_GET_PASSWORD_ENTITY_FAIL                  = 1;
        private const int STATUS_CHECK_PASSWORD_FAIL                       = 2;
        private const int STATUS_BLOCKED_TEMPORARILY                        = 3;
        private const int STATUS_PARAM_ERROR                               = 4;

        private const int TAKEOUTTOKENFAIL                                 = 12;
        private const int SERVER_MAINTAIN                                  = 20;
        private const int LOGIN_ACCOUNTNOTINSERVER                         = 22;
        private const int LOGIN_PLAYERIDNOTFOUND                           = 23;
        private const int LOGIN_INVALIDPLAYERIDFORMAT                      = 24;

        //V0.28.00
        private const int CAUGHTEXCEPTION                                  = 28;
        
        /// <summary>
        /// Each public step method records its own trace point and then starts the matching Do
        /// coroutine, which invokes cbComplete when that step has finished.
        /// </summary>
        public void LoadResourcesDesignTable(System.Action cbComplete)
        {
            SingletonBase<TracePointer>.Instance
                .AddLog(TracePointDesignTable.LOGIN_MANAGER_LOAD_RESOURCES_DESIGN_TABLE, null);
            StartCoroutine(DoLoadResourcesDesignTable(cbComplete));
        }

        /// <summary>
        /// Unlike LoadResourcesDesignTable, this path clears all design data and then preloads
        /// every table before signalling completion.
        /// </summary>
        public void LoadDesign(System.Action cbComplete)
        {
            SingletonBase<TracePointer>.Instance
                .AddLog(TracePointDesignTable.LOGIN_MANAGER_LOAD_DESIGN, null);
            StartCoroutine(DoLoadDesign(cbComplete));
        }

        public void DoLoadLua(System.Action cbComplete)
        {
            SingletonBase<TracePointer>.Instance
                .AddLog(TracePointDesignTable.LOGIN_MANAGER_LOAD_LUA, null);
        }

        public void DownLoadAssetBundle(System.Action cbComplete)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.LOGIN_MANAGER_DOWNLOAD_ASSETBUNDLE, null);
            StartCoroutine(DoDownLoadAssetBundle(cbComplete));
        }

        /// <summary>
        /// The cache check below runs synchronously. Then DoResetAll tears down the listed
        /// singletons and reapplies the general config before calling cbComplete.
        /// </summary>
        public void ResetAll(System.Action cbComplete)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.LOGIN_MANAGER_RESET_ALL, null);
            //auto clean cache every 10 times
            int cache_count = ClientPrefs.AutoCleanCacheCount;
            // The test is >= rather than ==, so a stored count above 10 also triggers the clean
            // and is written back as 0 before Unity's asset-bundle cache is emptied.
            if (cache_count >= 10)
            {
                cache_count = 0;
                ClientPrefs.AutoCleanCacheCount = cache_count;
                Caching.CleanCache();
            }
            StartCoroutine(DoResetAll(cbComplete));
        }

        public void LoadVersion(System.Action cbComplete)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.LOGIN_MANAGER_LOAD_VERSION, null);
            StartCoroutine(DoLoadVersion(cbComplete));
        }

        public void CheckNetworkActive(System.Action cbComplete)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.LOGIN_MANAGER_CHECK_NETWORK_ACTIVE, null);
            StartCoroutine(DoCheckNetworkActive(cbComplete));
        }


        /// <summary>
        /// Copies the editor user name into both the account and user name fields and skips the
        /// establishing guard. EstablishSession then runs with neither password login nor token
        /// request. When PlayerAcc already has an Auid, PlayerSession.Establish gets these
        /// configured credentials directly.
        /// </summary>
        public void LoginByEditorUsername()
        {
            ConfigSetup config = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigSetup>();
            this._account = config.Default.EditorLoginUsername;
            this._username = config.Default.EditorLoginUsername;
            this._password = config.Default.EditorLoginPassword;
            InitServerInfo();
            StartCoroutine(EstablishSession(false, false));
        }

        public void LoginByOneClick()
        {
            // do nothing if this login session is establishing
            if (IsSessionEstablishing())
                return;
            
            // One-click path. Without a stored Auid, EstablishSession first requests a device
            // account and a password. It then always asks for a login token, which replaces
            // _username before the session is established.
            InitServerInfo();
            StartCoroutine(EstablishSession(false, true));
        }

        public void LoginByPassword(string acc, string pwd)
        {
            // do nothing if this login session is establishing
            if (IsSessionEstablishing())
                return;

            // The entered credentials are stored before the coroutine starts because
            // EstablishSession reads them from the fields. A failure of the password step goes to
            // OnPasswordLoginFail rather than the prelogin popup.
            _account = acc;
            _password = pwd;
            InitServerInfo();
            StartCoroutine(EstablishSession(true, true));
        }

        public bool HasNewABHolderAndSwitchToPrelogin()
        {
            // Returns true only after the switch-to-prelogin popup was requested outside the play
            // scene. Inside the play scene it returns false even when a new version exists, so the
            // prompt is not shown there.
            if (SingletonBase<AssetsAgent>.Instance.IsGetNewVersion() || TestABPopup == true)
            {
                var curScene = SingletonBase<SceneManager>.Instance.CurScene;
                if (curScene != null && curScene.SceneName == SceneDefine.SCENE_PLAY)
                {
                    return false;
                }

                // ShowMsgBoxToSwitchToPrelogin silently drops this message while another popup
                // guarded by MsgBoxShowOnceFlag is up; the method still returns true in that case.
                ShowMsgBoxToSwitchToPrelogin(DefString.GetString(223));

                return true;
            }

            return false;
        }

        #region password

        void OnPasswordLoginFail(int code, string errMsg)
        {
            // LOGIN_LOCK is released before notifying so the login UI accepts input again. errMsg
            // is not used here; only the numeric code reaches the callback.
            SingletonBase<LockManager>.Instance.UnlockUI(LockKey.LOGIN_LOCK, false);
            if (OnPasswordLoginFailCb != null)
            {
                OnPasswordLoginFailCb(code);
            }
            else
            {
                Debug.LogWarning(string.Format("need to set OnPasswordLoginFail callback"));
            }
        }

        #endregion

        void LoginErrorHandler(LoginManagerError errorNo, int subErrorNo, string errMsg)
        {
            Debug.LogWarningFormat("LoginErrorHandler: errorNo({0}),errMsg({1})", errorNo, errMsg);

            // Any system message already on screen is hidden first. The new text is system string
            // 6 formatted with the LoginManagerError value and the server sub-error number as
            // arguments 0 and 1. It is traced, then shown with the return-to-prelogin button.
            if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.SysMsgIsInShowing())
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Hide();
            }
            string _msg = string.Format(DefString.GetSystemString(6), (int)errorNo, subErrorNo);
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.LOGINMANAGER_LOGIN_ERROR, _msg);
            ShowMsgBoxToSwitchToPrelogin(_msg);
        }

        #region coroutine

        IEnumerator DoLoadDesign(System.Action cbComplete)
        {
            SingletonBase<DesignTableManager>.Instance.ClearAllDesignData();
            SingletonBase<DesignTableManager>.Instance.PreloadAllDesignTable();
            // Polls Ready once per frame with no timeout, so cbComplete runs only after
            // DesignTableManager reports ready.
            while (SingletonBase<DesignTableManager>.Instance.Ready == false)
            {
                yield return null;
            }
            cbComplete();
        }

        bool HasLoginInfo()
        {
            // A non-empty Auid on PlayerAcc counts as existing login info; EstablishSession then
            // skips account and password creation.
            return !string.IsNullOrEmpty(SingletonBase<PlayerData>.Instance.Account.Auid);
        }

        bool IsSessionEstablishing()
        {
            // Every public login entry except LoginByEditorUsername checks this first, so a login
            // call made while a session is being established returns without effect.
            bool ret = SingletonBase<PlayerData>.Instance.Session.IsSessionEstablishing;
            return ret;
        }

        IEnumerator EstablishSession(bool isAskPasswordLogin, bool isAskLoginToken)
        {
            // Runs awaited requests in order. First comes password login when isAskPasswordLogin
            // is set, or else account plus password creation when no Auid exists. Then the login
            // token when isAskLoginToken is set, and finally PlayerSession.Establish. Each request
            // is polled once per frame, and any failure reports and ends the coroutine. Trace for
            // one-click with no Auid: AskLoginAcc sets Auid, AskPasswordCreate sets Pwd,
            // AskLoginToken sets Acc and _username, and Establish sends _username with whatever
            // _password holds.
            PlayerAcc playerAcc = SingletonBase<PlayerData>.Instance.Account;
            string errLog;

            // ask password login
            if (isAskPasswordLogin)
            {
                var reqAskPasswordLogin = playerAcc.AskPasswordLogin(playerAcc.Duid, this._account, this._password);
                while (!reqAskPasswordLogin.IsDone)
                    yield return null;

                if (reqAskPasswordLogin.Error != null)
                {
                    errLog = string.Format("Failed to password login: {0}", reqAskPasswordLogin.Error.ToString());
                    OnPasswordLoginFail(reqAskPasswordLogin.Error.No, errLog);
                    yield break;
                }

                // The password is dropped right after the server accepts it, so the Establish call
                // below sends an empty password on this path.
                _password = string.Empty;
                playerAcc.Auid = reqAskPasswordLogin.Auid;
            }
            else if (!HasLoginInfo())
            {
                // Requests an account using the server id and the device id Duid; the returned
                // Auid is then used to request a password for that account.
                var reqAskLoginAccRequest = playerAcc.AskLoginAcc(this._server.Id, playerAcc.Duid);
                while (!reqAskLoginAccRequest.IsDone)
                    yield return null;
                
                if (reqAskLoginAccRequest.Error != null)
                {
                    errLog = string.Format("Failed to ask login account: {0}", reqAskLoginAccRequest.Error.ToString());
                    LoginErrorHandler(LoginManagerError.AskLoginAccountFail, reqAskLoginAccRequest.Error.No, errLog);
                    yield break;
                }
                playerAcc.Auid = reqAskLoginAccRequest.Auid;


                var reqAskPasswordCreate = playerAcc.AskPasswordCreate(playerAcc.Auid);
                while (!reqAskPasswordCreate.IsDone)
                    yield return null;

                if (reqAskPasswordCreate.Error != null)
                {
                    errLog = string.Format("Failed to ask password create: {0}", reqAskPasswordCreate.Error.ToString());
                    LoginErrorHandler(LoginManagerError.AskPasswordCreateFail, reqAskPasswordCreate.Error.No, errLog);
                    yield break;
                }
                
                // Both failures in this branch go through LoginErrorHandler and send the player
                // back to prelogin, unlike a password-login failure, which only notifies
                // OnPasswordLoginFailCb.
                playerAcc.Pwd = reqAskPasswordCreate.Pwd;
            }

            // ask login token
            if (isAskLoginToken)
            {
                var reqAskLoginToken = playerAcc.AskLoginToken(this._server.Id, playerAcc.Auid, playerAcc.Duid);
                while (!reqAskLoginToken.IsDone)
                    yield return null;

                // Error number 33 is tolerated. With that error the code continues and copies Acc
                // and Token from the request, whatever they hold.
                if (reqAskLoginToken.Error != null && reqAskLoginToken.Error.No != 33)
                {
                    errLog = string.Format("Failed to ask login token: {0}", reqAskLoginToken.Error.ToString());
                    LoginErrorHandler(LoginManagerError.AskLoginTokenFail, reqAskLoginToken.Error.No, errLog);
                    yield break;
                }

                playerAcc.Acc = reqAskLoginToken.Acc;
                _username = reqAskLoginToken.Token;
            }

            // add session event
            AddSessionEventListeners();
            // RpcReceiveListenerEnable checks HasListener before adding, so repeated logins still
            // leave one table-check listener and one download listener.
            RpcReceiveListenerEnable(true);

            // prepare and establish session
            PlayerSession playerSession = SingletonBase<PlayerData>.Instance.Session;
            // Connects to the address chosen at random in InitServerInfo. The final argument 30 is
            // passed through to Establish unchanged.
            var reqEstablishRequest =  playerSession.Establish(this._serverAddress.Host, this._serverAddress.Port, this._username, this._password, 30);
            while (!reqEstablishRequest.IsDone)
                yield return null;

            if (reqEstablishRequest.SessionException != null)
            {
                // login error
                errLog = string.Format("Failed to establish session: {0}", reqEstablishRequest.SessionException.ToString());
                LoginErrorHandler(LoginManagerError.EstablishSessionFail_Titan, reqEstablishRequest.SessionException.No, errLog);
                yield break;
            }

            // callback on login success
            if (LoginResultCb != null)
            {
                // The callback is cleared before it runs, so it fires once per assignment; a new
                // LoginResultCb assigned inside the callback survives for the next login.
                var tmpAction = LoginResultCb;
                LoginResultCb = null;
                tmpAction();
            }
        }

        void InitServerInfo()
        {
            // init once
            if (!_serverInfoInited)
            {
                ConfigSetup config = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigSetup>();
                // Reads the default server from ConfigSetup and picks one of its addresses only on
                // success. A failed lookup leaves _server as it was.
                var gameServer = GetGameSever(config);
                if (gameServer != null)
                {
                    this._server = gameServer;
                    this._serverAddress = GetServerAddress(this._server);
                    this._serverInfoInited = true;
                }
            }
        }

        GameServer GetGameSever(ConfigSetup config)
        {
            string id = config.Runtime.ServerDefault;
            GameServer gameServer = config.Runtime.GetGameServer(id);
            // Returns null and logs when the default server id is unknown or lists no addresses.
            // GetServerAddress is only reached with a non-empty address array.
            if (gameServer == null || gameServer.Addresses.Length == 0)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("Invalid server address '{0}'", id));
                return null;
            }

            return gameServer;
        }

        ServerAddress GetServerAddress(GameServer server)
        {
            // get a random address
            int random = UnityEngine.Random.Range(0, server.Addresses.Length);
            // The int overload of Random.Range excludes its upper bound, so with 3 addresses the
            // index is 0, 1 or 2.
            ServerAddress address = server.Addresses[random];
            return address;
        }

        #endregion

        #region sdk marsfunction

        public void LoginByOneClick_Mars()
        {
            // do nothing if this login session is establishing
            if (IsSessionEstablishing())
                return;
            
            // The literal string "null" in GameRuntime.MarsUrl means no URL was configured, and
            // the SDK keeps its default service URL. Every _Mars entry point repeats this check
            // before calling the SDK.
            if (GameRuntime.MarsUrl != "null") {
                MarsFunction.SetServiceUrl (GameRuntime.MarsUrl);
            } else {
                Debug.LogWarning("GameRuntime.MarsUrl is null, use default setting");
            }

            MarsFunction.LoginByOneClickV2 ();
        }

        public void LoginByFacebook_Mars()
        {
            // do nothing if this login session is establishing
            if (IsSessionEstablishing())
                return;

            
            // Sets the Facebook app id and the service URL the same way before the SDK's Facebook
            // login starts. Background relogin uses this method for players with a bound Facebook
            // account.
            if (GameRuntime.FacebookId != "null") {
                FacebookFunction.SetLoginFacebookAppId(GameRuntime.FacebookId);
            } else {
                Debug.LogWarning("GameRuntime.FacebookId is null, use default setting");
            }
            if (GameRuntime.MarsUrl != "null") {
                MarsFunction.SetServiceUrl (GameRuntime.MarsUrl);
            } else {
                Debug.LogWarning("GameRuntime.MarsUrl is null, use default setting");
            }

            MarsFunction.LoginByTelvezaFacebook ();
        }

        public void BindFacebook_Mars(bool replace)
        {
            // do nothing if this login session is establishing
            if (IsSessionEstablishing())
                return;
            
            // Binds a Facebook account instead of logging in; replace is forwarded unchanged to
            // the SDK bind call after the same app id and URL setup.
            if (GameRuntime.FacebookId != "null") {
                FacebookFunction.SetLoginFacebookAppId(GameRuntime.FacebookId);
            } else {
                Debug.LogWarning("GameRuntime.FacebookId is null, use default setting");
            }

            if (GameRuntime.MarsUrl != "null") {
                MarsFunction.SetServiceUrl (GameRuntime.MarsUrl);
            } else {
                Debug.LogWarning("GameRuntime.MarsUrl is null, use default setting");
            }

            MarsFunction.BindByTelvezaFacebook (replace);
        }

        public void LoginByPassword_Mars(string acc, string pwd)
        {
            // do nothing if this login session is establishing
            if (IsSessionEstablishing())
                return;

            // Keeps acc and pwd in the credential fields and hands them to the SDK's player-id
            // password login. Unlike LoginByPassword, no server info is set up here;
            // ProcessSuccess_Mars does that.
            _account = acc;
            _password = pwd;

            if (GameRuntime.MarsUrl != "null") {
                MarsFunction.SetServiceUrl (GameRuntime.MarsUrl);
            } else {
                Debug.LogWarning("GameRuntime.MarsUrl is null, use default setting");
            }

            MarsFunction.LoginByPlayerIDWithPassword (_account, _password);
        }

        #region password

        private int testcount = 0;

        public void ProcessSuccess_Mars(string[] args)
        {
            PlayerAcc playerAcc = SingletonBase<PlayerData>.Instance.Account;
            // args[0] must hold the access token. Player id and password are then read back from
            // MarsFunction, and an empty player id is replaced by the system player id before
            // EstablishSession_Mars runs with the token.
            Mars.AccessToken = args[0];
            playerAcc.Acc = MarsFunction.GetPlayerId();
            playerAcc.Pwd = MarsFunction.GetPassword();
            if (String.Equals(playerAcc.Acc, string.Empty)) {
                playerAcc.Acc = MarsFunction.GetSysPlayerID();
            }

            InitServerInfo();
            StartCoroutine(EstablishSession_Mars(Mars.AccessToken));
        }

        public void ProcessError_Mars(string[] args)
        {
            // Every argument is logged before parsing. args[0] must parse as an integer, and for
            // error 41004 so must args[1].
            foreach (string err_args in args)
            {
                Debug.LogErrorFormat("ProcessError_Mars: err_args({0})", err_args);
            }

            int error_code = int.Parse(args[0]);
            Exception exception = null;
            int passwordlogin_code = -1;
            int login_code = -1;
            if (error_code == STATUS_GET_PLATFORM_MGR_EXCEPTION)
            {
                passwordlogin_code = int.Parse(args[1]);
                // Maps the password status to a login code: 1 gives 33, 2 gives 38, 3 gives 40 and
                // anything else 16. The code goes to OnPasswordLoginFail, which releases
                // LOGIN_LOCK. Any other top-level error is only logged, and the lock is not
                // released here.
                switch (passwordlogin_code)
                {
                    case STATUS_GET_PASSWORD_ENTITY_FAIL:
                        login_code = 33;
                        exception = new AccException(login_code);
                        break;
                    case STATUS_CHECK_PASSWORD_FAIL:
                        login_code = 38;
                        exception = new AccException(login_code);
                        break;
                    case STATUS_BLOCKED_TEMPORARILY:
                        login_code = 40;
                        exception = new AccException(login_code);
                        break;
                    default:
                        login_code = 16;
                        exception = new AccException(login_code);
                        break;
                }
                ++testcount;
                OnPasswordLoginFail(login_code, exception.ToString());
            }
            else
            {
                Debug.LogError("Error Type : " + error_code);
            }
        }

        #endregion

        #region network error
        public void ProcessNetError_Mars(string[] args)
        {
            // args[0] of "1" or "2" selects the log wording, and args[1] is read in both. A
            // three-element array adds a message. Whatever the kind, RunReconnectedProc then
            // decides by scene how to react.
            if (args[0].Equals("1"))
            {
                int argsCount = args.Length;
                if (argsCount == 3)
                    Debug.LogErrorFormat("NETWORK_ERROR_EXCEPTION: code({0}):msg({1})", args[1], args[2]);
                else
                    Debug.LogErrorFormat("NETWORK_ERROR_EXCEPTION: code({0})",args[1]);
            }
            else if (args[0].Equals("2"))
            {
                int argsCount = args.Length;
                if (argsCount == 3)
                    Debug.LogErrorFormat("NETWORK_ERROR_CODE: code({0}):msg({1})",args[1], args[2]);
                else
                    Debug.LogErrorFormat("NETWORK_ERROR_CODE: code({0})",args[1]);
            }

            RunReconnectedProc();
        }
        #endregion

        IEnumerator EstablishSession_Mars(string marsToken)
        {
            PlayerAcc playerAcc = SingletonBase<PlayerData>.Instance.Account;
        
           
            // Exchanges the SDK token for game credentials using the server id and the SDK device
            // id. A failed exchange only logs and releases LOGIN_LOCK, with no popup. A failed
            // Establish later goes through LoginErrorHandler instead.
            var reqAskMarsTokenLogin = playerAcc.AskMarsTokenLogin(this._server.Id, MarsFunction.GetDeviceId(), marsToken);
            while (!reqAskMarsTokenLogin.IsDone)
                yield return null;

            if (reqAskMarsTokenLogin.Error != null)
            {
                ExceptionBase e = reqAskMarsTokenLogin.Error;
                TitanUtil.Log.Error(
                    "AskMarsTokenLoginRequest get error.[errorNo:{0}, message{1}]"
                    , e.No, e.Message);
                SingletonBase<LockManager>.Instance.UnlockUI(LockKey.LOGIN_LOCK, false);
                yield break;
            }

            // The disconnect, logout and concurrent handlers remove the session listeners, so they
            // are attached again on each successful token exchange before the session is
            // established.
            AddSessionEventListeners();
            RpcReceiveListenerEnable(true);

            playerAcc.Acc = reqAskMarsTokenLogin.Acc;
            playerAcc.Auid = reqAskMarsTokenLogin.Auid;
            // The game session logs in with the returned TitanToken as user name and an empty
            // password; Acc and Auid from the exchange replace the account data.
            _username = reqAskMarsTokenLogin.TitanToken;
            _password = string.Empty;
            

            PlayerSession playerSession = SingletonBase<PlayerData>.Instance.Session;
            var reqEstablishRequest = playerSession.Establish(this._serverAddress.Host, this._serverAddress.Port, _username, _password, 30);
            while (!reqEstablishRequest.IsDone)
                yield return null;

            if (reqEstablishRequest.SessionException != null)
            {
                // login error
                string errLog = string.Format("Failed to establish session: {0}", reqEstablishRequest.SessionException.ToString());
                LoginErrorHandler(LoginManagerError.EstablishSessionFail_Mars, reqEstablishRequest.SessionException.No, errLog);
                yield break;
            }

            // callback on login success
            if (LoginResultCb != null)
            {
                var tmpAction = LoginResultCb;
                LoginResultCb = null;
                tmpAction();
            }
        }

        #region reconnected
        void DoReconnectedPlatformInGame()
        {
            // The flag is set before the choice, so OnSessionLoggedInEvent can end the background
            // state once the relogin succeeds.
            IsReloginInBackground = true;
            
            
            bool facebookRegisterCondition = false;
            // Either binding check marks the player as Facebook-bound and selects Facebook login;
            // otherwise one-click login is used. The chosen action runs only after
            // DoReloginInBackground has finished DestroySingletons(true).
            if (FacebookFunction.IsBindSysFacebook() || FacebookFunction.IsBindFacebook())
            {
                facebookRegisterCondition = true;
            }

            if (facebookRegisterCondition)
            {
                TitanUtil.Log.Debug("[InGame] Run LoginByFacebook_Mars");
                ReloginInBackground(LoginByFacebook_Mars);
            }
            else
            {
                TitanUtil.Log.Debug("[InGame] Run LoginByOneClick_Mars");
                ReloginInBackground(LoginByOneClick_Mars);
            }
        }

        void DoReconnectedPlatformLobby()
        {
            // Same selection as DoReconnectedPlatformInGame; only the log prefix differs.
            IsReloginInBackground = true;

            bool facebookRegisterCondition = false;
            if (FacebookFunction.IsBindSysFacebook() || FacebookFunction.IsBindFacebook())
            {
                facebookRegisterCondition = true;
            }
            
            if (facebookRegisterCondition)
            {
                TitanUtil.Log.Debug("[Lobby] Run LoginByFacebook_Mars");
                ReloginInBackground(LoginByFacebook_Mars);
            }
            else
            {
                TitanUtil.Log.Debug("[Lobby] Run LoginByOneClick_Mars");
                ReloginInBackground(LoginByOneClick_Mars);
            }
        }

        void ReloginInBackground(System.Action cbComplete) // reset login session
        {
            // Runs the given login entry through DoReloginInBackground, so teardown and relogin
            // happen in separate frames.
            StartCoroutine(DoReloginInBackground(cbComplete));
        }

        IEnumerator DoReloginInBackground(System.Action cbComplete)
        {
            // reset some singleton scripts
            IEnumerator coroutine = DestroySingletons(true);
            while (coroutine.MoveNext()) yield return null;

            // cbComplete is the login entry itself, so the relogin begins only after every
            // destruction frame of DestroySingletons has passed.
            cbComplete();
        }
        #endregion


        void ResetConnectionModule()
        {
            // Resets only the PlayerSession connection state and leaves the rest of PlayerData in
            // place.
            SingletonBase<PlayerData>.Instance.Session.Reset();
        }

        IEnumerator DoResetAll(System.Action cbComplete)
        {
            // destroy all singleton monobehaviour objects
            var coroutine = DestroySingletons();
            // Drives DestroySingletons by hand, turning each of its yields into one frame here.
            // With keepData false, PlayerData and all other listed singletons are destroyed.
            while (coroutine.MoveNext())
                yield return null;

            // A short 0.1 s pause follows the teardown, before SceneGlobal runs its prelogin hook
            // and the general config is reapplied.
            yield return new WaitForSeconds(0.1f);

            SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.OnPreloginToDoSomething();
            // general config
            ConfigGeneral config = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigGeneral>();
            Application.targetFrameRate = config.TargetFrameRate;
            // The config value is in megabytes and is widened to long before multiplying. 1024 MB
            // becomes 1,073,741,824 bytes, while 4096 MB would give 4,294,967,296, which does not
            // fit in an int.
            Caching.maximumAvailableDiskSpace = ((long)config.MaximumAvailableDiskSpace) * 1024 * 1024;
            GameRuntime.APKVersion = config.bundleVersion;

            // APKVersion is assigned first, so the version string sent to SetVersionCb already
            // uses the configured bundle version.
            UpdateVersion();

            cbComplete();
        }

        /// <summary>
        /// The bool in each entry marks data to keep. With keepData true, entries marked true are
        /// skipped and only StackCore, BulletinBoardManager and SceneGameGlobalBase are destroyed.
        /// With keepData false, every listed type is destroyed.
        /// </summary>
        IEnumerator DestroySingletons(bool keepData = false)
        {
            // It is the destroy order, because these components are DontDestroyOnLoad after first-time instantiation.
            Dictionary<System.Type, bool> dict = new Dictionary<System.Type, bool>()
            {
                {typeof(Game.Core.Async.AsyncOpManager), true},
                {typeof(ConfigSetupAgent), true},
                {typeof(SolbeNix.StackCore), false},
                {typeof(ResManager), true},
                {typeof(DesignTableManager), true},
                {typeof(PanelManager), true},
                {typeof(SceneManager), true},
                {typeof(GameRuntime), true},
                {typeof(AssetsManager), true},
                {typeof(AssetsAgent), true},
                {typeof(ABDownloadManager),true},
                {typeof(PlayerData), true},
                {typeof(MjData), true},
                {typeof(BoardManager), true},
                {typeof(BulletinBoardManager), false},
                {typeof(MarqueeManager), true},
                {typeof(SceneGameGlobalBase), false},
                {typeof(ChatManager),true}
            };

            var iter = dict.GetEnumerator();
            while (iter.MoveNext())
            {
                var item = iter.Current;
                if (item.Value && keepData)
                {
                    // On a keepData pass PlayerData stays alive so the account data survives, and
                    // only its session is reset.
                    if (item.Key == typeof(PlayerData)) { SingletonBase<PlayerData>.Instance.Session.Reset(); }
                    continue;
                }

                while (true)
                {
                    // To find component => <Component>
                    var component = FindObjectOfType(item.Key) as MonoBehaviour;
                    // Loops per type because several objects of one type may exist. Destroy takes
                    // effect at the end of the frame, so yielding one frame after each call keeps
                    // FindObjectOfType from returning the same object again.
                    if (component == null)
                        break;
                    GameObject.Destroy(component.gameObject);
                    yield return null;
                }
            }
        }


        IEnumerator DoCheckNetworkActive(System.Action cbComplete)
        {
            // The retry button calls CheckNetworkActive again with the same cbComplete. The check
            // repeats with each Confirm press, and cbComplete runs only once a network is
            // reachable.
            List<PopupBtnData> btnsClose = new List<PopupBtnData>
            {
                new PopupBtnData(DefString.Confirm, delegate ()
                {
                    SingletonBase<LoginManager>.Instance.CheckNetworkActive(cbComplete);
                })
            };

            // Application.internetReachability reports the kind of connection available, not
            // whether a server answers; only NotReachable stops this step.
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                var strMsg = string.Format(DefString.GetSystemString(90024));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(90024, strMsg, btnsClose);
                yield break;
            }

            if (cbComplete != null)
                cbComplete();
        }


        IEnumerator DoLoadVersion(System.Action cbComplete)
        {
            // Waits for the setup request, then checks in order: maintenance mode, required app
            // update, then request errors. The first match shows its popup and ends the coroutine
            // without calling cbComplete.
            var req = SingletonBase<ConfigSetupAgent>.Instance.RequestInfo();
            while (!req.IsDone)
            {
                yield return null;
            }
            ConfigSetup config = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigSetup>();

            if (config.Runtime.InMaintenanceMode)
            {
                // Strips the maintenance marker from the server text. SERVER_MAINTAIN is 20, and
                // X4 formats it as "(0x0014)", so "(0x0014)Closed" becomes "Closed".
                string modify_msg = req.Error.Message.Replace(string.Format("(0x{0:X4})", SERVER_MAINTAIN), string.Empty);
                LoadVersionErrorHandler(_LOAD_VERSION_ERROR_WEB_API_MAINTAIN, modify_msg);
                yield break;
            }

            if (config.Runtime.NeedUpdateApp)
            {
                // The update URL from config travels as errorParam, and the update popup's button
                // later opens it.
                LoadVersionErrorHandler(_LOAD_VERSION_ERROR_NEED_UPDATE_APP, config.Runtime.AppDownloadUrl);
                yield break;
            }

            if (req.Error != null)
            {
                // Server numbers map to local codes: 20 becomes maintain, 18 bad input, 19 bad
                // output, 16 web API error, 17 unknown web API error, 36 client newer than server,
                // and any other number unknown.
                switch (req.Error.No)
                {
                    case SERVER_MAINTAIN:
                        // Here req.Error.No is 20, and the removed marker includes a trailing
                        // space, "(0x0014) ".
                        string message = req.Error.Message.Replace(string.Format("(0x{0:X4}) ", req.Error.No), string.Empty);
                        LoadVersionErrorHandler(_LOAD_VERSION_ERROR_WEB_API_MAINTAIN, message);
                        break;
                    case 18:
                        LoadVersionErrorHandler(_LOAD_VERSION_ERROR_WEB_API_BAD_INPUT, req.Error.Message);
                        break;
                    case 19:
                        LoadVersionErrorHandler(_LOAD_VERSION_ERROR_WEB_API_BAD_OUTPUT, req.Error.Message);
                        break;
                    case 16:
                        LoadVersionErrorHandler(_LOAD_VERSION_ERROR_WEB_API_ERROR, req.Error.Message);
                        break;
                    case 17:
                        LoadVersionErrorHandler(_LOAD_VERSION_ERROR_WEB_API_UNKNOWN_ERROR, req.Error.Message);
                        break;
                    case 36:
                        LoadVersionErrorHandler(_LOAD_VERSION_ERROR_CLIENT_NEW_THEN_SERVER, req.Error.Message);
                        break;
                    default:
                        LoadVersionErrorHandler(_LOAD_VERSION_ERROR_UNKNOWN, req.Error.Message);
                        break;
                }
                yield break;
            }

            // Reached only with no maintenance, no required update and no request error.
            if (cbComplete != null)
                cbComplete();
        }

        /// <summary>
        /// 不共用常數，避免誤會
        /// </summary>
        /// <param name="errorNo"></param>
        /// <param name="errorParam"></param>
        void LoadVersionErrorHandler(int errorNo, string errorParam)
        {
            // Every error is written to the log and the trace pointer before the
            // MsgBoxShowOnceFlag check, so errors dropped while a popup is up are still recorded.
            // The flag is shared with ShowMsgBoxToSwitchToPrelogin and is cleared only by a
            // Confirm press.
            string msg = string.Format("errorNo={0}, errorMsg={1}", errorNo, errorParam);
            Debug.LogWarning(msg);
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.LOGINMANAGER_LOAD_VERSION_ERROR, msg);

            // to avoid overlap.
            if (MsgBoxShowOnceFlag) { return; }
            MsgBoxShowOnceFlag = true;

            List<PopupBtnData> btnsClose = new List<PopupBtnData>
            {
                new PopupBtnData(DefString.Confirm, delegate ()
                {
                    // The shared button first runs PreLoginErrorCb and then clears the flag, so
                    // the next error can show its own popup.
                    PreLoginErrorCb();
                    MsgBoxShowOnceFlag = false;
                })
            };

            if (errorNo == 32)
            {
                // Codes 32 and 34 fill system string 90021 with the fixed values 0x0010 (16) and
                // 0x000F (15), while 33 passes errorParam into string 90006.
                string strMsg = string.Format(DefString.GetSystemString(90021), 0x0010);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(90021, strMsg, btnsClose);
            }
            else if (errorNo == 33)
            {
                string strMsg = string.Format(DefString.GetSystemString(90006), errorParam);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(90006, strMsg, btnsClose);
            }
            else if (errorNo == 34)
            {
                string strMsg = string.Format(DefString.GetSystemString(90021), 0x000F);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(90021, strMsg, btnsClose);
            }
            else if (errorNo == 35)
            {
                string strMsg = string.Format("wrong format in `general_config`.Bundle Version: {0}", errorParam);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(strMsg, btnsClose);
            }
            else if (errorNo == _LOAD_VERSION_ERROR_CLIENT_NEW_THEN_SERVER)
            {
                string strMsg = string.Format("your version is newer than Server, please waiting Server Update.\n{0}", errorParam);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(strMsg, btnsClose);
            }
            else if (errorNo == _LOAD_VERSION_ERROR_IN_MAINTENANCE)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(90009, DefString.GetSystemString(90009), btnsClose);
            }
            else if (errorNo == _LOAD_VERSION_ERROR_NEED_UPDATE_APP)
            {
                // The update popup's only button opens errorParam and quits the application, so
                // the flag is not cleared on this path.
                List<PopupBtnData> btns = new List<PopupBtnData>
                {
                    new PopupBtnData(DefString.Confirm, delegate()
                    {
                        Application.OpenURL(errorParam);
                        Application.Quit();
                    })
                };

                string strMsg = DefString.GetSystemString(90006);

                // With GameRuntime.GetNewApp set, the text becomes string 90017 filled with the
                // stored account and password as arguments 0 and 1; otherwise it is string 90006
                // without arguments.
                if (GameRuntime.GetNewApp == true)
                {
                    strMsg = string.Format(DefString.GetSystemString(90017), Game.Core.Common.SingletonBase<PlayerData>.Instance.Account.Acc,Game.Core.Common.SingletonBase<PlayerData>.Instance.Account.Pwd);
                }

                // Any message box already showing is hidden first, so the update prompt replaces
                // it.
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Hide();
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(90017, strMsg, btns);
            }
            else if (errorNo == _LOAD_VERSION_ERROR_WEB_API_MAINTAIN)
            {
                List<PopupBtnData> btnsQuit = new List<PopupBtnData>
                {
                    new PopupBtnData(DefString.Confirm, delegate()
                    {
                        Application.Quit();
                    })
                };

                // Maintenance shows the server text as it is, and its only button quits the
                // application.
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(errorParam, btnsQuit);
            }
            else if (errorNo == _LOAD_VERSION_ERROR_WEB_API_BAD_INPUT
                || errorNo == _LOAD_VERSION_ERROR_WEB_API_BAD_OUTPUT
                || errorNo == _LOAD_VERSION_ERROR_WEB_API_ERROR
                || errorNo == _LOAD_VERSION_ERROR_WEB_API_UNKNOWN_ERROR)
            {
                // The four web-API codes share system string 6, filled with the local code (5 to
                // 8) and the server message, or an empty string when the message is null or empty.
                string strMsg = string.Format(DefString.GetSystemString(6),
                    errorNo,
                    string.IsNullOrEmpty(errorParam) ? string.Empty : errorParam);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(6, strMsg, btnsClose);
            }
            else if (errorNo == _LOAD_VERSION_ERROR_UNKNOWN)
            {
                string strMsg = string.Format(DefString.GetSystemString(90021), errorNo);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(90021, strMsg, btnsClose);
            }
            else
            {
                string strMsg = string.Format(DefString.GetSystemString(90021), errorNo);
                ShowMsgBoxToSwitchToPrelogin(strMsg);
            }
        }

        IEnumerator DoDownLoadAssetBundle(System.Action cbComplete)
        {
            // When assets are not loaded from asset bundles, nothing is downloaded and cbComplete
            // runs at once; a null callback only produces a debug line.
            if (!GameRuntime.LoadFromAbd)
            {
                if (cbComplete != null)
                {
                    cbComplete();
                }
                else
                {
                    TitanUtil.Log.Debug("DownLoadAssetBundle Complete but no cbComplete function");
                }
                yield break;
            }

            bool loadSuccess = false;
            bool waitingHolder = true;
            // The holder download reports through a callback that sets two captured locals. The
            // coroutine polls waitingHolder once per frame until that callback has run.
            SingletonBase<AssetsAgent>.Instance.DownLoadAssetBundleHolder((success, assetException) =>
                             {
                                 waitingHolder = false;
                                 loadSuccess = success;
                                 if (!success)
                                 {
                                        // A failed download is reported twice: through
                                        // ErrorHandle(7) with the asset exception text inside the
                                        // callback, and through ErrorHandle(18) after the wait.
                                        // cbComplete is not called then.
                                        SingletonBase<SceneGlobal>.Instance.ErrorHandle(7, assetException.Message);
                                 }
                             }
                         );

            while (waitingHolder)
            {
                yield return null;
            }

            if (!loadSuccess)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(18, "load not success.");
                yield break;
            }

            // The version display is refreshed after a successful holder download. cbComplete is
            // then called without a null check, so this path needs a callback.
            UpdateVersion();

            cbComplete();
        }

        //需等table資料讀取完
        IEnumerator DoLoadResourcesDesignTable(System.Action cbComplete)
        {
            SingletonBase<DesignTableManager>.Instance.LoadResourcesDesignTable();

            // WaitUntil evaluates Ready once per frame, and cbComplete runs on the first frame it
            // is true.
            yield return new WaitUntil(() => SingletonBase<DesignTableManager>.Instance.Ready);
            cbComplete();
        }

        #endregion

        #region rpc to go lobby

        bool IsInScenePlay()
        {
            // Compares the scene name recorded in GameRuntime, not the SceneManager's current
            // scene used by HasNewABHolderAndSwitchToPrelogin.
            return GameRuntime.LoadedSceneName == SceneDefine.SCENE_PLAY;
        }

        void RpcReceiveListenerEnable(bool enable)
        {
            if (enable == true)
            {
                // Each direction is guarded by HasListener: enabling twice leaves one
                // registration, and disabling without one does nothing. Passing the same method
                // group each time lets HasListener and RemoveListener match the delegate.
                if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.HasListener(MjEventType.MJ_TABLE_CHECKAGE_RPC, MJ_TableCheckageRpc))
                {
                    SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.AddListener(MjEventType.MJ_TABLE_CHECKAGE_RPC, MJ_TableCheckageRpc);
                }
                if (!SingletonBase<SceneGlobal>.Instance.Event.HasListener(SceneGlobalEventType.DOWNLOAD_LOADINGSCENE_AB, HandleOnDownloadAB))
                {
                    SingletonBase<SceneGlobal>.Instance.Event.AddListener(SceneGlobalEventType.DOWNLOAD_LOADINGSCENE_AB, HandleOnDownloadAB);
                }
            }
            else
            {
                if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.HasListener(MjEventType.MJ_TABLE_CHECKAGE_RPC, MJ_TableCheckageRpc))
                {
                    SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.RemoveListener(MjEventType.MJ_TABLE_CHECKAGE_RPC, MJ_TableCheckageRpc);
                }
                if (SingletonBase<SceneGlobal>.Instance.Event.HasListener(SceneGlobalEventType.DOWNLOAD_LOADINGSCENE_AB, HandleOnDownloadAB))
                {
                    SingletonBase<SceneGlobal>.Instance.Event.RemoveListener(SceneGlobalEventType.DOWNLOAD_LOADINGSCENE_AB, HandleOnDownloadAB);
                }
            }
        }

        /// <summary>
        /// This class only clears it, in TableCheckageRpcProcessDone when the queue is empty.
        /// </summary>
        public bool IsTableCheckageRpcDoing
        {
            get;
            set;
        }

        public Queue TableCheckageRpcQueue
        {
            // Created on first read. Items are later dequeued and cast to System.Action, so
            // anything enqueued must be a System.Action or the cast throws.
            get { return _tableCheckageRpcQueue ?? (_tableCheckageRpcQueue = new Queue()); }
            set { _tableCheckageRpcQueue = value; }
        }

        public Queue _tableCheckageRpcQueue;

        void MJ_TableCheckageRpc(MjEvent evt)
        {
            // paramsList[0] is unboxed as uint before the enum cast, so the event must carry a
            // boxed uint; a boxed int would throw InvalidCastException.
            MjDefine.BoardCheckType checkType = (MjDefine.BoardCheckType)(uint)evt.paramsList[0];
            // Any network loading popup is closed first, whatever the check type.
            if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.SysMsgIsInShowing())
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.Hide();
            }

            switch (checkType)
            {
                case MjDefine.BoardCheckType.IN_BOARD:
                    DoInBoardProcess();
                    break;
                case MjDefine.BoardCheckType.OUT_BOARD:
                    DoOutBoardProcess();
                    break;
                case MjDefine.BoardCheckType.IN_BOARD_AGAIN:
                    DoReInBoardProcess();
                    break;

                default:
                    Debug.LogWarningFormat("No process for this type: ({0})", checkType);
                    break;
            }
        }

        void DoInBoardProcess()
        {
            TitanUtil.Log.Debug(">>>>>>>>>>MJ_TableCheckageRpc do process: ChangeScene.<<<<<<<<<<");
            // The player is at a table: ChangeScene(true) picks the scene from GamePlatform and
            // then continues the queue.
            ChangeScene(true);
        }

        void DoOutBoardProcess()
        {
            // Out of board needs no scene change, so the next queued table check runs right away.
            TableCheckageRpcProcessDone();
        }

        void DoReInBoardProcess()
        {
            // If the play scene is already loaded, the queue continues. Otherwise only the loading
            // popup is closed, and the queue is not advanced by this method.
            if (IsInScenePlay() == true)
            {
                TitanUtil.Log.Debug(">>>>>>>>>>MJ_TableCheckageRpc do process: Reconnect background in table.<<<<<<<<<<");
                TableCheckageRpcProcessDone();
            }
            else
            {
                TitanUtil.Log.Debug(">>>>>>>>>>MJ_TableCheckageRpc do process:DownloadAndPreloadAtlas.<<<<<<<<<<");
                // popup close
                if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.SysMsgIsInShowing())
                {
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.Hide();
                }
            }
        }

        void DownloadAndPreloadAtlas(bool canPlay)
        {
            // When the role-list download completes, HideLoadingBar waits for the bar, hides it
            // and calls ChangeScene with the same canPlay.
            System.Action callback = () =>
            {
                StartCoroutine(HideLoadingBar(canPlay));
            };

            SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.ShowLoading();
            SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.SetDownloadText("DownLoadMMAssetBundle...");
            // Downloads the asset bundles for the roles in PlayerData's role list while the
            // loading bar shows the download text.
            SingletonBase<ABDownloadManager>.Instance.DownloadRoleListAB(SingletonBase<PlayerData>.Instance.Role.RoleLists, callback);
        }

        IEnumerator HideLoadingBar(bool canPlay)
        {
            // Polls RunDone once per frame with no timeout before hiding the bar and changing
            // scene.
            while (!SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.RunDone())
                yield return null;

            SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.HideLoading();
            ChangeScene(canPlay);
        }

        void HandleOnDownloadAB(SceneGlobalEvent e)
        {
            // Every DOWNLOAD_LOADINGSCENE_AB event starts the download with canPlay set to true.
            DownloadAndPreloadAtlas(true);
        }

        public void ChangeScene(bool canPlay)
        {
            // canPlay appears only in this log; the target scene is chosen from GamePlatform's
            // Platform and IsPlayGame values.
            TitanUtil.Log.Debug("Run ChangeScene, canPlay({0})", canPlay);

            uint platformId = SingletonBase<PlayerData>.Instance.GamePlatform.Platform;
            uint isPlayGame = SingletonBase<PlayerData>.Instance.GamePlatform.IsPlayGame;

            switch (platformId)
            {
                case (uint)GamePlatformId.Lobby: //platform lobby
                    // On the lobby platform, the switch happens only if the platform lobby is not
                    // already loaded, but BoardManager is shut down either way. This branch does
                    // not call TableCheckageRpcProcessDone.
                    if (GameRuntime.LoadedSceneName != SceneDefine.SCENE_PLATFORM_LOBBY)
                    {
                        SingletonBase<SceneManager>.Instance.SwitchScene(SceneDefine.SCENE_PLATFORM_LOBBY, true);
                    }

                    SingletonBase<BoardManager>.Instance.ShutDown();
                    break;

                case (uint)GamePlatformId.Game: //game platform
                    // IsPlayGame 1 hides the title panel and enters the play scene if it is not
                    // loaded. Any other value switches to the game lobby unconditionally and shuts
                    // down BoardManager. Both cases then continue the table-check queue.
                    if (isPlayGame == 1)
                    {
                        if (SingletonBase<SceneGlobal>.Instance.PanelTitle.IsActive)
                        {
                            SingletonBase<SceneGlobal>.Instance.PanelTitle.Hide(true);
                        }

                        if (GameRuntime.LoadedSceneName != SceneDefine.SCENE_PLAY)
                        {
                            SingletonBase<SceneManager>.Instance.SwitchScene(SceneDefine.SCENE_PLAY, false);
                        }
                    }
                    else
                    {
                        SingletonBase<SceneManager>.Instance.SwitchScene(SceneDefine.SCENE_LOBBY, true);
                        SingletonBase<BoardManager>.Instance.ShutDown();
                    }

                    TableCheckageRpcProcessDone();
                    break;
            }
        }

        void TableCheckageRpcProcessDone()
        {
            // Runs queued table checks one at a time: each finished step dequeues and invokes the
            // next action. With 2 items queued, two completions run them, and the third completion
            // clears IsTableCheckageRpcDoing.
            if (TableCheckageRpcQueue.Count > 0)
            {
                TitanUtil.Log.Debug("ChangeScene Done and do next TableCheckageRpc from Queue [Count:{0}]", TableCheckageRpcQueue.Count);
                System.Action cb = (System.Action)TableCheckageRpcQueue.Dequeue();
                cb();
            }
            else
            {
                TitanUtil.Log.Debug("All TableCheckageRpc from Queue is done");
                IsTableCheckageRpcDoing = false;
            }
        }
        #endregion

        #region session event

        void AddSessionEventListeners()
        {
            PlayerSession session = SingletonBase<PlayerData>.Instance.Session;
            // The five core handlers are added without a check and removed again by
            // RemoveSessionEventListeners. SEND_NOT_CONNECTED is never removed, which is why it
            // gets a HasListener check below.
            session.Event.AddListener(PlayerSessionEventType.DISCONNECTED, OnSessionDisconnectedEvent);
            session.Event.AddListener(PlayerSessionEventType.LOGGED_IN, OnSessionLoggedInEvent);
            session.Event.AddListener(PlayerSessionEventType.LOGGED_OUT, OnSessionLoggedOutEvent);
            session.Event.AddListener(PlayerSessionEventType.CONCURRENT, OnSessionConcurrentEvent);
            session.Event.AddListener(PlayerSessionEventType.TOO_MANY_HEARTBEATS_LOST, OnSessionTooManyHeartbeatsLostEvent);

            // add only if not yet listening
            if (!session.Event.HasListener(PlayerSessionEventType.SEND_NOT_CONNECTED, OnSessionSendNotConnectedEvent))
            {
                session.Event.AddListener(PlayerSessionEventType.SEND_NOT_CONNECTED, OnSessionSendNotConnectedEvent);
            }
        }

        void RemoveSessionEventListeners()
        {
            PlayerSession session = SingletonBase<PlayerData>.Instance.Session;
            // Called by the disconnect, logout and concurrent handlers so that a lost session
            // stops driving these handlers; the SEND_NOT_CONNECTED handler stays attached.
            session.Event.RemoveListener(PlayerSessionEventType.DISCONNECTED, OnSessionDisconnectedEvent);
            session.Event.RemoveListener(PlayerSessionEventType.LOGGED_IN, OnSessionLoggedInEvent);
            session.Event.RemoveListener(PlayerSessionEventType.LOGGED_OUT, OnSessionLoggedOutEvent);
            session.Event.RemoveListener(PlayerSessionEventType.CONCURRENT, OnSessionConcurrentEvent);
            session.Event.RemoveListener(PlayerSessionEventType.TOO_MANY_HEARTBEATS_LOST, OnSessionTooManyHeartbeatsLostEvent);
        }
        #endregion

        // to avoid overlap message.
        bool MsgBoxShowOnceFlag = false;

        public void ShowMsgBoxToSwitchToPrelogin(string msg)
        {
            // to avoid overlap.
            if (MsgBoxShowOnceFlag) { return; }
            // While the flag is set, further calls return without showing anything, so only the
            // first message appears. All UI locks are reset before the box is shown.
            MsgBoxShowOnceFlag = true;

            List<PopupBtnData> btnsClose = new List<PopupBtnData>
            {
                new PopupBtnData(DefString.Confirm, delegate ()
                {
                    // On Confirm the menu panel is hidden if active. The scene switch to prelogin
                    // and the flag reset then follow.
                    if (SingletonBase<SceneGlobal>.Instance.PanelMenu.isActiveAndEnabled)
                    {
                        SingletonBase<SceneGlobal>.Instance.PanelMenu.Hide();
                    }

                    if (SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.isActiveAndEnabled == true)
                    {
                        // With the loading bar active, the switch and the flag reset wait for
                        // HideLoading's completion callback, so further popups stay suppressed
                        // until then.
                        SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.HideLoading(() =>
                        {
                            SingletonBase<SceneManager>.Instance.SwitchScene(SceneDefine.SCENE_PRELOGIN, false);
                            MsgBoxShowOnceFlag = false;
                        });
                    }
                    else
                    {
                        SingletonBase<SceneManager>.Instance.SwitchScene(SceneDefine.SCENE_PRELOGIN, false);
                        MsgBoxShowOnceFlag = false;
                    }

                })
            };

            SingletonBase<LockManager>.Instance.ResetAll();
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(msg, btnsClose);
        }

        IEnumerator DoReconnectedProc(System.Action cbComplete)
        {
            // Delays one attempt by _RECONNECTED_DELAY_TIME (6 s). Every attempt except the first,
            // made while the counter is 0, goes through this wait.
            yield return new WaitForSeconds(_RECONNECTED_DELAY_TIME);
            cbComplete();
        }

        void DoReconnectedPlatformInGameProc()
        {
            // One reconnect attempt. The popup branch runs whenever no network popup is showing,
            // because the unsigned counter is never below the show limit of 0.
            if (_OnSessionDisconnectCnt >= _RECONNECTED_SHOW_LIMIT_CNT && !SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.SysMsgIsInShowing())
            {
                SingletonBase<LockManager>.Instance.ForceUnlockAll();
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.Show(DefString.GetSystemString(90023), _RECONNECTED_SHOW_TIME);
            }
            if (_OnSessionDisconnectCnt >= _RECONNECTED_MAX_LIMIT_CNT)
            {
                // Giving up resets the counter and sets _isReconnectDone, so later disconnects
                // start no attempt until LOGGED_IN. The popup is closed, the return-to-prelogin
                // message is shown and offline mode ends.
                _OnSessionDisconnectCnt = 0;
                _isReconnectDone = true;

                if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.SysMsgIsInShowing()) { SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.Hide(); }
                string _msg = string.Format(DefString.GetSystemString(90024));
                ShowMsgBoxToSwitchToPrelogin(_msg);

                _IsOffLineMode = false;
            }
            else
            {
                // Starts a background relogin and counts it. After attempts 0 through 99 the
                // counter holds 100, so the 101st call gives up instead.
                DoReconnectedPlatformInGame();
                _OnSessionDisconnectCnt++;
                Debug.LogWarningFormat("[InGame] now _OnSessionDisconnectCnt is ({0})", _OnSessionDisconnectCnt);
            }
        }

        void DoReconnectedPlatformLobbyProc()
        {
            // Same steps as the in-game version, using the lobby relogin and logging before the
            // popup is closed.
            if (_OnSessionDisconnectCnt >= _RECONNECTED_SHOW_LIMIT_CNT &&
                    !SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.SysMsgIsInShowing())
            {
                SingletonBase<LockManager>.Instance.ForceUnlockAll();
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.Show(DefString.GetSystemString(90023), _RECONNECTED_SHOW_TIME);
            }
            if (_OnSessionDisconnectCnt >= _RECONNECTED_MAX_LIMIT_CNT)
            {
                _OnSessionDisconnectCnt = 0;
                _isReconnectDone = true;

                if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.SysMsgIsInShowing())
                {
                    TitanUtil.Log.Debug("close NetLoadingPopup");
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.Hide();
                }
                string _msg = string.Format(DefString.GetSystemString(90024));
                ShowMsgBoxToSwitchToPrelogin(_msg);

                _IsOffLineMode = false;
            }
            else
            {
                DoReconnectedPlatformLobby();
                _OnSessionDisconnectCnt++;
                Debug.LogWarningFormat("[Lobby] now _OnSessionDisconnectCnt is ({0})", _OnSessionDisconnectCnt);
            }
        }

        void RunReconnectedProc()
        {
            // The reaction depends on the loaded scene. Init or prelogin only shows the return
            // message. The login scene releases LOGIN_LOCK and calls OfflineByCreateNickNameCb.
            // The play scene and other scenes start an attempt only in offline mode and while
            // _isReconnectDone is false.
            if (GameRuntime.LoadedSceneName == SceneDefine.SCENE_INIT || GameRuntime.LoadedSceneName == SceneDefine.SCENE_PRELOGIN)
            {
                string _msg = string.Format(DefString.GetSystemString(90024));
                ShowMsgBoxToSwitchToPrelogin(_msg);
            }
            else if (GameRuntime.LoadedSceneName == SceneDefine.SCENE_LOGIN)
            {
                if (SingletonBase<PlayerData>.Instance.Session.IsSessionEstablished)
                {
                    // An established session in the login scene is marked disconnected first. If
                    // that raises a DISCONNECTED event, OnSessionDisconnectedEvent returns early
                    // because the login scene is loaded.
                    SingletonBase<PlayerData>.Instance.Session.OnDisconnected(string.Empty);
                    if (SingletonBase<LockManager>.Instance.ContainKey(LockKey.LOGIN_LOCK))
                    {
                        SingletonBase<LockManager>.Instance.UnlockUI(LockKey.LOGIN_LOCK, false);
                    }
                    OfflineByCreateNickNameCb();
                    string _msg = string.Format(DefString.GetSystemString(90024));
                    ShowMsgBoxToSwitchToPrelogin(_msg);
                }
                else
                {
                    if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.SysMsgIsInShowing())
                    {
                        SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.Hide();
                    }
                    if (SingletonBase<LockManager>.Instance.ContainKey(LockKey.LOGIN_LOCK))
                    {
                        SingletonBase<LockManager>.Instance.UnlockUI(LockKey.LOGIN_LOCK, false);
                    }
                    OfflineByCreateNickNameCb();
                }
            }
            else if (IsInScenePlay() == true)
            {
                TitanUtil.Log.Debug("[SCENE_PLAY] IsOffLineMode({0})", IsOffLineMode);
                if (IsOffLineMode)
                {
                    // Sets the same reconnect-in-table flag that OnSessionDisconnectedEvent sets
                    // for the play scene. The first attempt (counter 0) runs immediately, later
                    // ones after the delay.
                    SingletonBase<BoardManager>.Instance.IsReconnectInTable = true;
                    if (_isReconnectDone == false)
                    {
                        if (_OnSessionDisconnectCnt == 0)
                        {
                            DoReconnectedPlatformInGameProc();
                        }
                        else
                        {
                            StartCoroutine(DoReconnectedProc(DoReconnectedPlatformInGameProc));
                        }
                    }
                    else
                    {
                        TitanUtil.Log.Debug("[SCENE_PLAY] isReconnectDone!!!");
                    }
                }
            }
            else
            {
                TitanUtil.Log.Debug("IsOffLineMode({0})", IsOffLineMode);
                // Outside the special scenes, only offline mode starts an attempt; a network error
                // before any disconnect was handled is just logged.
                if (IsOffLineMode)
                {
                    if (_isReconnectDone == false)
                    {
                        if (_OnSessionDisconnectCnt == 0)
                        {
                            DoReconnectedPlatformLobbyProc();
                        }
                        else
                        {
                            StartCoroutine(DoReconnectedProc(DoReconnectedPlatformLobbyProc));
                        }
                    }
                    else
                    {
                        TitanUtil.Log.Debug("isReconnectDone!!!");
                    }
                }
            }
        }

        /// <summary>
        /// Set when the retry limit is reached; while true, disconnects and network errors start no
        /// further attempts. Only OnSessionLoggedInEvent clears it.
        /// </summary>
        bool _isReconnectDone = false;
        void OnSessionDisconnectedEvent(SessionEvent e)
        {
            // tracepointlog
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.ON_SESSION_DISCONNECT, null);

            // to protect.
            if (GameRuntime.LoadedSceneName == SceneDefine.SCENE_INIT || GameRuntime.LoadedSceneName == SceneDefine.SCENE_PRELOGIN || GameRuntime.LoadedSceneName == SceneDefine.SCENE_LOGIN)
            {
                // In the init, prelogin and login scenes no background relogin is started, and the
                // listeners stay attached.
                TitanUtil.Log.Warn("Reconnect is not allowed .[SceneName:{0}]", GameRuntime.LoadedSceneName);
                return;
            }

            // remove session event
            RemoveSessionEventListeners();
            // unlock all UIs
            SingletonBase<LockManager>.Instance.ForceUnlockAll();

            // is ingame
            if (IsInScenePlay() == true)
            {
                // mark Reconnect
                SingletonBase<BoardManager>.Instance.IsReconnectInTable = true;

                // Offline mode is set before scheduling so RunReconnectedProc also starts attempts
                // for later network errors. The first attempt runs at once and later ones after
                // the 6 s delay.
                IsOffLineMode = true;

                if (_isReconnectDone == false)
                {
                    if (_OnSessionDisconnectCnt == 0)
                    {
                        DoReconnectedPlatformInGameProc();
                    }
                    else
                    {
                        StartCoroutine(DoReconnectedProc(DoReconnectedPlatformInGameProc));
                    }
                }
            }
            else
            {
                IsOffLineMode = true;

                if (_isReconnectDone == false)
                {
                    if (_OnSessionDisconnectCnt == 0)
                    {
                        DoReconnectedPlatformLobbyProc();
                    }
                    else
                    {
                        StartCoroutine(DoReconnectedProc(DoReconnectedPlatformLobbyProc));
                    }
                }
            }

        }

        void OnSessionLoggedInEvent(SessionEvent e)
        {
            // A successful login resets the retry counter and _isReconnectDone and restarts
            // SceneGlobal.stopwatch. It closes the network popup and ends the background relogin
            // state.
            _OnSessionDisconnectCnt = 0;

            _isReconnectDone = false;

            SceneGlobal.stopwatch.Reset();
            SceneGlobal.stopwatch.Start();

            if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.SysMsgIsInShowing()) { SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.Hide(); }
            if (IsReloginInBackground)
            {
                IsReloginInBackground = false;
            }
            // Even after a successful login, a failed split asset-bundle download sends the player
            // back to prelogin with string 90022.
            if (SingletonBase<ABDownloadManager>.Instance.IsDownloadSplitABFailed == true)
            {                
                string _msg = string.Format(DefString.GetSystemString(90022), "AB Download Failed!");
                ShowMsgBoxToSwitchToPrelogin(_msg);
            }
        }

        void OnSessionLoggedOutEvent(SessionEvent e)
        {
            SessionLoggedOutEventArgs args = (SessionLoggedOutEventArgs)e.EventArgs;
            // The cast expects SessionLoggedOutEventArgs; listeners are removed before the reason
            // is examined.
            Debug.LogWarningFormat("Game session logged out reason: ({0})", args.Reason);

            RemoveSessionEventListeners();

            switch (args.Reason)
            {
                case LogoutReason.NormalLogout:
                    TitanUtil.Log.Debug("<<<<DEBUG>>> LogoutReason.NormalLogout (reason: {0})", args.Reason);
                    break;
                case LogoutReason.ServerNotBootedYet:
                    DebugTracer.Error(DebugTracer.KEY_ERROR, "<<<<DEBUG>>> LogoutReason.ServerNotBootedYet (reason: {0})", args.Reason);
                    break;
                case LogoutReason.ServerInShutdown:
                    Debug.LogWarningFormat("LogoutReason.ServerInShutdown reason: ({0})", args.Reason);
                    // For ServerInShutdown, string 198 is shown first, and the flag then drops the
                    // generic message below.
                    ShowMsgBoxToSwitchToPrelogin(DefString.GetString(198));
                    break;
                case LogoutReason.AccNotYetEnabled:
                    DebugTracer.Error(DebugTracer.KEY_ERROR, "<<<<DEBUG>>> LogoutReason.AccNotYetEnabled (reason: {0})", args.Reason);
                    break;
                case LogoutReason.EntityKicked:
                    DebugTracer.Error(DebugTracer.KEY_ERROR, "<<<<DEBUG>>> LogoutReason.EntityKicked (reason: {0})", args.Reason);
                    break;
                case LogoutReason.EntityBanned:
                    DebugTracer.Error(DebugTracer.KEY_ERROR, "<<<<DEBUG>>> LogoutReason.EntityBanned (reason: {0})", args.Reason);
                    break;
                case LogoutReason.SessionIdleTimeout:
                    Debug.LogWarningFormat("LogoutReason.SessionIdleTimeout reason :({0})", e.ToString());
                    break;
                default:
                    break;
            }
            // Every logout reason, including NormalLogout, ends with system string 90021 filled
            // with 17 and the return-to-prelogin button.
            string strMsg = string.Format(DefString.GetSystemString(90021), 17);
            ShowMsgBoxToSwitchToPrelogin(strMsg);
        }

        void OnSessionConcurrentEvent(SessionEvent e)
        {
            TitanUtil.Log.Debug("Concurrent game session detected");
            RemoveSessionEventListeners();

            // A concurrent session detaches the listeners and returns the player to prelogin with
            // string 90004; no reconnect is attempted.
            ShowMsgBoxToSwitchToPrelogin(DefString.GetSystemString(90004));
        }

        void OnSessionTooManyHeartbeatsLostEvent(SessionEvent e)
        {
            TitanUtil.Log.Debug("Too many game session heartbeats lost");

            // to OnDisconnected only.
            PlayerSession session = SingletonBase<PlayerData>.Instance.Session;
            // The heartbeat loss itself shows nothing; the session is only marked disconnected
            // with an empty reason string, after a null check.
            if (session != null)
                session.OnDisconnected(string.Empty);
        }

        void OnSessionSendNotConnectedEvent(SessionEvent e)
        {
            // In the login scene a send without a connection goes through RunReconnectedProc.
            // Elsewhere it only opens the network popup, string 90023 with duration 60, when none
            // is showing.
            if (GameRuntime.LoadedSceneName == SceneDefine.SCENE_LOGIN)
            {
                RunReconnectedProc();
            }
            else
            {
                if (!SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.SysMsgIsInShowing())
                {
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.NetLoadingPopup.Show(DefString.GetSystemString(90023), 60);
                }
            }
            TitanUtil.Log.Debug("OnSessionSendNotConnectedEvent, IsOffLineMode ({0})", IsOffLineMode);
        }
        #region UpdateVersion

        public void UpdateVersion()
        {
            if (SetVersionCb == null)
            {
                return;
            }

               // Concatenates "V", the APK version, a dot and the asset-bundle version: APK "1.2"
               // with AB "5" gives "V1.2.5".
               string ver = "V" + Game.Core.Common.GameRuntime.APKVersion + "." + Game.Core.Common.GameRuntime.ABVersion ;
               SetVersionCb( ver);
        }

        #endregion

        #region Error log
        public void AsyncOpOnErrorCaptured(Game.Core.Async.AsyncOpEvent e)
        {
            // Expects AsyncOpErrorCapturedEventArgs. Failures of TracePointerLogRequest operations
            // are left out of the trace log, and all others are recorded with op, id and error
            // text.
            var args = e.EventArgs as Game.Core.Async.AsyncOpErrorCapturedEventArgs;
            var op = args.Op;

            string msg = string.Format("Async operation error!! op={0}, id={1}, error={2}", args.Op, args.Id, args.Error.ToString());
            if (!(op is Game.Conf.Setup.TracePointerLogRequest))
            {
                SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.LOGINMANAGER_ASYNC_OP_ERROR, msg);
            }
        }

        public static void ProcessCallbackOnSuccess(string[] args)
        {
            // The log line works with a one-element array, but Send_Request_Data reads args[1] and
            // needs two. Unknown modes are only logged.
            Debug.Log(string.Format("[{0} OnSuccess] Result: {1}", args[0],args.Length>1? args[1]:string.Empty));

            string mode = args[0];
            if (mode.Equals("FriendList"))
            {
                if (RequestFriendListSuccessCb != null)
                {
                    RequestFriendListSuccessCb();
                }
            }
            else if (mode.Equals("Send_Game_Request"))
            {
                if (GameRequestSuccessCb != null)
                {
                    GameRequestSuccessCb();
                }
            }
            else if (mode.Equals("Send_Request_Data"))
            {
                if (RequestInviterListSuccessCb != null)
                {
                    RequestInviterListSuccessCb(args[1]);
                }
            }
        }

        public static void ProcessCallbackOnCancel(string[] args)
        {
            Debug.LogWarning(string.Format("[{0} OnCancel] ", args[0]));

            string mode = args[0];
            // Only a cancelled Login releases LOGIN_LOCK; cancels of other modes are just logged.
            if (mode.Equals("Login"))
            {
                SingletonBase<LockManager>.Instance.UnlockUI(LockKey.LOGIN_LOCK, false);
            }
        }

        public static void ProcessCallbackOnError(string[] args)
        {
            // Formats args[1] into the log, so the array must have at least two elements.
            Debug.LogError(string.Format("[{0} OnError] MSG: {1}", args[0], args[1]));
        }

        public static void ProcessBindSuccess(string[] args)
        {
        }

        #endregion
    }
}
