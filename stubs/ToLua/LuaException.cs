// Stand-in for the tolua# runtime (not tolua#): the error of a Lua call made from C#, and the attributes
// and the debug record named by the game's code.
using System;
using System.Runtime.InteropServices;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string msg, Exception inner = null) : base(msg, inner) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t) { }
    }

    /// <summary>Marks a byte[] member that goes to Lua as a Lua string (raw bytes).</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Class | AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class LuaByteBufferAttribute : Attribute
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Lua_Debug
    {
        public int eventcode;
        public IntPtr name;
        public IntPtr namewhat;
        public IntPtr what;
        public IntPtr source;
        public int currentline;
        public int nups;
        public int linedefined;
        public int lastlinedefined;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] short_src;
        public int i_ci;
    }
}
