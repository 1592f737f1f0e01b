/*
 * Lets Lua call three parameterless methods on the titles grid item. Each wrapper fetches the
 * component through Self and invokes the matching method. Any exception is handed back to Lua as
 * an error.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of GridItemPersonalInfoTitle: the profile theme shows, hides and refreshes the titles list.
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Gui_Component_GridItemPersonalInfoTitleWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Gui.Component.GridItemPersonalInfoTitle), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Show", Show);
		L.RegFunction("Hide", Hide);
		L.RegFunction("RefreshTitle", RefreshTitle);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// Requires the component to be the only stack value. A stray extra argument fails here, before
	/// the component method runs.
	/// </summary>
	static Game.Gui.Component.GridItemPersonalInfoTitle Self(IntPtr L)
	{
		ToLua.CheckArgsCount(L, 1);
		return (Game.Gui.Component.GridItemPersonalInfoTitle)ToLua.CheckObject(L, 1, typeof(Game.Gui.Component.GridItemPersonalInfoTitle));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		try
		{
			Self(L).Show();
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
			Self(L).Hide();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RefreshTitle(IntPtr L)
	{
		try
		{
			// RefreshTitle shares the single-receiver rule with Show and Hide.
			Self(L).RefreshTitle();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
