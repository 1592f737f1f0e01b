// Stand-in for the tolua# runtime (not tolua#): LuaTable and LuaFunction, C# handles on Lua values kept in the
// registry. Two handles on the same Lua value are equal (==). Every access that may run Lua code (metamethods,
// calls) goes through lua_pcall. A handle dropped without Dispose is released on the main thread later.
using System;
using System.Collections;
using System.Collections.Generic;

namespace LuaInterface
{
    public abstract class LuaBaseRef : IDisposable
    {
        public string name = null;
        protected int reference = -1;
        protected LuaState luaState;
        int count = 1;

        protected LuaBaseRef(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
        }

        ~LuaBaseRef()
        {
            if (reference > 0 && luaState != null && !luaState.IsDisposed) luaState.pendingUnref.Enqueue(reference);
            reference = -1;
        }

        public LuaState GetLuaState() { return luaState; }
        public bool IsAlive { get { return reference > 0 && luaState != null && !luaState.IsDisposed; } }

        public void AddRef() { ++count; }

        public virtual void Dispose()
        {
            if (--count > 0) return;
            Dispose(true);
        }

        public virtual void Dispose(bool disposeManagedResources)
        {
            if (reference > 0 && luaState != null && !luaState.IsDisposed)
                LuaDLL.luaL_unref(luaState.L, LuaDLL.LUA_REGISTRYINDEX, reference);
            reference = -1;
            count = 0;
            GC.SuppressFinalize(this);
        }

        internal void Push(IntPtr L)
        {
            if (!IsAlive) { LuaDLL.lua_pushnil(L); return; }
            LuaDLL.lua_getref(L, reference);
        }

        /// <summary>Address of the Lua value (its identity while it lives).</summary>
        public IntPtr Pointer { get { return Ptr; } }

        protected IntPtr Ptr
        {
            get
            {
                if (!IsAlive) return IntPtr.Zero;
                IntPtr L = luaState.L;
                LuaDLL.lua_getref(L, reference);
                IntPtr p = LuaDLL.lua_topointer(L, -1);
                LuaDLL.lua_pop(L, 1);
                return p;
            }
        }

        public override bool Equals(object o)
        {
            LuaBaseRef r = o as LuaBaseRef;
            if (ReferenceEquals(r, null)) return false;
            if (ReferenceEquals(r, this)) return true;
            if (!IsAlive || !r.IsAlive || r.luaState != luaState) return false;
            IntPtr L = luaState.L;
            LuaDLL.lua_getref(L, reference);
            LuaDLL.lua_getref(L, r.reference);
            bool eq = LuaDLL.lua_rawequal(L, -1, -2) != 0;
            LuaDLL.lua_pop(L, 2);
            return eq;
        }

        public override int GetHashCode() { return Ptr.GetHashCode(); }

        public static bool operator ==(LuaBaseRef a, LuaBaseRef b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.Equals(b);
        }

        public static bool operator !=(LuaBaseRef a, LuaBaseRef b) { return !(a == b); }
    }

    public class LuaTable : LuaBaseRef
    {
        public LuaTable(int reference, LuaState state) : base(reference, state) { }

        public object this[string key]
        {
            get { return Get(key); }
            set { Set(key, value); }
        }

        public object this[int key]
        {
            get { return Get((double)key); }
            set { Set((double)key, value); }
        }

        object Get(object key)
        {
            if (!IsAlive) return null;
            object[] r = luaState.CallRuntime("get", this, key);
            return r.Length > 0 ? r[0] : null;
        }

        void Set(object key, object value)
        {
            if (!IsAlive) return;
            luaState.CallRuntime("set", this, key, value);
        }

        public LuaFunction GetLuaFunction(string name)
        {
            object o = Get(name);
            LuaFunction f = o as LuaFunction;
            if (f == null && o is LuaBaseRef other) other.Dispose();
            if (f != null) f.name = name;
            return f;
        }

        public LuaTable GetMetaTable()
        {
            if (!IsAlive) return null;
            IntPtr L = luaState.L;
            LuaDLL.lua_getref(L, reference);
            LuaTable t = null;
            if (LuaDLL.lua_getmetatable(L, -1) != 0)
            {
                t = new LuaTable(LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX), luaState);
            }
            LuaDLL.lua_pop(L, 1);
            return t;
        }

