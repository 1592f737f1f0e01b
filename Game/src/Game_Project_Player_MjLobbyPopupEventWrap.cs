/*
 * Lets Lua create MjLobbyPopupEvent objects, registered as a subclass of EventBase, and read their
 * paramsList. The constructor callback picks an overload by argument count: with no arguments it
 * calls the parameterless constructor, and with one or more it packs them into an object array for
 * the array-taking constructor. paramsList has a getter only, and a nil receiver is reported as a
 * Lua index error.
 */
using System;
using LuaInterface;

public class Game_Project_Player_MjLobbyPopupEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.MjLobbyPopupEvent), typeof(Game.Core.Event.EventBase));
		L.RegFunction("New", _CreateGame_Project_Player_MjLobbyPopupEvent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("paramsList", get_paramsList, null);
        L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_MjLobbyPopupEvent(IntPtr L)
	{
        try
        {
            int count = LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                Game.Project.Player.MjLobbyPopupEvent obj = new Game.Project.Player.MjLobbyPopupEvent();
                ToLua.PushObject(L, obj);
                return 1;
            }
            else if (TypeChecker.CheckParamsType(L, typeof(System.Object), 1, count))
            {
                // Arguments 1 through count are collected in order, so New(a, b) builds a
                // two-element array that becomes the event's parameters.
                object[] objs = ToLua.ToParamsObject(L, 1, count);
                Game.Project.Player.MjLobbyPopupEvent obj = new Game.Project.Player.MjLobbyPopupEvent(objs);
                ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                // This branch is reached only when the arguments fail the object type check.
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.MjLobbyPopupEvent.New");
            }
        }
        catch(Exception e)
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
			// A nil receiver leaves o null, and the property access then throws into the catch
			// below.
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.MjLobbyPopupEvent obj = (Game.Project.Player.MjLobbyPopupEvent)o;
			object[] ret = obj.paramsList;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
		    return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index paramsList on a nil value" : e.Message);
		}
	}
}
