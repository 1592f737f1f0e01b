/*
 * Lets Lua construct PlatformLobbyPopupEvent objects, registered as a subclass of EventBase, and
 * read back their paramsList. Construction works the same way for both shapes of call: an empty
 * call uses the parameterless constructor, and any arguments are gathered into an object array.
 * paramsList has a getter only, and errors from either callback come back to Lua through
 * toluaL_exception.
 */
using System;
using LuaInterface;

public class Game_Project_Player_PlatformLobbyPopupEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.PlatformLobbyPopupEvent), typeof(Game.Core.Event.EventBase));
		L.RegFunction("New", _CreateGame_Project_Player_PlatformLobbyPopupEvent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("paramsList", get_paramsList, null);
        L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_PlatformLobbyPopupEvent(IntPtr L)
	{
        try
        {
            // The count of Lua arguments selects the constructor, so New() and New(x) take
            // different branches.
            int count = LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                Game.Project.Player.PlatformLobbyPopupEvent obj = new Game.Project.Player.PlatformLobbyPopupEvent();
                ToLua.PushObject(L, obj);
                return 1;
            }
            else if (TypeChecker.CheckParamsType(L, typeof(System.Object), 1, count))
            {
                // Stack slots 1 through count become the array elements in order. For example,
                // New(a) yields a one-element array.
                object[] objs = ToLua.ToParamsObject(L, 1, count);
                Game.Project.Player.PlatformLobbyPopupEvent obj = new Game.Project.Player.PlatformLobbyPopupEvent(objs);
                ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                // This branch is reached when the arguments do not pass the object type check.
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.PlatformLobbyPopupEvent.New");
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
			// No type check happens here. A null o makes the property access throw, and the catch
			// then reports a nil index instead of the raw exception text.
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlatformLobbyPopupEvent obj = (Game.Project.Player.PlatformLobbyPopupEvent)o;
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
