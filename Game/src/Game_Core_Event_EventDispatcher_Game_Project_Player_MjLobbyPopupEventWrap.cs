/*
 * Lets Lua scripts create and drive an event dispatcher whose payload type is MjLobbyPopupEvent.
 * Register must be called on a LuaState before any script can see the class, and it maps Lua names
 * onto the static callbacks below. Each callback reads its arguments from the Lua stack, calls the
 * matching dispatcher method and pushes any result back. Integer keys arrive as Lua numbers and
 * are cast to Int32. A listener may be given as a Lua function or as an existing C# delegate, and
 * a C# exception inside a callback becomes a Lua error.
 */
using System;
using LuaInterface;

public class Game_Core_Event_EventDispatcher_Game_Project_Player_MjLobbyPopupEventWrap
{
	public Game_Core_Event_EventDispatcher_Game_Project_Player_MjLobbyPopupEventWrap()
	{
	}

	public static void Register(LuaState L)
	{
		// Every RegFunction call must sit between BeginClass and EndClass so that its entry lands
		// in this class table. The second argument gives object as the base type.
		L.BeginClass(typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>), typeof(object), "EventDispatcher_Game_Project_Player_MjLobbyPopupEvent");
		L.RegFunction("Dispatch", new LuaCSFunction(Dispatch));
		L.RegFunction("AddListener", new LuaCSFunction(AddListener));
		L.RegFunction("RemoveListener", new LuaCSFunction(RemoveListener));
		L.RegFunction("HasListener", new LuaCSFunction(HasListener));
		// New is the constructor as seen from Lua, and __tostring lets Lua's tostring print the
		// wrapped object.
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Core_Event_EventDispatcher_Game_Project_Player_MjLobbyPopupEvent));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method under ahead-of-time compilation.
	/// The int returned is the number of results left on the Lua stack.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Core_Event_EventDispatcher_Game_Project_Player_MjLobbyPopupEvent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds a dispatcher; passing anything to New raises a
			// Lua error.
			if (count == 0)
			{
				Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent> obj = new Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>.New");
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

			// The overload is picked by stack size, and slot 1 is the dispatcher itself, as passed
			// by Lua's colon syntax. Two slots dispatch only a key, and three add an event object.
			// CheckTypes tests every slot from 1 onward, so any mismatch falls to the error
			// branch.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>), typeof(int)))
			{
				Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>)ToLua.ToObject(L, 1);
				// lua_tonumber yields a double and the cast truncates toward zero, so 3.7
				// dispatches key 3.
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				obj.Dispatch(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>), typeof(int), typeof(Game.Project.Player.MjLobbyPopupEvent)))
			{
				Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>)ToLua.ToObject(L, 1);
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
                Game.Project.Player.MjLobbyPopupEvent arg1 = (Game.Project.Player.MjLobbyPopupEvent)ToLua.ToObject(L, 3);
				obj.Dispatch(arg0,arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>.Dispatch");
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
			// Exactly three slots are required: the dispatcher, the key and the callback.
			// checknumber raises a Lua error if slot 2 is not a number.
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Action<Game.Project.Player.MjLobbyPopupEvent> arg1 = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 3);

            // A value that is not a Lua function must already be a C# Action of the event type,
            // which CheckObject verifies. A Lua function is wrapped in a new delegate by
            // DelegateFactory, so the dispatcher gets a C# Action either way.
            if (funcType != LuaTypes.LUA_TFUNCTION)
            {
                arg1 = (System.Action<Game.Project.Player.MjLobbyPopupEvent>)ToLua.CheckObject(L, 3, typeof(System.Action<Game.Project.Player.MjLobbyPopupEvent>));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 3);
                arg1 = DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.MjLobbyPopupEvent>), func) as System.Action<Game.Project.Player.MjLobbyPopupEvent>;
            }

			obj.AddListener(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			// toluaL_exception raises the C# exception as a Lua error, so the calling script sees
			// the failure.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveListener(IntPtr L)
	{
		try
		{
			// The arguments follow the same three-slot rules as AddListener before the listener is
			// removed under the given key.
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Action<Game.Project.Player.MjLobbyPopupEvent> arg1 = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 3);

            if (funcType != LuaTypes.LUA_TFUNCTION)
            {
                arg1 = (System.Action<Game.Project.Player.MjLobbyPopupEvent>)ToLua.CheckObject(L, 3, typeof(System.Action<Game.Project.Player.MjLobbyPopupEvent>));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 3);
                arg1 = DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.MjLobbyPopupEvent>), func) as System.Action<Game.Project.Player.MjLobbyPopupEvent>;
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
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.MjLobbyPopupEvent>));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Action<Game.Project.Player.MjLobbyPopupEvent> arg1 = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 3);

            if (funcType != LuaTypes.LUA_TFUNCTION)
            {
                arg1 = (System.Action<Game.Project.Player.MjLobbyPopupEvent>)ToLua.CheckObject(L, 3, typeof(System.Action<Game.Project.Player.MjLobbyPopupEvent>));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 3);
                arg1 = DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.MjLobbyPopupEvent>), func) as System.Action<Game.Project.Player.MjLobbyPopupEvent>;
            }

			System.Boolean o = obj.HasListener(arg0,arg1);
			// The boolean answer is the single result, hence the return of 1.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
