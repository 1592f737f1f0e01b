// Stand-in for LuaFramework (not LuaFramework): AppFacade keeps the framework's managers as components of one
// "GameManager" object kept across scenes. StartUp adds the LuaManager ("LuaScriptMgr"), which brings Lua up at once.
using System.Collections.Generic;
using UnityEngine;
using LuaFramework;

public class AppFacade
{
    static AppFacade instance;
    readonly Dictionary<string, object> managers = new Dictionary<string, object>();
    GameObject host;

    public static AppFacade Instance
    {
        get
        {
            if (instance == null) instance = new AppFacade();
            return instance;
        }
    }

    GameObject Host
    {
        get
        {
            if (!host)
            {
                host = GameObject.Find("GameManager");
                if (!host) host = new GameObject("GameManager");
                Object.DontDestroyOnLoad(host);
            }
            return host;
        }
    }

    /// <summary>Adds the Lua manager (once) and starts it: state, binding, Main.lua.</summary>
    public void StartUp()
    {
        HLUA.IsShuttingDown = false; // the body that brings Lua up again ends the last one's shutdown
        LuaManager mgr = GetManager<LuaManager>(LuaManager.Name);
        if (!mgr)
        {
            mgr = Host.AddComponent<LuaManager>();
            managers[LuaManager.Name] = mgr;
        }
        if (mgr.CurrState == null) mgr.InitStart();
    }

    public T GetManager<T>(string typeName) where T : class
    {
        object m;
        if (!managers.TryGetValue(typeName, out m)) return null;
        T t = m as T;
        Object u = m as Object;
        if (!ReferenceEquals(u, null) && !u) { managers.Remove(typeName); return null; }
        return t;
    }

    public void RemoveManager(string typeName)
    {
        object m;
        if (!managers.TryGetValue(typeName, out m)) return;
        managers.Remove(typeName);
        Component c = m as Component;
        if (c) Object.Destroy(c);
    }

    /// <summary>Closes Lua and forgets every manager.</summary>
    public static void DoDestroy()
    {
        if (instance == null) return;
        LuaManager mgr = instance.GetManager<LuaManager>(LuaManager.Name);
        if (mgr) mgr.Close();
        instance.managers.Clear();
        instance = null;
    }

    /// <summary>Throws the Lua state away and brings a new one up (Main.lua runs again).</summary>
    public static void ResetLuaManager()
    {
        LuaManager mgr = Instance.GetManager<LuaManager>(LuaManager.Name);
        if (mgr) mgr.Close();
        Instance.StartUp();
    }
}
