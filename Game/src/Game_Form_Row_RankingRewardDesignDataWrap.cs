/*
 * Exposes the row type RankingRewardDesignData to Lua through the ToLua runtime. Register declares
 * the class under its DesignData base and binds a parameterless constructor, a string conversion
 * and six fields, each to a getter and setter callback. Every callback reads the target object
 * from Lua stack slot 1 and, for setters, the new value from slot 2. Each callback returns how
 * many values it pushed back to Lua. Any managed exception is turned into a Lua error instead of
 * crossing the native boundary.
 */
using System;
using Game.Form.Row;
using LuaInterface;

public class Game_Form_Row_RankingRewardDesignDataWrap
{
	/// <summary>
	/// Called once against a LuaState to publish the binding; the field names given here are the
	/// keys Lua scripts index on instances.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing the DesignData type as the base lets Lua look up members not registered here on
		// the base class binding; every RegFunction and RegVar call must come between this call
		// and EndClass.
		L.BeginClass(typeof(Game.Form.Row.RankingRewardDesignData), typeof(Game.Core.Form.Row.DesignData), null);
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Form_Row_RankingRewardDesignData));
		// Reuses the shared ToLua string conversion, so tostring on an instance in Lua goes
		// through the managed object's ToString.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("group_id", new LuaCSFunction(get_group_id), new LuaCSFunction(set_group_id));
		L.RegVar("ranks", new LuaCSFunction(get_ranks), new LuaCSFunction(set_ranks));
		L.RegVar("item_id1", new LuaCSFunction(get_item_id1), new LuaCSFunction(set_item_id1));
		L.RegVar("item_amount1", new LuaCSFunction(get_item_amount1), new LuaCSFunction(set_item_amount1));
		L.RegVar("item_id2", new LuaCSFunction(get_item_id2), new LuaCSFunction(set_item_id2));
		L.RegVar("item_amount2", new LuaCSFunction(get_item_amount2), new LuaCSFunction(set_item_amount2));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Form_Row_RankingRewardDesignData(IntPtr L)
	{
		try
		{
			// The number of values on the Lua stack is the argument count, since the constructor
			// is invoked without a self object.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Form.Row.RankingRewardDesignData obj = new Game.Form.Row.RankingRewardDesignData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any call to New with one or more arguments is rejected with a Lua error rather
				// than ignored.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Form.Row.RankingRewardDesignData.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_group_id(IntPtr L)
	{
		object obj = null;

		try
		{
			// Slot 1 holds the instance for both dot and colon style access from Lua.
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			int ret = self.group_id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// When slot 1 gave no object, the cast yields null and reading the field fails; that
			// case reports indexing a nil value instead of the raw exception text.
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index group_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ranks(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			string ret = self.ranks;
			// Unlike the other fields, ranks is a string and is pushed as a Lua string.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index ranks on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_item_id1(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			int ret = self.item_id1;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index item_id1 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_item_amount1(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			int ret = self.item_amount1;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index item_amount1 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_item_id2(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			int ret = self.item_id2;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index item_id2 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_item_amount2(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			int ret = self.item_amount2;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index item_amount2 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_group_id(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			// The Lua number is truncated toward zero when cast, so assigning 3.7 stores 3 and
			// -2.5 stores -2. A non-number in slot 2 raises a Lua error from luaL_checknumber.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.group_id = arg0;
			// Setters push nothing, so they report zero results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index group_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ranks(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			// Slot 2 is read through ToLua.CheckString, which raises a Lua error when the value
			// there is not accepted as a string.
			string arg0 = ToLua.CheckString(L, 2);
			self.ranks = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index ranks on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_item_id1(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.item_id1 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index item_id1 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_item_amount1(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.item_amount1 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index item_amount1 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_item_id2(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.item_id2 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index item_id2 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_item_amount2(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Form.Row.RankingRewardDesignData self = (Game.Form.Row.RankingRewardDesignData)obj;
			// Same truncating conversion as the other integer setters, so fractional amounts are
			// cut down to whole numbers before being stored.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.item_amount2 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// Errors in setters use the same nil-versus-message rule as the getters, so a nil
			// target and a bad value produce different messages.
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index item_amount2 on a nil value" : e.Message);
		}
	}
}
