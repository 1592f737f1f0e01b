using System;
using LuaInterface;

/// <summary>
/// Lua binding of RankingEvent: the reply's parameters the ranking theme reads. Written in the generated
/// style of the other *Wrap.cs files.
/// </summary>
public class Game_Project_Player_RankingEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.RankingEvent), typeof(Game.Core.Event.EventBase));
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("paramsList", get_paramsList, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_paramsList(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.RankingEvent obj = (Game.Project.Player.RankingEvent)o;
			object[] ret = obj.paramsList;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index paramsList on a nil value" : e.Message);
		}
	}
}
