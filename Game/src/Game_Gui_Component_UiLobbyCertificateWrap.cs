using System;
using LuaInterface;

/// <summary>
/// Lua binding of the UiLobbyCertificate members the scripts call (the title bar shows and hides its big-win banner).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Gui_Component_UiLobbyCertificateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Gui.Component.UiLobbyCertificate), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Show", Show);
		L.RegFunction("Hide", Hide);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Gui.Component.UiLobbyCertificate obj = (Game.Gui.Component.UiLobbyCertificate)ToLua.CheckObject(L, 1, typeof(Game.Gui.Component.UiLobbyCertificate));
			obj.Show();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Hide(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Gui.Component.UiLobbyCertificate obj = (Game.Gui.Component.UiLobbyCertificate)ToLua.CheckObject(L, 1, typeof(Game.Gui.Component.UiLobbyCertificate));
			obj.Hide();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
