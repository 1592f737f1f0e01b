using System;
using UnityEngine;
using LuaInterface;

public class Game_Project_Player_InfoEventWrap
{
	/// <summary>
	/// Registers InfoEvent as a Lua class whose base is EventBase, exposing a New constructor,
	/// string conversion and a getter-only paramsList field.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.InfoEvent), typeof(Game.Core.Event.EventBase));
		L.RegFunction("New", _CreateGame_Project_Player_InfoEvent);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Passing null as the setter leaves paramsList without a Lua setter.
		L.RegVar("paramsList", get_paramsList, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_InfoEvent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With no Lua arguments on the stack, the parameterless constructor is used.
			if (count == 0)
			{
				Game.Project.Player.InfoEvent obj = new Game.Project.Player.InfoEvent();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else if (LuaInterface.TypeChecker.CheckParamsType(L, typeof(System.Object), 1, count))
			{
				// Stack slots 1 through count are gathered in order into one object array for the
				// array-taking constructor.
				object[] args = LuaInterface.ToLua.ToParamsObject(L, 1, count);				
				Game.Project.Player.InfoEvent obj = new Game.Project.Player.InfoEvent(args);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Reached only when the argument type check fails.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.InfoEvent.New");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_paramsList(IntPtr L)
	{
		object o = null;

		try
		{
			// If reading the object throws, o stays null, so the catch reports a nil index instead
			// of the exception message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.InfoEvent obj = (Game.Project.Player.InfoEvent)o;
			object[] ret = obj.paramsList;
            LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index paramsList on a nil value" : e.Message);
		}
	}
}
