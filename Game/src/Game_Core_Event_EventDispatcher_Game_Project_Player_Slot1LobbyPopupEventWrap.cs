/*
 * Makes an event dispatcher typed on Slot1LobbyPopupEvent usable from Lua scripts. Once Register
 * has been run on a LuaState, Lua sees a class whose functions are the static callbacks below.
 * Each callback validates and converts the values on the Lua stack, calls into the dispatcher and
 * pushes what it returns. Numeric keys are cast from Lua doubles to Int32. Listener arguments
 * accept a Lua function or a C# Action, and any C# exception is turned into a Lua error instead of
 * escaping.
 */
using System;
using LuaInterface;

public class Game_Core_Event_EventDispatcher_Game_Project_Player_Slot1LobbyPopupEventWrap
{
	public Game_Core_Event_EventDispatcher_Game_Project_Player_Slot1LobbyPopupEventWrap()
	{
	}

	public static void Register(LuaState L)
	{
		// The Lua-visible name comes from the third argument, and object is declared as the base.
		// The RegFunction entries are only part of this class because they precede EndClass.
		L.BeginClass(typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>), typeof(object), "EventDispatcher_Game_Project_Player_Slot1LobbyPopupEvent");
		L.RegFunction("Dispatch", new LuaCSFunction(Dispatch));
		L.RegFunction("AddListener", new LuaCSFunction(AddListener));
		L.RegFunction("RemoveListener", new LuaCSFunction(RemoveListener));
		L.RegFunction("HasListener", new LuaCSFunction(HasListener));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Core_Event_EventDispatcher_Game_Project_Player_Slot1LobbyPopupEvent));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// Marked so native Lua can call it in ahead-of-time compiled builds. It returns how many
	/// results it pushed, here one dispatcher or none when it throws.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Core_Event_EventDispatcher_Game_Project_Player_Slot1LobbyPopupEvent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New accepts no arguments at all; New(x) for any x ends in a Lua error.
			if (count == 0)
			{
				Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent> obj = new Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>.New");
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

			// The argument count selects the overload: 2 means dispatcher and key, 3 means
			// dispatcher, key and event object. Because CheckTypes starts at slot 1, a stack of
			// the right size but with a wrong type still reaches the error branch.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>), typeof(int)))
			{
				Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>)ToLua.ToObject(L, 1);
				// The cast drops the fractional part of the Lua number, so 5.9 is dispatched as
				// key 5.
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				obj.Dispatch(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>), typeof(int), typeof(Game.Project.Player.Slot1LobbyPopupEvent)))
			{
				Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>)ToLua.ToObject(L, 1);
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
                Game.Project.Player.Slot1LobbyPopupEvent arg1 = (Game.Project.Player.Slot1LobbyPopupEvent)ToLua.ToObject(L, 3);
				obj.Dispatch(arg0,arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>.Dispatch");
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
			// The stack must hold exactly three values. Slot 1 must be this dispatcher type, and
			// slot 2 must be numeric, or a Lua error is raised.
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Action<Game.Project.Player.Slot1LobbyPopupEvent> arg1 = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 3);

            // A Lua function in slot 3 is turned into a fresh Action by DelegateFactory; otherwise
            // slot 3 must already hold an Action of the event type.
            if (funcType != LuaTypes.LUA_TFUNCTION)
            {
                arg1 = (System.Action<Game.Project.Player.Slot1LobbyPopupEvent>)ToLua.CheckObject(L, 3, typeof(System.Action<Game.Project.Player.Slot1LobbyPopupEvent>));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 3);
                arg1 = DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.Slot1LobbyPopupEvent>), func) as System.Action<Game.Project.Player.Slot1LobbyPopupEvent>;
            }

			obj.AddListener(arg0,arg1);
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
			// This reads the same three arguments as AddListener, including the function wrapping,
			// then removes the listener under the key.
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Action<Game.Project.Player.Slot1LobbyPopupEvent> arg1 = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 3);

            if (funcType != LuaTypes.LUA_TFUNCTION)
            {
                arg1 = (System.Action<Game.Project.Player.Slot1LobbyPopupEvent>)ToLua.CheckObject(L, 3, typeof(System.Action<Game.Project.Player.Slot1LobbyPopupEvent>));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 3);
                arg1 = DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.Slot1LobbyPopupEvent>), func) as System.Action<Game.Project.Player.Slot1LobbyPopupEvent>;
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
			// The existence check takes the same dispatcher, key and listener triple as the add
			// and remove calls.
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent> obj = (Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>)ToLua.CheckObject(L, 1, typeof(Game.Core.Event.EventDispatcher<Game.Project.Player.Slot1LobbyPopupEvent>));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Action<Game.Project.Player.Slot1LobbyPopupEvent> arg1 = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 3);

            if (funcType != LuaTypes.LUA_TFUNCTION)
            {
                arg1 = (System.Action<Game.Project.Player.Slot1LobbyPopupEvent>)ToLua.CheckObject(L, 3, typeof(System.Action<Game.Project.Player.Slot1LobbyPopupEvent>));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 3);
                arg1 = DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Player.Slot1LobbyPopupEvent>), func) as System.Action<Game.Project.Player.Slot1LobbyPopupEvent>;
            }

			System.Boolean o = obj.HasListener(arg0,arg1);
			// The boolean is left on the stack as the only result, matching the return of 1.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// Any C# exception raised above is passed to toluaL_exception and reaches the script
			// as a Lua error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
