using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Answers to the system calls: the system notices (shown as marquee lines), the bulletin
    /// board pages and the Lua protocol's test commands.
    /// </summary>
    public sealed partial class GameRpc
    {
        // client -> server
        const int C2SLuaCmd = 1478072920;
        const int GetBulletinBoard = 12645401;

        // server -> client
        const int S2CLuaCmd = -1828240153;
        const int ReplyGetBulletinBoard = -1871028008;
        const int RecvChat = -562296213;

        // C2S_LUA_PROTOCOL / S2C_LUA_PROTOCOL
        const uint LuaHelloWorld = 1;
        const uint LuaEchoString = 2;
        const uint LuaEchoIntDouble = 3;

        // ChatType.MARQUEE, MarqueeDefine.TypeEnum.REV_Hold_down
        const uint ChatMarquee = 8;
        const int MarqueeHoldDown = 1;

        const int BulletinPageSize = 5;

        // the last notice this session has shown
        int _lastNotice;

        SystemState Admin
        {
            get { return _conn.Server.World.Admin; }
        }

        bool AnswerSystem(rpc.Rpc r)
        {
            switch (r.index)
            {
                case CheckSystemNotice:
                    // each running notice this session has not shown comes as a marquee line
                    foreach (Notice n in Admin.Running())
                    {
                        if (n.Id <= _lastNotice)
                        {
                            continue;
                        }
                        _lastNotice = n.Id;
                        var line = new JObject
                        {
                            ["1"] = MarqueeHoldDown,
                            ["10"] = new JObject { ["11"] = "2", ["12"] = n.Content },
                            ["23"] = n.Start,
                        };
                        var reply = new rpc.Rpc { index = RecvChat };
                        Args.PushUInt32(reply, ChatMarquee);
                        Args.PushString(reply, line.ToString(Formatting.None));
                        _conn.SendRpc(reply);
                        Console.WriteLine("notice {0} to {1}: {2}", n.Id, P.Acc, n.Content);
                    }
                    return true;

                case GetBulletinBoard:
                    {
                        // pages of five running notices, from 1; any other page is empty
                        uint page = Args.PopUInt32(r, 0);
                        var running = Admin.Running();
                        var list = new JArray();
                        for (int i = ((int)page - 1) * BulletinPageSize; page > 0 && i < running.Count && list.Count < BulletinPageSize; i++)
                        {
                            Notice n = running[i];
                            list.Add(new JObject { ["id"] = n.Id, ["title"] = n.Title, ["content"] = n.Content, ["start"] = n.Start, ["end"] = n.End });
                        }
                        var reply = new rpc.Rpc { index = ReplyGetBulletinBoard };
                        Args.PushUInt32(reply, page);
                        Args.PushString(reply, list.ToString(Formatting.None));
                        _conn.SendRpc(reply);
                        Console.WriteLine("bulletin page {0} to {1}: {2} notices", page, P.Acc, list.Count);
                    }
                    return true;

                case ClientLogMsg:
                case ClientTracePoint:
                    {
                        // the client's error lines and trace points ("id[:time][@params],...")
                        string kind = r.index == ClientLogMsg ? "log" : "trace points";
                        string text = Args.PopString(r, 0);
                        Admin.Report(P, kind, text);
                        Console.WriteLine("client {0} {1}: {2}", P.Acc, kind, text);
                    }
                    return true;

                case C2SLuaCmd:
                    {
                        uint protocol = Args.PopUInt32(r, 0);
                        uint number = Args.PopUInt32(r, 1);
                        string text = Args.PopString(r, 0);
                        if (protocol != LuaHelloWorld && protocol != LuaEchoString && protocol != LuaEchoIntDouble)
                        {
                            Console.WriteLine("lua cmd {0} from {1}: no such protocol", protocol, P.Acc);
                            return true;
                        }
                        // the test protocols answer under the same number: hello, the string, the number
                        var reply = new rpc.Rpc { index = S2CLuaCmd };
                        Args.PushUInt32(reply, protocol);
                        Args.PushUInt32(reply, protocol == LuaEchoIntDouble ? number : 0);
                        Args.PushString(reply, protocol == LuaEchoString ? text : string.Empty);
                        Args.PushUInt32Array(reply, new List<uint>());
                        Args.PushStringArray(reply, new List<string>());
                        _conn.SendRpc(reply);
                        Console.WriteLine("lua cmd {0} from {1}: answered ({2}, '{3}')", protocol, P.Acc, number, text);
                    }
                    return true;
            }
            return false;
        }
    }
}
