using System;
using UnityEngine;
using SolbeNix;
using TitanUtil;
using Game.Core.Common;
using Game.Core.Event;
using Game.Project.Definition;

namespace Game.Project.Player.Session
{
    /// <summary>
    /// The player's game-server session: connects through StackCore, logs in, waits for the
    /// server's session-established notice, then keeps the heartbeat and raises the session events
    /// (PlayerSessionEventType) on Event.
    /// </summary>
    public class PlayerSession : ClientEvent
    {
        enum State
        {
            Disconnected,
            Connecting,
            LoggingIn,
            WaitingEstablished,
            Established,
        }

        /// <summary>
        /// The session that owns the connection now; session commands from the server go to it.
        /// </summary>
        public static PlayerSession Active { get; private set; }

        public EventDispatcher<SessionEvent> Event { get; private set; }

        State _state = State.Disconnected;
        StackCore _stack;
        PlayerSessionUpdater _updater;
        EstablishSessionRequest _request;
        float _deadline;
        string _username;
        string _password;

        // heartbeat
        float _heartbeatTimeout = SessionDefine.DEFAULT_HEARTBEAT_TIMEOUT;
        int _heartbeatLostLimit = SessionDefine.UNTOLERABLE_HEARTBEAT_LOST_COUNT;
        float _nextHeartbeat;
        float _heartbeatSentAt;
        ulong _heartbeatStamp;
        bool _heartbeatPending;
        int _heartbeatLost;
        bool _dropRequested;

        public PlayerSession()
        {
            Event = new EventDispatcher<SessionEvent>();
        }

        public bool IsSessionEstablishing
        {
            get { return _state == State.Connecting || _state == State.LoggingIn || _state == State.WaitingEstablished; }
        }

        public bool IsSessionEstablished
        {
            get { return _state == State.Established; }
        }

        /// <summary>
        /// Lost heartbeats in a row since the last answered one.
        /// </summary>
        public int HeartbeatLostCount
        {
            get { return _heartbeatLost; }
        }

        static float Now
        {
            get { return Time.realtimeSinceStartup; }
        }

        /// <summary>
        /// Connects to host:port, logs in with username and password and waits until the server
        /// says the session is established; timeout (seconds) bounds the whole attempt.
        /// </summary>
        public EstablishSessionRequest Establish(string host, int port, string username, string password, float timeout)
        {
            var request = new EstablishSessionRequest();
            if (IsSessionEstablishing)
            {
                request.Finish(new SessionException(SessionExceptionNo.ALREADY_ESTABLISHING, "session is establishing"));
                return request;
            }
            if (IsSessionEstablished)
            {
                request.Finish(new SessionException(SessionExceptionNo.ALREADY_ESTABLISHED, "session is established"));
                return request;
            }

            Active = this;
            _request = request;
            _username = username ?? string.Empty;
            _password = password ?? string.Empty;
            _deadline = Now + (timeout > 0 ? timeout : SessionDefine.DEFAULT_ESTABLISH_TIMEOUT);
            _dropRequested = false;
            LoadHeartbeatSettings();

            // a fresh connection object each time: no socket or cipher state is carried over
            NewConnection();
            _state = State.Connecting;
            _stack.DoConnect(host, port, (int)((_deadline - Now) * 1000));
            return request;
        }

        /// <summary>
        /// Drops the connection and forgets the session state, without raising events.
        /// </summary>
        public void Reset()
        {
            FailRequest(SessionExceptionNo.SESSION_ASYNC_OP_ERROR, "session reset");
            if (_stack != null && _stack.IsConnected)
            {
                NewConnection();
            }
            _state = State.Disconnected;
            _heartbeatPending = false;
            _heartbeatLost = 0;
            _dropRequested = false;
        }

        void LoadHeartbeatSettings()
        {
            try
            {
                _heartbeatTimeout = SingletonBase<DefineValue>.Instance.GetHeartbeatTimeout();
                _heartbeatLostLimit = SingletonBase<DefineValue>.Instance.GetHeartbeatLostCount();
            }
            catch (Exception e)
            {
                Log.Warn("heartbeat settings not readable, defaults kept: {0}", e.Message);
                _heartbeatTimeout = SessionDefine.DEFAULT_HEARTBEAT_TIMEOUT;
                _heartbeatLostLimit = SessionDefine.UNTOLERABLE_HEARTBEAT_LOST_COUNT;
            }
            if (_heartbeatLostLimit < 1)
            {
                _heartbeatLostLimit = 1;
            }
        }

