/*
 * Drives one TCP connection through the .NET Begin/End asynchronous socket calls and reports each
 * outcome to an AsyncSockEvent. connect resolves the host and starts a connect on the first
 * address whose setup does not throw. The connect callback then starts a read loop: each completed
 * receive passes its bytes to on_read and posts the next receive, and a zero-length receive closes
 * the socket and raises on_closed. Callbacks run on completion threads, so the connecting and
 * disconnecting flags are written under state_lock.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;


namespace TitanUtil
{
    public class AsyncSock
    {
        /// <summary>
        /// A new array of this size is allocated for every receive, so a later receive never
        /// overwrites the bytes already passed to on_read.
        /// </summary>
        public static int ReadBufferSize=4 * 1024;

        System.Net.Sockets.Socket sock;
        byte[] rbuf;
        AsyncSockEvent event_cb;

        private readonly object state_lock = new object();
        private bool connecting;
        private bool disconnecting;

        private string remote_addr = string.Empty;
        private string local_addr = string.Empty;

        public AsyncSock(AsyncSockEvent callback)
        {
            event_cb = callback;
        }

        private bool is_connecting
        {
            get { return connecting; }
            set { lock (state_lock) connecting = value; }
        }

        private bool is_disconnecting
        {
            get { return disconnecting; }
            set { lock (state_lock) disconnecting = value; }
        }

        public bool is_connected
        {
            get { return sock != null && sock.Connected; }
        }

        public string addr
        {
            get { return remote_addr; }
        }

        static System.Net.Sockets.Socket socket_new(AddressFamily addr_family)
        {
            var newsock = new System.Net.Sockets.Socket(addr_family,
                    System.Net.Sockets.SocketType.Stream,
                    System.Net.Sockets.ProtocolType.Tcp);

            // Allows the local address to be bound again while earlier sockets on it linger.
            newsock.SetSocketOption(SocketOptionLevel.Socket,
                        SocketOptionName.ReuseAddress, true);

            return newsock;
        }

        /// <summary>
        /// Shared end of a connection, both when the peer closes and when a read fails after the
        /// connection dropped. It clears is_disconnecting before on_closed so the handler sees a
        /// settled state.
        /// </summary>
        void close()
        {
            Log.Debug("disconnected from {0} (local {1})", remote_addr, local_addr);
            sock.Close();
            is_disconnecting = false;
            event_cb.on_closed();
        }

        IAsyncResult async_connect(IPEndPoint endpoint)
        {
            return sock.BeginConnect(endpoint, cb_async_connect, this);
        }

        static void cb_async_connect(IAsyncResult res)
        {
            var self = res.AsyncState as AsyncSock;

            try
            {
                // is_connecting is cleared before EndConnect, so once the callback runs,
                // cancel_connect reports failure. If cancel_connect already closed the socket,
                // EndConnect throws ObjectDisposedException, which is swallowed with no event.
                if (!self.is_connecting)
                {
                    Log.Debug("connect already canceled");
                    return;
                }

                self.is_connecting = false;

                self.sock.EndConnect(res);

                self.local_addr = self.sock.LocalEndPoint.ToString();

                Log.Debug("connected to {0} successfully (local {1})",
                        self.remote_addr, self.local_addr);

                self.event_cb.on_connected();

                // The read loop starts only after on_connected returns, so the handler is ready
                // before the first on_read.
                self.async_read();
            }
            catch (ObjectDisposedException)
            { }
            catch (SocketException ex)
            {
                self.event_cb.on_connect_error(ex.ErrorCode, ex.Message);
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "async connect error");
            }
        }

        IAsyncResult async_read()
        {
            rbuf = new byte[ReadBufferSize];
            return sock.BeginReceive(rbuf, 0, rbuf.Length, 0, cb_async_read, this);
        }

        static void cb_async_read(IAsyncResult res)
        {
            var self = res.AsyncState as AsyncSock;

            try
            {
                // len > 0 delivers data and re-arms the receive; 0 means the peer finished
                // sending.
                var len = self.sock.EndReceive(res);
                if (len > 0)
                {
                    self.event_cb.on_read(self.rbuf, len);
                    self.async_read();
                }
                else if (len == 0)
                {
                    //connection closed
                    self.close();
                }
            }
            catch (ObjectDisposedException)
            { }
            catch (SocketException ex)
            {
                // A socket error on a live connection is reported; once the connection is gone, it
                // is handled as a close instead.
                if (self.is_connected)
                    self.event_cb.on_read_error(ex.ErrorCode, ex.Message);
                else
                    self.close();
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "async read error");
            }
        }

        IAsyncResult async_write(byte[] wbuf, int offset, int size)
        {
            return sock.BeginSend(wbuf, offset, size, 0, cb_async_write, this);
        }

        static void cb_async_write(IAsyncResult res)
        {
            var self = res.AsyncState as AsyncSock;

            try
            {
                self.sock.EndSend(res);
            }
            catch (ObjectDisposedException)
            { }
            catch (SocketException ex)
            {
                // Write errors are reported only while connected; otherwise the read side reports
                // the loss.
                if (self.is_connected)
                    self.event_cb.on_write_error(ex.ErrorCode, ex.Message);
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "async write error");
            }
        }

        /// <summary>
        /// Validation failures go to on_connect_error with errno 0 and return null instead of
        /// throwing. Only synchronous failures while creating or starting a socket move on to the
        /// next address. An asynchronous failure arrives later in cb_async_connect, and no further
        /// address is tried then. Returns null if the list is empty or every attempt throws.
        /// </summary>
        public IAsyncResult connect(string host, int port)
        {
            string errmsg = null;
            if (is_connecting || is_connected)
            {
                errmsg = string.Format("already connecting/connected to {0}", remote_addr);
            }
            else if (port < 0 || port > 65535)
            {
                errmsg = string.Format("invalid port '{0}:{1}'", host, port);
            }

            if (errmsg != null)
            {
                event_cb.on_connect_error(0, errmsg);
                return null;
            }

            // Resolution is synchronous, so connect blocks its caller until DNS answers.
            IPAddress[] ip_addr = Dns.GetHostAddresses(host);
            Log.Debug("ip_addr array size is ({0})", ip_addr.Length);
            for (int i = 0; i < ip_addr.Length; ++i)
            {
                IPEndPoint endpoint = new IPEndPoint(ip_addr[i], port);

                Log.Debug("connecting to idx({0}), {1} ...", i, endpoint.ToString());

                remote_addr = "";
                IAsyncResult res = null;
                try
                {
                    remote_addr = endpoint.ToString();
                    sock = socket_new(endpoint.AddressFamily);
                    is_connecting = true;

                    Log.Debug("connecting to {0} ...", remote_addr);

                    res = async_connect(endpoint);

                    return res;
                }
                catch (System.Exception e)
                {
                    Log.Debug("Exception is {0} ...", e);
                    if (sock != null)
                        sock.Close();
                    is_connecting = false;
                    continue;
                }
            }

            Log.Debug("host not ip addr");
            return null;
        }

        /// <summary>
        /// Works only before the connect callback clears is_connecting. Closing the socket aborts
        /// the pending connect without calling on_connect_error.
        /// </summary>
        public bool cancel_connect()
        {
            if(is_connecting)
            {
                sock.Close();
                Log.Debug("cancel connect to {0}", remote_addr);
                return true;
            }
            Log.Warn("already connected to {0}, cannot cancel now", remote_addr);
            return false;
        }

        /// <summary>
        /// Only the send side is shut down, so incoming data keeps arriving until the peer closes.
        /// The read loop's zero-length receive then runs close and on_closed.
        /// </summary>
        public void disconnect()
        {
            if (is_connected)
            {
                is_disconnecting = true;

                sock.Shutdown(System.Net.Sockets.SocketShutdown.Send);

                Log.Debug("disconnecting from {0} ...", remote_addr);
            }
            else
            {
                Log.Warn("not connected yet, cannot disconnect now");
            }
        }

        /// <summary>
        /// Each call starts its own send without waiting for earlier ones. While disconnected or
        /// after disconnect has begun, data is dropped with only a warning.
        /// </summary>
        public void write(byte[] data, int offset, int size)
        {
            if (is_connected && !is_disconnecting)
            {
                async_write(data, offset, size);
            }
            else
            {
                Log.Warn("cannot write data now");
            }
        }

    }

    /// <summary>
    /// Except for connect's validation errors, which fire on the caller's thread, these are invoked
    /// from socket completion threads.
    /// </summary>
    public interface AsyncSockEvent
    {
        void on_connected();
        void on_closed();
        void on_read(byte[] data, int size);
        void on_connect_error(int errno, string errmsg);
        void on_read_error(int errno, string errmsg);
        void on_write_error(int errno, string errmsg);
    }

}//namespace
