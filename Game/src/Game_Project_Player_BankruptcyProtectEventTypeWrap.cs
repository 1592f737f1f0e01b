/// <summary>
/// Registers a Lua table BankruptcyProtectEventType holding ReplyBankruptcyProtect, valued 1.
/// </summary>
public class Game_Project_Player_BankruptcyProtectEventTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("BankruptcyProtectEventType");
		L.RegConstant("ReplyBankruptcyProtect", 1.0);
		L.EndStaticLibs();
	}
}
