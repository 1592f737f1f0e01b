/*
 * Exposes SystemNotice to Lua with a no-argument constructor, a string conversion and an instance
 * method, Check, which runs the C# Check on the object it is called on.
 */
using System;
using LuaInterface;

public class Game_Project_Player_SystemNoticeWrap
{
	public static void Register(LuaState L)
    {
		L.BeginClass(typeof(Game.Project.Player.SystemNotice), typeof(System.Object), null);
		L.RegFunction("Check", Check);
		L.RegFunction("New", _CreateGame_Project_Player_SystemNotice);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_SystemNotice(IntPtr L)
	{
		try 
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.SystemNotice obj = new Game.Project.Player.SystemNotice();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.SystemNotice.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Check(IntPtr L)
	{
		try
		{
			// Exactly one stack value is accepted: the instance, as passed by a colon call.
			// CheckObject then raises a Lua error if that value is not a SystemNotice.
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.SystemNotice obj = (Game.Project.Player.SystemNotice)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.SystemNotice));
			obj.Check();
			// Check returns nothing to Lua, hence 0 results.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
