/*
 * Binds GamePlatformEvent to Lua as a subclass of EventBase, with a New constructor, a tostring
 * hook and a read-only paramsList field. Each callback reads its arguments from the Lua stack,
 * calls into the C# object and pushes one result. Any thrown exception is turned into a Lua error.
 */
using System;
using LuaInterface;

public class Game_Project_Player_GamePlatform_GamePlatformEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.GamePlatform.GamePlatformEvent), typeof(Game.Core.Event.EventBase));
		L.RegFunction("New", _CreateGame_Project_Player_GamePlatform_GamePlatformEvent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("paramsList", get_paramsList, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_GamePlatform_GamePlatformEvent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With no arguments the parameterless constructor is used. Otherwise every argument
			// from slot 1 up to the top is packed into one object array for the params
			// constructor, so New(a, b) passes a two-element array.
			if (count == 0)
			{
				Game.Project.Player.GamePlatform.GamePlatformEvent obj = new Game.Project.Player.GamePlatform.GamePlatformEvent();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (TypeChecker.CheckParamsType(L, typeof(System.Object), 1, count))
			{
				System.Object[] objs1 = ToLua.ToParamsObject(L, 1, count);
				Game.Project.Player.GamePlatform.GamePlatformEvent obj = new Game.Project.Player.GamePlatform.GamePlatformEvent(objs1);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.GamePlatform.GamePlatformEvent.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_paramsList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.GamePlatform.GamePlatformEvent obj = (Game.Project.Player.GamePlatform.GamePlatformEvent)o;
			System.Object[] ret = obj.paramsList;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// If slot 1 could not be read as an object, o is still null and the error says a nil
			// value was indexed instead of giving the raw exception message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index paramsList on a nil value" : e.Message);
		}
	}
}
