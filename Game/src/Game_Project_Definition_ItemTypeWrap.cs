/// <summary>
/// Exposes the ItemType type to Lua: Register opens a class table based on System.Object, attaches
/// a New constructor and __tostring, adds nine integer constants, then closes the class; New builds
/// an instance only when called with no arguments.
/// </summary>
public class Game_Project_Definition_ItemTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Definition.ItemType), typeof(System.Object));
		L.RegFunction("New", _CreateGame_Project_Definition_ItemType);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegConstant("Money", 1);
		L.RegConstant("Normal", 2);
		L.RegConstant("Box", 3);
		L.RegConstant("Bag", 4);
		L.RegConstant("Stamp", 5);
		L.RegConstant("Slot1Ticket", 6);
		L.RegConstant("Slot2Ticket", 7);
		L.RegConstant("Title", 8);
		L.RegConstant("Slot3Ticket", 9);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Definition_ItemType(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// lua_gettop returns the number of Lua arguments, so a call such as New(1) takes the
			// error branch.
			if (count == 0)
			{
				Game.Project.Definition.ItemType obj = new Game.Project.Definition.ItemType();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Definition.ItemType.New");
			}
		}
		catch (System.Exception e)
		{
			// Any .NET exception raised while constructing is reported to Lua as an error.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
