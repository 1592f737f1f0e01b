/*
 * Exposes Game.Project.Player.Evaluation to Lua through the ToLua bridge. Register builds the
 * class table for one LuaState and binds each Lua-visible name to a static callback. Lua then
 * calls those callbacks directly with a raw state pointer. Each callback reads its arguments from
 * the Lua stack, calls the matching C# member, pushes any result and returns how many values it
 * pushed. Exceptions are caught in every callback and passed to toluaL_exception, so they surface
 * as Lua errors instead of escaping into native code.
 */
using System;
using Game;
using Game.Project.Player;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds no state of its own; everything is a static callback or Register.
/// </summary>
public class Game_Project_Player_EvaluationWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the registrations, so each RegFunction and RegVar between
	/// them is attached to the Evaluation class table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Naming System.Object as the base type links this class to the System.Object binding for
		// members not registered here.
		L.BeginClass(typeof(Game.Project.Player.Evaluation), typeof(System.Object), null);
		L.RegFunction("Check", new LuaCSFunction(Check));
		L.RegFunction("CheckShow", new LuaCSFunction(CheckShow));
		L.RegFunction("NowEvaluationType", new LuaCSFunction(NowEvaluationType));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Project_Player_Evaluation));
		// Maps Lua's tostring on an instance to ToLua.op_ToString, which goes through the C#
		// object's string form.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// A null setter binds only the getter, so Event can be read from Lua but not assigned.
		L.RegVar("Event", new LuaCSFunction(get_Event), null);
		// Properties registered with both callbacks can be read and assigned from Lua; each
		// assignment runs the set_ callback and through it the C# property setter.
		L.RegVar("IsAndroidGot", new LuaCSFunction(get_IsAndroidGot), new LuaCSFunction(set_IsAndroidGot));
		L.RegVar("IsIosGot", new LuaCSFunction(get_IsIosGot), new LuaCSFunction(set_IsIosGot));
		L.RegVar("IsFacebookGot", new LuaCSFunction(get_IsFacebookGot), new LuaCSFunction(set_IsFacebookGot));
		L.RegVar("IsPlayedToday", new LuaCSFunction(get_IsPlayedToday), new LuaCSFunction(set_IsPlayedToday));
		L.RegVar("IsShowToday", new LuaCSFunction(get_IsShowToday), new LuaCSFunction(set_IsShowToday));
		L.RegVar("ResetTime", new LuaCSFunction(get_ResetTime), new LuaCSFunction(set_ResetTime));
		// IsAllEvaluationComplete, IsAndroid and IsIos also get no setter, so Lua can only read
		// them.
		L.RegVar("IsAllEvaluationComplete", new LuaCSFunction(get_IsAllEvaluationComplete), null);
		L.RegVar("IsAndroid", new LuaCSFunction(get_IsAndroid), null);
		L.RegVar("IsIos", new LuaCSFunction(get_IsIos), null);
		L.EndClass();
	}
	
	/// <summary>
	/// Marks the static method as callable from native Lua, which ahead-of-time targets such as
	/// IL2CPP need before native code can invoke a managed method by pointer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_Evaluation(IntPtr L)
	{
		try {
			// lua_gettop gives the number of arguments passed. Evaluation.New() passes none and
			// succeeds, but Evaluation:New() passes the class table as one argument and takes the
			// error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.Evaluation obj = new Game.Project.Player.Evaluation();
				// Returning 1 tells Lua that one result, the new instance, is on the stack.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument count other than zero raises a Lua error that names the
				// constructor.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.Evaluation.New");
			}
		}
		catch(Exception e) 
		{ 
			// Exceptions thrown by the constructor itself are reported to Lua here.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Check(IntPtr L)
	{
		try
		{
			// The count includes the instance, so Lua must call obj:Check() with a colon.
			// obj.Check() passes nothing and fails here, and so does a call with extra arguments.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject type-checks slot 1 against Evaluation and raises a Lua error on a
			// mismatch. The property accessors below use ToObject, which does no such check.
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Evaluation));
			obj.Check();
			// Check returns nothing, so no value is pushed and 0 results are reported.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckShow(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Evaluation));
			System.Boolean o = obj.CheckShow();
			LuaDLL.lua_pushboolean(L, o);
			// The single result is CheckShow's bool, pushed as a Lua boolean.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int NowEvaluationType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Evaluation));
			Game.Project.Player.Evaluation.EvaluationType o = obj.NowEvaluationType();
			// The EvaluationType enum result goes through the general ToLua.Push overload, not
			// through a number or boolean push.
			ToLua.Push(L, o);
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
		// o is declared outside the try so the catch can tell whether slot 1 held nil. A nil
		// receiver gets a Lua-style "attempt to index" message, while any other failure keeps the
		// exception's own message.
		object o = null;
		
		try
		{
			// ToObject does not check the type. A wrong-typed value fails at the cast below with
			// InvalidCastException. A nil value casts to null and fails only when the property is
			// read.
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			Game.Core.Event.EventDispatcher<Game.Project.Player.EvaluationEvent> ret = obj.Event;
			// The dispatcher has no Lua primitive form, so it is pushed as a general object with
			// PushObject.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsAndroidGot(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean ret = obj.IsAndroidGot;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// For example, if slot 1 is nil, o stays null, reading IsAndroidGot throws
			// NullReferenceException and Lua sees "attempt to index IsAndroidGot on a nil value".
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsAndroidGot on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsIosGot(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean ret = obj.IsIosGot;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsIosGot on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsFacebookGot(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean ret = obj.IsFacebookGot;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsFacebookGot on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsPlayedToday(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean ret = obj.IsPlayedToday;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsPlayedToday on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsShowToday(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean ret = obj.IsShowToday;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsShowToday on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ResetTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Int32 ret = obj.ResetTime;
			// ResetTime is pushed with lua_pushinteger to match its Int32 type.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ResetTime on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsAllEvaluationComplete(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean ret = obj.IsAllEvaluationComplete;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsAllEvaluationComplete on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsAndroid(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			// IsAndroid has only this getter; Register binds no setter for it.
			System.Boolean ret = obj.IsAndroid;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsAndroid on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsIos(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean ret = obj.IsIos;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsIos on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_IsAndroidGot(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			// luaL_checkboolean raises a Lua error unless slot 2, the assigned value, is a
			// boolean.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsAndroidGot = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsAndroidGot on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_IsIosGot(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsIosGot = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsIosGot on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_IsFacebookGot(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsFacebookGot = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsFacebookGot on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_IsPlayedToday(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsPlayedToday = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsPlayedToday on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_IsShowToday(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsShowToday = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsShowToday on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ResetTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Evaluation obj = (Game.Project.Player.Evaluation)o;
			// luaL_checknumber yields a double and the cast truncates toward zero, so assigning
			// 59.9 stores 59 and assigning -1.5 stores -1.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ResetTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// Setters report a nil receiver with the same message as the getters, so a failed
			// assignment reads like a failed index.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ResetTime on a nil value" : e.Message);
		}
	}
}
