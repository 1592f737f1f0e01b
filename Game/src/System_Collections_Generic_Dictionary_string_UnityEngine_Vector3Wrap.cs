/*
 * Exposes a Dictionary<string, Vector3> to Lua as "Dictionary_string_UnityEngine_Vector3" with the
 * same small surface: write by key, key lookup, clear, string conversion and a read-only Count.
 * Callbacks take their arguments from the Lua stack by position, call the dictionary and return
 * the number of values pushed. Any exception is caught and raised as a Lua error.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of the System.Collections.Generic.Dictionary<string, UnityEngine.Vector3> members the scripts call (a slot panel hands it to its Lua disk to fill).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class System_Collections_Generic_Dictionary_string_UnityEngine_Vector3Wrap
{
	public static void Register(LuaState L)
	{
		// There is no item getter, so Lua scripts can store and test positions but not read one
		// back.
		L.BeginClass(typeof(System.Collections.Generic.Dictionary<string, UnityEngine.Vector3>), typeof(System.Object), "Dictionary_string_UnityEngine_Vector3");
		L.RegFunction("set_Item", set_Item);
		L.RegFunction("ContainsKey", ContainsKey);
		L.RegFunction("Clear", Clear);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Count", get_Count, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Item(IntPtr L)
	{
		try
		{
			// Three arguments: the dictionary, the string key and the position.
			ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.Dictionary<string, UnityEngine.Vector3> obj = (System.Collections.Generic.Dictionary<string, UnityEngine.Vector3>)ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<string, UnityEngine.Vector3>));
			string arg0 = ToLua.CheckString(L, 2);
			// The position is unboxed into a Vector3 and stored by value, so later changes on the
			// Lua side do not reach the dictionary.
			UnityEngine.Vector3 arg1 = (UnityEngine.Vector3)ToLua.CheckObject(L, 3, typeof(UnityEngine.Vector3));
			// An existing key is overwritten rather than rejected.
			obj[arg0] = arg1;
			return 0;
		}
		catch(Exception e)
		{
			// Turns any failure, such as a wrong argument type, into a Lua error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ContainsKey(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.Dictionary<string, UnityEngine.Vector3> obj = (System.Collections.Generic.Dictionary<string, UnityEngine.Vector3>)ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<string, UnityEngine.Vector3>));
			string arg0 = ToLua.CheckString(L, 2);
			// Pushes a single boolean, matching the return count of 1.
			bool o = obj.ContainsKey(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Collections.Generic.Dictionary<string, UnityEngine.Vector3> obj = (System.Collections.Generic.Dictionary<string, UnityEngine.Vector3>)ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<string, UnityEngine.Vector3>));
			obj.Clear();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Count(IntPtr L)
	{
		// Kept outside the try so the catch can report a nil receiver with its own message.
		object o = null;

		try
		{
			// No type check is made here; a nil receiver fails on Count and is reported as
			// indexing nil.
			o = ToLua.ToObject(L, 1);
			System.Collections.Generic.Dictionary<string, UnityEngine.Vector3> obj = (System.Collections.Generic.Dictionary<string, UnityEngine.Vector3>)o;
			LuaDLL.lua_pushinteger(L, obj.Count);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Count on a nil value" : e.Message);
		}
	}
}
