/*
 * Exposes six message event codes to Lua as numeric constants, 1 through 6, grouped under a static
 * table named MessageEventType.
 */
using LuaInterface;

public class Game_Project_Player_MessageEventTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("MessageEventType");
		L.RegConstant("ReplyMessageList", 1.0);
		L.RegConstant("ReplyMessageHistory", 2.0);
		L.RegConstant("DeleteMessageSuccess", 3.0);
		L.RegConstant("ItemBoxIsFull", 4.0);
		L.RegConstant("ReplyMessageConfirmError", 5.0);
		L.RegConstant("MessageCountUpdate", 6.0);
        L.EndStaticLibs();
	}
}