        /// <summary>
        /// Replaces the connection object: the old one is destroyed at once (closing its socket),
        /// a new unconnected one is registered with this session.
        /// </summary>
        void NewConnection()
        {
            if (_stack != null)
            {
                _stack.RegisterClientEventHandler(null);
                UnityEngine.Object.DestroyImmediate(_stack.gameObject);
                _stack = null;
            }
            _stack = StackCore.Instance;
            _stack.RegisterClientEventHandler(this);
            if (_updater == null)
            {
                var obj = new GameObject(typeof(PlayerSession).Name);
                UnityEngine.Object.DontDestroyOnLoad(obj);
                _updater = obj.AddComponent<PlayerSessionUpdater>();
            }
            _updater.Session = this;
        }

        void FailRequest(int no, string message)
        {
            if (_request != null)
            {
                var request = _request;
                _request = null;
                request.Finish(new SessionException(no, message));
            }
        }

        /// <summary>
        /// An establish attempt failed: the connection is dropped and the request gets the error.
        /// </summary>
        void FailEstablish(int no, string message)
        {
            Log.Warn("session establish failed ({0}): {1}", no, message);
            _state = State.Disconnected;
            _dropRequested = true;
            FailRequest(no, message);
        }

        void Dispatch(int id, EventArgs args)
        {
            Event.Dispatch(id, new SessionEvent(id, args));
        }

        /// <summary>
        /// Per frame: the establish deadline, dropping a broken connection, and the heartbeat.
        /// </summary>
        public void Tick()
        {
            // the connection object went with the game's singletons (LoginManager's reset on the way
            // to prelogin): the session is over and nothing more is sent on it
            if (_state != State.Disconnected && _stack == null)
            {
                Reset();
                return;
            }

            float now = Now;
            if (_dropRequested)
            {
                _dropRequested = false;
                if (_stack != null && _stack.IsConnected)
                {
                    NewConnection();
                }
            }

            if (IsSessionEstablishing && now > _deadline)
            {
                int no = _state == State.Connecting ? SessionExceptionNo.CONNECT_TIMEOUT : SessionExceptionNo.LOGIN_TIMEOUT;
                FailEstablish(no, "session establish timed out");
                return;
            }

            if (_state != State.Established)
            {
                return;
            }

            if (_heartbeatPending && now - _heartbeatSentAt > _heartbeatTimeout)
            {
                _heartbeatPending = false;
                _heartbeatLost++;
                Log.Warn("heartbeat {0} lost ({1} in a row)", _heartbeatStamp, _heartbeatLost);
                if (_heartbeatLost >= _heartbeatLostLimit)
                {
                    // stop beating: the listeners decide (LoginManager drops the session)
                    _nextHeartbeat = float.MaxValue;
                    Dispatch(PlayerSessionEventType.TOO_MANY_HEARTBEATS_LOST, null);
                    return;
                }
            }

            if (!_heartbeatPending && now >= _nextHeartbeat)
            {
                SendHeartbeat(now);
            }
        }

        void SendHeartbeat(float now)
        {
            _heartbeatStamp++;
            _heartbeatPending = true;
            _heartbeatSentAt = now;
            _nextHeartbeat = now + SessionDefine.DEFAULT_HEARTBEAT_IVAL;
            ServerRpc.PlayerSessionServerCmd((uint)SessionRpcCmd.HeartbeatRequest, _heartbeatStamp);
        }

