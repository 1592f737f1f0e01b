/*
 * Takes a server-pushed Lua command already unpacked by S2CLuaCmd (a command id, one number, one
 * text, a number list and a text list), formats a dump of all five arguments, logs the player's
 * gold, then dispatches on the command id. Only the bankruptcy-protection case writes player
 * state. The echo cases trace their argument, the player-data cases are accepted silently, and any
 * other id is logged as unknown. Gold is read from the shared PlayerData singleton both before and
 * after the switch.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Core.Util;
    using Game.Project;
    using System.Collections.Generic;
    using TitanUtil;

    /// <summary>
    /// Handles server-to-client Lua commands. Most protocols only log, and the data protocols fall
    /// through without any action here.
    /// </summary>
    public class LuaRpcReceiver
    {
        /// <summary>
        /// Called once per command from S2CLuaCmd.Invoke: p1 is the command id, p2 a single number,
        /// p3 a single text, and p4 and p5 the number and text lists of the message.
        /// </summary>
        public static void Receive(uint p1, uint p2, string p3, List<uint> p4, List<string> p5)
        {
            // The dump is built but never logged. A null p4 or p5 throws before the switch is
            // reached.
            string str = string.Empty;
            str = str + "p1[cmd]=" + p1;
            str = str + "\np2[uint]=" + p2;
            str = str + "\np3[string]=" + p3;
            // Each list is written as comma-separated argN:value pairs, so with p4 = {5, 7} this
            // part reads "p4[vecNum]={arg0:5 , arg1:7}", and an empty list leaves "{}".
            str = str + "\np4[vecNum]={";
            for (int i = 0; i < p4.Count; i++)
            {
                // The separator goes before every entry but the first, so no trailing separator is
                // left after the last pair.
                if (i != 0)
                {
                    str = str + " , ";
                }
                str = str + "arg" + i;
                str = str + ":";
                str = str + p4[i];
            }
            str = str + "}";
            str = str + "\np5[vecStr]={";
            for (int j = 0; j < p5.Count; j++)
            {
                if (j != 0)
                {
                    str = str + " , ";
                }
                str = str + "arg" + j;
                str = str + ":";
                str = str + p5[j];
            }
            str = str + "}";
            Log.Warn("[C#] S2CLuaCmd------>", new object[0]);
            // Gold is logged before and after the switch so that any change made during handling
            // shows up.
            double gold = SingletonBase<PlayerData>.Instance.Info.Gold;
            Log.Warn("[C#] Before Lua Set Moeny.... Gold=" + gold, new object[0]);
            // The id is cast to int for the log line and then to the enum; an id with no matching
            // member still reaches the default branch.
            int protocol = (int) p1;
            Log.Info("Lua S2C Protocol : " + protocol, new object[0]);
            switch ((S2C_LUA_PROTOCOL) protocol)
            {
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_HELLO_WORLD:
                    DebugTracer.Debug("ULUA", " receive from server .... Ulua network  Hello World", new object[0]);
                    break;

                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_ECHO_STRING:
                    DebugTracer.Debug("ULUA", " receive from server .... echo string =" + p3, new object[0]);
                    break;

                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_ECHO_INT_DOUBLE:
                    // This echo carries its number in p2, the single number, not in the p4 list.
                    DebugTracer.Debug("ULUA", " receive from server .... echo int =" + p2, new object[0]);
                    break;

                // These data protocols are deliberately accepted with no action, so that they do
                // not trigger the unknown-protocol warning.
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_CUSTOM:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_ACCOUNT:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_BILLING:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_GM:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_NAMING:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_SESSION:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_INFO:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_ROLE:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_SIGNUPINFO:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_MESSAGE:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_BACKPACK:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_COMPOSITEDATE:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_STOREMANAGER:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_DAILYREWARD:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_DAILYMISSION:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_PREPAIDPROMOTION:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_RACE:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_SYSTEM_NOTICE:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_EVALUATION:
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_GAMEPLATFORM:
                    break;

                // The relief's player data: p2 = the feature is on (1), p4[0] = when it can be asked next.
                case S2C_LUA_PROTOCOL.LUA_S2C_PROTOCOL_PLAYERDATA_BANKRUPTCYPROTECT:
                    // Only exactly 1 turns the feature on; 0 or any other value turns it off.
                    SingletonBase<PlayerData>.Instance.BankruptcyProtect.Enabled = p2 == 1;
                    // An empty p4 sets the next time to 0 instead of keeping the stored value, so
                    // the server must send the time whenever it has one.
                    SingletonBase<PlayerData>.Instance.BankruptcyProtect.NextGetTime = p4.Count > 0 ? (int)p4[0] : 0;
                    break;

                default:
                    // Unknown ids are only logged, and nothing in PlayerData changes for them.
                    Log.Warn("receive LUA_S2C Protocol but Unknown ProtocolIndex : " + protocol, new object[0]);
                    break;
            }
            gold = SingletonBase<PlayerData>.Instance.Info.Gold;
            Log.Warn("[C#] After  Lua Set Moeny.... Gold=" + gold, new object[0]);
        }
    }
}
