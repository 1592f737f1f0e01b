/*
 * Registers two Lua bindings. The first is a static table, Slot2LobbyPopupEventType, that holds
 * the constant PopupClosed with the value 1. The second is the Slot2LobbyPopupEvent class,
 * declared with EventBase as its base so Lua treats it as part of that hierarchy. The event can be
 * built empty or from any number of Lua values, which are collected into an object array, and its
 * paramsList is exposed for reading.
 */
using System;
using LuaInterface;

public class Game_Project_Player_Slot2LobbyPopupEventTypeWrap
{
	public static void Register(LuaState L)
    {
		L.BeginStaticLibs("Slot2LobbyPopupEventType");
		L.RegConstant("PopupClosed", 1);
		L.EndStaticLibs();
	}
}

public class Game_Project_Player_Slot2LobbyPopupEventWrap
{
	public static void Register(LuaState L)
    {
		L.BeginClass(typeof(Game.Project.Player.Slot2LobbyPopupEvent), typeof(Game.Core.Event.EventBase), null);
		L.RegFunction("New", _CreateGame_Project_Player_Slot2LobbyPopupEvent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// The null setter makes paramsList read-only from Lua, although the array it returns is
		// still the event's own.
		L.RegVar("paramsList", get_paramsList, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_Slot2LobbyPopupEvent(IntPtr L)
	{
		try 
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.Slot2LobbyPopupEvent obj = new Game.Project.Player.Slot2LobbyPopupEvent();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (TypeChecker.CheckParamsType(L, typeof(System.Object), 1, count))
			{
				System.Object[] args0 = ToLua.ToParamsObject(L, 1, count);
				Game.Project.Player.Slot2LobbyPopupEvent obj = new Game.Project.Player.Slot2LobbyPopupEvent(args0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.Slot2LobbyPopupEvent.New");
			}
		}
		catch(Exception e)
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
			Game.Project.Player.Slot2LobbyPopupEvent obj = (Game.Project.Player.Slot2LobbyPopupEvent)o;
			System.Object[] ret = obj.paramsList;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// If slot 1 was nil, Lua reports an index-on-nil error for paramsList; otherwise the
			// original exception message is kept.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index paramsList on a nil value" : e.Message);
		}
	}
}
