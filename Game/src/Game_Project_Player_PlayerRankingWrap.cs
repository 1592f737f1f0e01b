/// <summary>
/// Exposes Game.Project.Player.PlayerRanking to Lua through the ToLua LuaInterface bindings.
/// Register declares the class and binds each Lua-visible name to a static callback here. Every
/// callback reads its arguments from the Lua stack, with the PlayerRanking instance in slot 1 for
/// instance methods. It converts them to C# types, calls the matching PlayerRanking member, pushes
/// any result back and returns how many values it pushed. C# exceptions are caught and handed to
/// toluaL_exception rather than crossing into native code. Register must run on a LuaState before
/// Lua scripts can use any of these names.
/// </summary>
public class Game_Project_Player_PlayerRankingWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class table for PlayerRanking with System.Object as its base. Every
		// RegFunction and RegVar below attaches to this open table, so they must stay between
		// BeginClass and EndClass.
		L.BeginClass(typeof(Game.Project.Player.PlayerRanking), typeof(System.Object), null);
		// Each string is the key Lua code calls. Renaming a string here breaks Lua callers even if
		// the C# method keeps its name, and renaming the C# method alone leaves this string
		// unchanged.
		L.RegFunction("IsNeedGetRankDataFromServer", new LuaInterface.LuaCSFunction(IsNeedGetRankDataFromServer));
		L.RegFunction("GetRemindFlag", new LuaInterface.LuaCSFunction(GetRemindFlag));
		L.RegFunction("SetRank", new LuaInterface.LuaCSFunction(SetRank));
		L.RegFunction("GetRankingCountByRankingType", new LuaInterface.LuaCSFunction(GetRankingCountByRankingType));
		L.RegFunction("GetRank", new LuaInterface.LuaCSFunction(GetRank));
		L.RegFunction("SetScore", new LuaInterface.LuaCSFunction(SetScore));
		L.RegFunction("SetNextScore", new LuaInterface.LuaCSFunction(SetNextScore));
		L.RegFunction("GetScore", new LuaInterface.LuaCSFunction(GetScore));
		L.RegFunction("GetNextScore", new LuaInterface.LuaCSFunction(GetNextScore));
		L.RegFunction("SetRankingHistory", new LuaInterface.LuaCSFunction(SetRankingHistory));
		L.RegFunction("GetRankingUidFromHistory", new LuaInterface.LuaCSFunction(GetRankingUidFromHistory));
		L.RegFunction("GetLatestRankingUid", new LuaInterface.LuaCSFunction(GetLatestRankingUid));
		L.RegFunction("GetRankData", new LuaInterface.LuaCSFunction(GetRankData));
		L.RegFunction("SetRankData", new LuaInterface.LuaCSFunction(SetRankData));
		L.RegFunction("GetRankingData", new LuaInterface.LuaCSFunction(GetRankingData));
		L.RegFunction("SetRankingData", new LuaInterface.LuaCSFunction(SetRankingData));
		L.RegFunction("GetLatestRankingIdByRankingType", new LuaInterface.LuaCSFunction(GetLatestRankingIdByRankingType));
		L.RegFunction("SetRankingTypeAndIdMapping", new LuaInterface.LuaCSFunction(SetRankingTypeAndIdMapping));
		L.RegFunction("SetRankingTopData", new LuaInterface.LuaCSFunction(SetRankingTopData));
		L.RegFunction("GetRankingTypesByGame", new LuaInterface.LuaCSFunction(GetRankingTypesByGame));
		L.RegFunction("GetRankingTypeByGame", new LuaInterface.LuaCSFunction(GetRankingTypeByGame));
		L.RegFunction("GetFirstRankingTypeByGame", new LuaInterface.LuaCSFunction(GetFirstRankingTypeByGame));
		L.RegFunction("GetRankingNameIdByGame", new LuaInterface.LuaCSFunction(GetRankingNameIdByGame));
		L.RegFunction("GetRankingTopDataByRankingType", new LuaInterface.LuaCSFunction(GetRankingTopDataByRankingType));
		L.RegFunction("GetIconNameByGameType", new LuaInterface.LuaCSFunction(GetIconNameByGameType));
		L.RegFunction("GetGameTypeByIndex", new LuaInterface.LuaCSFunction(GetGameTypeByIndex));
		L.RegFunction("GetIndexByGameType", new LuaInterface.LuaCSFunction(GetIndexByGameType));
		L.RegFunction("GetGameTypeByRankingType", new LuaInterface.LuaCSFunction(GetGameTypeByRankingType));
		L.RegFunction("GetGameTypeCount", new LuaInterface.LuaCSFunction(GetGameTypeCount));
		L.RegFunction("CallLuaRankMethod", new LuaInterface.LuaCSFunction(CallLuaRankMethod));
		// New is the Lua-side constructor, reached as PlayerRanking.New(). The callback accepts no
		// arguments.
		L.RegFunction("New", _CreateGame_Project_Player_PlayerRanking);
		// Routes Lua's tostring() on an instance through the shared ToLua helper instead of a
		// per-class function.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Game, NowRankingObj and NowRankingObjInt are static on PlayerRanking. Reading or writing
		// them through any instance touches one class-wide value, not per-object state.
		L.RegVar("Game", get_Game, set_Game);
		L.RegVar("NowRankingObj", get_NowRankingObj, set_NowRankingObj);
		// Event gets a getter and a null setter, so only reading Event from Lua is bound here.
		L.RegVar("Event", get_Event, null);
		L.RegVar("NowRankingObjInt", get_NowRankingObjInt, set_NowRankingObjInt);
		// Closes the class table opened by BeginClass. Registrations after this point would not
		// belong to PlayerRanking.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a callback that native code invokes directly.
	/// Ahead-of-time compiled platforms need this mark for static callbacks handed to native code.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Player_PlayerRanking(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack, that is, the arguments passed to
			// New. PlayerRanking.New() yields 0.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.PlayerRanking obj = new Game.Project.Player.PlayerRanking();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any other argument count, for example PlayerRanking.New(5) with a count of 1,
				// raises a Lua error with this message and constructs nothing.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.PlayerRanking.New");
			}
		}
		catch (System.Exception e)
		{
			// A constructor exception becomes a Lua error through toluaL_exception, and its return
			// value goes back to Lua. Every callback below uses the same catch pattern.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsNeedGetRankDataFromServer(System.IntPtr L)
	{
		try
		{
			// The count includes self. obj:IsNeedGetRankDataFromServer(key) puts obj in slot 1 and
			// key in slot 2, so exactly 2 values are required, and an extra argument fails the
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject raises an error if slot 1 is not a PlayerRanking. That happens, for
			// example, when the method is called with a dot instead of a colon and the key lands
			// in slot 1.
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			// Slot 2 must hold a string. It is passed to the instance method as the key.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			bool o = obj.IsNeedGetRankDataFromServer(arg0);
			// The C# bool becomes a Lua boolean. Returning 1 tells Lua one result was pushed.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRemindFlag(System.IntPtr L)
	{
		try
		{
			// Only self is expected: obj:GetRemindFlag() passes the check, and
			// obj:GetRemindFlag(x) fails it with a count of 2.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			bool o = obj.GetRemindFlag();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRank(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// luaL_checknumber yields a double, and the cast to int truncates toward zero. A Lua
			// value of 3.9 arrives as 3 and -2.5 as -2. A double outside the int range has no
			// defined result from this cast.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetRank(arg0, arg1);
			// Returning 0 means nothing was pushed, so the Lua call yields no values.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRankingCountByRankingType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			// Uses the same truncating double-to-int conversion as SetRank, so ranking types from
			// Lua should be whole numbers.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int o = obj.GetRankingCountByRankingType(arg0);
			// lua_pushinteger hands the int count back to Lua as a number.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRank(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The key is a string and the result is an int, pushed with lua_pushinteger like the
			// count above.
			int o = obj.GetRank(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetScore(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// tolua_checkint64 reads the score as a long. The int arguments elsewhere go through a
			// double and a cast instead.
			long arg1 = LuaInterface.LuaDLL.tolua_checkint64(L, 3);
			// The string key in slot 2 comes first, then the long score in slot 3, matching the C#
			// parameter order.
			obj.SetScore(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetNextScore(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			long arg1 = LuaInterface.LuaDLL.tolua_checkint64(L, 3);
			// Takes the same string key and 64-bit conversion as SetScore; only the target member
			// differs.
			obj.SetNextScore(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetScore(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			long o = obj.GetScore(arg0);
			// tolua_pushint64 pushes the long through ToLua's 64-bit path, the counterpart of the
			// tolua_checkint64 read in SetScore.
			LuaInterface.LuaDLL.tolua_pushint64(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetNextScore(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			long o = obj.GetNextScore(arg0);
			// Mirrors GetScore: the string key goes in, and the long result returns through the
			// 64-bit push.
			LuaInterface.LuaDLL.tolua_pushint64(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRankingHistory(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Slot 3 must hold a C# List<string> object. A value of any other type, such as a Lua
			// table, makes CheckObject raise an error before the method runs.
			System.Collections.Generic.List<string> arg1 = (System.Collections.Generic.List<string>)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<string>));
			// The method receives the same List instance that Lua holds, so later changes made to
			// that list from Lua reach anything that keeps the reference.
			obj.SetRankingHistory(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRankingUidFromHistory(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			// Both numeric slots go through the truncating cast in order.
			// obj:GetRankingUidFromHistory(2, 0) passes 2 as the first argument and 0 as the
			// second.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			string o = obj.GetRankingUidFromHistory(arg0, arg1);
			// The string result is pushed as a Lua string.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetLatestRankingUid(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			// The single int argument comes from slot 2, and the uid is returned to Lua as a
			// string.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string o = obj.GetLatestRankingUid(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRankData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The list comes back as a List<PlayerRedisData>, not a Lua table.
			System.Collections.Generic.List<Game.Project.Data.PlayerRedisData> o = obj.GetRankData(arg0);
			// PushObject pushes the list as an object reference. Lua code accesses it through the
			// list's own bindings rather than as a native Lua table.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRankData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Slot 3 must be a List<PlayerRedisData>, the type GetRankData returns, so a list
			// obtained from GetRankData can be passed back here.
			System.Collections.Generic.List<Game.Project.Data.PlayerRedisData> arg1 = (System.Collections.Generic.List<Game.Project.Data.PlayerRedisData>)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<Game.Project.Data.PlayerRedisData>));
			obj.SetRankData(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRankingData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The RankingData for the string key is pushed as an object reference, the same way
			// GetRankData pushes its list.
			Game.Project.Data.RankingData o = obj.GetRankingData(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRankingData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// CheckObject enforces a RankingData in slot 3. Any other type raises an error before
			// the instance method runs.
			Game.Project.Data.RankingData arg1 = (Game.Project.Data.RankingData)LuaInterface.ToLua.CheckObject(L, 3, typeof(Game.Project.Data.RankingData));
			obj.SetRankingData(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetLatestRankingIdByRankingType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			// The ranking type in slot 2 is truncated to an int, and the resulting id is pushed as
			// an integer.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int o = obj.GetLatestRankingIdByRankingType(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRankingTypeAndIdMapping(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			// The whole mapping arrives as one argument in slot 2. Only a C# Dictionary<int, int>
			// passes the type check, so a Lua table must be converted before this call.
			System.Collections.Generic.Dictionary<int, int> arg0 = (System.Collections.Generic.Dictionary<int, int>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, int>));
			obj.SetRankingTypeAndIdMapping(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRankingTopData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			// Same pattern as the mapping above, but the values are PlayerRedisData objects keyed
			// by int. Slot 2 must hold exactly that dictionary type.
			System.Collections.Generic.Dictionary<int, Game.Project.Data.PlayerRedisData> arg0 = (System.Collections.Generic.Dictionary<int, Game.Project.Data.PlayerRedisData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, Game.Project.Data.PlayerRedisData>));
			obj.SetRankingTopData(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRankingTypesByGame(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Returns a List<int>, which PushObject below hands to Lua as an object reference.
			System.Collections.Generic.List<int> o = obj.GetRankingTypesByGame(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRankingTypeByGame(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			// Two int arguments are read in order, slot 2 then slot 3, each truncated toward zero.
			// They are passed to the instance method positionally.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int o = obj.GetRankingTypeByGame(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFirstRankingTypeByGame(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// One int argument in, one int pushed back.
			int o = obj.GetFirstRankingTypeByGame(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRankingNameIdByGame(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Returns a List<int> pushed as an object, like GetRankingTypesByGame, so Lua indexes
			// it through the list bindings.
			System.Collections.Generic.List<int> o = obj.GetRankingNameIdByGame(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRankingTopDataByRankingType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// A single PlayerRedisData is pushed by reference for the int ranking type in slot 2.
			Game.Project.Data.PlayerRedisData o = obj.GetRankingTopDataByRankingType(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetIconNameByGameType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The int game type from slot 2 selects the icon name, which is pushed as a Lua
			// string.
			string o = obj.GetIconNameByGameType(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetGameTypeByIndex(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Index and game type are both ints on each side of the boundary. A fractional index
			// from Lua is truncated, so 1.5 is looked up as 1.
			int o = obj.GetGameTypeByIndex(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetIndexByGameType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The inverse direction of GetGameTypeByIndex, with the same int conversion on the way
			// in and out.
			int o = obj.GetIndexByGameType(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetGameTypeByRankingType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The ranking type is truncated to int, and the game type is returned as an integer.
			int o = obj.GetGameTypeByRankingType(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetGameTypeCount(System.IntPtr L)
	{
		try
		{
			// Only self is expected, so passing any argument makes the count check fail.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			int o = obj.GetGameTypeCount();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CallLuaRankMethod(System.IntPtr L)
	{
		try
		{
			// There is no CheckArgsCount here because the call takes a variable number of
			// arguments. The stack size decides how many extra arguments are gathered.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerRanking));
			// Slot 2 must be the method name string. With only self on the stack, CheckString
			// fails and raises a Lua error.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// ToParamsObject collects count - 2 values starting at slot 3. For
			// obj:CallLuaRankMethod(m, 1, x), count is 4 and the array holds 2 values. With only
			// self and the name, count - 2 is 0 and the array is empty.
			System.Object[] arg1 = LuaInterface.ToLua.ToParamsObject(L, 3, count - 2);
			System.Object[] o = obj.CallLuaRankMethod(arg0, arg1);
			// The object[] result is pushed as one value, and the return of 1 reflects that. Lua
			// receives a single array object rather than the elements as separate return values.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Game(System.IntPtr L)
	{
		try
		{
			// Static getter: no instance is read from the stack, and the class-wide Game value is
			// pushed as an integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, Game.Project.Player.PlayerRanking.Game);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NowRankingObj(System.IntPtr L)
	{
		try
		{
			// ToLua.Push chooses how to push from the value's runtime type, because this getter
			// works with an object-typed static rather than a primitive.
			LuaInterface.ToLua.Push(L, Game.Project.Player.PlayerRanking.NowRankingObj);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Event(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject is used instead of CheckObject, so a non-PlayerRanking self is not rejected
			// up front. A nil self yields null, and the access to obj.Event then throws inside the
			// try block.
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The cast to PlayerRanking throws if slot 1 holds an object of another type. That
			// exception is caught below with its own message kept.
			Game.Project.Player.PlayerRanking obj = (Game.Project.Player.PlayerRanking)o;
			Game.Core.Event.EventDispatcher<Game.Project.Player.RankingEvent> ret = obj.Event;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// A null o selects the nil-index message, which names Event for the Lua caller. Any
			// other failure, such as the invalid cast, reports the exception's own message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NowRankingObjInt(System.IntPtr L)
	{
		try
		{
			// Static getter like Game. It reads the class-wide NowRankingObjInt without touching
			// the stack's first slot.
			LuaInterface.LuaDLL.lua_pushinteger(L, Game.Project.Player.PlayerRanking.NowRankingObjInt);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Game(System.IntPtr L)
	{
		try
		{
			// Setters read the new value from slot 2; slot 1 holds whatever the assignment was
			// made on. The static field ignores slot 1, so the value is stored class-wide.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Player.PlayerRanking.Game = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_NowRankingObj(System.IntPtr L)
	{
		try
		{
			// Assigning anything other than a RankingObj makes CheckObject raise an error before
			// the static field changes, so the previous value stays in place.
			Game.Gui.Panel.PanelRanking.RankingObj arg0 = (Game.Gui.Panel.PanelRanking.RankingObj)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Gui.Panel.PanelRanking.RankingObj));
			Game.Project.Player.PlayerRanking.NowRankingObj = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_NowRankingObjInt(System.IntPtr L)
	{
		try
		{
			// The value is truncated toward zero like the other numeric arguments, so assigning
			// 2.8 stores 2 class-wide.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Player.PlayerRanking.NowRankingObjInt = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
