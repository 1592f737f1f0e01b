/*
 * Numbers role events 1 to 5; CLOTHES_CHANGE 2 and CLOTHES_EXCHANGE 3 are separate ids despite the
 * shared note.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public static class RoleEventType
    {
        public const int ROLE_STAMP_LIST = 1;
        //换装
        public const int CLOTHES_CHANGE = 2;
        //换装
        public const int CLOTHES_EXCHANGE = 3;
        //用金币买印章
        public const int BUY_STAMP_BY_GOLD = 4;
        //领取奖励
        public const int DOWNLOAD_REWARD = 5;
	}
}
