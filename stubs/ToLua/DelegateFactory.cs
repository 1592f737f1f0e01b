// Stand-in for the tolua# runtime (not tolua#): DelegateFactory makes a C# delegate of any delegate type that
// calls a Lua function (with a bound table first when self is given) and converts the Lua result back.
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

    public static Delegate CreateDelegate(Type t, LuaFunction func = null)
    {
        return CreateDelegate(t, func, null);
    }

    public static Delegate CreateDelegate(Type t, LuaFunction func, LuaTable self)
    {
        if (ReferenceEquals(func, null)) return null;
        Func<Target, Delegate> make;
        lock (makers)
        {
            if (!makers.TryGetValue(t, out make))
            {
                make = Build(t);
                makers[t] = make;
            }
        }
        return make(new Target(func, self));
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
        lock (makers) makers.Clear();
    }
}
