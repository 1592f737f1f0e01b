/*
 * Owns the client's network connection as a Unity component. Awake creates a NetCore with this
 * object as its callback target, along with a ClientRpc dispatcher; LateUpdate polls the
 * connection each frame, and OnDestroy disconnects. Outgoing traffic goes through DoConnect,
 * SendLogin and SendRpc, which wrap data in a titan.Client tagged with a message-type byte.
 * Incoming events return through the on_* methods: connection and login events go to the
 * ClientEvent set by RegisterClientEventHandler, and RPC messages go to ClientRpc. The handler
 * must be registered before DoConnect, which otherwise logs an error and does nothing.
 */
using UnityEngine;
using TitanUtil;
using Game.Core.Util;

namespace SolbeNix
{
    public class StackCore : MonoBehaviour, NetCoreEvent
    {
        #region singleton

        private static StackCore instance = null;
        /// <summary>
        /// Resolves the singleton lazily: it first looks for an existing StackCore in the scene,
        /// and otherwise creates a new GameObject named after the class. Only a created object is
        /// marked DontDestroyOnLoad; one found in the scene is returned as it is.
        /// </summary>
        public static StackCore Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = FindObjectOfType<StackCore>();
                    if(instance == null)
                    {
                        GameObject obj = new GameObject();
                        obj.name = typeof(StackCore).Name;
                        instance = obj.AddComponent<StackCore>();
                        GameObject.DontDestroyOnLoad(obj);
                    }
                }
                return instance;
            }
            private set{}
        }
        
        #endregion

        // titan::Client::MessageType 
        public const byte MessageTypeLogin = 121;
        /// <summary>
        /// Outgoing logins use type 121 with CmdTypeLogin, and RPCs use type 131 with CmdTypeRPC.
        /// on_message switches on the same type bytes to route incoming messages.
        /// </summary>
        public const byte MessageTypeRPC = 131;

        // titan::Client::Cmd
        public const uint CmdTypeLogin = 11;
        public const uint CmdTypeLoginReply = 12;
        public const uint CmdTypeRPC = 13;
        

        private void init()
        {
            net = new NetCore(this);
            client_rpc = new ClientRpc();
        }

        private void fini()
        {
            if(net == null)
            {
                return;
            }

            if(net.is_connected)
            {
                net.disconnect();
            }
        }

        private bool event_handler_check()
        {
            if(client_events == null)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "unregistered event handler, please call the RegisterClientEventHandler() fisrt");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs every frame from LateUpdate. Any exception from net.poll is logged and swallowed,
        /// so polling resumes on the next frame.
        /// </summary>
        private void poll()
        {
            if (net == null)
            {
                return;
            }

            try
            {
                net.poll();
            }
            catch (System.Exception ex)
            {
                Log.Exception(ex, "event execution error  stack\n{0}", ex.StackTrace);
            }
            finally
            {
            }
        }

        private NetCore net;
        private ClientRpc client_rpc;

        #region event
        public bool IsConnected
        {
            get { return net != null && net.is_connected; }
        }
        
        private ClientEvent client_events;
        public void RegisterClientEventHandler(ClientEvent ev_handler)
        {
            client_events = ev_handler;
        }
        #endregion // event

        #region SendMethod
        public void DoConnect(string host, int port, int timeout)
        {
            if(net == null)
            {
                return;
            }

            if(!event_handler_check())
            {
                return;
            }

            net.connect(host, port, timeout);
        }

        public void SendLogin(string username, string password, string json_data)
        {
            if(net == null)
            {
                return;
            }
            
            if(!event_handler_check())
            {
                return;
            }

            var c = new titan.Client();
            c.cmd = CmdTypeLogin;
            c.login = new titan.Login();
            c.login.username = username;
            // The password is sent as ASCII bytes; Encoding.ASCII replaces any non-ASCII character
            // with '?'.
            c.login.password = System.Text.Encoding.ASCII.GetBytes(password);
            c.login.json_data = json_data;

            net.send_message(MessageTypeLogin, c);
        }

        public void SendRpc(rpc.Rpc r)
        {
            if(net == null)
            {
                return;
            }

            var c = new titan.Client();
            c.cmd = CmdTypeRPC;
            // Exactly one Rpc is packed per message, and on_message likewise reads only
            // rpc_pack[0] from incoming RPC messages.
            c.rpc_pack.Add(r);

            net.send_message(MessageTypeRPC, c);
        }

        #endregion // SendMethod

        #region CallbackMethod
        /// <summary>
        /// These callbacks use client_events without the null check that DoConnect and SendLogin
        /// perform, so a handler must already be registered whenever NetCore raises them.
        /// </summary>
        public void on_connected()
        {
            client_events.OnConnected(net.addr);
        }

        public void on_connect_timeout()
        {
            client_events.OnConnectTimeout(net.addr);
        }

        public void on_connect_error(int errno, string errmsg)
        {
            client_events.OnConnectError(net.addr, errno, errmsg);
        }

        public void on_closed()
        {
            client_events.OnDisconnected(net.addr);
        }

        public void on_message(byte type, titan.Client msg)
        {
            switch (type)
            {
                case MessageTypeLogin:
                    client_events.OnLoginReply(msg.login_reply.success, msg.login_reply.errno);
                    break;
                case MessageTypeRPC:
                    client_rpc.dispatch(msg.rpc_pack[0]);
                    break;
                default:
                    Log.Warn("unknown message type: {0}", type);
                    break;
            }
        }

        public void on_message_error(MessageError type, int errno, string errmsg)
        {
            DebugTracer.Error(DebugTracer.KEY_ERROR, "{0} - {1} ({2})", type, errmsg, errno);

            client_events.OnMessageError(type, errno, errmsg);
        }
        #endregion // CallbackMethod

        #region UnityCallback
        void Awake()
        {
            init();
        }

        void LateUpdate() 
        {
            poll();
        }

        void OnDestroy()
        {
            fini();
        }

        #endregion // UnityCallback
    }
}
