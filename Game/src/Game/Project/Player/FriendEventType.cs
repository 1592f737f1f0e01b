namespace Game.Project.Player
{
    /// <summary>
    /// These local event numbers do not match the RPC command numbers, so the two must not be
    /// swapped.
    /// </summary>
    public static class FriendEventType
    {
        /// <summary>
        /// 发送 fb uid
        /// </summary>
        public const int SEND_FB_UID_REPLY = 1;
        /// <summary>
        /// 取回免费丰富道具
        /// </summary>
        public const int GET_REWARD_REPLY = 2;
        /// <summary>
        /// 增加推荐人名单
        /// </summary>
        public const int ADD_INVITER_LIST_REPLY = 3;
        /// <summary>
        /// 设定邀请标志
        /// </summary>
        public const int SET_INVITED_FLAG_REPLY = 4;
        /// <summary>
        /// 取活动任务资料
        /// </summary>
        public const int GET_MISSION_DATA_REPLY = 5;
        /// <summary>
        /// 取回馈奖励资料
        /// </summary>
        public const int GET_REWARD_DATA_REPLY = 6;
        /// <summary>
        /// 取得朋友列表
        /// </summary>
        public const int GET_FRIEND_DATA_REPLY = 7;
        /// <summary>
        /// 取得 有邀请卡没处理 flag 回應
        /// </summary>
        public const int GET_REMIND_FLAG_REPLY = 8;
        /// <summary>
        /// 刪除好友 回應
        /// </summary>
        public const int DELETE_FRIEND_REPLY = 9;
        /// <summary>
        /// 送出邀請 回應
        /// </summary>
        public const int SEND_INVITATION_REPLY = 10;
        /// <summary>
        /// 回應邀請 回應
        /// </summary>
        public const int REPLY_INVITATION_REPLY = 11;
        /// <summary>
        /// 查詢好友 回應
        /// </summary>
        public const int FIND_FRIEND_REPLY = 12;
        /// <summary>
        /// 取得所有邀請 回應
        /// </summary>
        public const int GET_INVITATIONS_REPLY = 13;
        /// <summary>
        /// 取得推薦好友列表 回應
        /// </summary>
        public const int GET_RECMD_LIST_REPLY = 14;
        /// <summary>
        /// 取得邀請提醒
        /// </summary>
        public const int GET_INVITATION_REMIND_REPLY = 15;
    }
}
