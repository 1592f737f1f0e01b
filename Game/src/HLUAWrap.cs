/*
 * Exposes the static HLUA members to Lua as the "HLUA" library. Register must run on a LuaState
 * before scripts use HLUA. Each callback checks the Lua stack, forwards the call to HLUA and
 * returns how many values it pushed.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of the HLUA members the scripts call (Main.lua reports the Lua base ready through it).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class HLUAWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("HLUA");
		L.RegFunction("LuaReportGameInitOK", LuaReportGameInitOK);
		L.RegFunction("RegTableFindMethod", RegTableFindMethod);
		L.RegFunction("LogError", LogError);
		// The null setter makes IsLuaReady read-only from Lua.
		L.RegVar("IsLuaReady", get_IsLuaReady, null);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LuaReportGameInitOK(IntPtr L)
	{
		try
		{
			// Any argument passed by the script fails this check and becomes a Lua error through
			// the catch.
			ToLua.CheckArgsCount(L, 0);
			HLUA.LuaReportGameInitOK();
			return 0;
		}
		catch(Exception e)
		{
			// Any managed exception is raised in the script as a Lua error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RegTableFindMethod(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// A non-function argument fails the check.
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
			HLUA.RegTableFindMethod(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LogError(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// ToVarObject takes any Lua value, so LogError accepts strings, numbers or tables
			// alike.
			object arg0 = ToLua.ToVarObject(L, 1);
			HLUA.LogError(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsLuaReady(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, HLUA.IsLuaReady);
			// Returns 1 because exactly one boolean was pushed.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
