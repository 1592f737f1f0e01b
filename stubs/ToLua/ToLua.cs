// Stand-in for the tolua# runtime (not tolua#): ToLua, the conversions between the Lua stack and C# values
// used by the generated *Wrap.cs files. Objects go to Lua as userdata whose metatable is their class table;
// enums and 64-bit integers go as numbers. Check* functions throw LuaException on a wrong value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LuaInterface
{
    public static class ToLua
    {
        // ---------------- Lua -> C# ----------------

        public static object ToObject(IntPtr L, int stackPos)
        {
            return ToVarObject(L, stackPos);
        }

        public static object ToVarObject(IntPtr L, int stackPos)
        {
            switch (LuaDLL.lua_type(L, stackPos))
            {
                case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tonumber(L, stackPos);
                case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tostring(L, stackPos);
                case LuaTypes.LUA_TBOOLEAN: return LuaDLL.lua_toboolean(L, stackPos);
                case LuaTypes.LUA_TUSERDATA: return ToUserData(L, stackPos);
                case LuaTypes.LUA_TLIGHTUSERDATA: return LuaDLL.lua_touserdata(L, stackPos);
                // Every table becomes a LuaTable in this stub. tolua# first checks whether the
                // table is tagged as one of the Unity value types it maps, such as Vector3,
                // Quaternion or Color, and returns that struct instead.
                case LuaTypes.LUA_TTABLE: return new LuaTable(MakeRef(L, stackPos), LuaState.Get(L));
                case LuaTypes.LUA_TFUNCTION: return new LuaFunction(MakeRef(L, stackPos), LuaState.Get(L));
                default: return null;
            }
        }

        static int MakeRef(IntPtr L, int stackPos)
        {
            LuaDLL.lua_pushvalue(L, stackPos);
            return LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
        }

        static object ToUserData(IntPtr L, int stackPos)
        {
            IntPtr ud = LuaDLL.lua_touserdata(L, stackPos);
            if (ud == IntPtr.Zero) return null;
            return LuaState.Get(L).translator.Get(Marshal.ReadInt32(ud));
        }

        public static string ToString(IntPtr L, int stackPos)
        {
            LuaTypes t = LuaDLL.lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TSTRING || t == LuaTypes.LUA_TNUMBER) return LuaDLL.lua_tostring(L, stackPos);
            if (t == LuaTypes.LUA_TUSERDATA) { object o = ToUserData(L, stackPos); return o == null ? null : o.ToString(); }
            if (t == LuaTypes.LUA_TBOOLEAN) return LuaDLL.lua_toboolean(L, stackPos) ? "True" : "False";
            return null;
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int stackPos)
        {
            LuaTypes t = LuaDLL.lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TNIL || t == LuaTypes.LUA_TNONE) return null;
            if (t != LuaTypes.LUA_TFUNCTION) return null;
            return new LuaFunction(MakeRef(L, stackPos), LuaState.Get(L));
        }

        public static LuaTable ToLuaTable(IntPtr L, int stackPos)
        {
            if (LuaDLL.lua_type(L, stackPos) != LuaTypes.LUA_TTABLE) return null;
            return new LuaTable(MakeRef(L, stackPos), LuaState.Get(L));
        }

        public static object[] ToParamsObject(IntPtr L, int stackPos, int count)
        {
            if (count <= 0) return new object[0];
            object[] list = new object[count];
            for (int i = 0; i < count; i++) list[i] = ToVarObject(L, stackPos + i);
            return list;
        }

        static Exception ArgError(IntPtr L, int stackPos, string expected)
        {
            string got = LuaDLL.luaL_typename(L, stackPos);
            if (LuaDLL.lua_type(L, stackPos) == LuaTypes.LUA_TUSERDATA) { object o = ToUserData(L, stackPos); if (o != null) got = o.GetType().FullName; }
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", stackPos, expected, got));
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count) throw new LuaException(string.Format("wrong number of arguments: {0} given, {1} expected", n, count));
        }

        public static string CheckString(IntPtr L, int stackPos)
        {
            LuaTypes t = LuaDLL.lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TSTRING || t == LuaTypes.LUA_TNUMBER) return LuaDLL.lua_tostring(L, stackPos);
            if (t == LuaTypes.LUA_TNIL) return null;
            if (t == LuaTypes.LUA_TUSERDATA && ToUserData(L, stackPos) is string s) return s;
            throw ArgError(L, stackPos, "string");
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            LuaTypes t = LuaDLL.lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TNIL) return null;
            if (t != LuaTypes.LUA_TFUNCTION) throw ArgError(L, stackPos, "function");
            return ToLuaFunction(L, stackPos);
        }

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos)
        {
            LuaTypes t = LuaDLL.lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TNIL) return null;
            if (t != LuaTypes.LUA_TTABLE) throw ArgError(L, stackPos, "table");
            return ToLuaTable(L, stackPos);
        }

        public static byte[] CheckByteBuffer(IntPtr L, int stackPos)
        {
            LuaTypes t = LuaDLL.lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TNIL) return null;
            if (t == LuaTypes.LUA_TSTRING) return LuaDLL.lua_tobytes(L, stackPos);
            if (t == LuaTypes.LUA_TUSERDATA && ToUserData(L, stackPos) is byte[] b) return b;
            throw ArgError(L, stackPos, "byte[]");
        }

        public static string[] CheckStringArray(IntPtr L, int stackPos)
        {
            return (string[])CheckArray(L, stackPos, typeof(string));
        }

        public static T[] CheckObjectArray<T>(IntPtr L, int stackPos)
        {
            return (T[])CheckArray(L, stackPos, typeof(T));
        }

        static Array CheckArray(IntPtr L, int stackPos, Type elem)
        {
            LuaTypes t = LuaDLL.lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TNIL) return null;
            if (t == LuaTypes.LUA_TUSERDATA)
            {
                object o = ToUserData(L, stackPos);
                if (o != null && elem.MakeArrayType().IsInstanceOfType(o)) return (Array)o;
            }
            else if (t == LuaTypes.LUA_TTABLE)
            {
                int n = (int)LuaDLL.lua_objlen(L, stackPos);
                Array a = Array.CreateInstance(elem, n);
                int abs = LuaDLL.abs_index(L, stackPos);
                for (int i = 1; i <= n; i++)
                {
                    LuaDLL.lua_rawgeti(L, abs, i);
                    try { a.SetValue(CheckObject(L, LuaDLL.lua_gettop(L), elem), i - 1); }
                    finally { LuaDLL.lua_pop(L, 1); }
                }
                return a;
            }
            throw ArgError(L, stackPos, elem.Name + "[]");
        }

        public static object CheckUnityObject(IntPtr L, int stackPos, Type type)
        {
            return CheckObject(L, stackPos, type);
        }

        /// <summary>The value at stackPos as an object of type (nil gives null); throws when it is not one.</summary>
        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            LuaTypes t = LuaDLL.lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TNIL || t == LuaTypes.LUA_TNONE)
            {
                if (!type.IsValueType || Nullable.GetUnderlyingType(type) != null) return null;
                throw ArgError(L, stackPos, type.FullName);
            }
            object o = ToVarObject(L, stackPos);
            if (type.IsInstanceOfType(o)) return o;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (t == LuaTypes.LUA_TNUMBER && (target.IsPrimitive || target.IsEnum || target == typeof(decimal)))
                return ChangeType(o, target);
            if (t == LuaTypes.LUA_TFUNCTION && typeof(Delegate).IsAssignableFrom(target))
                return DelegateFactory.CreateDelegate(target, (LuaFunction)o);
            if (t == LuaTypes.LUA_TTABLE && (target.IsArray || (target.IsGenericType && target.GetGenericTypeDefinition() == typeof(List<>))))
            {
                ((LuaTable)o).Dispose();
                Type elem = target.IsArray ? target.GetElementType() : target.GetGenericArguments()[0];
                Array a = CheckArray(L, stackPos, elem);
                if (target.IsArray) return a;
                IList list = (IList)Activator.CreateInstance(target);
                foreach (object item in a) list.Add(item);
                return list;
            }
            if (o is LuaBaseRef r) r.Dispose();
            throw ArgError(L, stackPos, type.FullName);
        }

        internal static object ChangeType(object o, Type t)
        {
            if (o == null) return null;
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(o));
            if (t == typeof(object)) return o;
            return Convert.ChangeType(o, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        // ---------------- C# -> Lua ----------------

        public static void Push(IntPtr L, object o)
        {
            if (o == null) { LuaDLL.lua_pushnil(L); return; }
            switch (o)
            {
                case string s: LuaDLL.lua_pushstring(L, s); return;
                case bool b: LuaDLL.lua_pushboolean(L, b); return;
                case double d: LuaDLL.lua_pushnumber(L, d); return;
                case float f: LuaDLL.lua_pushnumber(L, f); return;
                case int i: LuaDLL.lua_pushnumber(L, i); return;
                case uint ui: LuaDLL.lua_pushnumber(L, ui); return;
                // In this stub, long and ulong are pushed as plain doubles, so integers above 2^53
                // in magnitude lose precision. tolua# pushes 64-bit integers as its own int64
                // values, which keep every bit.
                case long l: LuaDLL.lua_pushnumber(L, l); return;
                case ulong ul: LuaDLL.lua_pushnumber(L, ul); return;
                case short sh: LuaDLL.lua_pushnumber(L, sh); return;
                case ushort us: LuaDLL.lua_pushnumber(L, us); return;
                case byte by: LuaDLL.lua_pushnumber(L, by); return;
                case sbyte sb: LuaDLL.lua_pushnumber(L, sb); return;
                case char c: LuaDLL.lua_pushnumber(L, c); return;
                case decimal m: LuaDLL.lua_pushnumber(L, (double)m); return;
                case Enum e: LuaDLL.lua_pushnumber(L, Convert.ToDouble(e)); return;
                case LuaBaseRef r: r.Push(L); return;
                case IntPtr p: LuaDLL.lua_pushlightuserdata(L, p); return;
            }
            PushObject(L, o);
        }

        public static void Push(IntPtr L, LuaBaseRef r)
        {
            if (ReferenceEquals(r, null)) LuaDLL.lua_pushnil(L); else r.Push(L);
        }

        public static void Push(IntPtr L, string s) { LuaDLL.lua_pushstring(L, s); }
        public static void Push(IntPtr L, Enum e) { Push(L, (object)e); }
        public static void Push(IntPtr L, IEnumerator iter) { Push(L, (object)iter); }
        public static void Push(IntPtr L, Delegate d) { Push(L, (object)d); }
        public static void Push(IntPtr L, Array a) { Push(L, (object)a); }
        public static void Push(IntPtr L, byte[] b) { Push(L, (object)b); }
        public static void Push(IntPtr L, object[] a) { Push(L, (object)a); }

        public static void PushValue<T>(IntPtr L, T value) where T : struct { PushObject(L, value); }

        /// <summary>Writes a changed value-type object back into the userdata at stackPos.</summary>
        public static void SetBack(IntPtr L, int stackPos, object o)
        {
            IntPtr ud = LuaDLL.lua_touserdata(L, stackPos);
            if (ud == IntPtr.Zero || LuaDLL.lua_type(L, stackPos) != LuaTypes.LUA_TUSERDATA) return;
            LuaState.Get(L).translator.Set(Marshal.ReadInt32(ud), o);
        }

        /// <summary>Pushes o as userdata with the metatable of its class (the same userdata again for an object Lua still holds).</summary>
        public static void PushObject(IntPtr L, object o)
        {
            if (o == null) { LuaDLL.lua_pushnil(L); return; }
            LuaState state = LuaState.Get(L);
            ObjectTranslator tr = state.translator;
            // In this stub, value types are boxed into userdata like any other object and are
            // copied back through SetBack. tolua# pushes the Unity math structs it maps, such as
            // Vector3, as Lua tables instead.
            bool byRef = !o.GetType().IsValueType;
            if (byRef && tr.TryGetIndex(o, out int old))
            {
                LuaDLL.lua_getregfield(L, "tolua_ubox");
                LuaDLL.lua_rawgeti(L, -1, old);
                if (LuaDLL.lua_type(L, -1) == LuaTypes.LUA_TUSERDATA)
                {
                    LuaDLL.lua_remove(L, -2);
                    return;
                }
                LuaDLL.lua_pop(L, 2);
            }
            int idx = tr.Add(o, byRef);
            IntPtr ud = LuaDLL.lua_newuserdata(L, (UIntPtr)4);
            Marshal.WriteInt32(ud, idx);
            LuaDLL.lua_getref(L, state.GetMetaRef(o.GetType()));
            LuaDLL.lua_setmetatable(L, -2);
            if (byRef)
            {
                LuaDLL.lua_getregfield(L, "tolua_ubox");
                LuaDLL.lua_pushvalue(L, -2);
                LuaDLL.lua_rawseti(L, -2, idx);
                LuaDLL.lua_pop(L, 1);
            }
        }

        // ---------------- functions registered for every class ----------------

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            object o = ToVarObject(L, 1);
            LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
            return 1;
        }

        internal static int CallDelegate(IntPtr L)
        {
            Delegate d = (Delegate)CheckObject(L, 1, typeof(Delegate));
            System.Reflection.MethodInfo invoke = d.GetType().GetMethod("Invoke");
            var ps = invoke.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) args[i] = CheckObject(L, i + 2, ps[i].ParameterType);
            object r = d.DynamicInvoke(args);
            if (invoke.ReturnType == typeof(void)) return 0;
            Push(L, r);
            return 1;
        }

        internal static int ArrayGet(IntPtr L)
        {
            Array a = (Array)CheckObject(L, 1, typeof(Array));
            int i = (int)LuaDLL.luaL_checknumber(L, 2);
            Push(L, a.GetValue(i));
            return 1;
        }

        internal static int ArraySet(IntPtr L)
        {
            Array a = (Array)CheckObject(L, 1, typeof(Array));
            int i = (int)LuaDLL.luaL_checknumber(L, 2);
            a.SetValue(CheckObject(L, 3, a.GetType().GetElementType()), i);
            return 0;
        }

        internal static int ArrayLength(IntPtr L)
        {
            Array a = (Array)CheckObject(L, 1, typeof(Array));
            LuaDLL.lua_pushinteger(L, a.Length);
            return 1;
        }

        internal static int ListGet(IntPtr L)
        {
            IList a = (IList)CheckObject(L, 1, typeof(IList));
            int i = (int)LuaDLL.luaL_checknumber(L, 2);
            Push(L, a[i]);
            return 1;
        }

        internal static int ListCount(IntPtr L)
        {
            IList a = (IList)CheckObject(L, 1, typeof(IList));
            LuaDLL.lua_pushinteger(L, a.Count);
            return 1;
        }
    }
}
