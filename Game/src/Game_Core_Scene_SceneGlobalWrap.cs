using System;
using LuaInterface;

/// <summary>
/// Lua binding of the SceneGlobal members the scripts call (the anchors Lua panels are loaded under).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Core_Scene_SceneGlobalWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Core.Scene.SceneGlobal), typeof(Game.Core.Scene.SceneBase));
		L.RegFunction("GetAnchor", GetAnchor);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAnchor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Core.Scene.SceneGlobal obj = (Game.Core.Scene.SceneGlobal)ToLua.CheckObject(L, 1, typeof(Game.Core.Scene.SceneGlobal));
			UIAnchor.Side arg0 = (UIAnchor.Side)ToLua.CheckObject(L, 2, typeof(UIAnchor.Side));
			UIAnchor o = obj.GetAnchor(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLua.Push(L, Game.Core.Scene.SceneGlobal.Instance);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
