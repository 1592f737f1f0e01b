/*
 * Exposes the SceneManager singleton, its current scene and both SwitchScene overloads to Lua.
 * SwitchScene picks an overload at run time by checking the types of the leading arguments. Any
 * values after those fixed arguments are collected into a params object array. Instance and
 * CurScene are read-only from Lua.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of the SceneManager members the scripts call (a game platform switch changes scene; a Lua
/// theme closes its sub-scene through the scene now shown).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Core_Scene_SceneManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Core.Scene.SceneManager), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("SwitchScene", SwitchScene);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("CurScene", get_CurScene, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SwitchScene(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The bool overload is tested first. For example, (mgr, "A", true, 5) lands here with
			// params {5}. (mgr, "A", 5) fails the bool check and falls to the next branch, with
			// params {5} taken from position 3.
			if (count >= 3 && TypeChecker.CheckTypes(L, 1, typeof(Game.Core.Scene.SceneManager), typeof(string), typeof(bool)))
			{
				Game.Core.Scene.SceneManager obj = (Game.Core.Scene.SceneManager)ToLua.ToObject(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				bool arg1 = LuaDLL.lua_toboolean(L, 3);
				object[] arg2 = ToLua.ToParamsObject(L, 4, count - 3);
				obj.SwitchScene(arg0, arg1, arg2);
				return 0;
			}
			else if (count >= 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Core.Scene.SceneManager), typeof(string)))
			{
				Game.Core.Scene.SceneManager obj = (Game.Core.Scene.SceneManager)ToLua.ToObject(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				object[] arg1 = ToLua.ToParamsObject(L, 3, count - 2);
				obj.SwitchScene(arg0, arg1);
				return 0;
			}
			else
			{
				// Fewer than two values, or a non-string name, ends here as a Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Core.Scene.SceneManager.SwitchScene");
			}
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
			ToLua.Push(L, Game.Core.Common.SingletonBase<Game.Core.Scene.SceneManager>.Instance);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CurScene(IntPtr L)
	{
		// o is declared outside the try so the catch can tell whether the receiver was nil.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Core.Scene.SceneManager obj = (Game.Core.Scene.SceneManager)o;
			ToLua.Push(L, obj.CurScene);
			return 1;
		}
		catch(Exception e)
		{
			// When position 1 held nil, the cast still succeeds but reading CurScene throws. The
			// message then names the property instead of showing a null-reference text.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CurScene on a nil value" : e.Message);
		}
	}
}
