using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SolbeNix;
using TitanUtil;

namespace GameServer
{
    /// <summary>
    /// The game's TCP protocol on 127.0.0.1: frames as SolbeNix.Header makes them (Wire), the whole
    /// stream under the game's RC4 (fresh per connection and direction, with the client's key),
    /// bodies of the game's titan.Client contracts.
    /// </summary>
    public sealed class TcpGameServer
    {
        readonly World _world;
        readonly TcpListener _listener;
        readonly List<Connection> _connections = new List<Connection>();
        Thread _thread;

        public TcpGameServer(World world, int port)
        {
            _world = world;
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public World World
        {
            get { return _world; }
        }

        /// <summary>
        /// The port listened on (useful when started on port 0).
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// When false, heartbeat requests go unanswered (to drive the client's heartbeat loss).
        /// </summary>
        public bool AnswerHeartbeats { get; set; } = true;

        int _heartbeatsAnswered;

        /// <summary>
        /// Heartbeat requests answered so far.
        /// </summary>
        public int HeartbeatsAnswered
        {
            get { return Volatile.Read(ref _heartbeatsAnswered); }
        }

        internal void CountHeartbeat()
        {
            Interlocked.Increment(ref _heartbeatsAnswered);
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(AcceptLoop) { IsBackground = true, Name = "game-tcp" };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_connections)
            {
                foreach (var c in _connections.ToArray())
                {
                    // the players are told the server shuts down before their connections close
                    if (c.Player != null)
                    {
                        c.SendRpc(GameRpc.SessionCmd(GameRpc.SessionClosed, 2)); // LogoutReason.ServerInShutdown
                    }
                    c.Close();
                }
            }
        }

        void AcceptLoop()
        {
            for (; ; )
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                var c = new Connection(this, client);
                lock (_connections)
                {
                    _connections.Add(c);
                }
                new Thread(c.Run) { IsBackground = true, Name = "game-conn" }.Start();
            }
        }

        internal void Closed(Connection c)
        {
            lock (_connections)
            {
                _connections.Remove(c);
            }
        }

        /// <summary>
        /// Sends the platform lobby's games again to every logged-in player (after World.Platforms
        /// changed).
        /// </summary>
        public void RefreshPlatforms()
        {
            lock (_connections)
            {
                foreach (var c in _connections)
                {
                    if (c.Player != null)
                    {
                        c.SendRpc(GameRpc.Platforms(_world, 2));
                    }
                }
            }
        }

        /// <summary>
        /// Another live connection of the same player, if any.
        /// </summary>
        public Connection OtherConnectionOf(Player p, Connection self)
        {
            lock (_connections)
            {
                return _connections.Find(c => c != self && c.Player == p);
            }
        }

        public bool IsOnline(Player p)
        {
            lock (_connections)
            {
                return _connections.Exists(c => c.Player == p);
            }
        }

        /// <summary>
        /// Sends to the player's live connections (none when off line).
        /// </summary>
        internal void SendTo(Player p, rpc.Rpc r)
        {
            lock (_connections)
            {
                _connections.FindAll(c => c.Player == p).ForEach(c => c.SendRpc(r));
            }
        }

