/*
 * Exposes the KeepingMachineData type to Lua scripts through the tolua binding layer. Register
 * declares the class, a no-argument constructor, a string conversion and three properties:
 * MachineID and EndTime can be read and written, and Cooldown can only be read. Each accessor
 * takes the instance from Lua stack slot 1, and each setter also takes the new value from slot 2.
 * The accessors convert values between Lua and C# types and return how many values they pushed.
 * Any C# exception is turned into a Lua error instead of escaping into native code.
 */
using System;
using LuaInterface;

public class Game_Project_Player_Slot2Data_KeepingMachineDataWrap
{
	public static void Register(LuaState L)
    {
		// BeginClass opens the class definition, and every RegFunction and RegVar after it
		// attaches to this type until EndClass closes it, so new registrations must stay between
		// the two calls.
		L.BeginClass(typeof(Game.Project.Player.Slot2Data.KeepingMachineData), typeof(System.Object), null);
		L.RegFunction("New", _CreateGame_Project_Player_Slot2Data_KeepingMachineData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("MachineID", get_MachineID, set_MachineID);
		L.RegVar("EndTime", get_EndTime, set_EndTime);
		// Passing null as the setter makes Cooldown read-only from Lua.
		L.RegVar("Cooldown", get_Cooldown, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_Slot2Data_KeepingMachineData(IntPtr L)
	{
		try 
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an instance; a call with any arguments raises a
			// Lua error that names the constructor.
			if (count == 0)
			{
				Game.Project.Player.Slot2Data.KeepingMachineData obj = new Game.Project.Player.Slot2Data.KeepingMachineData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.Slot2Data.KeepingMachineData.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MachineID(IntPtr L)
	{
		// o is declared outside the try so the catch can see whether slot 1 held nil; if it did,
		// the error reads as indexing a nil value, and otherwise the exception's own message is
		// kept.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Slot2Data.KeepingMachineData obj = (Game.Project.Player.Slot2Data.KeepingMachineData)o;
			System.Int32 ret = obj.MachineID;
			LuaDLL.lua_pushinteger(L, ret);
			// Returning 1 tells Lua that one result was pushed.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MachineID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EndTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Slot2Data.KeepingMachineData obj = (Game.Project.Player.Slot2Data.KeepingMachineData)o;
			System.Int64 ret = obj.EndTime;
			// EndTime is a 64-bit field, so it is pushed with tolua's int64 helper rather than
			// lua_pushinteger.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index EndTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Cooldown(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Slot2Data.KeepingMachineData obj = (Game.Project.Player.Slot2Data.KeepingMachineData)o;
			System.Int32 ret = obj.Cooldown;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Cooldown on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MachineID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Slot2Data.KeepingMachineData obj = (Game.Project.Player.Slot2Data.KeepingMachineData)o;
			// luaL_checknumber reads slot 2 as a double, and the int cast truncates toward zero,
			// so 3.9 becomes 3.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.MachineID = arg0;
			// Setters push nothing, so they return 0 results.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MachineID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_EndTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Slot2Data.KeepingMachineData obj = (Game.Project.Player.Slot2Data.KeepingMachineData)o;
			// This reads the value with the int64 check so that it matches the long field, unlike
			// the double-based read used for MachineID.
			System.Int64 arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.EndTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index EndTime on a nil value" : e.Message);
		}
	}
}
