/*
 * Exposes TitanServerRpcSender.Send to Lua under the same name, taking exactly one rpc.Rpc
 * argument, returning nothing, and turning any CLR exception into a Lua error.
 */
using System;
using LuaInterface;

public class TitanServerRpcSenderWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("TitanServerRpcSender");
		L.RegFunction("Send", Send);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Send(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			rpc.Rpc arg0 = (rpc.Rpc)ToLua.CheckObject(L, 1, typeof(rpc.Rpc));
			TitanServerRpcSender.Send(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}
