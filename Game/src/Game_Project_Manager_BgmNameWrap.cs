/// <summary>
/// Exposes a fixed set of music and sound names to Lua as a read-only static table called
/// "BgmName". Register opens that table, binds each Lua field to a getter with no setter, and then
/// closes it. Each getter pushes one string literal onto the Lua stack and reports one result.
/// Register must run on the LuaState before any script reads BgmName. The Lua field name and the
/// pushed string do not always match.
/// </summary>
public class Game_Project_Manager_BgmNameWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginStaticLibs and EndStaticLibs bracket the registrations, so every RegVar between
		// them goes into the "BgmName" table; new entries must be added before the closing call.
		L.BeginStaticLibs("BgmName");
		// Passing null as the setter leaves the field with no write accessor, and each field name
		// here is tied to the getter named beside it.
		L.RegVar("GamePlay", get_GamePlay, null);
		L.RegVar("GameReadyHand", get_GameReadyHand, null);
		L.RegVar("Slot1Fever", get_Slot1Fever, null);
		L.RegVar("Slot1Lobby", get_Slot1Lobby, null);
		L.RegVar("Slot1Machine", get_Slot1Machine, null);
		L.RegVar("Slot2Lobby", get_Slot2Lobby, null);
		L.RegVar("Slot2Machine", get_Slot2Machine, null);
		L.RegVar("DerbyGambleMusic", get_DerbyGambleMusic, null);
		L.RegVar("DerbyGambleCountdownMusic", get_DerbyGambleCountdownMusic, null);
		L.RegVar("DerbyIngameMusic7s", get_DerbyIngameMusic7s, null);
		L.RegVar("DerbyIngameMusic22s", get_DerbyIngameMusic22s, null);
		L.RegVar("DerbyCheerSound_01", get_DerbyCheerSound_01, null);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute marks the static method as a callback of the LuaCSFunction delegate type,
	/// which lets the native Lua runtime call it directly; every getter below carries the same
	/// attribute.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_GamePlay(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "game_normal1");
			// The return value tells Lua how many results sit on the stack, here the single pushed
			// string.
			return 1;
		}
		catch (System.Exception e)
		{
			// An exception is converted by toluaL_exception instead of propagating out to the
			// native caller, and its return value is handed back to Lua in place of a result
			// count.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_GameReadyHand(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "game_readyhand");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Slot1Fever(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "slot1_FeverMusic");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Slot1Lobby(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "slot1_LobbyMusic");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Slot1Machine(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "slot1_MachineMusic");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Slot2Lobby(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "slot2_LobbyMusic");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Slot2Machine(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "slot2_MachineMusic");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_DerbyGambleMusic(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "derby_GambleMusic");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_DerbyGambleCountdownMusic(System.IntPtr L)
	{
		try
		{
			// The pushed name differs from the field name, so Lua code reading
			// BgmName.DerbyGambleCountdownMusic receives "derby_tenSecondMusic".
			LuaInterface.LuaDLL.lua_pushstring(L, "derby_tenSecondMusic");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_DerbyIngameMusic7s(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "derby_start7s");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_DerbyIngameMusic22s(System.IntPtr L)
	{
		try
		{
			// This getter and the 7s getter above push different strings, so the two fields name
			// separate entries.
			LuaInterface.LuaDLL.lua_pushstring(L, "derby_start22s");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_DerbyCheerSound_01(System.IntPtr L)
	{
		try
		{
			// The field DerbyCheerSound_01 carries a numeric suffix, but the pushed name
			// "derby_cheers" does not.
			LuaInterface.LuaDLL.lua_pushstring(L, "derby_cheers");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
