namespace Game.Project.Definition
{
    /// <summary>
    /// 聊天類型編號對應，必須跟 server 端 public_game.proto 一致
    /// </summary>
    public static class ChatType
    {
        /// <summary>
        /// Values are fixed by the server proto, so renumbering breaks message routing.
        /// </summary>
        public const int PUBLIC = 1;
        public const int RANKING = 2;
        public const int PRIVATE = 3;
        public const int MSG_BOX = 4;
        public const int SYSTEM = 5;
        public const int GM = 6;

        public const int NOTICE = 7;
        public const int MARQUEE = 8;

        public const int GAME = 9;

        // 憑證
        public const int CERTIFICATE = 10;

        // The notices ChatManager puts on the public and the private boards (AddPublicNoticeMessage,
        // AddPrivateNoticeMessage); the other kinds the boards tell apart are this client's numbers.
        public const int PUBLIC_NOTICE = NOTICE;
        public const int PRIVATE_NOTICE = NOTICE;
        public const int MALL_CALL = 13;
        public const int NOTIFY_FIVE_GAME = 14;
    }

    /// <summary>
    /// Chat kinds under the names the table chat line uses.
    /// </summary>
    public static class ENUM_CHAT_TYPE
    {
        public const int ENUM_CHAT_TYPE_BULLETIN_BOARD = ChatType.NOTICE;
    }
}
