/*
 * Registers HLuaBehaviour as a Lua class derived from MonoBehaviour. It has two calls that forward
 * variable argument lists and two read-only properties. Every callback reads its arguments off the
 * Lua stack and pushes one result. Bad input and thrown exceptions are reported back to the script
 * as Lua errors.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of the HLuaBehaviour members the scripts call: Create binds a Lua table to a GameObject.
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class HLuaBehaviourWrap
{
	public static void Register(LuaState L)
	{
		// Registering the base type lets Lua reach the MonoBehaviour members of an HLuaBehaviour
		// through inheritance.
		L.BeginClass(typeof(HLuaBehaviour), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Create", Create);
		L.RegFunction("CallMethod", CallMethod);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("TableName", get_TableName, null);
		L.RegVar("FEntityTable", get_FEntityTable, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		try
		{
			// The count gathers the trailing arguments: with 5 values on the stack, positions 3 to
			// 5 become a 3-element array.
			int count = LuaDLL.lua_gettop(L);
			// (GameObject, table name, options and constructor args...)
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			string arg1 = ToLua.CheckString(L, 2);
			// With only the GameObject and the name passed, count - 2 is 0 and the array is empty.
			object[] arg2 = ToLua.ToParamsObject(L, 3, count - 2);
			HLuaBehaviour o = HLuaBehaviour.Create(arg0, arg1, arg2);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CallMethod(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// The receiver is at index 1, so the method name and its arguments start one slot
			// later.
			HLuaBehaviour obj = (HLuaBehaviour)ToLua.CheckObject(L, 1, typeof(HLuaBehaviour));
			string arg0 = ToLua.CheckString(L, 2);
			object[] arg1 = ToLua.ToParamsObject(L, 3, count - 2);
			object[] o = obj.CallMethod(arg0, arg1);
			// The result array is pushed as a single value, so the callback returns 1.
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TableName(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check. A nil receiver gives null, and reading TableName then
			// throws inside the try.
			o = ToLua.ToObject(L, 1);
			HLuaBehaviour obj = (HLuaBehaviour)o;
			LuaDLL.lua_pushstring(L, obj.TableName);
			return 1;
		}
		catch(Exception e)
		{
			// A null receiver gets a nil-index message; any other failure passes the exception's
			// own message on.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TableName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FEntityTable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			HLuaBehaviour obj = (HLuaBehaviour)o;
			// The table is pushed as whatever value ToLua.Push produces for its type, still as one
			// result.
			ToLua.Push(L, obj.FEntityTable);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FEntityTable on a nil value" : e.Message);
		}
	}
}
