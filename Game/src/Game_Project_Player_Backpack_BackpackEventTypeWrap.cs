/// <summary>
/// Registers a Lua static library named BackpackEventType that holds six named integer constants,
/// numbered 1 to 6.
/// </summary>
public class Game_Project_Player_Backpack_BackpackEventTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("BackpackEventType");
		L.RegConstant("ReplyItemList", 1);
		L.RegConstant("ReplyItemSell", 2);
		L.RegConstant("ReplyItemUse", 3);
		L.RegConstant("ReplyBackpackExtends", 4);
		L.RegConstant("NotifyItemAdd", 5);
		L.RegConstant("ReplyItemComposite", 6);
		L.EndStaticLibs();
	}
}
