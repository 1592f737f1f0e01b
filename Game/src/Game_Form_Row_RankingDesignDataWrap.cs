/// <summary>
/// Exposes RankingDesignData to Lua scripts. Register builds a Lua class with a constructor, a
/// tostring metamethod and a getter/setter pair for nine fields, each pointing at one of the static
/// callbacks below. Every callback receives the raw Lua state and reads its arguments from the Lua
/// stack. It then reads or writes one field of the object in stack slot 1 and returns how many
/// values it pushed back. Exceptions are caught inside each callback and turned into Lua errors by
/// toluaL_exception, so they do not cross the native boundary. Register must run on a state before
/// any script uses the class.
/// </summary>
public class Game_Form_Row_RankingDesignDataWrap
{
	/// <summary>
	/// The body is empty; every other member is static, so an instance of this wrapper holds no
	/// state.
	/// </summary>
	public Game_Form_Row_RankingDesignDataWrap()
	{
	}
	/// <summary>
	/// Each RegVar name is the key Lua code indexes: reading it calls the first callback and
	/// assigning to it calls the second.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing DesignData as the base type links this class to the base registration, so
		// members not listed here can be resolved there.
		L.BeginClass(typeof(Game.Form.Row.RankingDesignData), typeof(Game.Core.Form.Row.DesignData), null);
		// Lua creates a row by calling RankingDesignData.New() with no arguments, which lands in
		// the constructor callback.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_Form_Row_RankingDesignData));
		// The shared ToLua helper backs tostring(row), so no per-type callback is needed for it.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("is_active", new LuaInterface.LuaCSFunction(get_is_active), new LuaInterface.LuaCSFunction(set_is_active));
		L.RegVar("name", new LuaInterface.LuaCSFunction(get_name), new LuaInterface.LuaCSFunction(set_name));
		L.RegVar("type", new LuaInterface.LuaCSFunction(get_type), new LuaInterface.LuaCSFunction(set_type));
		L.RegVar("mode", new LuaInterface.LuaCSFunction(get_mode), new LuaInterface.LuaCSFunction(set_mode));
		L.RegVar("time_type", new LuaInterface.LuaCSFunction(get_time_type), new LuaInterface.LuaCSFunction(set_time_type));
		L.RegVar("start_time", new LuaInterface.LuaCSFunction(get_start_time), new LuaInterface.LuaCSFunction(set_start_time));
		L.RegVar("end_time", new LuaInterface.LuaCSFunction(get_end_time), new LuaInterface.LuaCSFunction(set_end_time));
		L.RegVar("time_param", new LuaInterface.LuaCSFunction(get_time_param), new LuaInterface.LuaCSFunction(set_time_param));
		L.RegVar("reward_group_id", new LuaInterface.LuaCSFunction(get_reward_group_id), new LuaInterface.LuaCSFunction(set_reward_group_id));
		// Closes the class opened by BeginClass; the two calls must stay paired around the
		// registrations.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native callback, so ahead-of-time compiled builds can
	/// hand it to Lua as a function pointer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Form_Row_RankingDesignData(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments on the stack; New() with no arguments gives
			// 0.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 0)
			{
				Game.Form.Row.RankingDesignData obj = new Game.Form.Row.RankingDesignData();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			// Any other argument count raises a Lua error with this message instead of building an
			// object. For example, New(5) gives a count of 1.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Form.Row.RankingDesignData.New");
		}
		catch (System.Exception e)
		{
			// An exception thrown while constructing the row is converted into a Lua error.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_is_active(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell whether slot 1 produced no object.
		object o = null;
		
		try
		{
			// Slot 1 holds the row for a field read such as row.is_active.
			o = LuaInterface.ToLua.ToObject(L, 1);
			// If slot 1 holds some other type, this cast throws and e.Message is reported. A null
			// o passes the cast, and the next line throws instead.
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			int ret = obj.is_active;
			// Returning 1 tells Lua that the single pushed integer is the result.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// When o is null, the exception text is replaced by a nil-index message that names the
			// field.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index is_active on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_name(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			string ret = obj.name;
			// String fields go out with lua_pushstring, while the int fields use lua_pushinteger.
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index name on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_type(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// Same pattern as is_active: the int field is pushed as a Lua integer.
			int ret = obj.type;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index type on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mode(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// The mode value passes to Lua as a plain integer.
			int ret = obj.mode;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index mode on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_time_type(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			int ret = obj.time_type;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index time_type on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_start_time(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// start_time is stored as a string, so no date parsing happens on the way to Lua.
			string ret = obj.start_time;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index start_time on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_end_time(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// end_time is handled the same way as start_time, as text.
			string ret = obj.end_time;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index end_time on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_time_param(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// time_param is pushed as an integer like the other int fields.
			int ret = obj.time_param;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index time_param on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_reward_group_id(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// reward_group_id is returned as a plain integer.
			int ret = obj.reward_group_id;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index reward_group_id on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_is_active(System.IntPtr L)
	{
		// Setters use slot 1 for the row and slot 2 for the new value, as in row.is_active = 1.
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// luaL_checknumber raises a Lua error if slot 2 is not a number. The double it returns
			// is then truncated toward zero, so 2.7 stores 2 and -2.7 stores -2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.is_active = arg0;
			// Returning 0 means an assignment pushes no results.
			return 0;
		}
		catch (System.Exception e)
		{
			// The nil-object message matches the getter, so reads and writes through a nil row
			// report the same text.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index is_active on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_name(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// CheckString reads slot 2 as the new text for name.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.name = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index name on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_type(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// As with is_active, a fractional value is truncated; 1.5 becomes 1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.type = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index type on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mode(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// mode gets the same number check and truncation before it is stored.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.mode = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index mode on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_time_type(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// time_type is converted the same way, so 4.0 and 4.9 both store 4.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.time_type = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index time_type on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_start_time(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// start_time takes the text as given; its format is not checked here.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.start_time = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index start_time on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_end_time(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// end_time, like start_time, is stored without any check against start_time.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.end_time = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index end_time on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_time_param(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// time_param is truncated to an int like the other numeric setters.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.time_param = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index time_param on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_reward_group_id(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Form.Row.RankingDesignData obj = (Game.Form.Row.RankingDesignData)o;
			// reward_group_id also truncates, so assigning 10.99 stores 10.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.reward_group_id = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			// Errors in the last setter are mapped the same way as in every other callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index reward_group_id on a nil value" : e.Message);
		}
	}
}
