// Stand-in for the tolua# runtime (not tolua#): LuaDLL over the plain Lua 5.1 C API of Debian's liblua5.1
// (or LuaJIT 5.1), loaded by DllImport. The tolua-specific helpers are written here in C# over that API.
// A C# function never raises a Lua error itself (longjmp must not cross managed frames): it returns the
// error mark and the message, and the Lua closure the function is wrapped in raises it (see LuaState).
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    public static class LuaDLL
    {
        const string LUADLL = "lua5.1";
        public const int LUA_REGISTRYINDEX = -10000;
        public const int LUA_GLOBALSINDEX = -10002;
        public const int LUA_MULTRET = -1;

        static LuaDLL()
        {
            try { NativeLibrary.SetDllImportResolver(typeof(LuaDLL).Assembly, Resolve); }
            catch (InvalidOperationException) { }
        }

        static IntPtr Resolve(string name, Assembly asm, DllImportSearchPath? path)
        {
            if (name != LUADLL) return IntPtr.Zero;
            foreach (string lib in new[] { "liblua5.1.so.0", "liblua5.1.so", "libluajit-5.1.so.2", "lua5.1", "lua51" })
            {
                if (NativeLibrary.TryLoad(lib, out IntPtr h)) return h;
            }
            return IntPtr.Zero;
        }

        // ---- the standard C API ----
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr luaL_newstate();
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void luaL_openlibs(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_close(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_gettop(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_settop(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushvalue(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_remove(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_insert(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern LuaTypes lua_type(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_isnumber(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawequal(IntPtr L, int a, int b);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern double lua_tonumber(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_toboolean")] static extern int lua_toboolean_(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern UIntPtr lua_objlen(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_topointer(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnil(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_pushinteger")] static extern void lua_pushinteger_(IntPtr L, IntPtr n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_pushboolean")] static extern void lua_pushboolean_(IntPtr L, int b);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushlightuserdata(IntPtr L, IntPtr p);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawget(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawgeti(IntPtr L, int idx, int n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawset(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawseti(IntPtr L, int idx, int n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_newuserdata(IntPtr L, UIntPtr size);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_getmetatable(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_setmetatable(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_pcall(IntPtr L, int nargs, int nresults, int errfunc);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern int luaL_loadbuffer(IntPtr L, byte[] buff, UIntPtr sz, string name);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_next(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_gc(IntPtr L, LuaGCOptions what, int data);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern int luaL_ref(IntPtr L, int t);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern void luaL_unref(IntPtr L, int t, int r);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_getupvalue(IntPtr L, int funcindex, int n);

        // ---- the 5.1 macros and C# overloads ----
        public static void lua_pop(IntPtr L, int n) { lua_settop(L, -n - 1); }
        public static void lua_newtable(IntPtr L) { lua_createtable(L, 0, 0); }
        public static bool lua_toboolean(IntPtr L, int idx) { return lua_toboolean_(L, idx) != 0; }
        public static void lua_pushboolean(IntPtr L, bool b) { lua_pushboolean_(L, b ? 1 : 0); }
        public static void lua_pushboolean(IntPtr L, int b) { lua_pushboolean_(L, b); }
        public static void lua_pushinteger(IntPtr L, int n) { lua_pushinteger_(L, (IntPtr)n); }
        public static bool lua_isnil(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TNIL; }
        public static int abs_index(IntPtr L, int i) { return (i > 0 || i <= LUA_REGISTRYINDEX) ? i : lua_gettop(L) + i + 1; }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null) { lua_pushnil(L); return; }
            byte[] b = Encoding.UTF8.GetBytes(s);
            lua_pushlstring(L, b, (UIntPtr)b.Length);
        }

        public static void lua_pushbytes(IntPtr L, byte[] b)
        {
            if (b == null) { lua_pushnil(L); return; }
            lua_pushlstring(L, b, (UIntPtr)b.Length);
        }

        /// <summary>Bytes of the string (or number) at idx; null for other types. Does not convert numbers in place.</summary>
        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            LuaTypes t = lua_type(L, idx);
            if (t != LuaTypes.LUA_TSTRING && t != LuaTypes.LUA_TNUMBER) return null;
            lua_pushvalue(L, idx);
            IntPtr p = lua_tolstring(L, -1, out UIntPtr len);
            byte[] b = new byte[(int)len];
            if (b.Length > 0) Marshal.Copy(p, b, 0, b.Length);
            lua_pop(L, 1);
            return b;
        }

        public static string lua_tostring(IntPtr L, int idx)
        {
            byte[] b = lua_tobytes(L, idx);
            return b == null ? null : Encoding.UTF8.GetString(b);
        }

        public static void lua_getref(IntPtr L, int reference) { lua_rawgeti(L, LUA_REGISTRYINDEX, reference); }

        /// <summary>Registry field by name, raw (the registry has no metatable).</summary>
        public static void lua_getregfield(IntPtr L, string key)
        {
            lua_pushstring(L, key);
            lua_rawget(L, LUA_REGISTRYINDEX);
        }

        public static string luaL_typename(IntPtr L, int idx)
        {
            switch (lua_type(L, idx))
            {
                case LuaTypes.LUA_TNONE: return "no value";
                case LuaTypes.LUA_TNIL: return "nil";
                case LuaTypes.LUA_TBOOLEAN: return "boolean";
                case LuaTypes.LUA_TLIGHTUSERDATA: return "userdata";
                case LuaTypes.LUA_TNUMBER: return "number";
                case LuaTypes.LUA_TSTRING: return "string";
                case LuaTypes.LUA_TTABLE: return "table";
                case LuaTypes.LUA_TFUNCTION: return "function";
                case LuaTypes.LUA_TUSERDATA: return "userdata";
                default: return "thread";
            }
        }

        // ---- checks: they throw LuaException, which the wrap's catch turns into a Lua error ----
        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            if (lua_isnumber(L, stackPos) != 0) return lua_tonumber(L, stackPos);
            throw new LuaException(string.Format("bad argument #{0} (number expected, got {1})", stackPos, luaL_typename(L, stackPos)));
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            if (lua_type(L, stackPos) == LuaTypes.LUA_TBOOLEAN) return lua_toboolean(L, stackPos);
            throw new LuaException(string.Format("bad argument #{0} (boolean expected, got {1})", stackPos, luaL_typename(L, stackPos)));
        }

        public static long tolua_checkint64(IntPtr L, int stackPos)
        {
            LuaTypes t = lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TNUMBER) return (long)lua_tonumber(L, stackPos);
            if (t == LuaTypes.LUA_TSTRING && long.TryParse(lua_tostring(L, stackPos), out long v)) return v;
            throw new LuaException(string.Format("bad argument #{0} (int64 expected, got {1})", stackPos, luaL_typename(L, stackPos)));
        }

        public static ulong tolua_checkuint64(IntPtr L, int stackPos)
        {
            LuaTypes t = lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TNUMBER) return (ulong)lua_tonumber(L, stackPos);
            if (t == LuaTypes.LUA_TSTRING && ulong.TryParse(lua_tostring(L, stackPos), out ulong v)) return v;
            throw new LuaException(string.Format("bad argument #{0} (uint64 expected, got {1})", stackPos, luaL_typename(L, stackPos)));
        }

        /// <summary>64-bit integers go to Lua as numbers (exact up to 2^53).</summary>
        public static void tolua_pushint64(IntPtr L, long n) { lua_pushnumber(L, n); }
        public static void tolua_pushuint64(IntPtr L, ulong n) { lua_pushnumber(L, n); }

        /// <summary>Raises msg as a Lua error from a C# function: push the error mark and the message, return both.</summary>
        public static int luaL_throw(IntPtr L, string msg)
        {
            lua_getregfield(L, LuaState.ErrorMarkKey);
            lua_pushstring(L, msg ?? "error");
            return 2;
        }

        public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            LuaState.LastException = e;
            return luaL_throw(L, msg ?? e.Message);
        }

        /// <summary>Replaces the object on top with a proxy whose [k] and [k]=v go to get(obj,k) and set(obj,k,v).</summary>
        public static void tolua_bindthis(IntPtr L, LuaCSFunction get, LuaCSFunction set)
        {
            LuaState state = LuaState.Get(L);
            int obj = lua_gettop(L);
            state.PushRuntime(L, "bindthis");
            lua_pushvalue(L, obj);
            if (get != null) state.PushCSFunction(L, get); else lua_pushnil(L);
            if (set != null) state.PushCSFunction(L, set); else lua_pushnil(L);
            if (lua_pcall(L, 3, 1, 0) != 0) throw new LuaException(lua_tostring(L, -1));
            lua_remove(L, obj);
        }
    }
}
