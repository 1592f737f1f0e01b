using System;
using LuaInterface;

/// <summary>
/// Lua binding of the UiMarquee members the scripts call (the title bar shows and hides its marquee).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Gui_Component_UiMarqueeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Gui.Component.UiMarquee), typeof(UnityEngine.MonoBehaviour));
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
			Game.Gui.Component.UiMarquee obj = (Game.Gui.Component.UiMarquee)ToLua.CheckObject(L, 1, typeof(Game.Gui.Component.UiMarquee));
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
			Game.Gui.Component.UiMarquee obj = (Game.Gui.Component.UiMarquee)ToLua.CheckObject(L, 1, typeof(Game.Gui.Component.UiMarquee));
			obj.Hide();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
