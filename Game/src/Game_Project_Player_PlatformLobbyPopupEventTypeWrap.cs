/*
 * Exposes one Lua constant, PopupClosed = 1, under the PlatformLobbyPopupEventType table.
 */
using LuaInterface;

public class Game_Project_Player_PlatformLobbyPopupEventTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("PlatformLobbyPopupEventType");
		L.RegConstant("PopupClosed", 1.0);
        L.EndStaticLibs();
	}
}
