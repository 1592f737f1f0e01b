/*
 * Small Lua interop types: an add/subtract operation tag, a debug hook signature and Lua thread
 * status codes.
 */
namespace LuaInterface
{
    using System;
    using UnityEngine;

    public enum EventOp
    {
        None,
        Add,
        Sub,
    }

    public delegate void LuaHook(System.IntPtr L, ref Lua_Debug ar);

    public enum LuaThreadStatus
    {
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
    }
}
