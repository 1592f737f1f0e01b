/// <summary>
/// Exposes RoleData to Lua through ToLua. Register opens a class table for RoleData and binds four
/// instance methods, a constructor under New, a string conversion, and seven fields; Event is
/// read-only and the rest are read-write. Each callback reads its arguments from the Lua stack of
/// the given state, calls the matching RoleData member, pushes any result and returns how many
/// values it pushed. Every callback catches exceptions and hands them to toluaL_exception, so they
/// become Lua errors. BeginClass and EndClass bracket the registrations, so all RegFunction and
/// RegVar calls must sit between them.
/// </summary>
public class Game_Project_Player_RoleDataWrap
{
    public static void Register(LuaInterface.LuaState L)
	{
		// The base type given for the class is object.
		L.BeginClass(typeof(Game.Project.Player.RoleData), typeof(object), null);
		L.RegFunction("GetStampAmount", new LuaInterface.LuaCSFunction(GetStampAmount));
		L.RegFunction("AddStamp", new LuaInterface.LuaCSFunction(AddStamp));
		L.RegFunction("IsStampExist", new LuaInterface.LuaCSFunction(IsStampExist));
		L.RegFunction("IsDownloadAllRemindShow", new LuaInterface.LuaCSFunction(IsDownloadAllRemindShow));
		// Lua scripts build instances with RoleData.New(), which reaches the constructor callback
		// below.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_Project_Player_RoleData));
		// Routing __tostring through op_ToString lets Lua's tostring() on a RoleData go through
		// ToLua's conversion.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Only a getter is registered for Event, so Lua can read the dispatcher but has no setter
		// to replace it.
		L.RegVar("Event", new LuaInterface.LuaCSFunction(get_Event), null);
		L.RegVar("CharNo", new LuaInterface.LuaCSFunction(get_CharNo), new LuaInterface.LuaCSFunction(set_CharNo));
		L.RegVar("ClothNo", new LuaInterface.LuaCSFunction(get_ClothNo), new LuaInterface.LuaCSFunction(set_ClothNo));
		L.RegVar("GetDownloadReward", new LuaInterface.LuaCSFunction(get_GetDownloadReward), new LuaInterface.LuaCSFunction(set_GetDownloadReward));
		L.RegVar("RoleLists", new LuaInterface.LuaCSFunction(get_RoleLists), new LuaInterface.LuaCSFunction(set_RoleLists));
		L.RegVar("RoleStampDic", new LuaInterface.LuaCSFunction(get_RoleStampDic), new LuaInterface.LuaCSFunction(set_RoleStampDic));
		L.RegVar("ClothesNewList", new LuaInterface.LuaCSFunction(get_ClothesNewList), new LuaInterface.LuaCSFunction(set_ClothesNewList));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a callback invoked from native Lua code, which
	/// ahead-of-time compiled builds need for native-to-managed calls.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Player_RoleData(System.IntPtr L)
	{
		try
		{
			// The stack holds only the call's arguments, so RoleData.New() gives a count of 0.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.RoleData obj = new Game.Project.Player.RoleData();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument is rejected: RoleData.New(1) gives a count of 1 and raises this Lua
				// error instead of building an object.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.RoleData.New");
			}
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, null); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetStampAmount(System.IntPtr L)
	{
		try
		{
			// The count includes self, so obj:GetStampAmount(id) puts two values on the stack, and
			// any other count fails here.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject verifies that index 1 holds a RoleData before the cast, so a wrong self
			// fails with a typed error.
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.RoleData));
			// luaL_checknumber returns a double, and the C# cast truncates toward zero, so 3.7
			// arrives as 3 and -2.5 as -2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int o = obj.GetStampAmount(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			// Returning 1 tells Lua that one value, the integer just pushed, is the call's result.
			return 1;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, null); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddStamp(System.IntPtr L)
	{
		try
		{
			// Three stack slots: self at index 1 and the two numbers at indexes 2 and 3.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.RoleData));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.AddStamp(arg0, arg1);
			// Nothing is pushed, so the Lua call returns no values.
			return 0;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, null); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsStampExist(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.RoleData));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool o = obj.IsStampExist(arg0);
			// The C# bool goes to Lua as a native boolean, so scripts can test it directly in if
			// statements.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, null); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsDownloadAllRemindShow(System.IntPtr L)
	{
		try
		{
			// Only self is expected, so obj:IsDownloadAllRemindShow() passes the count check and
			// any extra argument fails it.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.RoleData));
			bool o = obj.IsDownloadAllRemindShow();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, null); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Event(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil self from other failures. If
		// ToObject yields null, the member access throws, and the catch reports an index-on-nil
		// message; otherwise it forwards the exception's own message.
		object o = null;

		try
		{
			// Getters use ToObject rather than CheckObject, so no type check runs here; a
			// non-RoleData self fails at the cast and is reported through e.Message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			Game.Core.Event.EventDispatcher<Game.Project.Player.RoleEvent> ret = obj.Event;
			// The dispatcher goes to Lua as an object, so scripts can call its members through
			// whatever bindings its type has.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CharNo(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			int ret = obj.CharNo;
			// The int property goes to Lua as an integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CharNo on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ClothNo(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			int ret = obj.ClothNo;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ClothNo on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_GetDownloadReward(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			int ret = obj.GetDownloadReward;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetDownloadReward on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_RoleLists(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			System.Collections.Generic.List<Game.Project.Player.RoleListDatas> ret = obj.RoleLists;
			// The list object itself is pushed, not converted into a Lua table.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleLists on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_RoleStampDic(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			System.Collections.Generic.Dictionary<int, Game.Project.Player.RoleStampData> ret = obj.RoleStampDic;
			// As with RoleLists, the dictionary goes to Lua as an object; its int keys and
			// RoleStampData values are not converted into a table.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleStampDic on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ClothesNewList(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			System.Collections.Generic.List<string> ret = obj.ClothesNewList;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ClothesNewList on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_CharNo(System.IntPtr L)
	{
		object o = null;

		try
		{
			// For a Lua assignment such as obj.CharNo = 5, self arrives at index 1 and the new
			// value 5 at index 2.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			// A non-numeric value fails in luaL_checknumber, and fractional values truncate:
			// assigning 2.9 stores 2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.CharNo = arg0;
			return 0;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CharNo on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ClothNo(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Same path as set_CharNo: obj.ClothNo = 7 stores 7 after the number is checked and
			// cast to int.
			obj.ClothNo = arg0;
			return 0;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ClothNo on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_GetDownloadReward(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The property is assigned like any int field, so reading it back from Lua returns the
			// truncated value.
			obj.GetDownloadReward = arg0;
			return 0;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetDownloadReward on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_RoleLists(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			// CheckObject checks the value at index 2 against the exact generic list type before
			// the cast.
			System.Collections.Generic.List<Game.Project.Player.RoleListDatas> arg0 = (System.Collections.Generic.List<Game.Project.Player.RoleListDatas>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Game.Project.Player.RoleListDatas>));
			// The list object received from Lua is assigned directly to the property.
			obj.RoleLists = arg0;
			return 0;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleLists on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_RoleStampDic(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			// The value must be a Dictionary<int, RoleStampData> object, checked by CheckObject
			// before the cast.
			System.Collections.Generic.Dictionary<int, Game.Project.Player.RoleStampData> arg0 = (System.Collections.Generic.Dictionary<int, Game.Project.Player.RoleStampData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, Game.Project.Player.RoleStampData>));
			obj.RoleStampDic = arg0;
			return 0;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RoleStampDic on a nil value" : e.Message); }
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ClothesNewList(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RoleData obj = (Game.Project.Player.RoleData)o;
			// A List<string> object is required at index 2.
			System.Collections.Generic.List<string> arg0 = (System.Collections.Generic.List<string>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<string>));
			// The catch below still reports a nil self separately from a bad value, because o is
			// set before the value is read.
			obj.ClothesNewList = arg0;
			return 0;
		}
		catch (System.Exception e) { return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ClothesNewList on a nil value" : e.Message); }
	}
}
