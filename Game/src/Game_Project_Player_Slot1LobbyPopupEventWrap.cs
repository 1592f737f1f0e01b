/*
 * Binds the Slot1LobbyPopupEvent class into Lua as a subclass of EventBase, with a New
 * constructor, string conversion and a read-only paramsList property. New counts the Lua stack
 * arguments to choose between the parameterless constructor and one taking every argument as an
 * object array; the getter reads the event from stack slot 1.
 */
using System;
using LuaInterface;

public class Game_Project_Player_Slot1LobbyPopupEventWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.Slot1LobbyPopupEvent), typeof(Game.Core.Event.EventBase));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Project_Player_Slot1LobbyPopupEvent));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Passing null as the setter makes paramsList read-only from Lua.
		L.RegVar("paramsList", new LuaCSFunction(get_paramsList), null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_Slot1LobbyPopupEvent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.Slot1LobbyPopupEvent obj = new Game.Project.Player.Slot1LobbyPopupEvent();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (TypeChecker.CheckParamsType(L, typeof(object), 1, count))
			{
				object[] args0 = ToLua.ToParamsObject(L, 1, count);
				Game.Project.Player.Slot1LobbyPopupEvent obj = new Game.Project.Player.Slot1LobbyPopupEvent(args0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.Slot1LobbyPopupEvent.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_paramsList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Slot1LobbyPopupEvent obj = (Game.Project.Player.Slot1LobbyPopupEvent)o;
			object[] ret = obj.paramsList;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// A nil receiver gets a clearer index message than the cast exception's own text.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index paramsList on a nil value" : e.Message);
		}
	}
}
