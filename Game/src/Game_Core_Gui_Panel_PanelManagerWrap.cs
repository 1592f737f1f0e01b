/*
 * Exposes the PanelManager singleton and its LoadPanelAndActive method to Lua. The method takes a
 * variable number of arguments. The first four are fixed: the manager, the panel name, the parent
 * Transform and the loaded callback. Every value from position 5 onward is packed into an object
 * array and handed to the load call unchanged.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of the PanelManager members the scripts call (LuaPanelMgr.lua loads its panels through it).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Core_Gui_Panel_PanelManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Core.Gui.Panel.PanelManager), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("LoadPanelAndActive", LoadPanelAndActive);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadPanelAndActive(IntPtr L)
	{
		try
		{
			// The stack size is read first because it decides how many trailing values become
			// params.
			int count = LuaDLL.lua_gettop(L);
			// (manager, panel name, parent Transform, function(panelName, panelGo, exception, args), args...)
			Game.Core.Gui.Panel.PanelManager obj = (Game.Core.Gui.Panel.PanelManager)ToLua.CheckObject(L, 1, typeof(Game.Core.Gui.Panel.PanelManager));
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Transform));
			Game.Core.Gui.Panel.PanelManager.PanelLoaded arg2 = null;
			LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

			// A Lua function is wrapped into a PanelLoaded delegate. Otherwise the value must
			// already be a PanelLoaded object.
			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				 arg2 = (Game.Core.Gui.Panel.PanelManager.PanelLoaded)ToLua.CheckObject(L, 4, typeof(Game.Core.Gui.Panel.PanelManager.PanelLoaded));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 4);
				arg2 = DelegateFactory.CreateDelegate(typeof(Game.Core.Gui.Panel.PanelManager.PanelLoaded), func) as Game.Core.Gui.Panel.PanelManager.PanelLoaded;
			}

			// With six values, positions 5 and 6 become a two-element array. With exactly four
			// values, count - 4 is 0 and the array is empty.
			object[] arg3 = ToLua.ToParamsObject(L, 5, count - 4);
			obj.LoadPanelAndActive(arg0, arg1, arg2, arg3);
			return 0;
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
			// Reads the static SingletonBase instance and ignores the stack. Register passes a
			// null setter, so Lua can read Instance but not assign it.
			ToLua.Push(L, Game.Core.Common.SingletonBase<Game.Core.Gui.Panel.PanelManager>.Instance);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
