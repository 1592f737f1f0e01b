/*
 * Exposes four PanelRanking members to Lua. OpenRankList and OpenRewardList each have one overload
 * without an int and one with it, chosen by exact argument count. OpenRankTopPage takes only the
 * panel. GetCountingStringFormatByRankingType is static, so it takes the ranking type as its only
 * argument and has no receiver.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of the PanelRanking members the scripts call (ThemeRanking opens its views and formats the
/// scores).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Gui_Panel_PanelRankingWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Gui.Panel.PanelRanking), typeof(Game.Core.Gui.Panel.PanelBase));
		L.RegFunction("OpenRankList", OpenRankList);
		L.RegFunction("OpenRewardList", OpenRewardList);
		L.RegFunction("OpenRankTopPage", OpenRankTopPage);
		L.RegFunction("GetCountingStringFormatByRankingType", GetCountingStringFormatByRankingType);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OpenRankList(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Dispatch uses exact counts. (panel) calls the parameterless overload and (panel, 2)
			// calls OpenRankList(2). (panel, 2, 3) matches neither branch and raises the error
			// below.
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(Game.Gui.Panel.PanelRanking)))
			{
				Game.Gui.Panel.PanelRanking obj = (Game.Gui.Panel.PanelRanking)ToLua.ToObject(L, 1);
				obj.OpenRankList();
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Gui.Panel.PanelRanking), typeof(int)))
			{
				Game.Gui.Panel.PanelRanking obj = (Game.Gui.Panel.PanelRanking)ToLua.ToObject(L, 1);
				// CheckTypes has already confirmed a number at position 2, so the unchecked read
				// is enough. The cast truncates any fraction.
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				obj.OpenRankList(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Gui.Panel.PanelRanking.OpenRankList");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OpenRewardList(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Same count-based overload choice as OpenRankList.
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(Game.Gui.Panel.PanelRanking)))
			{
				Game.Gui.Panel.PanelRanking obj = (Game.Gui.Panel.PanelRanking)ToLua.ToObject(L, 1);
				obj.OpenRewardList();
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Gui.Panel.PanelRanking), typeof(int)))
			{
				Game.Gui.Panel.PanelRanking obj = (Game.Gui.Panel.PanelRanking)ToLua.ToObject(L, 1);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				obj.OpenRewardList(arg0);
				return 0;
			}
			else
			{
				// Any other count or argument type ends here as a Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Gui.Panel.PanelRanking.OpenRewardList");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OpenRankTopPage(IntPtr L)
	{
		try
		{
			// Exactly one value, the panel itself.
			ToLua.CheckArgsCount(L, 1);
			Game.Gui.Panel.PanelRanking obj = (Game.Gui.Panel.PanelRanking)ToLua.CheckObject(L, 1, typeof(Game.Gui.Panel.PanelRanking));
			obj.OpenRankTopPage();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCountingStringFormatByRankingType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Position 1 is the ranking type, not a panel. Calling this with ':' on a panel puts
			// two values on the stack and fails the count check.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			string o = Game.Gui.Panel.PanelRanking.GetCountingStringFormatByRankingType(arg0);
			// The format string is returned to Lua as the only result.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
