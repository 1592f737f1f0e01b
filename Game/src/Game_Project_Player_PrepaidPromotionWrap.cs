/*
 * Exposes the PrepaidPromotion class to Lua through ToLua. Register binds each Lua-visible name to
 * a static callback here. Each callback reads its arguments from the Lua stack, calls the matching
 * instance member (or reads a static value), and pushes any result back. Each callback returns how
 * many values it pushed and hands every C# exception to toluaL_exception instead of letting it
 * escape. Register has to run on a LuaState before scripts use these names.
 */
using System;
using LuaInterface;

public class Game_Project_Player_PrepaidPromotionWrap
{
	/// <summary>
	/// Registration must stay between BeginClass and EndClass. RegFunction entries become callable
	/// members. RegVar entries become properties; those with a null setter have no write callback
	/// in this wrapper.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.PrepaidPromotion), typeof(System.Object), null);
		L.RegFunction("CheckShowPrepaidPromotion", CheckShowPrepaidPromotion);
		L.RegFunction("GetDesignData", GetDesignData);
		L.RegFunction("GetShowType", GetShowType);
		L.RegFunction("Check", Check);
		// Lua constructs instances through New, which this wrapper only accepts with no arguments.
		L.RegFunction("New", _CreateGame_Project_Player_PrepaidPromotion);
		// tostring(obj) in Lua is routed through ToLua's generic op_ToString helper rather than a
		// callback in this class.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// The three ShowStatus values are read from the type itself, not from an instance. Their
		// getters ignore the stack, so they can be read through the class table or an instance.
		L.RegVar("ShowStatusNone", get_ShowStatusNone, null);
		L.RegVar("ShowStatusAuto", get_ShowStatusAuto, null);
		L.RegVar("ShowStatusmanually", get_ShowStatusmanually, null);
		L.RegVar("Event", get_Event, null);
		L.RegVar("IsBuyType1", get_IsBuyType1, set_IsBuyType1);
		L.RegVar("IsBuyType2", get_IsBuyType2, set_IsBuyType2);
		L.RegVar("ResetTime", get_ResetTime, set_ResetTime);
		L.RegVar("NextShowTime", get_NextShowTime, set_NextShowTime);
		L.RegVar("IsPlayedToday", get_IsPlayedToday, set_IsPlayedToday);
		L.RegVar("FirstLogin", get_FirstLogin, set_FirstLogin);
		// IsFirstLogin and IsAutoShow are registered as read-only, while FirstLogin, registered
		// just above, is writable; they are separate members of the wrapped class.
		L.RegVar("IsFirstLogin", get_IsFirstLogin, null);
		L.RegVar("IsAutoShow", get_IsAutoShow, null);
		L.RegVar("ShowUIStatus", get_ShowUIStatus, set_ShowUIStatus);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks this static method as callable from native Lua code, which AOT builds
	/// require for every callback passed to RegFunction or RegVar.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_PrepaidPromotion(IntPtr L)
	{
		try
		{
			// lua_gettop counts the arguments. PrepaidPromotion.New() gives 0 and succeeds.
			// PrepaidPromotion:New() passes the class table as an argument, gives 1, and reaches
			// the throw below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.PrepaidPromotion obj = new Game.Project.Player.PrepaidPromotion();
				// The new object is pushed as one userdata, so the callback reports one return
				// value.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.PrepaidPromotion.New");
			}
		}
		catch(Exception e)
		{
			// The exception becomes a Lua error on L, so script code sees a normal Lua failure
			// instead of a C# exception crossing the native boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckShowPrepaidPromotion(IntPtr L)
	{
		try
		{
			// Exactly two stack values are required: the instance at index 1 and the flag at index
			// 2. Lua must therefore use colon syntax, e.g. p:CheckShowPrepaidPromotion(true). A
			// dot call without self fails this count.
			ToLua.CheckArgsCount(L, 2);
			// CheckObject validates that index 1 holds this class before the cast, unlike the
			// property getters below, which use ToObject.
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PrepaidPromotion));
			// The second argument is read as a Lua boolean through luaL_checkboolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			bool o = obj.CheckShowPrepaidPromotion(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDesignData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PrepaidPromotion));
			// luaL_checknumber yields a double, and the cast truncates toward zero, so 3.7 becomes
			// 3 and -1.5 becomes -1. The range is not checked here before the call.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			Game.Form.Row.PrepaidPromotionDesignData o = obj.GetDesignData(arg0);
			// Whatever row GetDesignData returns is pushed through PushObject as the single
			// result.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetShowType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PrepaidPromotion));
			// Takes only self (count 1), so Lua calls p:GetShowType(), and the int result goes
			// back as a Lua integer.
			int o = obj.GetShowType();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Check(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PrepaidPromotion));
			obj.Check();
			// Returning 0 tells Lua that Check produced no results.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ShowStatusNone(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, Game.Project.Player.PrepaidPromotion.ShowStatusNone);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ShowStatusAuto(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, Game.Project.Player.PrepaidPromotion.ShowStatusAuto);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ShowStatusmanually(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, Game.Project.Player.PrepaidPromotion.ShowStatusmanually);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Event(IntPtr L)
	{
		// o is declared outside the try so the catch can see it. If self was nil, o stays null,
		// the member access throws, and the catch replaces the message with an "attempt to index
		// ... on a nil value" error. A non-null object of the wrong type fails at the cast
		// instead, and its own exception message is kept.
		object o = null;

		try
		{
			// ToObject does no type check. The cast on the next line is what rejects a wrong type
			// at index 1.
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			// The dispatcher object is pushed as-is, and Lua code gets one value back.
			Game.Core.Event.EventDispatcher<Game.Project.Player.PrepaidPromotionEvent> ret = obj.Event;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsBuyType1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			bool ret = obj.IsBuyType1;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsBuyType1 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsBuyType2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			bool ret = obj.IsBuyType2;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsBuyType2 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ResetTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			// ResetTime is an int on the C# side and reaches Lua through lua_pushinteger.
			int ret = obj.ResetTime;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ResetTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NextShowTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			// NextShowTime is read and pushed as a Lua integer in the same way as ResetTime.
			int ret = obj.NextShowTime;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index NextShowTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsPlayedToday(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			bool ret = obj.IsPlayedToday;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsPlayedToday on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FirstLogin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			bool ret = obj.FirstLogin;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FirstLogin on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsFirstLogin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			bool ret = obj.IsFirstLogin;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsFirstLogin on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsAutoShow(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			bool ret = obj.IsAutoShow;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsAutoShow on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ShowUIStatus(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			// The int is pushed unchanged; this wrapper does not map it to any of the ShowStatus
			// values.
			int ret = obj.ShowUIStatus;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ShowUIStatus on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsBuyType1(IntPtr L)
	{
		object o = null;

		try
		{
			// ToLua setter callbacks receive the instance at index 1 and the assigned value at
			// index 2, matching Lua's p.IsBuyType1 = v.
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			// The value must be a Lua boolean; it goes through luaL_checkboolean before being
			// assigned.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsBuyType1 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsBuyType1 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsBuyType2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsBuyType2 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsBuyType2 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ResetTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			// Assigned numbers are truncated to int the same way, so p.ResetTime = 10.9 stores 10.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ResetTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ResetTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_NextShowTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			// NextShowTime is written with the same truncating double-to-int conversion as
			// ResetTime.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.NextShowTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index NextShowTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsPlayedToday(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			// IsPlayedToday takes a boolean assignment exactly like the IsBuyType setters.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsPlayedToday = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsPlayedToday on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FirstLogin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			// FirstLogin can be written from Lua, while IsFirstLogin has no setter registered.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.FirstLogin = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FirstLogin on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ShowUIStatus(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PrepaidPromotion obj = (Game.Project.Player.PrepaidPromotion)o;
			// Any number is truncated and stored. Nothing here restricts ShowUIStatus to the three
			// ShowStatus values, so Lua code must pass one of them if the C# side expects it.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ShowUIStatus = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ShowUIStatus on a nil value" : e.Message);
		}
	}
}
