/*
 * Exposes the static methods of TitanRpcUtilforLuaWrap to Lua as a library of the same name, so
 * Lua code can write typed values into an rpc.Rpc object and read them back. Register binds each
 * Lua-visible name to one static callback here and is run while the LuaState is being set up.
 * Every callback checks that exactly two arguments were passed, takes the rpc.Rpc from the first,
 * converts the second to the CLR type the target method expects, calls it and pushes any result
 * back. The push_* callbacks return nothing to Lua, each pop_* returns one value, and a CLR
 * exception raised on the way becomes a Lua error.
 */
using System;
using LuaInterface;

/// <summary>
/// Stateless: each callback works only on the Lua stack and on the objects it is given.
/// </summary>
public class TitanRpcUtilforLuaWrapWrap
{
	/// <summary>
	/// BeginStaticLibs opens the library table and EndStaticLibs closes it, so every RegFunction
	/// must sit between the two. The string on each line is the name Lua code calls, and it is
	/// independent of the C# method name, so changing the string alone changes what Lua scripts
	/// must call.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("TitanRpcUtilforLuaWrap");
		// The seven push_luaTable_* entries take a plain Lua table as the value source, unlike the
		// *_array entries below, which need a CLR List object instead.
		L.RegFunction("push_luaTable_sint32", push_luaTable_sint32);
		L.RegFunction("push_luaTable_uint32", push_luaTable_uint32);
		L.RegFunction("push_luaTable_sint64", push_luaTable_sint64);
		L.RegFunction("push_luaTable_uint64", push_luaTable_uint64);
		L.RegFunction("push_luaTable_double", push_luaTable_double);
		L.RegFunction("push_luaTable_bytes", push_luaTable_bytes);
		L.RegFunction("push_luaTable_string", push_luaTable_string);
		// From here the entries come in groups of four per type (uint32, sint32, uint64, sint64,
		// double, bytes, string): push one value, push a CLR list, pop one value, pop a CLR list.
		L.RegFunction("push_uint32", push_uint32);
		L.RegFunction("push_uint32_array", push_uint32_array);
		L.RegFunction("pop_uint32", pop_uint32);
		L.RegFunction("pop_uint32_array", pop_uint32_array);
		L.RegFunction("push_sint32", push_sint32);
		L.RegFunction("push_sint32_array", push_sint32_array);
		L.RegFunction("pop_sint32", pop_sint32);
		L.RegFunction("pop_sint32_array", pop_sint32_array);
		L.RegFunction("push_uint64", push_uint64);
		L.RegFunction("push_uint64_array", push_uint64_array);
		L.RegFunction("pop_uint64", pop_uint64);
		L.RegFunction("pop_uint64_array", pop_uint64_array);
		L.RegFunction("push_sint64", push_sint64);
		L.RegFunction("push_sint64_array", push_sint64_array);
		L.RegFunction("pop_sint64", pop_sint64);
		L.RegFunction("pop_sint64_array", pop_sint64_array);
		L.RegFunction("push_double", push_double);
		L.RegFunction("push_double_array", push_double_array);
		L.RegFunction("pop_double", pop_double);
		L.RegFunction("pop_double_array", pop_double_array);
		L.RegFunction("push_bytes", push_bytes);
		L.RegFunction("push_bytes_array", push_bytes_array);
		L.RegFunction("pop_bytes", pop_bytes);
		L.RegFunction("pop_bytes_array", pop_bytes_array);
		L.RegFunction("push_string", push_string);
		L.RegFunction("push_string_array", push_string_array);
		L.RegFunction("pop_string", pop_string);
		L.RegFunction("pop_string_array", pop_string_array);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute marks the static method as a native-callable Lua function, which AOT platforms
	/// such as IL2CPP need in order to produce a native entry point for the delegate.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_luaTable_sint32(IntPtr L)
	{
		// Argument checks and the call share one try block, so a failure at any step is caught and
		// handed to toluaL_exception as a Lua error instead of escaping across the native Lua
		// boundary.
		try
		{
			// Arity is checked first, so a wrong argument count raises a Lua error before the rpc
			// or the table is read.
			ToLua.CheckArgsCount(L, 2);
			// CheckObject validates argument 1 against rpc.Rpc before the cast; the same
			// first-argument check opens every callback in this file.
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
			TitanRpcUtilforLuaWrap.push_luaTable_sint32(arg0,arg1);
			// A Lua C function returns how many results it left on the stack; push_* callbacks
			// leave none, hence 0.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_luaTable_uint32(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
			TitanRpcUtilforLuaWrap.push_luaTable_uint32(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_luaTable_sint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
			TitanRpcUtilforLuaWrap.push_luaTable_sint64(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_luaTable_uint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
			TitanRpcUtilforLuaWrap.push_luaTable_uint64(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_luaTable_double(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
			TitanRpcUtilforLuaWrap.push_luaTable_double(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_luaTable_bytes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
			TitanRpcUtilforLuaWrap.push_luaTable_bytes(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_luaTable_string(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
			TitanRpcUtilforLuaWrap.push_luaTable_string(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_uint32(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// luaL_checknumber yields a Lua number (a double), which is cast to uint; a fractional
			// value truncates toward zero, so 7.9 arrives as 7.
			uint arg1 = (uint)LuaDLL.luaL_checknumber(L, 2);
			TitanRpcUtilforLuaWrap.push_uint32(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_uint32_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// Argument 2 must be a CLR List<uint> object already held by Lua, such as one returned
			// by pop_uint32_array; a plain Lua table does not pass this type check, and
			// push_luaTable_uint32 is the entry for tables.
			System.Collections.Generic.List<uint> arg1 = (System.Collections.Generic.List<uint>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<uint>));
			TitanRpcUtilforLuaWrap.push_uint32_array(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_uint32(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// The second argument of every pop_* is read as an int whatever type is being popped,
			// and is passed on unchanged apart from truncation of any fraction.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			uint o = TitanRpcUtilforLuaWrap.pop_uint32(arg0,arg1);
			// The uint result goes back as a Lua number; every value up to 4294967295 is exactly
			// representable in a double, so nothing is lost.
			LuaDLL.lua_pushnumber(L, o);
			// One result was pushed, so 1 is returned.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_uint32_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Collections.Generic.List<uint> o = TitanRpcUtilforLuaWrap.pop_uint32_array(arg0,arg1);
			// PushObject hands the List<uint> to Lua as a CLR object reference rather than
			// converting it into a Lua table, so it can be passed straight back to
			// push_uint32_array.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_sint32(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// Same truncating double-to-int conversion as push_uint32, so -2.5 arrives as -2.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			TitanRpcUtilforLuaWrap.push_sint32(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_sint32_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			System.Collections.Generic.List<int> arg1 = (System.Collections.Generic.List<int>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			TitanRpcUtilforLuaWrap.push_sint32_array(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_sint32(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int o = TitanRpcUtilforLuaWrap.pop_sint32(arg0,arg1);
			// The int result is pushed with lua_pushinteger, whereas pop_uint32 pushes its uint as
			// a number.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_sint32_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Collections.Generic.List<int> o = TitanRpcUtilforLuaWrap.pop_sint32_array(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_uint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// tolua_checkuint64 reads the value through tolua's 64-bit support rather than
			// luaL_checknumber, because a double cannot hold every 64-bit integer: 2^53 + 1 would
			// round to 2^53.
			ulong arg1 = LuaDLL.tolua_checkuint64(L, 2);
			TitanRpcUtilforLuaWrap.push_uint64(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_uint64_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			System.Collections.Generic.List<ulong> arg1 = (System.Collections.Generic.List<ulong>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<ulong>));
			TitanRpcUtilforLuaWrap.push_uint64_array(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_uint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			ulong o = TitanRpcUtilforLuaWrap.pop_uint64(arg0,arg1);
			// tolua_pushuint64 returns the value as a tolua 64-bit value, so a result such as 2^64
			// - 1 keeps every digit; pushed as a double it would round up to 2^64.
			LuaDLL.tolua_pushuint64(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_uint64_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			// The List<ulong> is returned as a CLR object, so its elements are not converted to
			// Lua numbers by this call.
			System.Collections.Generic.List<ulong> o = TitanRpcUtilforLuaWrap.pop_uint64_array(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_sint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// Signed counterpart of push_uint64: tolua_checkint64 keeps the full long range,
			// including values below -2^53 that a double would round.
			long arg1 = LuaDLL.tolua_checkint64(L, 2);
			TitanRpcUtilforLuaWrap.push_sint64(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_sint64_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			System.Collections.Generic.List<long> arg1 = (System.Collections.Generic.List<long>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<long>));
			TitanRpcUtilforLuaWrap.push_sint64_array(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_sint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			long o = TitanRpcUtilforLuaWrap.pop_sint64(arg0,arg1);
			// Pushed as a tolua 64-bit value for the same precision reason as pop_uint64.
			LuaDLL.tolua_pushint64(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_sint64_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// As in every pop_*, the int argument is forwarded unchanged and only the result type
			// differs.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Collections.Generic.List<long> o = TitanRpcUtilforLuaWrap.pop_sint64_array(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_double(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// A Lua number is already a double, so the value reaches push_double without the
			// truncation the integer pushes apply.
			double arg1 = (double)LuaDLL.luaL_checknumber(L, 2);
			TitanRpcUtilforLuaWrap.push_double(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_double_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			System.Collections.Generic.List<double> arg1 = (System.Collections.Generic.List<double>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<double>));
			TitanRpcUtilforLuaWrap.push_double_array(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_double(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			double o = TitanRpcUtilforLuaWrap.pop_double(arg0,arg1);
			// The double result maps directly onto a Lua number with no conversion loss.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_double_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Collections.Generic.List<double> o = TitanRpcUtilforLuaWrap.pop_double_array(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_bytes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// CheckByteBuffer reads argument 2 as raw bytes, unlike push_string, which takes its
			// argument as text through CheckString.
			byte[] arg1 = ToLua.CheckByteBuffer(L, 2);
			TitanRpcUtilforLuaWrap.push_bytes(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_bytes_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// Needs a CLR List<byte[]> object from the Lua side, as returned by pop_bytes_array,
			// not a Lua table of strings.
			System.Collections.Generic.List<byte[]> arg1 = (System.Collections.Generic.List<byte[]>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<byte[]>));
			TitanRpcUtilforLuaWrap.push_bytes_array(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_bytes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			byte[] o = TitanRpcUtilforLuaWrap.pop_bytes(arg0,arg1);
			// The byte[] goes back through the byte[] overload of ToLua.Push, not the
			// lua_pushstring path that pop_string uses.
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_bytes_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			// The list of byte arrays is returned as one CLR object reference, not as a Lua table.
			System.Collections.Generic.List<byte[]> o = TitanRpcUtilforLuaWrap.pop_bytes_array(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_string(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// CheckString reads argument 2 as a CLR string; push_bytes is the entry for binary
			// data.
			string arg1 = ToLua.CheckString(L, 2);
			TitanRpcUtilforLuaWrap.push_string(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int push_string_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			// Needs a CLR List<string> object, matching what pop_string_array returns.
			System.Collections.Generic.List<string> arg1 = (System.Collections.Generic.List<string>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<string>));
			TitanRpcUtilforLuaWrap.push_string_array(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_string(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			string o = TitanRpcUtilforLuaWrap.pop_string(arg0,arg1);
			// The popped CLR string is returned to Lua as a Lua string.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int pop_string_array(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Collections.Generic.List<string> o = TitanRpcUtilforLuaWrap.pop_string_array(arg0,arg1);
			// Like the other *_array pops, the List<string> reaches Lua as a CLR object reference.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}
