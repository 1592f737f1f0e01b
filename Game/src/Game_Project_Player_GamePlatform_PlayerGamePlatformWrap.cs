/*
 * Exposes PlayerGamePlatform to Lua as a reference object with a zero-argument New, four methods
 * and four fields. Method callbacks check the Lua arguments, convert them to C# values, call the
 * instance method and push at most one result. Field callbacks read or write the instance in stack
 * slot 1. GetPlatformInfo returns PlatformInfo values that PlatformInfoWrap's accessors then
 * operate on, and Event exposes a dispatcher typed for GamePlatformEvent. Every exception is
 * turned into a Lua error.
 */
using System;
using LuaInterface;

public class Game_Project_Player_GamePlatform_PlayerGamePlatformWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.GamePlatform.PlayerGamePlatform), typeof(System.Object));
		L.RegFunction("SwitchingGamePlatform", SwitchingGamePlatform);
		L.RegFunction("SetupPlatformInfo", SetupPlatformInfo);
		L.RegFunction("GetPlatformInfo", GetPlatformInfo);
		L.RegFunction("GetPlatformType", GetPlatformType);
		L.RegFunction("New", _CreateGame_Project_Player_GamePlatform_PlayerGamePlatform);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Event", get_Event, null);
		L.RegVar("Platform", get_Platform, set_Platform);
		L.RegVar("IsPlayGame", get_IsPlayGame, set_IsPlayGame);
		L.RegVar("SwitchSubscene", get_SwitchSubscene, set_SwitchSubscene);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_GamePlatform_PlayerGamePlatform(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is bound, so New with any argument raises an
			// error.
			if (count == 0)
			{
				Game.Project.Player.GamePlatform.PlayerGamePlatform obj = new Game.Project.Player.GamePlatform.PlayerGamePlatform();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.GamePlatform.PlayerGamePlatform.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SwitchingGamePlatform(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is chosen by the second argument's type. The GamePlatformEnum version
			// is tried first; a value that fails that check but passes as UInt32 goes to the
			// numeric version. Any other value, or a count other than 2, raises the
			// invalid-arguments error.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Player.GamePlatform.PlayerGamePlatform), typeof(Game.Project.Player.GamePlatform.GamePlatformEnum)))
			{
				Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)ToLua.ToObject(L, 1);
				Game.Project.Player.GamePlatform.GamePlatformEnum arg0 = (Game.Project.Player.GamePlatform.GamePlatformEnum)ToLua.ToObject(L, 2);
				obj.SwitchingGamePlatform(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Player.GamePlatform.PlayerGamePlatform), typeof(System.UInt32)))
			{
				Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)ToLua.ToObject(L, 1);
				// The type was already checked above, so plain lua_tonumber is used here. A
				// fractional number is still truncated when cast, so 2.5 becomes 2.
				System.UInt32 arg0 = (System.UInt32)LuaDLL.lua_tonumber(L, 2);
				obj.SwitchingGamePlatform(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Project.Player.GamePlatform.PlayerGamePlatform.SwitchingGamePlatform");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetupPlatformInfo(IntPtr L)
	{
		try
		{
			// Exactly three stack slots are required: the instance, a string and a list. Any other
			// count raises a Lua error before anything is read.
			ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.GamePlatform.PlayerGamePlatform));
			System.String arg0 = ToLua.CheckString(L, 2);
			// The third argument must convert to a C# List<object>; CheckObject raises a Lua error
			// otherwise.
			System.Collections.Generic.List<object> arg1 = (System.Collections.Generic.List<object>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<object>));
			obj.SetupPlatformInfo(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPlatformInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.GamePlatform.PlayerGamePlatform));
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Player.GamePlatform.PlatformInfo o = obj.GetPlatformInfo(arg0);
			// The result is pushed with PushValue, the same call PlatformInfoWrap.New uses. Its
			// fields in Lua are therefore read and written through that wrapper's accessors.
			ToLua.PushValue(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPlatformType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.GamePlatform.PlayerGamePlatform));
			System.Collections.Generic.List<System.UInt32> o = obj.GetPlatformType();
			// The list is pushed as a C# object, not converted into a Lua table, so Lua code works
			// with it through the List bindings.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Event(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)o;
			// Event is registered without a setter, so Lua can read the dispatcher but not replace
			// it.
			Game.Core.Event.EventDispatcher<Game.Project.Player.GamePlatform.GamePlatformEvent> ret = obj.Event;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Platform(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)o;
			// The uint is pushed as a plain Lua number, and every UInt32 fits in one exactly.
			System.UInt32 ret = obj.Platform;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Platform on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsPlayGame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)o;
			System.UInt32 ret = obj.IsPlayGame;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsPlayGame on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SwitchSubscene(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)o;
			System.UInt32 ret = obj.SwitchSubscene;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SwitchSubscene on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Platform(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)o;
			// Negative or fractional input is truncated by the cast, so 4.9 stores 4.
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			// Unlike the PlatformInfo setters, no SetBack follows: PlayerGamePlatform is pushed
			// with PushObject, so obj here is the same instance Lua holds, and the assignment
			// changes it directly.
			obj.Platform = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Platform on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsPlayGame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)o;
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			obj.IsPlayGame = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsPlayGame on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SwitchSubscene(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlayerGamePlatform obj = (Game.Project.Player.GamePlatform.PlayerGamePlatform)o;
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			obj.SwitchSubscene = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SwitchSubscene on a nil value" : e.Message);
		}
	}
}
