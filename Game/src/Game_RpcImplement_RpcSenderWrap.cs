/*
 * Exposes static RpcSender request methods to Lua. None of them takes a receiver, so scripts call
 * them with '.' and position 1 holds the first real argument. Each wrapper checks the exact
 * argument count, converts each value to the C# parameter type and calls the sender. None pushes a
 * result, so every call returns no values to Lua.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of the RpcSender members the scripts call (the platform switch, and the machine list, reserve data,
/// sign-in and sign-out of PlayerScene.lua; the ranking, player-info and title requests of ThemeRanking.lua and
/// ThemePlayerProfile.lua).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_RpcImplement_RpcSenderWrap
{
	public static void Register(LuaState L)
	{
		// Registered with System.Object as its base type.
		L.BeginClass(typeof(Game.RpcImplement.RpcSender), typeof(System.Object));
		L.RegFunction("MachineSignIn", MachineSignIn);
		L.RegFunction("MachineAutoSignIn", MachineAutoSignIn);
		L.RegFunction("MachineSignOut", MachineSignOut);
		L.RegFunction("MachineDataList", MachineDataList);
		L.RegFunction("MachineReserveData", MachineReserveData);
		L.RegFunction("SendSceneServerCmd", SendSceneServerCmd);
		L.RegFunction("RankingServerCmd", RankingServerCmd);
		L.RegFunction("PlayerInfoServerCmd", PlayerInfoServerCmd);
		L.RegFunction("TitleSystemRequest", TitleSystemRequest);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int MachineSignIn(IntPtr L)
	{
		try
		{
			// One numeric id. Calling with ':' adds a receiver, makes two values and fails here.
			ToLua.CheckArgsCount(L, 1);
			// The Lua number is cast to uint, truncating any fraction: 7.0 and 7.5 both send 7.
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 1);
			Game.RpcImplement.RpcSender.MachineSignIn(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int MachineAutoSignIn(IntPtr L)
	{
		try
		{
			// Zero values. Any argument, including one added by a ':' call, fails the count check.
			ToLua.CheckArgsCount(L, 0);
			Game.RpcImplement.RpcSender.MachineAutoSignIn();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int MachineSignOut(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The flag is read with luaL_checkboolean rather than a numeric check.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			Game.RpcImplement.RpcSender.MachineSignOut(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int MachineDataList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 1);
			Game.RpcImplement.RpcSender.MachineDataList(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int MachineReserveData(IntPtr L)
	{
		try
		{
			// Takes no arguments, like MachineAutoSignIn.
			ToLua.CheckArgsCount(L, 0);
			Game.RpcImplement.RpcSender.MachineReserveData();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SendSceneServerCmd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// The command must be a SceneRpcCmd value and the two collections must be List<uint>
			// and List<string> objects, all accepted by CheckObject. Argument order is command,
			// numbers, strings.
			Game.Core.Scene.SceneRpcCmd arg0 = (Game.Core.Scene.SceneRpcCmd)ToLua.CheckObject(L, 1, typeof(Game.Core.Scene.SceneRpcCmd));
			System.Collections.Generic.List<uint> arg1 = (System.Collections.Generic.List<uint>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<uint>));
			System.Collections.Generic.List<string> arg2 = (System.Collections.Generic.List<string>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<string>));
			Game.RpcImplement.RpcSender.SendSceneServerCmd(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RankingServerCmd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// The first argument is a ranking type number cast to int. The second must be a
			// string.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			Game.RpcImplement.RpcSender.RankingServerCmd(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PlayerInfoServerCmd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// The leading number becomes a uint, followed by the same List<uint> and List<string>
			// pair that SendSceneServerCmd takes.
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 1);
			System.Collections.Generic.List<uint> arg1 = (System.Collections.Generic.List<uint>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<uint>));
			System.Collections.Generic.List<string> arg2 = (System.Collections.Generic.List<string>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<string>));
			Game.RpcImplement.RpcSender.PlayerInfoServerCmd(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TitleSystemRequest(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both values are Lua numbers, each cast to uint with any fraction dropped.
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 1);
			uint arg1 = (uint)LuaDLL.luaL_checknumber(L, 2);
			Game.RpcImplement.RpcSender.TitleSystemRequest(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
