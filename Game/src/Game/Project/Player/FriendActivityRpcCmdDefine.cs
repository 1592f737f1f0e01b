using UnityEngine;

namespace Game.Project.Player
{
    /// <summary>
    /// Requests are odd and replies are the next number, except GET_REMIND_FLAG_REPLY, which is 15
    /// and has no request before it.
    /// </summary>
    public static class FriendActivityRpcCmdDefine
    {
        /// <summary>
        /// 发送 fb uid
        /// </summary>
        public const int SEND_FB_UID = 1;
        /// <summary>
        /// 发送 fb uid 回应
        /// </summary>
        public const int SEND_FB_UID_REPLY = 2;
        /// <summary>
        /// 取回免费丰富道具
        /// </summary>
        public const int GET_REWARD = 3;
        /// <summary>
        /// 取回免费丰富道具 回应
        /// </summary>
        public const int GET_REWARD_REPLY = 4;
        /// <summary>
        /// 增加推荐人名单
        /// </summary>
        public const int ADD_INVITER_LIST = 5;
        /// <summary>
        /// 增加推荐人名单回应
        /// </summary>
        public const int ADD_INIITER_LIST_REPLY = 6;
        /// <summary>
        /// 设定邀请标志
        /// </summary>
        public const int SET_INVITED_FLAG = 7;
        /// <summary>
        /// 设定邀请标志回应
        /// </summary>
        public const int SET_INVITED_FLAG_REPLY = 8;
        /// <summary>
        /// 取活动任务资料
        /// </summary>
        public const int GET_MISSION_DATA = 9;
        /// <summary>
        /// 取活动任务资料 回应
        /// </summary>
        public const int GET_MISSION_DATA_REPLY = 10;
        /// <summary>
        /// 取回馈奖励资料
        /// </summary>
        public const int GET_REWARD_DATA = 11;
        /// <summary>
        /// 取回馈奖励资料 回应
        /// </summary>
        public const int GET_REWARD_DATA_REPLY = 12;
        /// <summary>
        /// 透過 Facebook 加为好友
        /// </summary>
        public const int ADD_FRIEND_BY_FB = 13;
        /// <summary>
        /// 透過 Facebook 加为好友 回應
        /// </summary>
        public const int ADD_FRIEND_BY_FB_REPLY = 14;
        /// <summary>
        /// 回傳有沒有邀卡提醒 flag
        /// </summary>
        public const int GET_REMIND_FLAG_REPLY = 15;
    }
}
