/// <summary>
/// Exposes Game.Project.Player.DailyReward to Lua. It registers a parameterless constructor, the
/// methods GetSortDailyRewardData and isExist, and a read-only Event. It also registers read-write
/// Year, Month, RewardCount, NextGetRewardTime and DailyRewardDic. Each accessor takes the instance
/// from stack slot 1 without a type check and relies on the cast and the catch to turn a nil or
/// wrong receiver into a Lua error. The four int setters convert with luaL_checknumber, while the
/// dictionary setter checks the value's type with CheckObject before assigning it.
/// </summary>
public class Game_Project_Player_DailyRewardWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The class table opens here, and every RegFunction and RegVar below attaches to it until
		// EndClass.
		L.BeginClass(typeof(Game.Project.Player.DailyReward), typeof(object), null);
		L.RegFunction("GetSortDailyRewardData", new LuaInterface.LuaCSFunction(GetSortDailyRewardData));
		L.RegFunction("isExist", new LuaInterface.LuaCSFunction(isExist));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_Project_Player_DailyReward));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Event gets no setter, so Lua can read the dispatcher but cannot assign a new one.
		L.RegVar("Event", new LuaInterface.LuaCSFunction(get_Event), null);
		L.RegVar("Year", new LuaInterface.LuaCSFunction(get_Year), new LuaInterface.LuaCSFunction(set_Year));
		L.RegVar("Month", new LuaInterface.LuaCSFunction(get_Month), new LuaInterface.LuaCSFunction(set_Month));
		L.RegVar("RewardCount", new LuaInterface.LuaCSFunction(get_RewardCount), new LuaInterface.LuaCSFunction(set_RewardCount));
		L.RegVar("NextGetRewardTime", new LuaInterface.LuaCSFunction(get_NextGetRewardTime), new LuaInterface.LuaCSFunction(set_NextGetRewardTime));
		// DailyRewardDic has a setter, so Lua can replace the whole dictionary as well as read it.
		L.RegVar("DailyRewardDic", new LuaInterface.LuaCSFunction(get_DailyRewardDic), new LuaInterface.LuaCSFunction(set_DailyRewardDic));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Player_DailyReward(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// New takes no arguments; New(1) or any other call with values raises the
			// invalid-arguments error.
			if (count == 0)
			{
				Game.Project.Player.DailyReward obj = new Game.Project.Player.DailyReward();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.DailyReward.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetSortDailyRewardData(System.IntPtr L)
	{
		try
		{
			// The receiver is the only argument and is checked to be a DailyReward before the
			// call.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.DailyReward));
			// The returned list goes back to Lua as a C# object, not as a Lua table.
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> o = obj.GetSortDailyRewardData();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int isExist(System.IntPtr L)
	{
		try
		{
			// Takes two values: the receiver and the int key that isExist tests, as in
			// reward:isExist(15).
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.DailyReward));
			// luaL_checknumber raises a Lua error for a non-number such as a table. The cast drops
			// any fraction, so 15.8 is tested as 15.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool o = obj.isExist(arg0);
			// The bool result is pushed as a Lua boolean, and returning 1 tells Lua one value is
			// on the stack.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Event(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			Game.Core.Event.EventDispatcher<Game.Project.Player.DailyRewardEvent> ret = obj.Event;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Year(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject returns null for a nil slot, so the property read on the cast result
			// throws. The catch then reports it as indexing Year on a nil value.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			int ret = obj.Year;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// A receiver of the wrong type is not null, so the cast exception's own message is
			// kept instead of the nil-index text.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Year on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Month(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			int ret = obj.Month;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Month on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_RewardCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			int ret = obj.RewardCount;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RewardCount on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_NextGetRewardTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			int ret = obj.NextGetRewardTime;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index NextGetRewardTime on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DailyRewardDic(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			// The int-keyed dictionary is pushed as a C# object rather than built into a Lua
			// table.
			System.Collections.Generic.Dictionary<int, Game.Project.Data.DailyRewardData> ret = obj.DailyRewardDic;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DailyRewardDic on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Year(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			// The setter needs a number in slot 2: a table there raises a Lua error, and 2.9 is
			// stored as 2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Year = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Year on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Month(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			// This callback only converts the number, so any limits on the value belong to the C#
			// property.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Month = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Month on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_RewardCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.RewardCount = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index RewardCount on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_NextGetRewardTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			// NextGetRewardTime is stored as an int, so the Lua number is truncated, for instance
			// 3600.5 becomes 3600.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.NextGetRewardTime = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index NextGetRewardTime on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_DailyRewardDic(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyReward obj = (Game.Project.Player.DailyReward)o;
			// Unlike the int setters, this one uses CheckObject, which raises a Lua error when
			// slot 2 does not hold a Dictionary<int, DailyRewardData>.
			System.Collections.Generic.Dictionary<int, Game.Project.Data.DailyRewardData> arg0 = (System.Collections.Generic.Dictionary<int, Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, Game.Project.Data.DailyRewardData>));
			obj.DailyRewardDic = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DailyRewardDic on a nil value" : e.Message);
		}
	}
}
