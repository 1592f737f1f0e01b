// Stand-in for LuaFramework (not LuaFramework): Util, the calls into Lua by global name and the memory clean-up.
using System;

namespace LuaFramework
{
    public static class Util
    {
        static LuaManager Mgr { get { return AppFacade.Instance.GetManager<LuaManager>(LuaManager.Name); } }

        /// <summary>Calls module.func (or the global func when module is empty) with args.</summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaManager mgr = Mgr;
            if (!mgr) return null;
            string name = string.IsNullOrEmpty(module) ? func : module + "." + func;
            return mgr.CallFunction(name, args);
        }

        public static void ClearMemory()
        {
            GC.Collect();
            LuaManager mgr = Mgr;
            if (mgr) mgr.LuaGC();
        }
    }
}
