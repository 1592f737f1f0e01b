namespace Game.Project.Manager
{
    /// <summary>
    /// Chat manager event ids, numbered 1 to 5.
    /// </summary>
    public static class ChatEventType
    {
        /// <summary>
        /// 要求更新大廳聊天訊息
        /// </summary>
        public const int UpdatePublicChatMessage = 1;

        /// <summary>
        /// 要求更新私聊聊天訊息
        /// </summary>
        public const int UpdatePrivateChatMessage = 2;

        /// <summary>
        /// 取得現在搜尋玩家名稱 已經顯示在介面上
        /// <para> [1] int : The display label id</para>
        /// </summary>
        public const int GetSearchPlayerInfo = 3;

        /// <summary>
        /// 取得聊天列表
        /// </summary>
        public const int GetChatPlayerList = 4;

        /// <summary>
        /// 更新聊天列表
        /// </summary>
        public const int UpdateChatPlayerList = 5;

        // names the message board components use for the same events
        public const int UPDATE_TABLE = UpdatePublicChatMessage;
        public const int UPDATE_PRIVATE_TABLE = UpdatePrivateChatMessage;
        public const int CHANGE_PLAYERTABLE = GetSearchPlayerInfo;
    }
}
