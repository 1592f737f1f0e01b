/// <summary>
/// Publishes five numeric constants, 1 through 5, in a static Lua library named RoleEventType for
/// scripts.
/// </summary>
public class Game_Project_Player_RoleEventTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("RoleEventType");
		L.RegConstant("ROLE_STAMP_LIST", 1.0);
		L.RegConstant("CLOTHES_CHANGE", 2.0);
		L.RegConstant("CLOTHES_EXCHANGE", 3.0);
		L.RegConstant("BUY_STAMP_BY_GOLD", 4.0);
		L.RegConstant("DOWNLOAD_REWARD", 5.0);
		L.EndStaticLibs();
	}
}
