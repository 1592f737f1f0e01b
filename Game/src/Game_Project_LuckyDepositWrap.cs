using System;
using LuaInterface;

/// <summary>
/// Lua binding of the LuckyDeposit members the scripts call (the title bar's offer button: which offer is
/// on and the lucky deposit's id; NowType as its number).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Project_LuckyDepositWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Project.LuckyDeposit), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("NowType", get_NowType, null);
		L.RegVar("Id", get_Id, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLua.Push(L, Game.Core.Common.SingletonBase<Game.Project.LuckyDeposit>.Instance);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NowType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.LuckyDeposit obj = (Game.Project.LuckyDeposit)o;
			LuaDLL.lua_pushinteger(L, (int)obj.NowType);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index NowType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.LuckyDeposit obj = (Game.Project.LuckyDeposit)o;
			LuaDLL.lua_pushnumber(L, obj.Id);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Id on a nil value" : e.Message);
		}
	}
}
