using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Game.Project.Player.Session;
using Xunit;

namespace Game.Tests
{
    public class NetTests
    {
        /// <summary>
        /// Runs frames (and lets real time pass, for the socket) until done or the time is up.
        /// </summary>
        static bool Pump(Func<bool> done, double seconds)
        {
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

        // The game's own session against the stand-in server on 127.0.0.1: login with a web-API
        // token, the heartbeat RPC out and its answer back, then a heartbeat the server leaves
        // unanswered, which the session reports.
        [Fact]
        public void SessionLogsInKeepsTheHeartbeatAndReportsItsLoss()
        {
            UnityEngine.Host.Reset();
            var world = new GameServer.World();
            var server = new GameServer.TcpGameServer(world, 0);
            server.Start();
            try
            {
                string token = world.NewToken(world.AccountOfDevice("net-test-device"));
                var session = new PlayerSession();
                var events = new List<int>();
                session.Event.AddListener(PlayerSessionEventType.LOGGED_IN, e => events.Add(PlayerSessionEventType.LOGGED_IN));
                session.Event.AddListener(PlayerSessionEventType.TOO_MANY_HEARTBEATS_LOST, e => events.Add(PlayerSessionEventType.TOO_MANY_HEARTBEATS_LOST));

                var refused = session.Establish("127.0.0.1", server.Port, "not-a-token", string.Empty, 10);
                Assert.True(Pump(() => refused.IsDone, 10));
                Assert.Equal(SessionExceptionNo.LOGIN_AUTH_FAILED, refused.SessionException.No);
                Assert.False(session.IsSessionEstablished);

                var request = session.Establish("127.0.0.1", server.Port, token, string.Empty, 10);
                Assert.True(session.IsSessionEstablishing);
                Assert.True(Pump(() => request.IsDone, 10));
                Assert.Null(request.SessionException);
                Assert.True(session.IsSessionEstablished);
                Assert.Equal(new[] { PlayerSessionEventType.LOGGED_IN }, events);

                // heartbeats go out every 3.1 s and come back answered
                Assert.True(Pump(() => server.HeartbeatsAnswered >= 2, 12));
                Assert.Equal(0, session.HeartbeatLostCount);
                Assert.DoesNotContain(PlayerSessionEventType.TOO_MANY_HEARTBEATS_LOST, events);

                server.AnswerHeartbeats = false;
                Assert.True(Pump(() => events.Contains(PlayerSessionEventType.TOO_MANY_HEARTBEATS_LOST), 12));
                Assert.Equal(1, session.HeartbeatLostCount);
            }
            finally
            {
                server.Stop();
                UnityEngine.Host.Reset();
            }
        }
    }
}
