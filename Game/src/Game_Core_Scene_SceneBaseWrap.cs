using System;
using LuaInterface;

/// <summary>
/// Lua binding of the SceneBase members the scripts call (a Lua theme closes its sub-scene, the title bar opens
/// one). Written in the
/// generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Core_Scene_SceneBaseWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Core.Scene.SceneBase), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("CloseCurSubScene", CloseCurSubScene);
		L.RegFunction("CheckQueueAndSwitchSubScene", CheckQueueAndSwitchSubScene);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CloseCurSubScene(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Core.Scene.SceneBase obj = (Game.Core.Scene.SceneBase)ToLua.CheckObject(L, 1, typeof(Game.Core.Scene.SceneBase));
			obj.CloseCurSubScene();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckQueueAndSwitchSubScene(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Game.Core.Scene.SceneBase obj = (Game.Core.Scene.SceneBase)ToLua.CheckObject(L, 1, typeof(Game.Core.Scene.SceneBase));
			string arg0 = ToLua.CheckString(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.CheckQueueAndSwitchSubScene(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
