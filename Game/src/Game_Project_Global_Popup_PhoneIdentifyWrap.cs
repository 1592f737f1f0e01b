/*
 * Exposes the PhoneIdentify popup to Lua through ToLua. Register builds a class table whose New
 * entry builds an instance from a SceneGlobal. Its Show and Hide entries take only that instance
 * at stack index 1 and call the matching member. Each callback turns a C# exception into a Lua
 * error.
 */
using System;
using LuaInterface;

public class Game_Project_Global_Popup_PhoneIdentifyWrap
{
	public Game_Project_Global_Popup_PhoneIdentifyWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Global.Popup.PhoneIdentify), typeof(object), null);
		L.RegFunction("Show", new LuaCSFunction(Show));
		L.RegFunction("Hide", new LuaCSFunction(Hide));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Project_Global_Popup_PhoneIdentify));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// New accepts exactly one SceneGlobal and returns 1 for the pushed instance. Any other count
	/// raises a Lua error naming the constructor.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Global_Popup_PhoneIdentify(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				Game.Core.Scene.SceneGlobal arg0 = (Game.Core.Scene.SceneGlobal)ToLua.CheckUnityObject(L, 1, typeof(Game.Core.Scene.SceneGlobal));
				Game.Project.Global.Popup.PhoneIdentify obj = new Game.Project.Global.Popup.PhoneIdentify(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Global.Popup.PhoneIdentify.New");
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
			// Show and Hide check that exactly one argument, the PhoneIdentify itself, was passed,
			// and they return 0 because they push nothing.
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Global.Popup.PhoneIdentify obj = (Game.Project.Global.Popup.PhoneIdentify)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.PhoneIdentify));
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
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Global.Popup.PhoneIdentify obj = (Game.Project.Global.Popup.PhoneIdentify)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.PhoneIdentify));
			obj.Hide();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