        public int Length
        {
            get
            {
                if (!IsAlive) return 0;
                IntPtr L = luaState.L;
                LuaDLL.lua_getref(L, reference);
                int n = (int)LuaDLL.lua_objlen(L, -1);
                LuaDLL.lua_pop(L, 1);
                return n;
            }
        }

        /// <summary>Values of the array part 1..n, read raw.</summary>
        public object[] ToArray()
        {
            if (!IsAlive) return new object[0];
            IntPtr L = luaState.L;
            LuaDLL.lua_getref(L, reference);
            int n = (int)LuaDLL.lua_objlen(L, -1);
            object[] a = new object[n];
            for (int i = 1; i <= n; i++)
            {
                LuaDLL.lua_rawgeti(L, -1, i);
                a[i - 1] = ToLua.ToVarObject(L, -1);
                LuaDLL.lua_pop(L, 1);
            }
            LuaDLL.lua_pop(L, 1);
            return a;
        }

        /// <summary>All key/value pairs, read raw (a snapshot).</summary>
        internal List<DictionaryEntry> Pairs()
        {
            var list = new List<DictionaryEntry>();
            if (!IsAlive) return list;
            IntPtr L = luaState.L;
            LuaDLL.lua_getref(L, reference);
            LuaDLL.lua_pushnil(L);
            while (LuaDLL.lua_next(L, -2) != 0)
            {
                object v = ToLua.ToVarObject(L, -1);
                object k = ToLua.ToVarObject(L, -2);
                list.Add(new DictionaryEntry(k, v));
                LuaDLL.lua_pop(L, 1);
            }
            LuaDLL.lua_pop(L, 1);
            return list;
        }

        public LuaArrayTable ToArrayTable() { return new LuaArrayTable(this); }
        public LuaDictTable ToDictTable() { return new LuaDictTable(this); }

        public override string ToString() { return "table:" + Ptr.ToString("x"); }
    }

    public class LuaFunction : LuaBaseRef
    {
        public LuaFunction(int reference, LuaState state) : base(reference, state) { }

        /// <summary>Calls the function with args; its results come back (an empty array when none). A Lua error throws LuaException.</summary>
        public object[] Call(params object[] args)
        {
            if (!IsAlive) throw new LuaException("call of a disposed LuaFunction " + name);
            luaState.DrainUnrefs();
            IntPtr L = luaState.L;
            int top = LuaDLL.lua_gettop(L);
            luaState.PushRuntime(L, "traceback");
            LuaDLL.lua_getref(L, reference);
            int n = 0;
            if (args != null) foreach (object a in args) { ToLua.Push(L, a); n++; }
            return luaState.PCall(L, top, n);
        }

        /// <summary>The table this function is bound to as its first upvalue, if any.</summary>
        public LuaTable CheckLuaTable()
        {
            if (!IsAlive) return null;
            IntPtr L = luaState.L;
            LuaDLL.lua_getref(L, reference);
            LuaTable t = null;
            if (LuaDLL.lua_getupvalue(L, -1, 1) != IntPtr.Zero)
            {
                if (LuaDLL.lua_type(L, -1) == LuaTypes.LUA_TTABLE) t = (LuaTable)ToLua.ToVarObject(L, -1);
                LuaDLL.lua_pop(L, 1);
            }
            LuaDLL.lua_pop(L, 1);
            return t;
        }

        public override string ToString() { return "function:" + (name ?? Ptr.ToString("x")); }
    }

    public class LuaArrayTable : IDisposable, IEnumerable
    {
        readonly object[] items;
        public LuaArrayTable(LuaTable t) { items = t.ToArray(); }
        public int Length { get { return items.Length; } }
        public object this[int i] { get { return items[i]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public void Dispose() { }
    }

    public class LuaDictTable : IDisposable, IEnumerable
    {
        readonly List<DictionaryEntry> pairs;
        public LuaDictTable(LuaTable t) { pairs = t.Pairs(); }
        public int Count { get { return pairs.Count; } }
        public IEnumerator GetEnumerator() { return pairs.GetEnumerator(); }
        public void Dispose() { }
    }
}
