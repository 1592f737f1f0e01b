/// <summary>
/// Exposes Game.Project.Player.DailyMission to Lua: a parameterless constructor, five instance
/// methods, a read-only Event dispatcher and a read-write ResetTime. SetData is the only overloaded
/// method, so its callback picks a C# overload from the argument count and types. The other methods
/// check a fixed count and convert each argument with checks that raise Lua errors. Values passed
/// to SetData and UpdateMissionNowValue go straight to the C# instance.
/// </summary>
public class Game_Project_Player_DailyMissionWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.DailyMission), typeof(object), null);
		L.RegFunction("SetData", new LuaInterface.LuaCSFunction(SetData));
		L.RegFunction("GetSortedList", new LuaInterface.LuaCSFunction(GetSortedList));
		L.RegFunction("UpdateMissionNowValue", new LuaInterface.LuaCSFunction(UpdateMissionNowValue));
		L.RegFunction("IsOneFinish", new LuaInterface.LuaCSFunction(IsOneFinish));
		L.RegFunction("IsNeedToRequestData", new LuaInterface.LuaCSFunction(IsNeedToRequestData));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_Project_Player_DailyMission));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("Event", new LuaInterface.LuaCSFunction(get_Event), null);
		L.RegVar("ResetTime", new LuaInterface.LuaCSFunction(get_ResetTime), new LuaInterface.LuaCSFunction(set_ResetTime));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Player_DailyMission(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.DailyMission obj = new Game.Project.Player.DailyMission();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.DailyMission.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetData(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The count includes the receiver, so two values mean data:SetData(dict) and select
			// the dictionary overload. CheckTypes tests each position from index 1 without
			// raising, so a mismatch falls through to the next branch.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Player.DailyMission), typeof(System.Collections.Generic.Dictionary<uint, Game.Project.Data.DailyMissionData>)))
			{
				Game.Project.Player.DailyMission obj = (Game.Project.Player.DailyMission)LuaInterface.ToLua.ToObject(L, 1);
				System.Collections.Generic.Dictionary<uint, Game.Project.Data.DailyMissionData> arg0 = (System.Collections.Generic.Dictionary<uint, Game.Project.Data.DailyMissionData>)LuaInterface.ToLua.ToObject(L, 2);
				obj.SetData(arg0);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Player.DailyMission), typeof(uint), typeof(Game.Project.Data.DailyMissionData)))
			{
				Game.Project.Player.DailyMission obj = (Game.Project.Player.DailyMission)LuaInterface.ToLua.ToObject(L, 1);
				// lua_tonumber is enough here because CheckTypes already confirmed a number at
				// position 2. The double is truncated to uint, so 7.0 gives 7.
				uint arg0 = (uint)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				Game.Project.Data.DailyMissionData arg1 = (Game.Project.Data.DailyMissionData)LuaInterface.ToLua.ToObject(L, 3);
				obj.SetData(arg0, arg1);
				return 0;
			}
			else
			{
				// Any other count or mix of types, such as SetData(dict, extra), ends here with a
				// Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Project.Player.DailyMission.SetData");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetSortedList(System.IntPtr L)
	{
		try
		{
			// Only the receiver may be passed, and CheckObject raises a Lua error if it is not a
			// DailyMission.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.DailyMission obj = (Game.Project.Player.DailyMission)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.DailyMission));
			// The list is pushed to Lua as a C# object rather than built into a Lua table.
			System.Collections.Generic.List<Game.Project.Data.DailyMissionData> o = obj.GetSortedList();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateMissionNowValue(System.IntPtr L)
	{
		try
		{
			// Takes the receiver plus two numbers. Each luaL_checknumber raises a Lua error for a
			// non-number, and the casts drop fractions, so (3.5, 10) reaches C# as (3, 10).
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.DailyMission obj = (Game.Project.Player.DailyMission)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.DailyMission));
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uint arg1 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.UpdateMissionNowValue(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsOneFinish(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.DailyMission obj = (Game.Project.Player.DailyMission)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.DailyMission));
			bool o = obj.IsOneFinish();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsNeedToRequestData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.DailyMission obj = (Game.Project.Player.DailyMission)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.DailyMission));
			// The call runs only for its effect: nothing is pushed and the callback returns 0, so
			// Lua receives no value.
			obj.IsNeedToRequestData();
			return 0;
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
			Game.Project.Player.DailyMission obj = (Game.Project.Player.DailyMission)o;
			Game.Core.Event.EventDispatcher<Game.Project.Player.DailyMissionEvent> ret = obj.Event;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ResetTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyMission obj = (Game.Project.Player.DailyMission)o;
			uint ret = obj.ResetTime;
			// ResetTime is pushed with lua_pushnumber, so any uint value reaches Lua as a double
			// without loss.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ResetTime on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_ResetTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.DailyMission obj = (Game.Project.Player.DailyMission)o;
			// The fraction is dropped before storing, so 86400.9 is stored as 86400.
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.ResetTime = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ResetTime on a nil value" : e.Message);
		}
	}
}
