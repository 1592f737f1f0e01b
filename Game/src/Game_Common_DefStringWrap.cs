using System;
using LuaInterface;

/// <summary>
/// Lua binding of DefString: the string table's text by id. Written in the generated style of the other
/// *Wrap.cs files.
/// </summary>
public class Game_Common_DefStringWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Common.DefString), typeof(System.Object));
		L.RegFunction("GetString", GetString);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetString(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			string o = Game.Common.DefString.GetString(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
