/*
 * Exposes the C# PlayerFriend class to Lua scripts by registering a class table whose entries are
 * static callbacks on this type. Every callback follows one pattern: read arguments from the Lua
 * stack, check or convert them, call the matching PlayerFriend member, push any result, and return
 * how many values it pushed. Exceptions thrown anywhere in a callback are caught and turned into
 * Lua errors through LuaDLL.toluaL_exception, so no .NET exception escapes into native Lua code.
 * Register must run against a LuaState before any script touches PlayerFriend, because that is the
 * only place the names below are attached to the class table.
 */
using System;
using LuaInterface;
using Game.Project.Player;
using Object=UnityEngine.Object;

/// <summary>
/// Static holder of the binding callbacks; it has no instance state, and all data lives on the
/// PlayerFriend object passed as the first Lua argument.
/// </summary>
public class Game_Project_Player_PlayerFriendWrap
{
	/// <summary>
	/// Builds the Lua class table, opened by BeginClass and closed by EndClass, so all RegFunction
	/// and RegVar calls must stay between those two calls.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Declares PlayerFriend with System.Object as its base, so Lua sees it as a plain object
		// type with no other bound base class.
		L.BeginClass(typeof(Game.Project.Player.PlayerFriend), typeof(System.Object));
		// Each RegFunction pairs a Lua-visible name with a static callback below; the string is
		// what scripts call, so renaming it breaks existing Lua code even if the C# method is
		// unchanged.
		L.RegFunction("ClearFriendList", ClearFriendList);
		L.RegFunction("ClearFriendActivityData", ClearFriendActivityData);
		L.RegFunction("GetMissionDataByStep", GetMissionDataByStep);
		L.RegFunction("GetMissionDataById", GetMissionDataById);
		L.RegFunction("SetMissionData", SetMissionData);
		L.RegFunction("ClearMissionData", ClearMissionData);
		L.RegFunction("ClearFriendRecmdList", ClearFriendRecmdList);
		L.RegFunction("ClearFriendInvitation", ClearFriendInvitation);
		L.RegFunction("SetFriendBtnRemindFlag", SetFriendBtnRemindFlag);
		L.RegFunction("SetFriendInvitationRemindFlag", SetFriendInvitationRemindFlag);
		L.RegFunction("GetFriendBtnRemindFlag", GetFriendBtnRemindFlag);
		L.RegFunction("CheckFriendInvitationRemind", CheckFriendInvitationRemind);
		// Lua constructor, called as PlayerFriend.New(); it accepts no arguments.
		L.RegFunction("New", _CreateGame_Project_Player_PlayerFriend);
		// Lets Lua's tostring() on a PlayerFriend value go through ToLua's shared string
		// conversion.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// RegVar gives Lua a property with a getter and optional setter; entries registered with
		// null as the setter, such as Event and the Get... collections, have no setter registered.
		L.RegVar("Event", get_Event, null);
		// Read-write properties pair a get_ and a set_ callback; both index the same member on the
		// object at stack slot 1.
		L.RegVar("CheckedFacebookFriend", get_CheckedFacebookFriend, set_CheckedFacebookFriend);
		L.RegVar("MaxFriendListNum", get_MaxFriendListNum, set_MaxFriendListNum);
		L.RegVar("GetFriendDataDic", get_GetFriendDataDic, null);
		L.RegVar("GetFriendDataList", get_GetFriendDataList, null);
		L.RegVar("MaxFriendActivityNum", get_MaxFriendActivityNum, set_MaxFriendActivityNum);
		L.RegVar("FriendActivityStartTime", get_FriendActivityStartTime, set_FriendActivityStartTime);
		L.RegVar("FriendActivityEndTime", get_FriendActivityEndTime, set_FriendActivityEndTime);
		L.RegVar("GetFriendActivityDataDic", get_GetFriendActivityDataDic, null);
		L.RegVar("GetFriendActivityDataList", get_GetFriendActivityDataList, null);
		L.RegVar("MaxInvitationNum", get_MaxInvitationNum, set_MaxInvitationNum);
		L.RegVar("GetFriendInvitationDic", get_GetFriendInvitationDic, null);
		L.RegVar("GetFriendInvitationList", get_GetFriendInvitationList, null);
		L.RegVar("GetFriendRecmdDataDic", get_GetFriendRecmdDataDic, null);
		L.RegVar("GetFriendRecmdDataList", get_GetFriendRecmdDataList, null);
		L.RegVar("GetIgnoreRecmdList", get_GetIgnoreRecmdList, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as callable from native Lua code, which ahead-of-time
	/// compiled platforms need for reverse calls into managed code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_PlayerFriend(IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of arguments Lua passed, which decides whether the
			// constructor call is valid.
			int count = LuaDLL.lua_gettop(L);

			// Only a call with zero arguments builds an object; calling with colon syntax,
			// PlayerFriend:New(), passes the class table as an argument, so count becomes 1 and
			// the call fails.
			if (count == 0)
			{
				Game.Project.Player.PlayerFriend obj = new Game.Project.Player.PlayerFriend();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument count other than zero raises a Lua error with this message instead
				// of constructing anything.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.PlayerFriend.New");
			}
		}
		catch (Exception e)
		{
			// Converts the caught .NET exception into a Lua error so the failure surfaces in the
			// calling script.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Binding for the no-argument clear method; the same shape repeats for
	/// ClearFriendActivityData, ClearMissionData, ClearFriendRecmdList, ClearFriendInvitation and
	/// CheckFriendInvitationRemind.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearFriendList(IntPtr L)
	{
		try
		{
			// Exactly one argument, the PlayerFriend itself, is required, so it must be called as
			// obj:ClearFriendList(); obj.ClearFriendList() passes nothing and fails this check.
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			obj.ClearFriendList();
			// Returns 0 because the C# method is void and nothing was pushed for Lua.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearFriendActivityData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			obj.ClearFriendActivityData();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Looks up mission data by a numeric step and hands the result object back to Lua;
	/// GetMissionDataById below works the same way with an id.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMissionDataByStep(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			// luaL_checknumber raises a Lua error for a non-number; the double it returns is cast
			// to int, which truncates toward zero, so 3.9 becomes 3 and -1.5 becomes -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Player.FriendActivityMissionData o = obj.GetMissionDataByStep(arg0);
			// Pushes the returned FriendActivityMissionData, or whatever PushObject does with a
			// null result, as the single return value.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMissionDataById(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Player.FriendActivityMissionData o = obj.GetMissionDataById(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Stores a FriendActivityMissionData object; both the receiver and the data argument are
	/// type-checked before the call.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetMissionData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			// Slot 2 must be a FriendActivityMissionData, so passing a plain Lua table here fails
			// the type check rather than being converted.
			Game.Project.Player.FriendActivityMissionData arg0 = (Game.Project.Player.FriendActivityMissionData)ToLua.CheckObject(L, 2, typeof(Game.Project.Player.FriendActivityMissionData));
			obj.SetMissionData(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearMissionData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			obj.ClearMissionData();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearFriendRecmdList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			obj.ClearFriendRecmdList();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearFriendInvitation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			obj.ClearFriendInvitation();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Setter-style methods take the object plus one boolean; SetFriendInvitationRemindFlag below
	/// has the same shape.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetFriendBtnRemindFlag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			// luaL_checkboolean requires an actual boolean at slot 2, so nil or numbers are
			// rejected instead of being treated as false or true.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetFriendBtnRemindFlag(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetFriendInvitationRemindFlag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetFriendInvitationRemindFlag(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Dispatches between two C# overloads of GetFriendBtnRemindFlag by argument count and types,
	/// because Lua has no overloading of its own.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetFriendBtnRemindFlag(IntPtr L)
	{
		try
		{
			// The argument count, including the object itself, selects the overload: 1 means the
			// parameterless version, 2 means the version taking an int.
			int count = LuaDLL.lua_gettop(L);

			// TypeChecker.CheckTypes tests the types without raising, so a mismatch falls through
			// to the next branch instead of erroring early.
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Player.PlayerFriend)))
			{
				Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.ToObject(L, 1);
				bool o = obj.GetFriendBtnRemindFlag();
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Player.PlayerFriend), typeof(int)))
			{
				Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.ToObject(L, 1);
				// lua_tonumber is used without a further check because CheckTypes has already
				// confirmed slot 2 is numeric; the value is truncated to int, for example 2.5
				// becomes 2.
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				bool o = obj.GetFriendBtnRemindFlag(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			// Reached when neither overload matches, for example three arguments or a string at
			// slot 2.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Project.Player.PlayerFriend.GetFriendBtnRemindFlag");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Runs the remind check on the object; it returns nothing to Lua, so any effect is in
	/// PlayerFriend's own state or its Event.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckFriendInvitationRemind(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.PlayerFriend));
			obj.CheckFriendInvitationRemind();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Property getters share one pattern: fetch the object at slot 1, read the member, push it,
	/// and return 1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Event(IntPtr L)
	{
		// o is declared outside the try so the catch can tell whether the receiver itself was nil.
		object o = null;

		try
		{
			// ToObject converts slot 1 without a type check; a nil receiver yields null, the cast
			// of null succeeds, and the member access then throws NullReferenceException.
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			Game.Core.Event.EventDispatcher<Game.Project.Player.FriendEvent> ret = obj.Event;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// When the receiver was nil, the message is replaced with a Lua-style index error
			// naming the property; otherwise the original exception message is kept, for example
			// an InvalidCastException when slot 1 holds some other type.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Boolean property read, pushed as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CheckedFacebookFriend(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			bool ret = obj.CheckedFacebookFriend;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CheckedFacebookFriend on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Integer limit properties, MaxFriendListNum, MaxFriendActivityNum and MaxInvitationNum, are
	/// read as C# int and pushed as Lua integers.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MaxFriendListNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			int ret = obj.MaxFriendListNum;
			// lua_pushinteger hands the int to Lua as an integer value.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MaxFriendListNum on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Collection getters push the dictionary or list through ToLua.PushObject, so Lua receives a
	/// wrapped .NET collection rather than a Lua table.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GetFriendDataDic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Collections.Generic.Dictionary<string, Game.Project.Player.FriendListData> ret = obj.GetFriendDataDic;
			// The dictionary keyed by string is pushed as is; Lua code must use the bound .NET API
			// of the collection to read entries.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetFriendDataDic on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GetFriendDataList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Collections.Generic.List<Game.Project.Player.FriendListData> ret = obj.GetFriendDataList;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetFriendDataList on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MaxFriendActivityNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			int ret = obj.MaxFriendActivityNum;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MaxFriendActivityNum on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Start and end time properties are Int64 and go through tolua's 64-bit helpers.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FriendActivityStartTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Int64 ret = obj.FriendActivityStartTime;
			// tolua_pushint64 keeps the full 64-bit value instead of passing it through a double
			// as the int getters do.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FriendActivityStartTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FriendActivityEndTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Int64 ret = obj.FriendActivityEndTime;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FriendActivityEndTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GetFriendActivityDataDic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Collections.Generic.Dictionary<string, Game.Project.Player.FriendActivityData> ret = obj.GetFriendActivityDataDic;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetFriendActivityDataDic on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GetFriendActivityDataList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Collections.Generic.List<Game.Project.Player.FriendActivityData> ret = obj.GetFriendActivityDataList;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetFriendActivityDataList on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MaxInvitationNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			int ret = obj.MaxInvitationNum;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MaxInvitationNum on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GetFriendInvitationDic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Collections.Generic.Dictionary<string, Game.Project.Player.FriendInvitationData> ret = obj.GetFriendInvitationDic;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetFriendInvitationDic on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GetFriendInvitationList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Collections.Generic.List<Game.Project.Player.FriendInvitationData> ret = obj.GetFriendInvitationList;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetFriendInvitationList on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GetFriendRecmdDataDic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Collections.Generic.Dictionary<string, Game.Project.Player.FriendRecmdData> ret = obj.GetFriendRecmdDataDic;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetFriendRecmdDataDic on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GetFriendRecmdDataList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Collections.Generic.List<Game.Project.Player.FriendRecmdData> ret = obj.GetFriendRecmdDataList;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetFriendRecmdDataList on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GetIgnoreRecmdList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Collections.Generic.List<string> ret = obj.GetIgnoreRecmdList;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GetIgnoreRecmdList on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Property setters take the object at slot 1 and the new value at slot 2, assign it, and push
	/// nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CheckedFacebookFriend(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			// The new value must be a real boolean; any other Lua type raises an error and the
			// property stays unchanged.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.CheckedFacebookFriend = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CheckedFacebookFriend on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Int setters read a Lua number and truncate it toward zero before assignment, so 10.8 stores
	/// 10.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_MaxFriendListNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			// A non-number at slot 2 raises from luaL_checknumber before the assignment runs.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.MaxFriendListNum = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MaxFriendListNum on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_MaxFriendActivityNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.MaxFriendActivityNum = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MaxFriendActivityNum on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// 64-bit time setters read slot 2 with tolua_checkint64 so large values are not squeezed
	/// through the int conversion used by the other setters.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_FriendActivityStartTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			// tolua_checkint64 raises a Lua error if slot 2 cannot be read as a 64-bit integer,
			// leaving the stored time untouched.
			System.Int64 arg0 = (System.Int64)LuaDLL.tolua_checkint64(L, 2);
			obj.FriendActivityStartTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FriendActivityStartTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_FriendActivityEndTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			System.Int64 arg0 = (System.Int64)LuaDLL.tolua_checkint64(L, 2);
			obj.FriendActivityEndTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FriendActivityEndTime on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Sets the invitation limit using the same number-to-int truncation as the other int setters.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_MaxInvitationNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.PlayerFriend obj = (Game.Project.Player.PlayerFriend)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.MaxInvitationNum = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MaxInvitationNum on a nil value" : e.Message);
		}
	}
}
