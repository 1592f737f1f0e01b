/*
 * Sends Lua commands from client to server. The public C2SLuaCmd passes its five arguments
 * straight to ServerRpc.C2SLuaCmd. The three test helpers go through CallTitanServerRpc, which
 * swaps null lists for empty ones, logs a warning with the protocol number, and then makes the
 * same call. Each helper's protocol number matches a value of the nested enum.
 */
namespace Game.RpcImplement
{
    using Game.Core.Util;
    using System.Collections.Generic;
    using SolbeNix;

    public class LuaRpcSender
    {
        public static void C2SLuaCmd(uint protocol, uint intArg, string strArg, List<uint> intArgsArr, List<string> strArgsArr)
        {
            ServerRpc.C2SLuaCmd(protocol, intArg, strArg, intArgsArr, strArgsArr);
        }

        private static void CallTitanServerRpc(uint protocol, uint intArg = 0, string strArg = "", List<uint> intArgsArr = null, List<string> strArgsArr = null)
        {
            // Both lists are replaced with empty lists when null, so calls made through this
            // wrapper never pass null lists on.
            if (intArgsArr == null)
            {
                intArgsArr = new List<uint>();
            }
            if (strArgsArr == null)
            {
                strArgsArr = new List<string>();
            }
            DebugTracer.Warn("test", "protocol = " + protocol, new object[0]);
            ServerRpc.C2SLuaCmd(protocol, intArg, strArg, intArgsArr, strArgsArr);
        }

        /// <summary>
        /// Sends protocol 3, which is C2S_LUA_PROTOCOL_TEST_ECHO_INT_DOUBLE, with intValue carried
        /// in the single int slot.
        /// </summary>
        public static void C2SLuaCmd_TestEchoIntDouble(uint intValue)
        {
            CallTitanServerRpc(3, intValue, string.Empty, null, null);
        }

        public static void C2SLuaCmd_TestEchoString(string echoString)
        {
            CallTitanServerRpc(2, 0, echoString, null, null);
        }

        public static void C2SLuaCmd_TestHelloWorld()
        {
            CallTitanServerRpc(1, 0, string.Empty, null, null);
        }

        public enum C2S_LUA_PROTOCOL
        {
            C2S_LUA_PROTOCOL_TEST_ECHO_INT_DOUBLE = 3,
            C2S_LUA_PROTOCOL_TEST_ECHO_STRING = 2,
            C2S_LUA_PROTOCOL_TEST_HELLO_WORLD = 1
        }
    }
}
