/*
 * Gives Lua read-only access to the PlayerData singleton and four of its members. Every RegVar
 * passes a null setter, so scripts can read these values but never assign them. Each member getter
 * takes the PlayerData from position 1 and pushes one object. A nil receiver is reported by
 * property name instead of as a null-reference message.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of the PlayerData members the scripts call (the game platform state and its jackpots, the
/// player's info on the title bar, the prepaid promotion behind the title bar's offer button).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Project_PlayerDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Project.PlayerData), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("GamePlatform", get_GamePlatform, null);
		L.RegVar("Info", get_Info, null);
		L.RegVar("PrepaidPromotion", get_PrepaidPromotion, null);
		L.RegVar("PlayerRanking", get_PlayerRanking, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			// Static: reads SingletonBase<PlayerData>.Instance and ignores the stack.
			ToLua.Push(L, Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GamePlatform(IntPtr L)
	{
		// Declared outside the try so the catch can check whether the receiver was nil.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.PlayerData obj = (Game.Project.PlayerData)o;
			ToLua.PushObject(L, obj.GamePlatform);
			return 1;
		}
		catch(Exception e)
		{
			// A nil receiver gets the "attempt to index" text. Other failures keep their own
			// message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GamePlatform on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Info(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.PlayerData obj = (Game.Project.PlayerData)o;
			// Info is read the same way as GamePlatform: one object pushed, one result.
			ToLua.PushObject(L, obj.Info);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Info on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PrepaidPromotion(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.PlayerData obj = (Game.Project.PlayerData)o;
			// PrepaidPromotion uses the same receiver-then-member pattern.
			ToLua.PushObject(L, obj.PrepaidPromotion);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PrepaidPromotion on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PlayerRanking(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.PlayerData obj = (Game.Project.PlayerData)o;
			// PlayerRanking is read-only from Lua like the rest of this class.
			ToLua.PushObject(L, obj.PlayerRanking);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PlayerRanking on a nil value" : e.Message);
		}
	}
}
