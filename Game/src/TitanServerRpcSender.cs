/*
 * Sends an rpc through StackCore; without an instance the rpc is dropped, with an error logged
 * only in develop mode.
 */
using LuaInterface;
using SolbeNix;
using rpc;

public static class TitanServerRpcSender
{
	public static void Send( rpc.Rpc r )
	{
		if( StackCore.Instance ) {
			StackCore.Instance.SendRpc( r );
		} else {
			if( HLUA.IsDevelopMode ) HLUA.LogError("StackCore.Instance 物件不存在!");
		}
	}
}
