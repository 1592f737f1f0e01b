/*
 * Exposes the dispatcher's AddListener and RemoveListener to Lua. Both expect exactly three stack
 * values: the dispatcher, an integer key and a listener. Each converts the listener through the
 * shared Listener helper and forwards the call. Register must run on the LuaState before scripts
 * can reach these methods. Exceptions from the dispatcher are passed to toluaL_exception, whose
 * return value is what the callback returns to Lua.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of EventDispatcher&lt;InfoEvent&gt;: the listener calls the profile theme (ThemePlayerProfile.lua) make (a Lua function is
/// wrapped through DelegateFactory, so the same function removes what it added). Written in the generated
/// style of the other *Wrap.cs files.
/// </summary>
public class Game_Core_Event_EventDispatcher_Game_Project_Player_InfoEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.InfoEvent>), typeof(object), "EventDispatcher_Game_Project_Player_InfoEvent");
		L.RegFunction("AddListener", new LuaCSFunction(AddListener));
		L.RegFunction("RemoveListener", new LuaCSFunction(RemoveListener));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// A Lua function at pos is wrapped into an Action&lt;InfoEvent&gt;. Any other value must
	/// already be a delegate object of that type, which CheckObject checks.
	/// </summary>
	static System.Action<Game.Project.Player.InfoEvent> Listener(IntPtr L, int pos)
	{
		if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TFUNCTION)
		{
			return (System.Action<Game.Project.Player.InfoEvent>)ToLua.CheckObject(L, pos, typeof(System.Action<Game.Project.Player.InfoEvent>));
		}
		LuaFunction func = ToLua.ToLuaFunction(L, pos);
		return DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.InfoEvent>), func) as System.Action<Game.Project.Player.InfoEvent>;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddListener(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.InfoEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.InfoEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.InfoEvent>));
			// The key arrives as a Lua number and the cast truncates it toward zero, so 3.7
			// registers under 3.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.AddListener(arg0, Listener(L, 3));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveListener(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.InfoEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.InfoEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.InfoEvent>));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// Takes the same argument layout as AddListener, so a script undoes a registration by
			// passing the same key and listener again.
			obj.RemoveListener(arg0, Listener(L, 3));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
