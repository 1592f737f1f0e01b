/*
 * Tests the client's networking against a GameServer.TcpGameServer started fresh in each test. The
 * server listens on server.Port and is stopped in finally. Login tokens come from World.NewToken
 * for a device's account. One test speaks the wire format by hand, one drives NetCore's reconnect,
 * and one drives PlayerSession, reached through reflection and dynamic. Pump interleaves engine
 * frames with real sleeps so that socket data can arrive between polls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    // The session layer sits in the game's large knot of classes (StackCore, ClientRpc and every
    // handler, PlayerData): it is reached by name so this file builds before the knot does.
    public class NetTests
    {
        const string SessionNs = "Game.Project.Player.Session.";

        static Type GameType(string name)
        {
            // The assembly-qualified name is searched in the Game assembly. A null result fails
            // here with the type's name instead of failing later on a null reference.
            Type t = Type.GetType(name + ", Game");
            Assert.True(t != null, name + " is not in the build yet");
            return t;
        }

        static int Const(string type, string name)
        {
            // Reads a public static field by name. GetValue takes null because there is no
            // instance.
            return (int)GameType(SessionNs + type).GetField(name).GetValue(null);
        }

        /// <summary>
        /// Generic so that the delegate has exactly Action&lt;SessionEvent&gt;, a type only known
        /// at run time, as AddListener expects.
        /// </summary>
        static Action<T> Recorder<T>(List<int> sink, int id)
        {
            return e => sink.Add(id);
        }

        /// <summary>
        /// Records the session event id in sink when the session raises it.
        /// </summary>
        static void Listen(dynamic session, List<int> sink, int id)
        {
            Type eventType = GameType(SessionNs + "SessionEvent");
            // Closes Recorder over the session's event type. The AddListener overload is then
            // chosen by its (int, delegate) parameter types.
            var make = typeof(NetTests).GetMethod("Recorder", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(eventType);
            object listener = make.Invoke(null, new object[] { sink, id });
            object dispatcher = session.Event;
            dispatcher.GetType().GetMethod("AddListener", new[] { typeof(int), listener.GetType() }).Invoke(dispatcher, new[] { id, listener });
        }

        /// <summary>
        /// Runs frames (and lets real time pass, for the socket) until done or the time is up.
        /// </summary>
        static bool Pump(Func<bool> done, double seconds)
        {
            // The limit is wall-clock time, not game time. Each loop runs one 1/30 s frame and
            // then sleeps 30 ms, so 10 s allows at most about 300 frames. The last check catches a
            // state reached during the final sleep.
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                UnityEngine.Host.Step(1f / 30f);
                if (done())
                {
                    return true;
                }
                Thread.Sleep(30);
            }
            return done();
        }

        // A raw client on the game's wire code (SolbeNix.Protocol on the TitanProto model, the
        // titan/rpc contracts, TitanUtil.RC4): login frames, the session notice and a heartbeat
        // answered by the stand-in server.
        [Fact]
        public void WireLoginAndHeartbeatRoundTrip()
        {
            var world = new GameServer.World();
            var server = new GameServer.TcpGameServer(world, 0);
            server.Start();
            try
            {
                string token = world.NewToken(world.AccountOfDevice("wire-test-device"));
                using (var client = new System.Net.Sockets.TcpClient("127.0.0.1", server.Port))
                {
                    var stream = client.GetStream();
                    // A read that gets no reply within 5000 ms throws instead of blocking the
                    // test.
                    stream.ReadTimeout = 5000;
                    // One cipher per direction, because each keeps its own keystream position.
                    // Every byte sent or read, header included, must pass through the matching
                    // cipher in stream order.
                    var send = new TitanUtil.RC4(new byte[8]);
                    var recv = new TitanUtil.RC4(new byte[8]);

                    Action<byte, titan.Client> write = (type, msg) =>
                    {
                        int size;
                        byte[] body = SolbeNix.Protocol.encode(msg, out size);
                        // The frame is the header carrying the type and body size, followed by the
                        // encoded body, and it is encrypted in one pass before writing.
                        var frame = new byte[GameServer.Wire.HeaderLength + size];
                        GameServer.Wire.EncodeHeader(type, (ushort)size, frame);
                        Buffer.BlockCopy(body, 0, frame, GameServer.Wire.HeaderLength, size);
                        send.crypt(frame, 0, frame.Length);
                        stream.Write(frame, 0, frame.Length);
                    };
                    Func<byte[], byte[]> readFully = buf =>
                    {
                        // Read may return fewer bytes than asked, so it loops until the buffer is
                        // full. A return of 0 means the peer closed. Decryption happens only once
                        // the buffer is complete.
                        for (int off = 0; off < buf.Length;)
                        {
                            int n = stream.Read(buf, off, buf.Length - off);
                            Assert.True(n > 0, "connection closed");
                            off += n;
                        }
                        recv.crypt(buf, 0, buf.Length);
                        return buf;
                    };
                    Func<titan.Client> read = () =>
                    {
                        byte type;
                        ushort size;
                        // The header gives the body's size, which is then read and decrypted next,
                        // in the same order the server encrypted them.
                        Assert.True(GameServer.Wire.DecodeHeader(readFully(new byte[GameServer.Wire.HeaderLength]), out type, out size));
                        byte[] body = readFully(new byte[size]);
                        return SolbeNix.Protocol.decode(body, body.Length);
                    };

                    // The login sends the token as the username with an empty password. The reply
                    // must have cmd 12 and report success.
                    write(121, new titan.Client { cmd = 11, login = new titan.Login { username = token, password = new byte[0], json_data = "{}" } });
                    titan.Client reply = read();
                    Assert.Equal(12u, reply.cmd);
                    Assert.True(reply.login_reply.success);

                    // the first push is the session-established notice (PlayerSessionClientCmd, cmd 1)
                    rpc.Rpc notice = read().rpc_pack[0];
                    Assert.Equal(-1867675843, notice.index);
                    Assert.Equal(1u, notice.uint32[0].args[0]);

                    // The call carries a uint32 argument of 16 and a uint64 of 424242, and the
                    // answer has to echo the 424242.
                    var beat = new rpc.Rpc { index = -1862137685 };
                    beat.uint32.Add(new rpc.Rpc.UInt32());
                    beat.uint32[0].args.Add(16);
                    beat.uint64.Add(new rpc.Rpc.UInt64());
                    beat.uint64[0].args.Add(424242UL);
                    var call = new titan.Client { cmd = 13 };
                    call.rpc_pack.Add(beat);
                    write(131, call);

                    rpc.Rpc answer = null;
                    // Other pushes may arrive first, so up to 20 messages are read, skipping any
                    // that lack the notice's index and a first uint32 of 17.
                    for (int i = 0; i < 20 && answer == null; i++)
                    {
                        rpc.Rpc r = read().rpc_pack[0];
                        if (r.index == -1867675843 && r.uint32[0].args[0] == 17)
                        {
                            answer = r;
                        }
                    }
                    Assert.NotNull(answer);
                    Assert.Equal(424242UL, answer.uint64[0].args[0]);
                }
            }
            finally
            {
                server.Stop();
            }
        }

        /// <summary>
        /// Keeps only the login reply carried by type-121 messages; the other callbacks are
        /// ignored.
        /// </summary>
        class NetCoreRecorder : SolbeNix.NetCoreEvent
        {
            public titan.LoginReply Reply;
            public void on_connected() { }
            public void on_connect_timeout() { }
            public void on_connect_error(int errno, string errmsg) { }
            public void on_closed() { }
            public void on_message(byte type, titan.Client msg) { if (type == 121) Reply = msg.login_reply; }
            public void on_message_error(SolbeNix.MessageError type, int errno, string errmsg) { }
        }

        // The game's NetCore logs in again on the same instance after the server closed a refused
        // login: the new connection's stream starts on fresh RC4 keys, as the server's does.
        [Fact]
        public void NetCoreLogsInAgainAfterTheServerClosedIt()
        {
            var world = new GameServer.World();
            var server = new GameServer.TcpGameServer(world, 0);
            server.Start();
            var events = new NetCoreRecorder();
            var net = new SolbeNix.NetCore(events);
            // Calls net.poll on every frame so that NetCore delivers its callbacks, allowing 10 s
            // per wait.
            Func<Func<bool>, bool> poll = done => Pump(() => { net.poll(); return done(); }, 10);
            try
            {
                string token = world.NewToken(world.AccountOfDevice("netcore-test-device"));
                foreach (string user in new[] { "not-a-token", token })
                {
                    // Each round waits until the previous connection is closed, which the server
                    // does after refusing a login. It then clears the last reply, connects again
                    // and logs in on the same NetCore.
                    Assert.True(poll(() => !net.is_connected));
                    events.Reply = null;
                    net.connect("127.0.0.1", server.Port, 5000);
                    Assert.True(poll(() => net.is_connected));
                    net.send_message(121, new titan.Client { cmd = 11, login = new titan.Login { username = user, password = new byte[0], json_data = "{}" } });
                    Assert.True(poll(() => events.Reply != null), "no login reply");
                    // The refused name gets success false; the real token on the second round gets
                    // true.
                    Assert.Equal(user == token, events.Reply.success);
                }
            }
            finally
            {
                net.disconnect();
                server.Stop();
            }
        }

        // The game's own PlayerSession against the stand-in server on 127.0.0.1: a refused login,
        // a login with a web-API token, the heartbeat RPC out and its answer back, then a
        // heartbeat left unanswered, which the session reports.
        [Fact]
        public void SessionLogsInKeepsTheHeartbeatAndReportsItsLoss()
        {
            // The session runs on engine frames, so the engine is reset before the test and again
            // in finally, leaving no frames or objects behind.
            UnityEngine.Host.Reset();
            var world = new GameServer.World();
            var server = new GameServer.TcpGameServer(world, 0);
            server.Start();
            try
            {
                string token = world.NewToken(world.AccountOfDevice("net-test-device"));
                dynamic session = Activator.CreateInstance(GameType(SessionNs + "PlayerSession"));
                int loggedIn = Const("PlayerSessionEventType", "LOGGED_IN");
                int lost = Const("PlayerSessionEventType", "TOO_MANY_HEARTBEATS_LOST");
                var events = new List<int>();
                Listen(session, events, loggedIn);
                Listen(session, events, lost);

                // A bad token finishes with LOGIN_AUTH_FAILED, raises no event and leaves no
                // session.
                dynamic refused = session.Establish("127.0.0.1", server.Port, "not-a-token", string.Empty, 10f);
                Assert.True(Pump(() => (bool)refused.IsDone, 10));
                Assert.Equal(Const("SessionExceptionNo", "LOGIN_AUTH_FAILED"), (int)refused.SessionException.No);
                Assert.False((bool)session.IsSessionEstablished);

                dynamic request = session.Establish("127.0.0.1", server.Port, token, string.Empty, 10f);
                // The session reports that it is establishing as soon as Establish returns, before
                // any frame has run.
                Assert.True((bool)session.IsSessionEstablishing);
                Assert.True(Pump(() => (bool)request.IsDone, 10));
                Assert.Null(request.SessionException);
                Assert.True((bool)session.IsSessionEstablished);
                // Only LOGGED_IN has been raised, because the refused attempt added nothing.
                Assert.Equal(new[] { loggedIn }, events);

                // heartbeats go out every 3.1 s and come back answered
                Assert.True(Pump(() => server.HeartbeatsAnswered >= 2, 12));
                // Answered heartbeats leave the lost count at 0, and the loss event has not fired.
                Assert.Equal(0, (int)session.HeartbeatLostCount);
                Assert.DoesNotContain(lost, events);

                // With answers switched off, the session raises TOO_MANY_HEARTBEATS_LOST within 12
                // s, and its lost count reads 1.
                server.AnswerHeartbeats = false;
                Assert.True(Pump(() => events.Contains(lost), 12));
                Assert.Equal(1, (int)session.HeartbeatLostCount);
            }
            finally
            {
                server.Stop();
                UnityEngine.Host.Reset();
            }
        }
    }
}
