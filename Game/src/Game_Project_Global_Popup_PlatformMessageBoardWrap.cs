/*
 * Exposes the PlatformMessageBoard popup to Lua through ToLua. Register fills the class table, New
 * builds an instance from one SceneGlobal, and Show and Hide call through on the instance found at
 * stack index 1. Exceptions in any callback are reported to Lua as errors.
 */
using System;
using LuaInterface;

public class Game_Project_Global_Popup_PlatformMessageBoardWrap
{
	public Game_Project_Global_Popup_PlatformMessageBoardWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Global.Popup.PlatformMessageBoard), typeof(object), null);
		L.RegFunction("Show", new LuaCSFunction(Show));
		L.RegFunction("Hide", new LuaCSFunction(Hide));
		// Lua builds instances with New, since the constructor is exposed under that name.
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Project_Global_Popup_PlatformMessageBoard));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Global_Popup_PlatformMessageBoard(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// CheckUnityObject raises a Lua error unless position 1 holds a SceneGlobal Unity
				// object. The catch below reports any constructor exception the same way.
				Game.Core.Scene.SceneGlobal arg0 = (Game.Core.Scene.SceneGlobal)ToLua.CheckUnityObject(L, 1, typeof(Game.Core.Scene.SceneGlobal));
				Game.Project.Global.Popup.PlatformMessageBoard obj = new Game.Project.Global.Popup.PlatformMessageBoard(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Global.Popup.PlatformMessageBoard.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Global.Popup.PlatformMessageBoard obj = (Game.Project.Global.Popup.PlatformMessageBoard)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.PlatformMessageBoard));
			obj.Show();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Hide(IntPtr L)
	{
		try
		{
			// Hide needs exactly the board itself as its argument and returns 0 because it pushes
			// nothing back to Lua.
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Global.Popup.PlatformMessageBoard obj = (Game.Project.Global.Popup.PlatformMessageBoard)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.PlatformMessageBoard));
			obj.Hide();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
