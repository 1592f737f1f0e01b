/*
 * Exposes a fixed set of scene name strings to Lua as fields of a static table called
 * SceneNameDefine. Register runs against a LuaState and opens the table. It then attaches 55
 * fields, 20 prefixed MAIN_SCENE and 35 prefixed SUB_SCENE, and closes the table. Each field is
 * backed by a private static getter that the Lua runtime calls through native code; the getter
 * pushes one string literal onto the Lua stack and reports one result. The class keeps no state,
 * so the only thing the methods share is the Lua state handle passed into each call.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no fields and is not declared static; all behavior lives in static members, so instances
/// carry nothing.
/// </summary>
public class Game_Scene_SceneNameDefineWrap
{
	/// <summary>
	/// The constructor does nothing, and no member reads instance data, so Register can be called
	/// without ever creating an object.
	/// </summary>
	public Game_Scene_SceneNameDefineWrap()
	{
	}

	/// <summary>
	/// Must run on the LuaState that scripts will use before any script reads SceneNameDefine,
	/// since until then the table does not exist in that state; the field list is written out by
	/// hand, one RegVar per getter.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Opens the SceneNameDefine table; the RegVar calls below attach to it, so they have to
		// stay between this line and EndStaticLibs.
		L.BeginStaticLibs("SceneNameDefine");
		// Each RegVar pairs a Lua field name with a getter and passes null as the setter, so no
		// write function is registered; reading SceneNameDefine.MAIN_SCENE_LOBBY runs the getter
		// and yields lobby.
		L.RegVar("MAIN_SCENE_LOBBY", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_LOBBY), null);
		L.RegVar("MAIN_SCENE_INIT", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_INIT), null);
		L.RegVar("MAIN_SCENE_LOGIN", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_LOGIN), null);
		L.RegVar("MAIN_SCENE_PLAY", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_PLAY), null);
		L.RegVar("MAIN_SCENE_PRELOGIN", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_PRELOGIN), null);
		L.RegVar("MAIN_SCENE_ROUTINE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_ROUTINE), null);
		L.RegVar("MAIN_SCENE_FINALE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_FINALE), null);
		L.RegVar("MAIN_SCENE_ROLE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_ROLE), null);
		L.RegVar("MAIN_SCENE_PHOTO", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_PHOTO), null);
		L.RegVar("MAIN_SCENE_ITEM", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_ITEM), null);
		L.RegVar("MAIN_SCENE_PROFILE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_PROFILE), null);
		L.RegVar("MAIN_SCENE_STORE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_STORE), null);
		// The field name does not predict the pushed text: MAIN_SCENE_MESSAGE_CENTER yields
		// messageCenter, in camel case unlike the lowercase values around it.
		L.RegVar("MAIN_SCENE_MESSAGE_CENTER", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_MESSAGE_CENTER), null);
		L.RegVar("MAIN_SCENE_PLATFORM_LOBBY", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_PLATFORM_LOBBY), null);
		L.RegVar("MAIN_SCENE_SLOT1_LOBBY", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_SLOT1_LOBBY), null);
		L.RegVar("MAIN_SCENE_SLOT1_PLAY", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_SLOT1_PLAY), null);
		L.RegVar("MAIN_SCENE_SLOT2_LOBBY", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_SLOT2_LOBBY), null);
		L.RegVar("MAIN_SCENE_SLOT2_PLAY", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_SLOT2_PLAY), null);
		L.RegVar("MAIN_SCENE_DERBY_PLAY", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_DERBY_PLAY), null);
		L.RegVar("MAIN_SCENE_DERBY_BET", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_MAIN_SCENE_DERBY_BET), null);
		// The SUB_SCENE fields start here and live in the same table as the MAIN_SCENE fields, so
		// the prefix is all that keeps pairs such as MAIN_SCENE_ITEM and SUB_SCENE_ITEM apart as
		// keys.
		L.RegVar("SUB_SCENE_DOWNLOAD", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_DOWNLOAD), null);
		L.RegVar("SUB_SCENE_CONFIG", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_CONFIG), null);
		L.RegVar("SUB_SCENE_MISSION", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_MISSION), null);
		L.RegVar("SUB_SCENE_ACTIVITIES", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_ACTIVITIES), null);
		L.RegVar("SUB_SCENE_EVENTS", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_EVENTS), null);
		// SUB_SCENE_ITEM and MAIN_SCENE_ITEM are separate keys, but both getters push item, so a
		// Lua comparison against either constant matches the same scene name.
		L.RegVar("SUB_SCENE_ITEM", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_ITEM), null);
		// Likewise SUB_SCENE_STORE and MAIN_SCENE_STORE both yield store; from the value alone,
		// Lua code cannot tell which constant produced it.
		L.RegVar("SUB_SCENE_STORE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_STORE), null);
		L.RegVar("SUB_SCENE_PLAYERINFO", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_PLAYERINFO), null);
		L.RegVar("SUB_SCENE_DAILY_REWARD", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_DAILY_REWARD), null);
		L.RegVar("SUB_SCENE_MAIL", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_MAIL), null);
		L.RegVar("SUB_SCENE_RACE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_RACE), null);
		L.RegVar("SUB_SCENE_RACELIST", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_RACELIST), null);
		L.RegVar("SUB_SCENE_TABLELIST", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_TABLELIST), null);
		L.RegVar("SUB_SCENE_BANKRUPTCY", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_BANKRUPTCY), null);
		L.RegVar("SUB_SCENE_EVALUATION", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_EVALUATION), null);
		L.RegVar("SUB_SCENE_LUCKYDEPOSIT", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_LUCKYDEPOSIT), null);
		L.RegVar("SUB_SCENE_PREPAID_PROMOTION", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_PREPAID_PROMOTION), null);
		L.RegVar("SUB_SCENE_SLOT1BONUS", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_SLOT1BONUS), null);
		L.RegVar("SUB_SCENE_SLOT1PAYTABLE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_SLOT1PAYTABLE), null);
		L.RegVar("SUB_SCENE_SLOT1MACHINEINFO", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_SLOT1MACHINEINFO), null);
		L.RegVar("SUB_SCENE_SLOT1AWARDRECORD", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_SLOT1AWARDRECORD), null);
		L.RegVar("SUB_SCENE_SLOT1PRELEAVE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_SLOT1PRELEAVE), null);
		L.RegVar("SUB_SCENE_VIP_CERTIFICATE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_VIP_CERTIFICATE), null);
		L.RegVar("SUB_SCENE_FRIEND", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_FRIEND), null);
		L.RegVar("SUB_SCENE_RANKING", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_RANKING), null);
		L.RegVar("SUB_SCENE_SLOT2MACHINEINFO", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_SLOT2MACHINEINFO), null);
		L.RegVar("SUB_SCENE_SLOT2AWARDRECORD", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_SLOT2AWARDRECORD), null);
		L.RegVar("SUB_SCENE_SLOT2PRELEAVE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_SLOT2PRELEAVE), null);
		L.RegVar("SUB_SCENE_SLOT2PAYTABLE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_SLOT2PAYTABLE), null);
		L.RegVar("SUB_SCENE_DERBY_SETTLE", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_DERBY_SETTLE), null);
		L.RegVar("SUB_SCENE_DERBY_HORSEINFO", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_DERBY_HORSEINFO), null);
		L.RegVar("SUB_SCENE_DERBY_TIP", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_DERBY_TIP), null);
		L.RegVar("SUB_SCENE_MSG_BOARD", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_MSG_BOARD), null);
		L.RegVar("SUB_SCENE_GOLD_BANK", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_GOLD_BANK), null);
		L.RegVar("SUB_SCENE_VIP_LIST", new LuaCSFunction(Game_Scene_SceneNameDefineWrap.get_SUB_SCENE_VIP_LIST), null);
		// Closes the table opened by BeginStaticLibs, which is why every RegVar above sits between
		// the two calls.
		L.EndStaticLibs();
		return;
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as callable from native code through a LuaCSFunction
	/// pointer, which ahead-of-time compiled Mono and IL2CPP builds need for static methods handed
	/// to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_LOBBY(IntPtr L)
	{
		// Assigned only inside try; when the push throws, the catch returns first, so num is
		// always set when the final return reads it.
		int num;
		try
		{
			// Pushes a new Lua string each time the field is read, because the table holds this
			// getter rather than the value itself.
			LuaDLL.lua_pushstring(L, "lobby");
			// The returned count tells Lua how many values the getter left on the stack: one, the
			// scene name.
			num = 1;
		}
		catch (Exception e)
		{
			// Hands the exception to toluaL_exception, which converts it for the Lua side; the
			// getter returns whatever that call returns instead of 1.
			return LuaDLL.toluaL_exception(L, e, null);
		}
		// Reached only on success, with num equal to 1.
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_INIT(IntPtr L)
	{
		int num;
		try
		{
			// Same pattern as get_MAIN_SCENE_LOBBY; only the literal differs, so renaming a scene
			// means editing this string and nothing in Register.
			LuaDLL.lua_pushstring(L, "init");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_LOGIN(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "login");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_PLAY(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "play");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_PRELOGIN(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "prelogin");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_ROUTINE(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "routine");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_FINALE(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "finale");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_ROLE(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "role");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_PHOTO(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "photo");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_ITEM(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "item");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_PROFILE(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "profile");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_STORE(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "store");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_MESSAGE_CENTER(IntPtr L)
	{
		int num;
		try
		{
			// Lua string comparison is case-sensitive, so callers must match messageCenter
			// exactly; messagecenter would not compare equal.
			LuaDLL.lua_pushstring(L, "messageCenter");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_PLATFORM_LOBBY(IntPtr L)
	{
		int num;
		try
		{
			// The key has an underscore, but the value has no separator: platformlobby, all
			// lowercase.
			LuaDLL.lua_pushstring(L, "platformlobby");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_SLOT1_LOBBY(IntPtr L)
	{
		int num;
		try
		{
			// Slot main scene values follow slot, a digit, then lobby or play, for example
			// slot1lobby here and slot2play further down.
			LuaDLL.lua_pushstring(L, "slot1lobby");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_SLOT1_PLAY(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "slot1play");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_SLOT2_LOBBY(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "slot2lobby");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_SLOT2_PLAY(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "slot2play");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_DERBY_PLAY(IntPtr L)
	{
		int num;
		try
		{
			// Derby main scenes use derbyplay and derbybet in lowercase, while the derby sub
			// scenes below switch to camel case, such as derbySettle.
			LuaDLL.lua_pushstring(L, "derbyplay");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAIN_SCENE_DERBY_BET(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "derbybet");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	/// <summary>
	/// First SUB_SCENE getter; its structure is identical to the MAIN_SCENE ones, and only the
	/// registered key prefix separates the two groups.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_DOWNLOAD(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "download");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_CONFIG(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "config");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_MISSION(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "mission");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_ACTIVITIES(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "activities");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_EVENTS(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "events");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_ITEM(IntPtr L)
	{
		int num;
		try
		{
			// Nothing ties this literal to get_MAIN_SCENE_ITEM; editing one changes only the key
			// that uses it, after which the two stop comparing equal in Lua.
			LuaDLL.lua_pushstring(L, "item");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_STORE(IntPtr L)
	{
		int num;
		try
		{
			// As with item, changing this literal leaves MAIN_SCENE_STORE yielding store, so the
			// two values would then differ.
			LuaDLL.lua_pushstring(L, "store");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_PLAYERINFO(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "playerinfo");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_DAILY_REWARD(IntPtr L)
	{
		int num;
		try
		{
			// dailyReward is camel case while its key uses an underscore, so the key spelling
			// cannot be turned into the value mechanically.
			LuaDLL.lua_pushstring(L, "dailyReward");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_MAIL(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "mail");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_RACE(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "race");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_RACELIST(IntPtr L)
	{
		int num;
		try
		{
			// raceList and tableList keep an upper-case L, so a script that builds these names by
			// lowercasing the key would not match them.
			LuaDLL.lua_pushstring(L, "raceList");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_TABLELIST(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "tableList");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_BANKRUPTCY(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "bankruptcy");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_EVALUATION(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "evaluation");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_LUCKYDEPOSIT(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "luckyDeposit");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_PREPAID_PROMOTION(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "prepaidPromotion");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_SLOT1BONUS(IntPtr L)
	{
		int num;
		try
		{
			// slot1Bonus capitalizes Bonus, unlike slot1paytable and the other slot1 sub scene
			// values, which are all lowercase.
			LuaDLL.lua_pushstring(L, "slot1Bonus");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_SLOT1PAYTABLE(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "slot1paytable");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_SLOT1MACHINEINFO(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "slot1machineinfo");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_SLOT1AWARDRECORD(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "slot1awardrecord");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_SLOT1PRELEAVE(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "slot1preleave");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_VIP_CERTIFICATE(IntPtr L)
	{
		int num;
		try
		{
			// VipCertificate is the only value that starts with an upper-case letter; the related
			// SUB_SCENE_VIP_LIST yields viplist in lowercase.
			LuaDLL.lua_pushstring(L, "VipCertificate");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_FRIEND(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "friend");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_RANKING(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "ranking");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_SLOT2MACHINEINFO(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "slot2machineinfo");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_SLOT2AWARDRECORD(IntPtr L)
	{
		int num;
		try
		{
			// The slot2 sub scene fields are registered in a different order from their slot1
			// counterparts, with paytable last here; the fields are looked up by key, so
			// registration order does not change what a read returns.
			LuaDLL.lua_pushstring(L, "slot2awardrecord");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_SLOT2PRELEAVE(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "slot2preleave");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_SLOT2PAYTABLE(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "slot2paytable");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_DERBY_SETTLE(IntPtr L)
	{
		int num;
		try
		{
			// derbySettle, derbyHorseInfo and derbyTip form the derby sub scene group, all in
			// camel case after a lowercase derby prefix.
			LuaDLL.lua_pushstring(L, "derbySettle");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_DERBY_HORSEINFO(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "derbyHorseInfo");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_DERBY_TIP(IntPtr L)
	{
		int num;
		try
		{
			LuaDLL.lua_pushstring(L, "derbyTip");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_MSG_BOARD(IntPtr L)
	{
		int num;
		try
		{
			// The key says MSG_BOARD while the value spells out messageBoard, so scripts should
			// read the field through its Lua key rather than derive the value from the key.
			LuaDLL.lua_pushstring(L, "messageBoard");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_GOLD_BANK(IntPtr L)
	{
		int num;
		try
		{
			// GOLD_BANK yields goldbank, with no separator or capital letter.
			LuaDLL.lua_pushstring(L, "goldbank");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SUB_SCENE_VIP_LIST(IntPtr L)
	{
		int num;
		try
		{
			// To add a scene, write a getter shaped like this one and a matching RegVar line
			// before EndStaticLibs; a getter without its RegVar line is never reachable from Lua.
			LuaDLL.lua_pushstring(L, "viplist");
			num = 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
		return num;
	}
}
