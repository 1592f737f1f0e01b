/*
 * Exposes RpcUtil's push and pop calls to Lua through one static class. Most methods forward
 * unchanged to the RpcUtil method of the same name. The push_luaTable_* variants first copy a Lua
 * table into a typed List, so Lua code can send arrays without building C# lists. Pop calls take
 * an explicit index, so the receiver's indexes must match the order in which the sender pushed.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SolbeNix;
using TitanUtil;

public static class TitanRpcUtilforLuaWrap
{
	// push LuaTable
	
	private static List<T> _luaTable_to_list<T>( LuaTable tab ) {
		if( tab == null )
			return null;
		using( var aryTab = tab.ToArrayTable() ) {
			
			if( aryTab == null || aryTab.Length <= 0 )
				return null;
			Type type = typeof(T);
			var r = new List<T>();
			foreach( var v in aryTab )
				r.Add( (T)Convert.ChangeType(v, type) );
			return r;
		}
	}
	
	/// <summary>
	/// Empty or nil tables push an empty array (RpcUtil takes a null list as empty), so the pop
	/// indexes that follow in the same rpc keep their positions.
	/// </summary>
	public static void push_luaTable_sint32( rpc.Rpc r, LuaTable tab ) {
		// Every push_luaTable_* variant hands RpcUtil the same null-or-list result from
		// _luaTable_to_list; only the element type differs.
		var list = _luaTable_to_list<int>( tab );
		RpcUtil.push_sint32_array( r, list );
	}
	
	public static void push_luaTable_uint32( rpc.Rpc r, LuaTable tab ) {
		var list = _luaTable_to_list<uint>( tab );
		RpcUtil.push_uint32_array( r, list );
	}
	
	public static void push_luaTable_sint64( rpc.Rpc r, LuaTable tab ) {
		var list = _luaTable_to_list<long>( tab );
		RpcUtil.push_sint64_array( r, list );
	}
	
	public static void push_luaTable_uint64( rpc.Rpc r, LuaTable tab ) {
		var list = _luaTable_to_list<ulong>( tab );
		RpcUtil.push_uint64_array( r, list );
	}
	
	public static void push_luaTable_double( rpc.Rpc r, LuaTable tab ) {
		var list = _luaTable_to_list<double>( tab );
		RpcUtil.push_double_array( r, list );
	}
	
	public static void push_luaTable_bytes( rpc.Rpc r, LuaTable tab ) {
		var list = _luaTable_to_list<byte[]>( tab );
		RpcUtil.push_bytes_array( r, list );
	}
	
	public static void push_luaTable_string( rpc.Rpc r, LuaTable tab ) {
		var list = _luaTable_to_list<string>( tab );
		RpcUtil.push_string_array( r, list );
	}
	
	// push
	
	public static void push_uint32( rpc.Rpc r, uint v ) {
		RpcUtil.push_uint32( r, v );
	}
	
	/// <summary>
	/// Takes a ready C# List, unlike push_luaTable_uint32, which converts a LuaTable first.
	/// </summary>
	public static void push_uint32_array( rpc.Rpc r, List<uint> vs ) {
		RpcUtil.push_uint32_array( r, vs );
	}
	
	/// <summary>
	/// The caller chooses the index; these pop wrappers add no checks of their own.
	/// </summary>
	public static uint pop_uint32( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_uint32( r, idx );
	}
	
	public static List<uint> pop_uint32_array( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_uint32_array( r, idx );
	}
	
	public static void push_sint32( rpc.Rpc r, int v ) {
		RpcUtil.push_sint32( r, v );
	}
	
	public static void push_sint32_array( rpc.Rpc r, List<int> vs ) {
		RpcUtil.push_sint32_array( r, vs );
	}
	
	public static int pop_sint32( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_sint32( r, idx );
	}
	
	public static List<int> pop_sint32_array( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_sint32_array( r, idx );
	}
	
	public static void push_uint64( rpc.Rpc r, ulong v ) {
		RpcUtil.push_uint64( r, v );
	}
	
	public static void push_uint64_array( rpc.Rpc r, List<ulong> vs ) {
		RpcUtil.push_uint64_array( r, vs );
	}
	
	public static ulong pop_uint64( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_uint64( r, idx );
	}
	
	public static List<ulong> pop_uint64_array( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_uint64_array( r, idx );
	}
	
	public static void push_sint64( rpc.Rpc r, long v ) {
		RpcUtil.push_sint64( r, v );
	}
	
	public static void push_sint64_array( rpc.Rpc r, List<long> vs ) {
		RpcUtil.push_sint64_array( r, vs );
	}
	
	public static long pop_sint64( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_sint64( r, idx );
	}
	
	public static List<long> pop_sint64_array( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_sint64_array( r, idx );
	}
	
	public static void push_double( rpc.Rpc r, double v ) {
		RpcUtil.push_double( r, v );
	}
	
	public static void push_double_array( rpc.Rpc r, List<double> vs ) {
		RpcUtil.push_double_array( r, vs );
	}
	
	public static double pop_double( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_double( r, idx );
	}
	
	public static List<double> pop_double_array( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_double_array( r, idx );
	}
	
	public static void push_bytes( rpc.Rpc r, byte[] v ) {
		RpcUtil.push_bytes( r, v );
	}
	
	public static void push_bytes_array( rpc.Rpc r, List<byte[]> vs ) {
		RpcUtil.push_bytes_array( r, vs );
	}
	
	public static byte[] pop_bytes( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_bytes( r, idx );
	}
	
	public static List<byte[]> pop_bytes_array( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_bytes_array( r, idx );
	}
	
	public static void push_string( rpc.Rpc r, string v ) {
		RpcUtil.push_string( r, v );
	}
	
	public static void push_string_array( rpc.Rpc r, List<string> vs ) {
		RpcUtil.push_string_array( r, vs );
	}
	
	public static string pop_string( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_string( r, idx );
	}
	
	public static List<string> pop_string_array( rpc.Rpc r, int idx ) {
		return RpcUtil.pop_string_array( r, idx );
	}
}
