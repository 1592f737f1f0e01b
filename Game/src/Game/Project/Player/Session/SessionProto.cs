namespace Game.Project.Player.Session
{
    // 登入遇到的問題
    public enum LoginErrno
    {
        /// <summary>
        /// The codes are not contiguous (1, 4, 5, 16), so never treat them as a range or as array
        /// indexes.
        /// </summary>
        LoginTimeout    = 1,  // 登入逾時
        LoginConcurrent = 4,  // 異處登入
        LoginLimitReached = 5, // 超出登入限制
        LoginAuthError  = 16, // 認證程序失敗
    };

    // 登出原因 (必須與 titan.DEF.LOGOUT_XXX 對應)
    public enum LogoutReason
    {
        /// <summary>
        /// Zero is an ordinary logout, which is also the default value of this enum.
        /// </summary>
        NormalLogout        = 0, // 一般登出

        ServerNotBootedYet  = 1,      // 伺服器尚未啟動
        ServerInShutdown    = 2,      // 伺服器關閉中
        AccNotYetEnabled    = 3,      // 帳號尚未啟用
        SessionIdleTimeout  = 4,      // 逾時登出
    
        EntityKicked        = 5,      // 帳號管理 - 踢出
        EntityBanned        = 6,      // 帳號管理 - 封鎖
        /// <summary>
        /// Internal errors sit at 99 and 100, apart from the account-management reasons 0 to 6.
        /// </summary>
        InternalAccountError    = 99, // 內部錯誤 (AccountError)
        InternalProxyError      = 100, // 內部錯誤 (ProxyError)
    };

    public static class SessionDefine
    {
        /// <summary>
        /// Times are in seconds. Setting up a session may take up to 30 seconds.
        /// </summary>
        public const float DEFAULT_ESTABLISH_TIMEOUT = 30f;
        public const float DEFAULT_HEARTBEAT_TIMEOUT = 3f;
        /// <summary>
        /// The interval is 0.1 seconds longer than the 3-second heartbeat timeout.
        /// </summary>
        public const float DEFAULT_HEARTBEAT_IVAL = 3.1f;
        /// <summary>
        /// At 1, a single lost heartbeat already reaches the limit that counts as intolerable.
        /// </summary>
        public const int UNTOLERABLE_HEARTBEAT_LOST_COUNT = 1; // 不可被容忍的連續遺失心跳次數

    };

    /// <summary>
    /// These event codes are a separate set from SessionExceptionNo, although both start at 1.
    /// </summary>
    public static class SessionEventType
    {
        // Session 斷線事件
        public const int SESSION_DISCONNECTED = 1;

        // Session 已登入事件
        public const int SESSION_LOGGED_IN = 2;

        // Session 已登出
        public const int SESSION_LOGGED_OUT = 3;

        // Session 異處登入
        public const int SESSION_CONCURRENT = 4;

        // Session 心跳訊息連續遺失
        public const int SESSION_TOO_MANY_HEARTBEATS_LOST = 5;

        // Session 尚未連線 Request 不被送出的訊息
        public const int SESSION_SEND_NOT_CONNECTED = 6;
    };

    /// <summary>
    /// Codes are grouped in blocks by stage: 1 to 5 for session state, 16 to 19 (0x10 block) for
    /// socket connect, 32 to 38 (0x20 block) for login.
    /// </summary>
    public static class SessionExceptionNo
    {
        // 非同步操作逾時
        public const int SESSION_ASYNC_OP_TIMEOUT = 1;

        // 非同步操作發生錯誤
		public const int SESSION_ASYNC_OP_ERROR = 2;

        // 嘗試建立 Session 連線時, 發現 SessionSM 已處於 ESTABLISHING 狀態
        public const int ALREADY_ESTABLISHING = 3;

        // 嘗試建立 Session 連線時, 發現 SessionSM 已處於 ESTABLISHED 狀態
        public const int ALREADY_ESTABLISHED = 4;

        // 嘗試進行斷線要求處理時, 發現 SessionSM 已處於 DISCONNECTED 狀態
        public const int ALREADY_DISCONNECTED = 5;

        // 嘗試進行 Connect 動作時, 發現 TcpSocket 已處於連線中狀態
        public const int ALREADY_CONNECTING = 16;

        // 嘗試進行 Connect 動作時, 發現 TcpSocket 已處於已連線狀態
        public const int ALREADY_CONNECTED = 17;

        // 嘗試進行 Connect 動作時, 發現等待操作發生逾時
        public const int CONNECT_TIMEOUT = 18;

        // 嘗試進行 Connect 動作時, 連線操作 發生錯誤
        public const int CONNECT_ERROR = 19;

        // 嘗試進行 Login 動作時, 發現 TcpSocket 尚未處於已連線狀態
        public const int NOT_YET_CONNECTED = 32;

        // 嘗試進行 Login 動作時, 發現 SessionSM 已處於登入中狀態
        public const int ALREADY_LOGGING_IN = 33;

        // 嘗試進行 Login 動作時, 發現 SessionSM 已處於已登入狀態
        public const int ALREADY_LOGGED_IN = 34;

        // 嘗試進行 Login 動作時, 發現等待操作發生逾時
        public const int LOGIN_TIMEOUT = 35;

        // 嘗試進行 Login 動作時, 發現超出玩家登入限制
        public const int LOGIN_LIMIT_REACHED = 36;

        // 嘗試進行 Login 動作時, 發現認證失敗
        public const int LOGIN_AUTH_FAILED = 37;

        // 嘗試進行 Login 動作時, 發現 會話登入 發生錯誤
        public const int LOGIN_ERROR = 38;

    };

    // 會話通訊 - Notify CMD
    public enum SessionRpcCmd
    {
        // 通知 會談已建立
        NotifySessionEstablished = 1,

        // 通知 會話已關閉
        NotifySessionClosed      = 2,

        // 心跳請求
        HeartbeatRequest = 16,

        // 心跳回應
        HeartbeatReply = 17,

    };
}
