/*
 * Binds rpc.Rpc into a ToLua state so Lua scripts can construct it and read its fields. Register
 * opens the class, maps New to a no-argument constructor and __tostring to the ToLua helper, and
 * ties each field to a static callback. index and uid have getters and setters, while the six
 * typed lists have getters only. Every callback catches exceptions and passes them to
 * toluaL_exception, so a C# error surfaces as a Lua error.
 */
using System;
using LuaInterface;

public class rpc_RpcWrap
{
	/// <summary>
	/// A null setter in RegVar leaves that field readable but not assignable from Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(global::rpc.Rpc), typeof(System.Object), null);
		L.RegFunction("New", new LuaCSFunction(_Createrpc_Rpc));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("index", new LuaCSFunction(get_index), new LuaCSFunction(set_index));
		L.RegVar("uid", new LuaCSFunction(get_uid), new LuaCSFunction(set_uid));
		L.RegVar("uint32", new LuaCSFunction(get_uint32), null);
		L.RegVar("sint32", new LuaCSFunction(get_sint32), null);
		L.RegVar("uint64", new LuaCSFunction(get_uint64), null);
		L.RegVar("sint64", new LuaCSFunction(get_sint64), null);
		L.RegVar("double", new LuaCSFunction(get_double), null);
		L.RegVar("string", new LuaCSFunction(get_string), null);
		L.EndClass();
	}
	
	/// <summary>
	/// lua_gettop gives the argument count; only a call with zero arguments builds an Rpc and
	/// pushes it as one result, so a call such as New(5) raises a Lua error through luaL_throw.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _Createrpc_Rpc(IntPtr L)
	{
		try 
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				global::rpc.Rpc obj = new global::rpc.Rpc();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: rpc.Rpc.New");
		}
		catch(Exception e) 
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// A nil slot 1 leaves o null, so the failing field access reports the nil-value message; a
	/// value that is not an Rpc fails the cast and reports e.Message instead.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_index(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::rpc.Rpc obj = (global::rpc.Rpc)o;
			int ret = (int)obj.index;
			LuaDLL.lua_pushinteger(L, (int)ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index index on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Uses the ToLua.Push overload for byte arrays, matching set_uid, which reads the value with
	/// CheckByteBuffer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::rpc.Rpc obj = (global::rpc.Rpc)o;
			byte[] ret = obj.uid;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uid on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// The six list getters share one shape: the list is pushed with PushObject and one result is
	/// returned.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uint32(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::rpc.Rpc obj = (global::rpc.Rpc)o;
			System.Collections.Generic.List<global::rpc.Rpc.UInt32> ret = obj.uint32;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uint32 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_sint32(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::rpc.Rpc obj = (global::rpc.Rpc)o;
			System.Collections.Generic.List<global::rpc.Rpc.SInt32> ret = obj.sint32;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sint32 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uint64(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::rpc.Rpc obj = (global::rpc.Rpc)o;
			System.Collections.Generic.List<global::rpc.Rpc.UInt64> ret = obj.uint64;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uint64 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_sint64(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::rpc.Rpc obj = (global::rpc.Rpc)o;
			System.Collections.Generic.List<global::rpc.Rpc.SInt64> ret = obj.sint64;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sint64 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_double(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::rpc.Rpc obj = (global::rpc.Rpc)o;
			System.Collections.Generic.List<global::rpc.Rpc.Double> ret = obj.@double;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index @double on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_string(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::rpc.Rpc obj = (global::rpc.Rpc)o;
			System.Collections.Generic.List<global::rpc.Rpc.String> ret = obj.@string;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index @string on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// luaL_checknumber raises a Lua error unless slot 2 is a number, and the int cast drops any
	/// fraction, e.g. 3.9 stores 3 and -3.9 stores -3; a setter returns 0 results.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_index(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::rpc.Rpc obj = (global::rpc.Rpc)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.index = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index index on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// CheckByteBuffer reads slot 2 as a byte array and raises a Lua error if it cannot.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::rpc.Rpc obj = (global::rpc.Rpc)o;
			byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
			obj.uid = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uid on a nil value" : e.Message);
		}
	}
}
