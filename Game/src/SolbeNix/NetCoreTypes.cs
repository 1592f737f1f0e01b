using titan;
using UnityEngine;
using LuaInterface;
using LuaFramework;

namespace SolbeNix
{
    /// <summary>
    /// Network connection types.
    /// </summary>
    public enum NetworkType
    {
        /// <summary>
        /// The numbers are not sequential (-1, 0, 1, 6, 7, 9, 17), so match on names only.
        /// </summary>
        None = -1,
        Bluetooth = 7,
        Ethernet = 9,
        Mobile = 0,
        VPN = 17,
        Wifi = 1,
        WiMax = 6
    }

    /// <summary>
    /// Mobile Network connection types.
    /// </summary>
    public enum MobileNetworkType
    {
        /// <summary>
        /// This enum has the same members and values as NetworkType, so a cast between the two
        /// keeps the meaning.
        /// </summary>
        None = -1,
        Bluetooth = 7,
        Ethernet = 9,
        Mobile = 0,
        VPN = 17,
        Wifi = 1,
        WiMax = 6
    }

    public enum MessageError
    {
        /// <summary>
        /// Send errors use the 0x1000 block: 4097 = 0x1001, 4113 = 0x1011, 4249 = 0x1099.
        /// </summary>
        SendNotConnected       = 4097,
        SendEncode             = 4098,
        SendLengthExceeded     = 4099,
        SendSocketWrite        = 4113,
        SendUnknown            = 4249,

        /// <summary>
        /// Error while read message header from the server.
        /// </summary>
        RecvHeaderRead         = 8193,

        /// <summary>
        /// Error while decoding the message header.
        /// </summary>
        RecvHeaderDecode       = 8194,

        /// <summary>
        /// Error while read message body from the server.
        /// </summary>
        RecvBodyRead           = 8195,

        /// <summary>
        /// Error while decoding the message body.
        /// </summary>
        RecvBodyDecode         = 8196,

        /// <summary>
        /// Receive errors use the 0x2000 block: 8193 = 0x2001, 8209 = 0x2011, 8345 = 0x2099. The
        /// top nibble alone tells a send error from a receive error.
        /// </summary>
        RecvSocketRead         = 8209,
        RecvUnknown            = 8345
    };

    /// <summary>
    /// These are callbacks for the low-level connection. Errors before a connection is made go to
    /// on_connect_error, and errors on an open link go to on_message_error.
    /// </summary>
    public interface NetCoreEvent {
        /**
         * 連線成功並成功連上伺服器被觸發.
         */
        void on_connected ();

        /**
         * 在設置的超時時間內, 還沒有建立連線成功就會被觸發.
         */
        void on_connect_timeout ();

        //在連線過程中發送錯誤時會被觸發.
        void on_connect_error (int errno, string errmsg);

        /**
         * On instance created and connection closed is closed.
         */
        void on_closed ();

        /**
         * 收到客戶端請求後會呼叫, 由修改者(LuaBind::new_protocol)實現.
         * 若需新增協議請修改, 並加入更多的消息接口.
         * Message process dispatcher.
         */
        void on_message (byte type, titan.Client msg);

        /** Network exception when received data or decode with protobuf message.
         * Or encode with protobuf message or send data failed.
         * 內部傳送資料時發生的錯誤.
         * @param  type  info detail see: MESSAGE_ERROR_TYPE.
         * @param  errno system errnor or protocl error code.
         * @param  errmsg description for network exception error.
         * @return Nothing
         */
        void on_message_error (MessageError type, int errno, string errmsg);
    }

    /**
     * 客戶端事件設定, 管理在LuaBind中的實現元件.
     */
    public interface ClientEvent {
        /// <summary>
        /// Every connection callback passes the server address, so a handler can tell which
        /// connection the event belongs to.
        /// </summary>
        void OnConnected (string addr);
        void OnConnectTimeout (string addr);
        void OnConnectError (string addr, int errno, string errmsg);
        void OnDisconnected (string addr);
        void OnMessageError (MessageError type, int errno, string errmsg);

        /** 回應玩家登入建立會話的登入訊息
		 * 其中當errno:若斷線是發生在登入時(認證SessionServer)的斷線(absolutely disconnect)
		 * @param success Login request is success or not...
		 * @param errno Disconnect reason. Check here messages.lua: titan.Disconnect.reason. 
		 */
        void OnLoginReply (bool success, uint errno);
    }

    /// <summary>
    /// Codes 1 to 3 are test messages. Game messages start at 1000 and above.
    /// </summary>
    public enum S2C_LUA_PROTOCOL
    {
        LUA_S2C_PROTOCOL_HELLO_WORLD = 1,
        LUA_S2C_PROTOCOL_ECHO_STRING = 2,
        LUA_S2C_PROTOCOL_ECHO_INT_DOUBLE = 3,

        /// <summary>
        /// 1000 is the base for custom messages, and player-server messages follow from 1001.
        /// </summary>
        LUA_S2C_PROTOCOL_CUSTOM = 1000,
        
        // 玩家伺服器 (Player Server)
        LUA_S2C_PROTOCOL_PLAYERDATA = 1001,
        /// <summary>
        /// The codes marked for internal use are still numbered in sequence, so new codes must not
        /// reuse them.
        /// </summary>
        LUA_S2C_PROTOCOL_PLAYERDATA_ACCOUNT = 1002, // 內部使用
        LUA_S2C_PROTOCOL_PLAYERDATA_BILLING = 1003, // 內部使用
        LUA_S2C_PROTOCOL_PLAYERDATA_GM = 1004, // 內部使用
        LUA_S2C_PROTOCOL_PLAYERDATA_NAMING = 1005, // 內部使用
        LUA_S2C_PROTOCOL_PLAYERDATA_SESSION = 1006, // 內部使用
        LUA_S2C_PROTOCOL_PLAYERDATA_INFO = 1007,
        LUA_S2C_PROTOCOL_PLAYERDATA_ROLE = 1008,
        LUA_S2C_PROTOCOL_PLAYERDATA_SIGNUPINFO = 1009,
        LUA_S2C_PROTOCOL_PLAYERDATA_MESSAGE = 1010, // 內部使用
        LUA_S2C_PROTOCOL_PLAYERDATA_BACKPACK = 1011,
        LUA_S2C_PROTOCOL_PLAYERDATA_COMPOSITEDATE = 1012,
        LUA_S2C_PROTOCOL_PLAYERDATA_STOREMANAGER = 1013,
        LUA_S2C_PROTOCOL_PLAYERDATA_BANKRUPTCYPROTECT = 1014,
        LUA_S2C_PROTOCOL_PLAYERDATA_DAILYREWARD = 1015,
        LUA_S2C_PROTOCOL_PLAYERDATA_DAILYMISSION = 1016,
        LUA_S2C_PROTOCOL_PLAYERDATA_PREPAIDPROMOTION = 1017, 
        LUA_S2C_PROTOCOL_PLAYERDATA_RACE = 1018,
        LUA_S2C_PROTOCOL_PLAYERDATA_SYSTEM_NOTICE = 1019,
        LUA_S2C_PROTOCOL_PLAYERDATA_EVALUATION = 1020,
        LUA_S2C_PROTOCOL_PLAYERDATA_GAMEPLATFORM = 1021
    }
}
