/*
 * Publishes a Lua table named FriendEventType that holds fifteen numeric constants, 1 through 15,
 * so Lua scripts can use these values by name. Register fills the table between BeginStaticLibs
 * and EndStaticLibs, and passes each value as a double, the type RegConstant takes.
 */
using Game;
using Game.Project.Player;
using LuaInterface;
using UnityEngine;

public class Game_Project_Player_FriendEventTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("FriendEventType");
		L.RegConstant("SEND_FB_UID_REPLY", 1D);
		L.RegConstant("GET_REWARD_REPLY", 2D);
		L.RegConstant("ADD_INVITER_LIST_REPLY", 3D);
		L.RegConstant("SET_INVITED_FLAG_REPLY", 4D);
		L.RegConstant("GET_MISSION_DATA_REPLY", 5D);
		L.RegConstant("GET_REWARD_DATA_REPLY", 6D);
		L.RegConstant("GET_FRIEND_DATA_REPLY", 7D);
		L.RegConstant("GET_REMIND_FLAG_REPLY", 8D);
		L.RegConstant("DELETE_FRIEND_REPLY", 9D);
		L.RegConstant("SEND_INVITATION_REPLY", 10D);
		L.RegConstant("REPLY_INVITATION_REPLY", 11D);
		L.RegConstant("FIND_FRIEND_REPLY", 12D);
		L.RegConstant("GET_INVITATIONS_REPLY", 13D);
		L.RegConstant("GET_RECMD_LIST_REPLY", 14D);
		L.RegConstant("GET_INVITATION_REMIND_REPLY", 15D);
		L.EndStaticLibs();
	}
}
