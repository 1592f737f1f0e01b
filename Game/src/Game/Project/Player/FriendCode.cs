/*
 * Holds the numbers the friend RPC uses: error codes in FriendRpcCmdErrorDefine, command ids in
 * FriendPpcCmdDefine and invitation answers in ReplyInvitationOption. All are int constants, so a
 * received number is matched against them by value and the class it is read through decides its
 * meaning; 1 is a JSON decode failure as an error but GetFriend as a command.
 */
using UnityEngine;

namespace Game.Project.Player
{
    /// <summary>
    /// Zero is success and each of 1 to 18 names one failure; 0 to 3 match the other RPC error
    /// classes.
    /// </summary>
    public static class FriendRpcCmdErrorDefine
    {
        public const int success               = 0;
        public const int JsonDecodeFail        = 1;
        public const int JsonEncodeFail        = 2;
        public const int ParamsError           = 3;
        public const int RedisError            = 4;
        public const int ParseResultError      = 5;
        public const int InvitationCountOver   = 6;
        public const int NicknameInvalid       = 7;
        public const int NicknameNotFound      = 8;
        public const int MyListCountCountOver  = 9;
        public const int OtherListCountOver    = 10;
        public const int InvitationNotFound    = 11;
        public const int GetTopNFail           = 12;
        public const int UnknowRedisError      = 13;
        public const int PlayerCacheNotFound   = 14;
        public const int PlayeruidNotFound     = 15;
        public const int UnknowInvitationOption = 16;
        /// <summary>
        /// Codes 17 and 18 both concern the other player's relation to the caller: being the
        /// caller, and already being a friend.
        /// </summary>
        public const int FrienduidCannotBeSelf = 17;
        public const int YouAreAlreadyFriends  = 18;
    }

    /// <summary>
    /// Commands pair up: each request is odd and its reply is the next even number, e.g.
    /// SendInvitation 5 pairs with SendInvitationReply 6 and GetRemindFlag 15 with 16.
    /// </summary>
    public static class FriendPpcCmdDefine
    {
        /// <summary>
        /// 取得好友列表（可依昵称模糊查询）
        /// </summary>
        public const int GetFriend = 1;
        /// <summary>
        /// 取得好友列表回应
        /// </summary>
        public const int GetFriendReply = 2;
        /// <summary>
        /// 删除好友
        /// </summary>
        public const int DeleteFriend = 3;
        /// <summary>
        /// 删除好友回应
        /// </summary>
        public const int DeleteFriendReply = 4;
        /// <summary>
        /// 发送邀请
        /// </summary>
        public const int SendInvitation = 5;
        /// <summary>
        /// 发送邀请回应
        /// </summary>
        public const int SendInvitationReply = 6;
        /// <summary>
        /// 回应邀请
        /// </summary>
        public const int ReplyInvitation = 7;
        /// <summary>
        /// 回应邀请回应
        /// </summary>
        public const int ReplyInvitationReply = 8;
        /// <summary>
        /// 查询好友
        /// </summary>
        public const int FindFriend = 9;
        /// <summary>
        /// 查询好友回应
        /// </summary>
        public const int FindFriendReply = 10;
        /// <summary>
        /// 取得所有邀请
        /// </summary>
        public const int GetInvitations = 11;
        /// <summary>
        /// 取得所有邀请回应
        /// </summary>
        public const int GetInvitationsReply = 12;
        /// <summary>
        /// 取得推荐好友列表
        /// </summary>
        public const int GetRecmdFriends = 13;
        /// <summary>
        /// 取得推荐好友列表回应
        /// </summary>
        public const int GetRecmdFriendsReply = 14;

        /// <summary>
        /// 取得 有邀请卡没处理 flag
        /// </summary>
        public const int GetRemindFlag = 15;
        /// <summary>
        /// 取得 有邀请卡没处理 flag 回应
        /// </summary>
        public const int GetRemindFlagReply = 16;
    }

    /// <summary>
    /// Refuse is 0, so an int option left at its default reads as a refusal.
    /// </summary>
    public static class ReplyInvitationOption
    {
        public const int Refuse = 0;
        public const int Accept = 1;
    }
} 
