/*
 * Exposes Game.Project.Player.EventInfo to Lua through ToLua, using the same shape as the other
 * player wrappers. Register binds four methods, a zero-argument New, tostring and six properties.
 * Each callback moves values between the Lua stack and the instance. GetStageAccumulateDesignData
 * returns an EventStageAccumulateDesignData, and GetStageValue accepts that same type as its third
 * argument, so Lua can pass the row from one straight into the other. Exceptions in any callback
 * are reported as Lua errors through toluaL_exception.
 */
using System;
using Game;
using Game.Project.Player;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Stateless; all members are static callbacks plus Register.
/// </summary>
public class Game_Project_Player_EventInfoWrap
{
	/// <summary>
	/// Of the six properties, only Event lacks a setter; Lua can both read and assign the other
	/// five.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.EventInfo), typeof(System.Object), null);
		L.RegFunction("GetEventLinkRemindFlag", new LuaCSFunction(GetEventLinkRemindFlag));
		L.RegFunction("GetEventLinkIconSpriteName", new LuaCSFunction(GetEventLinkIconSpriteName));
		L.RegFunction("GetStageAccumulateDesignData", new LuaCSFunction(GetStageAccumulateDesignData));
		L.RegFunction("GetStageValue", new LuaCSFunction(GetStageValue));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Project_Player_EventInfo));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("Event", new LuaCSFunction(get_Event), null);
		// The collection properties have setters, so Lua can replace the whole list or dictionary,
		// not only read it.
		L.RegVar("EventDataList", new LuaCSFunction(get_EventDataList), new LuaCSFunction(set_EventDataList));
		L.RegVar("PlayerEventList", new LuaCSFunction(get_PlayerEventList), new LuaCSFunction(set_PlayerEventList));
		L.RegVar("CDTime", new LuaCSFunction(get_CDTime), new LuaCSFunction(set_CDTime));
		L.RegVar("RemindCount", new LuaCSFunction(get_RemindCount), new LuaCSFunction(set_RemindCount));
		L.RegVar("OpenByButton", new LuaCSFunction(get_OpenByButton), new LuaCSFunction(set_OpenByButton));
		L.EndClass();
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_EventInfo(IntPtr L)
	{
		try {
			// Only a call with no arguments builds an instance. EventInfo:New() passes the class
			// table as an argument and raises the error below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.EventInfo obj = new Game.Project.Player.EventInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.EventInfo.New");
			}
		}
		catch(Exception e) 
		{ 
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEventLinkRemindFlag(IntPtr L)
	{
		try
		{
			// The count of 1 is the instance alone, so the call must be written
			// info:GetEventLinkRemindFlag().
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.EventInfo));
			System.Boolean o = obj.GetEventLinkRemindFlag();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEventLinkIconSpriteName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.EventInfo));
			System.String o = obj.GetEventLinkIconSpriteName();
			// The sprite name string is pushed as the single Lua result.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetStageAccumulateDesignData(IntPtr L)
	{
		try
		{
			// Two slots are required, the instance and a number, as in
			// info:GetStageAccumulateDesignData(3).
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.EventInfo));
			// The Lua number is truncated toward zero, so 2.9 is passed as 2.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			Game.Form.Row.EventStageAccumulateDesignData o = obj.GetStageAccumulateDesignData(arg0);
			// The design row is pushed as a general object so Lua can hand it back to
			// GetStageValue.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetStageValue(IntPtr L)
	{
		try
		{
			// Three slots are required, in order: the instance, an integer and a design row.
			ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.EventInfo));
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// CheckObject type-checks slot 3, so a plain Lua table or a wrong object there raises
			// a Lua error instead of reaching GetStageValue.
			Game.Form.Row.EventStageAccumulateDesignData arg1 = (Game.Form.Row.EventStageAccumulateDesignData)ToLua.CheckObject(L, 3, typeof(Game.Form.Row.EventStageAccumulateDesignData));
			System.Int32 o = obj.GetStageValue(arg0, arg1);
			// The Int32 from GetStageValue is pushed with lua_pushinteger as the single result.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Event(IntPtr L)
	{
		object o = null;
		
		try
		{
			// As in every property accessor here, ToObject does not check the type; a wrong type
			// fails at the cast and a nil receiver fails on the member access.
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			Game.Core.Event.EventDispatcher<Game.Project.Player.EventInfoEvent> ret = obj.Event;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// When slot 1 is nil, o stays null and the error reads "attempt to index Event on a
			// nil value".
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EventDataList(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			System.Collections.Generic.List<Game.Form.Row.EventDesignData> ret = obj.EventDataList;
			// The list has no Lua primitive form, so it goes out through PushObject.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index EventDataList on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PlayerEventList(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			System.Collections.Generic.Dictionary<System.Int32, Game.Project.Player.EventData> ret = obj.PlayerEventList;
			// The dictionary keyed by Int32 is pushed as a general object, like the list above.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PlayerEventList on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CDTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			System.Int32 ret = obj.CDTime;
			// CDTime is pushed with lua_pushinteger to match its Int32 type.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CDTime on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_RemindCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			System.Int32 ret = obj.RemindCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RemindCount on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_OpenByButton(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			System.Boolean ret = obj.OpenByButton;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OpenByButton on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_EventDataList(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			// CheckObject requires the assigned value to be a List<EventDesignData> object; a Lua
			// table in slot 2 raises a type error.
			System.Collections.Generic.List<Game.Form.Row.EventDesignData> arg0 = (System.Collections.Generic.List<Game.Form.Row.EventDesignData>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Game.Form.Row.EventDesignData>));
			obj.EventDataList = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index EventDataList on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_PlayerEventList(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			// The replacement must be a Dictionary<Int32, EventData> object, checked the same way
			// as the list setter.
			System.Collections.Generic.Dictionary<System.Int32, Game.Project.Player.EventData> arg0 = (System.Collections.Generic.Dictionary<System.Int32, Game.Project.Player.EventData>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.Int32, Game.Project.Player.EventData>));
			obj.PlayerEventList = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PlayerEventList on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CDTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			// Fractional values are truncated toward zero, so assigning 30.5 stores 30.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.CDTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CDTime on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_RemindCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			// RemindCount uses the same truncating conversion as CDTime.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.RemindCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RemindCount on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_OpenByButton(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.EventInfo obj = (Game.Project.Player.EventInfo)o;
			// luaL_checkboolean raises a Lua error unless the assigned value is a boolean.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.OpenByButton = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// A nil receiver is reported with the same message as the OpenByButton getter.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OpenByButton on a nil value" : e.Message);
		}
	}
}
