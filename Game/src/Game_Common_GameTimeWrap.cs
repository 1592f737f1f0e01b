/// <summary>
/// Exposes Game.Common.GameTime to Lua through the ToLua binding. Register declares the class with
/// its methods, a constructor, a __tostring hook and four properties, and each static callback
/// below is what Lua invokes for one of those names. Every callback reads its arguments from the
/// Lua stack behind the state pointer it receives, calls the matching GameTime member, pushes any
/// result and returns how many values it pushed. C# exceptions are caught in each callback and
/// raised as Lua errors instead of escaping across the native boundary.
/// </summary>
public class Game_Common_GameTimeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class with System.Object as its base, and every RegFunction and
		// RegVar up to EndClass attaches to it, so registrations must stay between these two
		// calls.
		L.BeginClass(typeof(Game.Common.GameTime), typeof(System.Object));
		L.RegFunction("ServerTime2ClientTime", ServerTime2ClientTime);
		L.RegFunction("CalcServerTimeLeft", CalcServerTimeLeft);
		L.RegFunction("GetAdjustTime", GetAdjustTime);
		L.RegFunction("GetTodayTime", GetTodayTime);
		L.RegFunction("GetNowTimeStamp", GetNowTimeStamp);
		L.RegFunction("GetDateTime2TimeStamp", GetDateTime2TimeStamp);
		L.RegFunction("UnixTimeStampToDateTime", UnixTimeStampToDateTime);
		L.RegFunction("SecConvertToTimeString", SecConvertToTimeString);
		L.RegFunction("NumberToDayOfWeek", NumberToDayOfWeek);
		L.RegFunction("New", _CreateGame_Common_GameTime);
		// The generic ToString hook lets Lua print or tostring a GameTime instance.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// RegVar takes a getter then a setter; passing null as the setter makes instance and
		// clientTick read-only from Lua, while clientTime and serverTime can also be assigned.
		L.RegVar("clientTime", get_clientTime, set_clientTime);
		L.RegVar("instance", get_instance, null);
		L.RegVar("serverTime", get_serverTime, set_serverTime);
		L.RegVar("clientTick", get_clientTick, null);
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a native-callable LuaCSFunction, which ahead-of-time compilation such as
	/// IL2CPP needs in order to generate an entry point Lua can call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Common_GameTime(System.IntPtr L)
	{
		try
		{
			// Only the zero-argument form is accepted: GameTime.New() gives a count of 0, while
			// GameTime:New() passes the class table, gives a count of 1 and is rejected.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Common.GameTime obj = new Game.Common.GameTime();
				LuaInterface.ToLua.PushObject(L, obj);
				// The return value tells Lua how many results were pushed, here the single new
				// object.
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Common.GameTime.New");
			}
		}
		catch(System.Exception e)
		{
			// toluaL_exception raises the exception as a Lua error, and its return value is what
			// the callback hands back.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ServerTime2ClientTime(System.IntPtr L)
	{
		try
		{
			// The count includes the instance at index 1, so 2 means self plus one argument;
			// calling with a dot and no self fails here.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Common.GameTime obj = (Game.Common.GameTime)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Common.GameTime));
			// luaL_checknumber yields a double and the int cast truncates toward zero, so 90.7
			// becomes 90 and fractional seconds never reach GameTime.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.DateTime o = obj.ServerTime2ClientTime(arg0);
			LuaInterface.ToLua.PushValue(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CalcServerTimeLeft(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Common.GameTime obj = (Game.Common.GameTime)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Common.GameTime));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int o = obj.CalcServerTimeLeft(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetAdjustTime(System.IntPtr L)
	{
		try
		{
			// Only self is expected, which obj:GetAdjustTime() supplies as its single stack value.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Common.GameTime obj = (Game.Common.GameTime)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Common.GameTime));
			int o = obj.GetAdjustTime();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetTodayTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Common.GameTime obj = (Game.Common.GameTime)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Common.GameTime));
			int o = obj.GetTodayTime();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetNowTimeStamp(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Common.GameTime obj = (Game.Common.GameTime)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Common.GameTime));
			int o = obj.GetNowTimeStamp();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetDateTime2TimeStamp(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Common.GameTime obj = (Game.Common.GameTime)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Common.GameTime));
			System.DateTime arg0 = (System.DateTime)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.DateTime));
			// The double result is pushed with lua_pushnumber, unlike the int-returning methods,
			// which use lua_pushinteger.
			double o = obj.GetDateTime2TimeStamp(arg0);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UnixTimeStampToDateTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Common.GameTime obj = (Game.Common.GameTime)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Common.GameTime));
			// The argument stays a double here, so fractional timestamps pass through without
			// truncation.
			double arg0 = (double)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.DateTime o = obj.UnixTimeStampToDateTime(arg0);
			LuaInterface.ToLua.PushValue(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SecConvertToTimeString(System.IntPtr L)
	{
		try
		{
			// Three slots: self and two integers, each truncated the same way as the other int
			// arguments.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Common.GameTime obj = (Game.Common.GameTime)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Common.GameTime));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			string o = obj.SecConvertToTimeString(arg0,arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int NumberToDayOfWeek(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Common.GameTime obj = (Game.Common.GameTime)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Common.GameTime));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.DayOfWeek o = obj.NumberToDayOfWeek(arg0);
			// The DayOfWeek result goes through the general Push overload rather than an integer
			// push.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_clientTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check: a nil self yields null, the cast succeeds, and reading
			// clientTime throws a NullReferenceException. A non-null value of the wrong type fails
			// the cast instead.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Common.GameTime obj = (Game.Common.GameTime)o;
			System.DateTime ret = obj.clientTime;
			LuaInterface.ToLua.PushValue(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			// A null o gets the nil-index message; otherwise, for example after a failed cast, the
			// exception's own message is reported.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index clientTime on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_instance(System.IntPtr L)
	{
		try
		{
			// No stack slot is read, so this works as a static field and pushes whatever
			// GameTime.instance holds at that moment.
			LuaInterface.ToLua.PushObject(L, Game.Common.GameTime.instance);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_serverTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Common.GameTime obj = (Game.Common.GameTime)o;
			int ret = obj.serverTime;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index serverTime on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_clientTick(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Common.GameTime obj = (Game.Common.GameTime)o;
			float ret = obj.clientTick;
			// The float is widened to a double for the Lua number.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index clientTick on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_clientTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Common.GameTime obj = (Game.Common.GameTime)o;
			// Unlike self at index 1, the new value is type-checked through CheckObject before
			// being unboxed to DateTime.
			System.DateTime arg0 = (System.DateTime)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.DateTime));
			obj.clientTime = arg0;
			// Setters return 0 because they push nothing back to Lua.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index clientTime on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_serverTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Common.GameTime obj = (Game.Common.GameTime)o;
			// The assigned value is truncated to int the same way as the method arguments.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.serverTime = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index serverTime on a nil value" : e.Message);
		}
	}
}
