/// <summary>
/// Exposes Game.Project.Player.BankruptcyProtectData to Lua through ToLua. Register builds the
/// class table. Each static callback then reads its receiver and arguments from the Lua stack,
/// calls the matching C# member, pushes any result and returns how many values it pushed. Lua can
/// read and write Enabled and NextGetTime, but can only read Event. Every callback catches C#
/// exceptions and turns them into Lua errors.
/// </summary>
public class Game_Project_Player_BankruptcyProtectDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The class must be opened before any RegFunction or RegVar call and stays open until
		// EndClass. The second argument names object as the base type.
		L.BeginClass(typeof(Game.Project.Player.BankruptcyProtectData), typeof(object), null);
		L.RegFunction("CalaulateCountdown", new LuaInterface.LuaCSFunction(CalaulateCountdown));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_Project_Player_BankruptcyProtectData));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("Enabled", new LuaInterface.LuaCSFunction(get_Enabled), new LuaInterface.LuaCSFunction(set_Enabled));
		// Passing null as the setter makes Event read-only from Lua.
		L.RegVar("Event", new LuaInterface.LuaCSFunction(get_Event), null);
		L.RegVar("NextGetTime", new LuaInterface.LuaCSFunction(get_NextGetTime), new LuaInterface.LuaCSFunction(set_NextGetTime));
		L.EndClass();
	}

	/// <summary>
	/// Lets native Lua code call this static method back. The int it returns is the number of
	/// results left on the Lua stack.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Player_BankruptcyProtectData(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is exposed, so New(5) or any call with arguments
			// takes the error branch.
			if (count == 0)
			{
				Game.Project.Player.BankruptcyProtectData obj = new Game.Project.Player.BankruptcyProtectData();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.BankruptcyProtectData.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CalaulateCountdown(System.IntPtr L)
	{
		try
		{
			// The receiver is the one required argument, so Lua must call
			// data:CalaulateCountdown() with nothing after it.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.BankruptcyProtectData obj = (Game.Project.Player.BankruptcyProtectData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.BankruptcyProtectData));
			int o = obj.CalaulateCountdown();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Enabled(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil receiver apart from other
		// failures.
		object o = null;

		try
		{
			// ToObject does no type check. A nil receiver leaves obj null, so the property read
			// throws and the catch reports a nil index. A receiver of the wrong type fails the
			// cast, and the catch keeps that exception's message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.BankruptcyProtectData obj = (Game.Project.Player.BankruptcyProtectData)o;
			bool ret = obj.Enabled;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Enabled on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Event(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.BankruptcyProtectData obj = (Game.Project.Player.BankruptcyProtectData)o;
			Game.Core.Event.EventDispatcher<Game.Project.Player.BankruptcyProtectEvent> ret = obj.Event;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_NextGetTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.BankruptcyProtectData obj = (Game.Project.Player.BankruptcyProtectData)o;
			int ret = obj.NextGetTime;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index NextGetTime on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Enabled(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.BankruptcyProtectData obj = (Game.Project.Player.BankruptcyProtectData)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.Enabled = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Enabled on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_NextGetTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.BankruptcyProtectData obj = (Game.Project.Player.BankruptcyProtectData)o;
			// luaL_checknumber raises a Lua error for a non-number, and the cast to int drops the
			// fraction, so 12.7 becomes 12.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.NextGetTime = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index NextGetTime on a nil value" : e.Message);
		}
	}
}
