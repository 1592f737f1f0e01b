/// <summary>
/// Registers a Lua static table whose PopupClosed constant is the number 1.
/// </summary>
public class Game_Project_Player_Slot1LobbyPopupEventTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("Slot1LobbyPopupEventType");
		L.RegConstant("PopupClosed", 1.0);
		L.EndStaticLibs();
	}
}
