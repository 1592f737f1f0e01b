/*
 * Numbers the race list, info, record and leaderboard reply events 1 to 4.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public static class RaceEventType
	{
		public const int ReplyRaceList = 1;	//比赛列表
		public const int ReplyRaceInfo = 2;	//比赛详情
		public const int ReplyRaceRecord = 3;//比赛记录
		public const int ReplyLeaderBoardList = 4;//排行榜列表
	}
}