        /// <summary>
        /// A session command from the server (PlayerSessionClientCmd): established and closed
        /// notices, heartbeat requests and replies.
        /// </summary>
        public void OnSessionCmd(uint cmd, ulong arg)
        {
            switch ((SessionRpcCmd)cmd)
            {
                case SessionRpcCmd.NotifySessionEstablished:
                    if (_state != State.WaitingEstablished && _state != State.LoggingIn)
                    {
                        Log.Warn("session established notice in state {0}", _state);
                        return;
                    }
                    _state = State.Established;
                    _heartbeatPending = false;
                    _heartbeatLost = 0;
                    _nextHeartbeat = Now + SessionDefine.DEFAULT_HEARTBEAT_IVAL;
                    if (_request != null)
                    {
                        var request = _request;
                        _request = null;
                        request.Finish(null);
                    }
                    Dispatch(PlayerSessionEventType.LOGGED_IN, null);
                    break;

                case SessionRpcCmd.NotifySessionClosed:
                    var reason = (LogoutReason)(int)arg;
                    if (IsSessionEstablishing)
                    {
                        FailEstablish(SessionExceptionNo.LOGIN_ERROR, "session closed by server: " + reason);
                        return;
                    }
                    if (_state != State.Established)
                    {
                        return;
                    }
                    _state = State.Disconnected;
                    _dropRequested = true;
                    Dispatch(PlayerSessionEventType.LOGGED_OUT, new SessionLoggedOutEventArgs(reason));
                    break;

                case SessionRpcCmd.HeartbeatRequest:
                    ServerRpc.PlayerSessionServerCmd((uint)SessionRpcCmd.HeartbeatReply, arg);
                    break;

                case SessionRpcCmd.HeartbeatReply:
                    if (_heartbeatPending && arg == _heartbeatStamp)
                    {
                        _heartbeatPending = false;
                        _heartbeatLost = 0;
                    }
                    break;

                default:
                    Log.Warn("unknown session cmd {0} ({1})", cmd, arg);
                    break;
            }
        }

        #region ClientEvent

        public void OnConnected(string addr)
        {
            if (_state != State.Connecting)
            {
                return;
            }
            Log.Debug("session connected to {0}, logging in", addr);
            _state = State.LoggingIn;
            _stack.SendLogin(_username, _password, "{}");
        }

        public void OnConnectTimeout(string addr)
        {
            if (_state == State.Connecting)
            {
                FailEstablish(SessionExceptionNo.CONNECT_TIMEOUT, "connect to " + addr + " timed out");
            }
        }

        public void OnConnectError(string addr, int errno, string errmsg)
        {
            if (_state == State.Connecting)
            {
                FailEstablish(SessionExceptionNo.CONNECT_ERROR, string.Format("connect to {0} failed ({1}): {2}", addr, errno, errmsg));
            }
        }

        /// <summary>
        /// The connection is gone (closed by the peer, or declared lost by the caller): an
        /// established session raises DISCONNECTED, an establishing one fails.
        /// </summary>
        public void OnDisconnected(string addr)
        {
            var was = _state;
            _state = State.Disconnected;
            _heartbeatPending = false;
            // a connection declared lost while its socket is still open is closed on the next tick
            _dropRequested = true;
            switch (was)
            {
                case State.Established:
                    Dispatch(PlayerSessionEventType.DISCONNECTED, null);
                    break;
                case State.Connecting:
                    FailEstablish(SessionExceptionNo.CONNECT_ERROR, "disconnected while connecting");
                    break;
                case State.LoggingIn:
                case State.WaitingEstablished:
                    FailEstablish(SessionExceptionNo.LOGIN_ERROR, "disconnected while logging in");
                    break;
            }
        }

        public void OnMessageError(MessageError type, int errno, string errmsg)
        {
            if (type == MessageError.SendNotConnected)
            {
                Dispatch(PlayerSessionEventType.SEND_NOT_CONNECTED, null);
                return;
            }
            if (type >= MessageError.RecvHeaderRead)
            {
                // the stream cannot be read any further
                OnDisconnected(_stack != null ? _stack.name : string.Empty);
            }
        }

        public void OnLoginReply(bool success, uint errno)
        {
            if (_state != State.LoggingIn)
            {
                return;
            }
            if (success)
            {
                _state = State.WaitingEstablished;
                return;
            }

            switch ((LoginErrno)errno)
            {
                case LoginErrno.LoginTimeout:
                    FailEstablish(SessionExceptionNo.LOGIN_TIMEOUT, "login timed out on the server");
                    break;
                case LoginErrno.LoginConcurrent:
                    FailEstablish(SessionExceptionNo.LOGIN_ERROR, "logged in elsewhere");
                    Dispatch(PlayerSessionEventType.CONCURRENT, null);
                    break;
                case LoginErrno.LoginLimitReached:
                    FailEstablish(SessionExceptionNo.LOGIN_LIMIT_REACHED, "login limit reached");
                    break;
                case LoginErrno.LoginAuthError:
                    FailEstablish(SessionExceptionNo.LOGIN_AUTH_FAILED, "login authentication failed");
                    break;
                default:
                    FailEstablish(SessionExceptionNo.LOGIN_ERROR, "login failed, errno " + errno);
                    break;
            }
        }

        #endregion
    }
}
