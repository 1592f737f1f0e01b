/*
 * Publishes two numbered constants, DeployPlatformInfoDone as 1 and UpdatePlatformInfo as 2, to
 * Lua as the static library GamePlatformEventType.
 */
using LuaInterface;

public class Game_Project_Player_GamePlatform_GamePlatformEventTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("GamePlatformEventType");
		L.RegConstant("DeployPlatformInfoDone", 1.0);
		L.RegConstant("UpdatePlatformInfo", 2.0);
		L.EndStaticLibs();
	}
}
