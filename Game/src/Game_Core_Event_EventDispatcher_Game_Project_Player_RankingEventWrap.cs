/*
 * Binds EventDispatcher<RankingEvent> for Lua with the same shape as the InfoEvent binding.
 * AddListener and RemoveListener each require the dispatcher, a numeric key and a listener on the
 * stack. The listener is normalised to Action<RankingEvent> before the dispatcher sees it. Any
 * exception becomes a Lua error through toluaL_exception.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of EventDispatcher&lt;RankingEvent&gt;: the listener calls the ranking theme (ThemeRanking.lua) make (a Lua function is
/// wrapped through DelegateFactory, so the same function removes what it added). Written in the generated
/// style of the other *Wrap.cs files.
/// </summary>
public class Game_Core_Event_EventDispatcher_Game_Project_Player_RankingEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.RankingEvent>), typeof(object), "EventDispatcher_Game_Project_Player_RankingEvent");
		L.RegFunction("AddListener", new LuaCSFunction(AddListener));
		L.RegFunction("RemoveListener", new LuaCSFunction(RemoveListener));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// Functions go through DelegateFactory. A non-function value is accepted only if it is already
	/// an Action&lt;RankingEvent&gt;.
	/// </summary>
	static System.Action<Game.Project.Player.RankingEvent> Listener(IntPtr L, int pos)
	{
		if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TFUNCTION)
		{
			return (System.Action<Game.Project.Player.RankingEvent>)ToLua.CheckObject(L, pos, typeof(System.Action<Game.Project.Player.RankingEvent>));
		}
		LuaFunction func = ToLua.ToLuaFunction(L, pos);
		return DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.RankingEvent>), func) as System.Action<Game.Project.Player.RankingEvent>;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddListener(IntPtr L)
	{
		try
		{
			// Exactly three values. Calling with '.' instead of ':' leaves the dispatcher off the
			// stack, so the call fails here.
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.RankingEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.RankingEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.RankingEvent>));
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
			Game.Core.Event.EventDispatcher<Game.Project.Player.RankingEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.RankingEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.RankingEvent>));
			// Same truncating number-to-int conversion as AddListener, so 2.9 and 2 name the same
			// key.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.RemoveListener(arg0, Listener(L, 3));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
