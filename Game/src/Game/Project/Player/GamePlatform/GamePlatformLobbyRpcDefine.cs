/*
 * Numbers the game platforms from None 0 to Slot3 6, their lobby status 1 to 5, the lobby RPC
 * commands 1 to 3, and two mahjong commands 33 and 34.
 */
using UnityEngine;
using Game.Utility;

namespace Game.Project.Player.GamePlatform
{
	public enum GamePlatformEnum
	{
		None = 0,
		Lobby = 1,
		Mahjong = 2,
		Slot1 = 3,
		Slot2 = 4,
		Derby = 5,
		Slot3 = 6,
	}

	public enum GamePlatformStatusEnum
	{
		Normal = 1, 		//正常
		Maintain = 2, 		//维护
		ComingSoon = 3, 	//即将上线
		NewGame = 4,		//新游戏
		HotGame = 5,		//热门游戏
	}

	public enum GamePlatformLobbyRpcCmdEnum
	{
		GamePlatformInfo = 1,		//服务器状态
		RefreshGamePlatform = 2,	//更新主機狀態
		JackpotInfo = 3,			//服务器jackpot信息
	}

	public enum GamePlatformMahjongCmdEnum
	{
		EnterInGame = 33,
		LeftInGame = 34,
	}
}