        /// <summary>
        /// Sends to every logged-in player; answers how many connections got it.
        /// </summary>
        internal int SendToAll(rpc.Rpc r)
        {
            lock (_connections)
            {
                var all = _connections.FindAll(c => c.Player != null);
                all.ForEach(c => c.SendRpc(r));
                return all.Count;
            }
        }
    }

    /// <summary>
    /// One client connection: reads frames, answers login and RPCs, sends frames.
    /// </summary>
    public sealed class Connection
    {
        // the client's NetCore keys (8 zero bytes each way)
        static readonly byte[] KeyC2S = new byte[8];
        static readonly byte[] KeyS2C = new byte[8];
        static int _nextSessionId;

        readonly TcpGameServer _server;
        readonly TcpClient _client;
        readonly NetworkStream _stream;
        readonly RC4 _recvKey = new RC4(KeyC2S);
        readonly RC4 _sendKey = new RC4(KeyS2C);
        readonly object _sendLock = new object();
        readonly GameRpc _rpc;

        public Player Player { get; private set; }
        public ulong SessionId { get; private set; }
        public TcpGameServer Server { get { return _server; } }

        public Connection(TcpGameServer server, TcpClient client)
        {
            _server = server;
            _client = client;
            _stream = client.GetStream();
            _rpc = new GameRpc(this);
        }

        static bool ReadFully(Stream s, byte[] buf, int size)
        {
            int off = 0;
            while (off < size)
            {
                int n = s.Read(buf, off, size - off);
                if (n <= 0)
                {
                    return false;
                }
                off += n;
            }
            return true;
        }

        public void Run()
        {
            var hbuf = new byte[Wire.HeaderLength];
            try
            {
                for (; ; )
                {
                    if (!ReadFully(_stream, hbuf, hbuf.Length))
                    {
                        break;
                    }
                    _recvKey.crypt(hbuf, 0, hbuf.Length);
                    byte type;
                    ushort size;
                    if (!Wire.DecodeHeader(hbuf, out type, out size))
                    {
                        Console.Error.WriteLine("tcp: bad frame header, closing");
                        break;
                    }
                    var body = new byte[size];
                    if (!ReadFully(_stream, body, body.Length))
                    {
                        break;
                    }
                    _recvKey.crypt(body, 0, body.Length);
                    titan.Client msg = Protocol.decode(body, body.Length);
                    Handle(type, msg);
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is ObjectDisposedException))
                {
                    Console.Error.WriteLine("tcp: " + e);
                }
            }
            Close();
        }

        public void Close()
        {
            try { _client.Close(); } catch (Exception) { }
            _server.Closed(this);
        }

        void Handle(byte type, titan.Client msg)
        {
            switch (type)
            {
                case Wire.MessageTypeLogin:
                    if (msg.cmd == Wire.CmdTypeLogin && msg.login != null)
                    {
                        Login(msg.login);
                    }
                    break;
                case Wire.MessageTypeRPC:
                    if (Player == null)
                    {
                        Console.Error.WriteLine("tcp: rpc before login, ignored");
                        break;
                    }
                    foreach (var r in msg.rpc_pack)
                    {
                        _rpc.Handle(r);
                    }
                    break;
                default:
                    Console.Error.WriteLine("tcp: unknown message type " + type);
                    break;
            }
        }

        void Login(titan.Login login)
        {
            string password = login.password == null ? string.Empty : System.Text.Encoding.ASCII.GetString(login.password);
            Player p = _server.World.Authenticate(login.username, password);
            var reply = new titan.Client { cmd = Wire.CmdTypeLoginReply, login_reply = new titan.LoginReply() };
            if (p == null)
            {
                reply.login_reply.success = false;
                reply.login_reply.errno = 16; // LoginErrno.LoginAuthError
                Send(Wire.MessageTypeLogin, reply);
                Console.WriteLine("tcp: login refused for '{0}'", login.username);
                Close();
                return;
            }

            // the newest login keeps the player: an older connection is told and closed
            var old = _server.OtherConnectionOf(p, this);
            if (old != null)
            {
                old.SendRpc(GameRpc.SessionCmd(GameRpc.SessionClosed, 5)); // LogoutReason.EntityKicked
                old.Close();
            }

            Player = p;
            SessionId = (ulong)Interlocked.Increment(ref _nextSessionId);
            reply.login_reply.success = true;
            reply.login_reply.errno = 0;
            Send(Wire.MessageTypeLogin, reply);
            Console.WriteLine("tcp: {0} logged in (session {1})", p.Acc, SessionId);
            _rpc.AfterLogin();
        }

        public void Send(byte type, titan.Client msg)
        {
            int size;
            byte[] body = Protocol.encode(msg, out size);
            byte[] frame = new byte[Wire.HeaderLength + size];
            Wire.EncodeHeader(type, (ushort)size, frame);
            Buffer.BlockCopy(body, 0, frame, Wire.HeaderLength, size);
            lock (_sendLock)
            {
                _sendKey.crypt(frame, 0, frame.Length);
                try
                {
                    _stream.Write(frame, 0, frame.Length);
                }
                catch (Exception e)
                {
                    if (!(e is IOException || e is ObjectDisposedException)) throw;
                }
            }
        }

        public void SendRpc(rpc.Rpc r)
        {
            var c = new titan.Client { cmd = Wire.CmdTypeRPC };
            c.rpc_pack.Add(r);
            Send(Wire.MessageTypeRPC, c);
        }
    }
}
