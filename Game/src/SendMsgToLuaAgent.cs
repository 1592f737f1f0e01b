/*
 * A component that forwards its Inspector-set command and argument arrays to the Lua
 * ReceiveCsMsgAgent, either alone or with one extra string or object placed after the command.
 */
using UnityEngine;
using Game;
using Game.Utility;
using LuaInterface;

public class SendMsgToLuaAgent : MonoBehaviour
{
	[SerializeField] private string cmd;
	[SerializeField] private string[] string_arg;
	[SerializeField] private Object[] obj_arg;
	
	/// <summary>
	/// The int parameter hides the serialized cmd field, so the check uses the value passed in.
	/// </summary>
	public bool CheckMsgCmdExists( int cmd )
	{
		object[] ret = HLUA.CallMethod ("ZENROTOR/receive_cs_msg/Agent.lua", "ReceiveCsMsgAgent", "check_cmd_exists", cmd);
		bool bExists = ret.AryObjtoT<bool> (0);
		return bExists;
	}
	public void SendMsgToLua()
	{
		HLUA.CallMethod("ZENROTOR/receive_cs_msg/Agent.lua", "ReceiveCsMsgAgent", "invoke", cmd, string_arg, obj_arg);	
	}
	public void SendMsgToLuaWithArgs( string str )
	{
		HLUA.CallMethod("ZENROTOR/receive_cs_msg/Agent.lua", "ReceiveCsMsgAgent", "invoke_with_str", cmd, str, string_arg, obj_arg );
	}
	public void SendMsgToLuaWithObject( object obj )
	{
		HLUA.CallMethod( "ZENROTOR/receive_cs_msg/Agent.lua", "ReceiveCsMsgAgent", "invoke_with_object", cmd, obj, string_arg, obj_arg );	
	}
}
