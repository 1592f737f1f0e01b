// Stand-in game server (not the game's real server): a small console program that lets the game's
// code run headless. It listens on 127.0.0.1 only and serves
//  - the web API (version holder, server list, account/token logins) over HTTP, and
//  - the TCP game protocol (login, session notices, heartbeats, RPCs) with the game's own RC4,
//    protobuf contracts and TitanProto model, in the frames of SolbeNix.Header.
// Players and their money live in memory; every answer is computed from the request.
// Usage: GameServer [--web-port 18080] [--tcp-port 18081] [--server-name local] [--assets <dir>]
//                   [--platform <id>:<status>[:<least gold>] ...] (a game of the platform lobby; see World.Platforms)
//                   [--slot-idle <seconds>] (a slot player idle that long is asked whether they still play)
//                   [--notice "title|content"]... [--enable-list "KEY:1&KEY:0"] [--titan-console on] [--trace-pointer on]
//                   [--start <gold>[:<VIP rank>]] (what a new account starts with)
//                   [--mail "subject|content[|item:amount]"]... (an operator's mail every player gets)
//                   [--player account:nickname:gold[:deposited gold[:mahjong wins]]]... (logged in with the account as password)
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public const int DefaultWebPort = 18080;
        public const int DefaultTcpPort = 18081;
        public const string DefaultServerName = "local";

        public static int Main(string[] args)
        {
            int webPort = DefaultWebPort;
            int tcpPort = DefaultTcpPort;
            string serverName = DefaultServerName;
            string assets = null;
            var world = new World();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--web-port": webPort = int.Parse(args[i + 1]); break;
                    case "--tcp-port": tcpPort = int.Parse(args[i + 1]); break;
                    case "--server-name": serverName = args[i + 1]; break;
                    case "--assets": assets = args[i + 1]; break;
                    case "--slot-idle": world.Slots.IdleSeconds = uint.Parse(args[i + 1]); break;
                    case "--platform":
                        {
                            string[] f = args[i + 1].Split(':');
                            world.Platforms[uint.Parse(f[0])] = new long[] { long.Parse(f[1]), 0, 0, f.Length > 2 ? long.Parse(f[2]) : 0, 0 };
                            break;
                        }
                    case "--notice": world.Admin.AddNotice(args[i + 1]); break;
                    case "--mail": world.Social.AddOperatorMail(args[i + 1]); break;
                    case "--enable-list": world.Admin.EnableList = args[i + 1]; break;
                    case "--titan-console": world.Admin.TitanConsole = args[i + 1] == "on"; break;
                    case "--trace-pointer": world.Admin.ForceEnableTracePointer = args[i + 1] == "on"; break;
                    case "--start":
                        {
                            string[] f = args[i + 1].Split(':');
                            world.StartGold = double.Parse(f[0]);
                            world.StartVipRank = f.Length > 1 ? uint.Parse(f[1]) : 0;
                            break;
                        }
                    case "--player": GameRpc.AddPlayer(world, args[i + 1]); break;
                    default:
                        Console.Error.WriteLine("unknown argument " + args[i]);
                        return 2;
                }
            }

            Design.AssetsDir = assets;
            var keys = ChecksumKeys.Load(assets);
            if (keys == null)
            {
                Console.Error.WriteLine("GameServer: the game's ConfigWebApis asset (checksum keys) was not found under " + (assets ?? "Game/Assets"));
                return 1;
            }

            var tcp = new TcpGameServer(world, tcpPort);
            var web = new WebApiServer(world, keys, webPort, tcpPort, serverName);
            tcp.Start();
            web.Start();
            Console.WriteLine("GameServer: web API http://127.0.0.1:{0}/, game TCP 127.0.0.1:{1}, server name '{2}'", webPort, tcpPort, serverName);

            var quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            web.Stop();
            tcp.Stop();
            return 0;
        }
    }
}
