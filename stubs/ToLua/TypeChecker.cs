// Stand-in for the tolua# runtime (not tolua#): TypeChecker, used by the generated wraps to pick an overload
// from the Lua values on the stack.
using System;

namespace LuaInterface
{
    public static class TypeChecker
    {
        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            for (int i = 0; i < types.Length; i++)
            {
                if (!CheckType(L, types[i], begin + i)) return false;
            }
            return true;
        }

        public static bool CheckParamsType(IntPtr L, Type t, int begin, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (!CheckType(L, t, begin + i)) return false;
            }
            return true;
        }

        /// <summary>Whether the Lua value at pos can be passed as a t.</summary>
        public static bool CheckType(IntPtr L, Type t, int pos)
        {
            if (t == typeof(object)) return true;
            Type u = Nullable.GetUnderlyingType(t);
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TNONE:
                    return !t.IsValueType || u != null;
                case LuaTypes.LUA_TNUMBER:
                    t = u ?? t;
                    return (t.IsPrimitive && t != typeof(bool)) || t.IsEnum || t == typeof(decimal);
                case LuaTypes.LUA_TSTRING:
                    return t == typeof(string) || t == typeof(byte[]);
                case LuaTypes.LUA_TBOOLEAN:
                    return (u ?? t) == typeof(bool);
                case LuaTypes.LUA_TTABLE:
                    return t == typeof(LuaTable) || t.IsArray;
                case LuaTypes.LUA_TFUNCTION:
                    return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return t == typeof(IntPtr);
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToLua.ToObject(L, pos);
                    return o == null ? !t.IsValueType : t.IsInstanceOfType(o);
                default:
                    return false;
            }
        }
    }
}
