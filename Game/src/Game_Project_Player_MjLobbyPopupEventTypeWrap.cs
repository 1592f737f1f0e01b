/*
 * Exposes one Lua constant, PopupClosed = 1, under the MjLobbyPopupEventType table.
 */
using LuaInterface;

public class Game_Project_Player_MjLobbyPopupEventTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("MjLobbyPopupEventType");
		L.RegConstant("PopupClosed", 1.0);
        L.EndStaticLibs();
	}
}
