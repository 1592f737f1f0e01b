// Stand-in for LuaFramework (not LuaFramework): LuaManager, the component ("LuaScriptMgr") that owns the Lua
// state: it creates it, binds every wrap (LuaBinder.Bind), runs Main.lua from LuaConst.luaDir and calls Main().
using System;
using LuaInterface;
using UnityEngine;

namespace LuaFramework
{
    public class LuaManager : MonoBehaviour
    {
        public const string Name = "LuaScriptMgr";
        LuaState lua;

        public LuaState CurrState { get { return lua; } }

        public void InitStart()
        {
            if (lua != null) return;
            lua = new LuaState();
            global::LuaBinder.Bind(lua);
            lua.Start();
            lua.DoFile("Main.lua");
            CallFunction("Main");
        }

        public object[] DoFile(string filename)
        {
            return lua == null ? null : lua.DoFile(filename);
        }

        public object[] DoRequire(string filename)
        {
            return lua == null ? null : lua.DoRequire(filename);
        }

        /// <summary>Calls the global function funcName ("a.b.c" paths allowed); null when there is none.</summary>
        public object[] CallFunction(string funcName, params object[] args)
        {
            if (lua == null) return null;
            using (LuaFunction func = lua.GetFunction(funcName, false))
            {
                if (func == null) return null;
                return func.Call(args);
            }
        }

        public bool CheckFunctionExist(string funcName)
        {
            if (lua == null) return false;
            using (LuaFunction func = lua.GetFunction(funcName, false))
            {
                return func != null;
            }
        }

        public void LuaGC()
        {
            if (lua != null) lua.Collect();
        }

        public void Close()
        {
            if (lua == null) return;
            lua.Dispose();
            lua = null;
        }

        void OnDestroy()
        {
            Close();
        }
    }
}
