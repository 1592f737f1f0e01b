// Stand-in for the tolua# runtime (not tolua#): DelegateFactory makes a C# delegate of any delegate type that
// calls a Lua function (with a bound table first when self is given) and converts the Lua result back.
// The same Lua function (and self) gives back the same delegate while that delegate lives, so a listener added
// from Lua can be removed from Lua.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using LuaInterface;

public static class DelegateFactory
{
    class Target
    {
        readonly LuaFunction func;
        readonly LuaTable self;

        public Target(LuaFunction func, LuaTable self)
        {
            this.func = func;
            this.self = self;
        }

        public object Invoke(object[] args, Type returnType)
        {
            object[] callArgs = args;
            if (!ReferenceEquals(self, null))
            {
                callArgs = new object[args.Length + 1];
                callArgs[0] = self;
                Array.Copy(args, 0, callArgs, 1, args.Length);
            }
            object[] r = func.Call(callArgs);
            if (returnType == typeof(void)) return null;
            object v = r.Length > 0 ? r[0] : null;
            if (v == null) return returnType.IsValueType ? Activator.CreateInstance(returnType) : null;
            if (returnType.IsInstanceOfType(v)) return v;
            return LuaInterface.ToLua.ChangeType(v, returnType);
        }
    }

    static readonly MethodInfo InvokeMethod = typeof(Target).GetMethod("Invoke");
    static readonly Dictionary<Type, Func<Target, Delegate>> makers = new Dictionary<Type, Func<Target, Delegate>>();
    static readonly Dictionary<(Type, LuaState, IntPtr, IntPtr), WeakReference<Delegate>> made = new Dictionary<(Type, LuaState, IntPtr, IntPtr), WeakReference<Delegate>>();

    public static Delegate CreateDelegate(Type t, LuaFunction func = null)
    {
        return CreateDelegate(t, func, null);
    }

    public static Delegate CreateDelegate(Type t, LuaFunction func, LuaTable self)
    {
        if (ReferenceEquals(func, null)) return null;
        var key = (t, func.GetLuaState(), func.Pointer, ReferenceEquals(self, null) ? IntPtr.Zero : self.Pointer);
        lock (makers)
        {
            if (made.TryGetValue(key, out WeakReference<Delegate> weak) && weak.TryGetTarget(out Delegate known)) return known;
            if (!makers.TryGetValue(t, out Func<Target, Delegate> make))
            {
                make = Build(t);
                makers[t] = make;
            }
            Delegate d = make(new Target(func, self));
            made[key] = new WeakReference<Delegate>(d);
            if (made.Count > 4096) Prune();
            return d;
        }
    }

    static void Prune()
    {
        var dead = new List<(Type, LuaState, IntPtr, IntPtr)>();
        foreach (var kv in made) if (!kv.Value.TryGetTarget(out _)) dead.Add(kv.Key);
        foreach (var k in dead) made.Remove(k);
    }

    static Func<Target, Delegate> Build(Type t)
    {
        MethodInfo invoke = t.GetMethod("Invoke");
        ParameterInfo[] ps = invoke.GetParameters();
        ParameterExpression target = Expression.Parameter(typeof(Target), "target");
        ParameterExpression[] args = new ParameterExpression[ps.Length];
        for (int i = 0; i < ps.Length; i++) args[i] = Expression.Parameter(ps[i].ParameterType, ps[i].Name);
        Expression array = Expression.NewArrayInit(typeof(object), Array.ConvertAll(args, a => (Expression)Expression.Convert(a, typeof(object))));
        Expression call = Expression.Call(target, InvokeMethod, array, Expression.Constant(invoke.ReturnType, typeof(Type)));
        Expression body = invoke.ReturnType == typeof(void) ? (Expression)call : Expression.Convert(call, invoke.ReturnType);
        LambdaExpression inner = Expression.Lambda(t, body, args);
        var outer = Expression.Lambda<Func<Target, Delegate>>(inner, target);
        return outer.Compile();
    }

    public static void Clear()
    {
        lock (makers) { makers.Clear(); made.Clear(); }
    }
}
