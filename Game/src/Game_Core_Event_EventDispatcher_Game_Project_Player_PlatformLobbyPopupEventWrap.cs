/*
 * Gives Lua code a way to build and use an event dispatcher carrying PlatformLobbyPopupEvent
 * payloads. Scripts can only reach the type after Register has run against a LuaState, and
 * Register binds each Lua-visible name to one of the static callbacks here. Every callback pulls
 * its arguments off the Lua stack, forwards them to the dispatcher and pushes any return value.
 * Keys are Lua numbers narrowed to Int32. Listeners may be passed either as Lua functions, which
 * get wrapped, or as ready-made C# delegates, and C# exceptions are rethrown to the script as Lua
 * errors.
 */
using System;
using LuaInterface;

public class Game_Core_Event_EventDispatcher_Game_Project_Player_PlatformLobbyPopupEventWrap
{
	public Game_Core_Event_EventDispatcher_Game_Project_Player_PlatformLobbyPopupEventWrap()
	{
	}

	public static void Register(LuaState L)
	{
		// BeginClass opens the class table under the given Lua name with object as its base. The
		// registrations that follow must come before EndClass closes it.
		L.BeginClass(typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>), typeof(object), "EventDispatcher_Game_Project_Player_PlatformLobbyPopupEvent");
		L.RegFunction("Dispatch", new LuaCSFunction(Dispatch));
		L.RegFunction("AddListener", new LuaCSFunction(AddListener));
		L.RegFunction("RemoveListener", new LuaCSFunction(RemoveListener));
		L.RegFunction("HasListener", new LuaCSFunction(HasListener));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Core_Event_EventDispatcher_Game_Project_Player_PlatformLobbyPopupEvent));
		// Routing __tostring to op_ToString makes Lua's tostring show the C# object's text.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// The callback attribute is needed so native Lua can invoke this static method in
	/// ahead-of-time builds. The returned count tells Lua how many values were pushed as results.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Core_Event_EventDispatcher_Game_Project_Player_PlatformLobbyPopupEvent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A dispatcher is built only when New is called with an empty stack; any argument is
			// rejected with a Lua error.
			if (count == 0)
			{
				Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent> obj = new Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Dispatch(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Slot 1 holds the dispatcher (Lua's colon call passes it first), so a stack of 2
			// means key only and a stack of 3 means key plus event. A stack of any other size, or
			// a wrong type in any slot, reaches the throw below.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>), typeof(int)))
			{
				Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>)ToLua.ToObject(L, 1);
				// The double from Lua is truncated when cast to Int32; for example, -2.5 becomes
				// key -2.
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				obj.Dispatch(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>), typeof(int), typeof(Game.Project.Player.PlatformLobbyPopupEvent)))
			{
				Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>)ToLua.ToObject(L, 1);
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
                // Slot 3 was already type-checked by CheckTypes, so a plain ToObject with a cast
                // is enough here.
                Game.Project.Player.PlatformLobbyPopupEvent arg1 = (Game.Project.Player.PlatformLobbyPopupEvent)ToLua.ToObject(L, 3);
				obj.Dispatch(arg0,arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>.Dispatch");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddListener(IntPtr L)
	{
		try
		{
			// A stack of anything other than three values raises a Lua error before any argument
			// is read.
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Action<Game.Project.Player.PlatformLobbyPopupEvent> arg1 = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 3);

            // If slot 3 is a Lua function, DelegateFactory wraps it as an Action of the event
            // type. Any other value must be a C# delegate of exactly that type, or CheckObject
            // raises a Lua error.
            if (funcType != LuaTypes.LUA_TFUNCTION)
            {
                arg1 = (System.Action<Game.Project.Player.PlatformLobbyPopupEvent>)ToLua.CheckObject(L, 3, typeof(System.Action<Game.Project.Player.PlatformLobbyPopupEvent>));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 3);
                arg1 = DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.PlatformLobbyPopupEvent>), func) as System.Action<Game.Project.Player.PlatformLobbyPopupEvent>;
            }

			obj.AddListener(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			// Exceptions from the dispatcher are converted into a Lua error for the script that
			// made the call.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveListener(IntPtr L)
	{
		try
		{
			// The stack layout matches AddListener: dispatcher, Int32 key and listener, with the
			// same function-or-delegate handling.
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Action<Game.Project.Player.PlatformLobbyPopupEvent> arg1 = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 3);

            if (funcType != LuaTypes.LUA_TFUNCTION)
            {
                arg1 = (System.Action<Game.Project.Player.PlatformLobbyPopupEvent>)ToLua.CheckObject(L, 3, typeof(System.Action<Game.Project.Player.PlatformLobbyPopupEvent>));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 3);
                arg1 = DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.PlatformLobbyPopupEvent>), func) as System.Action<Game.Project.Player.PlatformLobbyPopupEvent>;
            }

			obj.RemoveListener(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int HasListener(IntPtr L)
	{
		try
		{
			// The query uses the same argument rules as AddListener and RemoveListener.
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.PlatformLobbyPopupEvent>));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Action<Game.Project.Player.PlatformLobbyPopupEvent> arg1 = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 3);

            if (funcType != LuaTypes.LUA_TFUNCTION)
            {
                arg1 = (System.Action<Game.Project.Player.PlatformLobbyPopupEvent>)ToLua.CheckObject(L, 3, typeof(System.Action<Game.Project.Player.PlatformLobbyPopupEvent>));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 3);
                arg1 = DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.PlatformLobbyPopupEvent>), func) as System.Action<Game.Project.Player.PlatformLobbyPopupEvent>;
            }

			System.Boolean o = obj.HasListener(arg0,arg1);
			// The result is pushed as a Lua boolean, and 1 tells Lua that one value was returned.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
