/*
 * Friend activity RPC error codes: 0 is success and 1 to 12 each name a failure; 0 to 3 carry the
 * same numbers as the success, JSON and parameter codes in the other RPC error classes.
 */
using UnityEngine;

namespace Game.Project.Player
{
    public static class FriendActivityRpcErrorDefine
    {
        public const int success = 0;
        public const int jsonDecodeFail = 1;
        public const int JsonEncodeFail = 2;
        public const int ParamError = 3;
        public const int GetFbDataError = 4;
        public const int AddFbDataError = 5;
        public const int FbDataNotMatch = 6;
        public const int inviteListInvalid = 7;
        public const int missionDataNotFound = 8;
        public const int alreadyGetReward = 9;
        public const int rewardDataNotFound = 10;
        public const int rewardIdNotFound = 11;
        public const int backpackSpaceNotEnough = 12;
    }
}
