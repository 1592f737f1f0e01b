/*
 * Binds PlatformInfo to Lua with a New constructor, a tostring hook and five read-write fields.
 * Instances cross into Lua through ToLua's value-type calls: New pushes them with PushValue, and
 * each setter changes a local copy and then writes it back with SetBack. Four fields are 32-bit
 * unsigned and travel as plain Lua numbers. moneyLimit is 64-bit and goes through ToLua's int64
 * read and push calls, so its whole range survives the trip. Every failure is reported as a Lua
 * error, not thrown back into the C# host.
 */
using System;
using LuaInterface;

public class Game_Project_Player_GamePlatform_PlatformInfoWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.GamePlatform.PlatformInfo), null);
		L.RegFunction("New", _CreateGame_Project_Player_GamePlatform_PlatformInfo);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("status", get_status, set_status);
		L.RegVar("racing", get_racing, set_racing);
		L.RegVar("jp", get_jp, set_jp);
		L.RegVar("moneyLimit", get_moneyLimit, set_moneyLimit);
		L.RegVar("isItemLimit", get_isItemLimit, set_isItemLimit);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_GamePlatform_PlatformInfo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Five arguments must match, in order, the types of status, racing, jp, moneyLimit and
			// isItemLimit: uint, uint, uint, long, uint. Any count other than 5 or 0 raises the
			// invalid-arguments error below.
			if (count == 5)
			{
				// luaL_checknumber raises a Lua error for a non-number. The cast to UInt32 then
				// truncates toward zero, so 3.7 becomes 3.
				System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 1);
				System.UInt32 arg1 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
				System.UInt32 arg2 = (System.UInt32)LuaDLL.luaL_checknumber(L, 3);
				// The fourth argument is read as a 64-bit integer instead of a double, because a
				// double holds integers exactly only up to 2^53.
				System.Int64 arg3 = LuaDLL.tolua_checkint64(L, 4);
				System.UInt32 arg4 = (System.UInt32)LuaDLL.luaL_checknumber(L, 5);
				Game.Project.Player.GamePlatform.PlatformInfo obj = new Game.Project.Player.GamePlatform.PlatformInfo(arg0, arg1, arg2, arg3, arg4);
				ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 0)
			{
				// New() with no arguments pushes a PlatformInfo built by its parameterless
				// constructor.
				ToLua.PushValue(L, new Game.Project.Player.GamePlatform.PlatformInfo());
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.GamePlatform.PlatformInfo.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_status(IntPtr L)
	{
		object o = null;

		try
		{
			// Slot 1 is the PlatformInfo the field is read from. If the value there is not a
			// PlatformInfo, the cast throws and the catch reports it as a Lua error.
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlatformInfo obj = (Game.Project.Player.GamePlatform.PlatformInfo)o;
			System.UInt32 ret = obj.status;
			// Every UInt32 fits exactly in a Lua number, so the value reaches Lua unchanged.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index status on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_racing(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlatformInfo obj = (Game.Project.Player.GamePlatform.PlatformInfo)o;
			System.UInt32 ret = obj.racing;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index racing on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_jp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlatformInfo obj = (Game.Project.Player.GamePlatform.PlatformInfo)o;
			System.UInt32 ret = obj.jp;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index jp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_moneyLimit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlatformInfo obj = (Game.Project.Player.GamePlatform.PlatformInfo)o;
			System.Int64 ret = obj.moneyLimit;
			// moneyLimit is pushed as a ToLua int64 and not a double, so large values keep their
			// exact digits on the Lua side.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index moneyLimit on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isItemLimit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlatformInfo obj = (Game.Project.Player.GamePlatform.PlatformInfo)o;
			System.UInt32 ret = obj.isItemLimit;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index isItemLimit on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_status(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlatformInfo obj = (Game.Project.Player.GamePlatform.PlatformInfo)o;
			// The new value comes from slot 2. A non-number raises a Lua error, and a fractional
			// value is truncated, so 7.9 stores 7.
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			obj.status = arg0;
			// obj is a copy taken from slot 1. SetBack writes the changed copy back to that slot;
			// without it, the assignment above would not reach the value Lua holds.
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index status on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_racing(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlatformInfo obj = (Game.Project.Player.GamePlatform.PlatformInfo)o;
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			obj.racing = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index racing on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_jp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlatformInfo obj = (Game.Project.Player.GamePlatform.PlatformInfo)o;
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			obj.jp = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index jp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_moneyLimit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlatformInfo obj = (Game.Project.Player.GamePlatform.PlatformInfo)o;
			// The int64 read keeps the full 64-bit range that a double conversion would round.
			System.Int64 arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.moneyLimit = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index moneyLimit on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isItemLimit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.PlatformInfo obj = (Game.Project.Player.GamePlatform.PlatformInfo)o;
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			obj.isItemLimit = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index isItemLimit on a nil value" : e.Message);
		}
	}
}
