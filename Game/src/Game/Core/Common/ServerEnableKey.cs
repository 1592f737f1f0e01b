/*
 * Gives fixed string names to the switches in the server's enable list, so code checks a switch
 * through a named constant rather than a repeated literal.
 */
namespace Game.Core.Common
{
    /// <summary>
    /// Keys of the server-enable list (GameRuntime.SetEnableList); each value is its own name.
    /// </summary>
    public static class ServerEnableKey
    {
        /// <summary>
        /// These are const, so their text is copied into the code that uses them when it compiles;
        /// changing a value needs those callers rebuilt.
        /// </summary>
        public const string LUA = "LUA";
        public const string CLIENT_LOG_MSG = "CLIENT_LOG_MSG";
        public const string SHOW_SERVER_MSG = "SHOW_SERVER_MSG";
        public const string TRACE_POINTER_ENABLE = "TRACE_POINTER_ENABLE";
        public const string SHOW_TITAN_LOG = "SHOW_TITAN_LOG";
        public const string ENABLE_LOCK_PANEL = "ENABLE_LOCK_PANEL";
        public const string ENABLE_LOCK_PANEL_DETAIL = "ENABLE_LOCK_PANEL_DETAIL";
        public const string Photo = "Photo";
        public const string Transfer = "Transfer";
        public const string OPEN_PRIVATE_CHAT = "OPEN_PRIVATE_CHAT";
        public const string MENU_GET_TREASURE = "MENU_GET_TREASURE";
        public const string FACEBOOK = "FACEBOOK";
        public const string OPEN_WEB = "OPEN_WEB";
        public const string CAMERA = "CAMERA";
        public const string PhoneIdentify = "PhoneIdentify";
        public const string Social = "Social";
    }
}
