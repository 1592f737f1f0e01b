/// <summary>
/// Exposes BankruptcyProtectEvent to Lua as a subclass of Game.Core.Event.EventBase, with a
/// constructor and a read-only ParamsList. The constructor callback picks between the empty and the
/// variadic C# constructor by counting the arguments on the stack. ParamsList hands the event's
/// object array back to Lua.
/// </summary>
public class Game_Project_Player_BankruptcyProtectEventWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.BankruptcyProtectEvent), typeof(Game.Core.Event.EventBase), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_Project_Player_BankruptcyProtectEvent));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("ParamsList", new LuaInterface.LuaCSFunction(get_ParamsList), null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Player_BankruptcyProtectEvent(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.BankruptcyProtectEvent obj = new Game.Project.Player.BankruptcyProtectEvent();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else if (LuaInterface.TypeChecker.CheckParamsType(L, typeof(object), 1, count))
			{
				object[] args0 = LuaInterface.ToLua.ToParamsObject(L, 1, count);
				Game.Project.Player.BankruptcyProtectEvent obj = new Game.Project.Player.BankruptcyProtectEvent(args0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Reached only when at least one argument fails the object check.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.BankruptcyProtectEvent.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ParamsList(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.BankruptcyProtectEvent obj = (Game.Project.Player.BankruptcyProtectEvent)o;
			object[] ret = obj.ParamsList;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ParamsList on a nil value" : e.Message);
		}
	}
}
