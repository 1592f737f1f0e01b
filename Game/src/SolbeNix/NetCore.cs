/*
 * Moves length-framed, RC4-encrypted protobuf messages between the game and a server over an
 * AsyncSock. Outgoing messages are encoded on the caller's thread and queued as SendTask entries.
 * A background sending thread, started on each connect, frames those entries, encrypts them and
 * writes them in batches. Incoming bytes arrive through the socket callbacks and are decrypted,
 * buffered and split by a header/body state machine. Every event for the owner waits in a queue
 * and reaches the NetCoreEvent callback only when the owner calls poll. The exception is
 * send_message's pre-send errors, which call the callback at once.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using TitanUtil;

namespace SolbeNix
{
    /// <summary>
    /// AsyncSock reports back into the on_* methods because the constructor passes this instance to
    /// it.
    /// </summary>
    public class NetCore : AsyncSockEvent
    {
        /// <summary>
        /// Largest encoded body that send_message accepts. Header.encode receives the length as a
        /// ushort, and this is the largest value that type can hold.
        /// </summary>
        public static readonly uint MsgBufferMax = 65535;
        /// <summary>
        /// Seeds for the two cipher streams. Every connection starts new RC4 states from them, so
        /// both streams begin again on each connect.
        /// </summary>
        private static byte[] KeyC2S = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private static byte[] KeyS2C = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Work item for the sending thread. Only SendBody uses type, body and size; the other
        /// commands only steer the thread.
        /// </summary>
        class SendTask
        {
            public const int SendBody = 1;
            public const int ClearBuffer = 8;
            public const int Quit = 9;

            public int cmd;
            public byte type;
            public byte[] body;
            public int size;
        };

        /// <summary>
        /// Which part of the next frame read_buf is waiting for.
        /// </summary>
        enum ReadState
        {
            Header = 1,
            Body,
        };

        /// <summary>
        /// No thread starts here. The key_s2c built here is replaced on every on_connected.
        /// </summary>
        public NetCore(NetCoreEvent callback)
        {
            async_sock = new AsyncSock(this);
            read_buf = new FIFOBuffer();
            read_state = ReadState.Header;
            header = new Header();
            key_s2c = new RC4(KeyS2C);
            send_queue = new Queue<SendTask>();
            event_queue = new Queue<Action>();
            event_cb = callback;
        }

        // properties
        public bool is_connected
        {
            get { return async_sock.is_connected; }
        }

        public string addr
        {
            get { return async_sock.addr; }
        }

        // cross thread FIFO queue
        private void send_queue_put(SendTask s)
        {
            // The sending thread blocks only when the queue is empty, so a pulse is needed only on
            // the empty-to-one step.
            lock (send_queue)
            {
                send_queue.Enqueue(s);
                if (send_queue.Count == 1)
                {
                    Monitor.PulseAll(send_queue);
                }
            }
        }

        /// <summary>
        /// With wait false, an empty queue yields null. With wait true, the caller blocks until
        /// send_queue_put pulses.
        /// </summary>
        private SendTask send_queue_get(bool wait)
        {
            lock (send_queue)
            {
                if (send_queue.Count == 0)
                {
                    if (!wait) return null;
                    Monitor.Wait(send_queue);
                }
                return send_queue.Dequeue();
            }
        }

        /// <summary>
        /// Used by on_closed so that unsent tasks are dropped rather than sent.
        /// </summary>
        private void send_queue_clear()
        {
            lock (send_queue)
            {
                send_queue.Clear();
            }
        }

        private void event_queue_put(Action act)
        {
            lock (event_queue)
            {
                event_queue.Enqueue(act);
            }
        }

        /// <summary>
        /// A null result is poll's signal that the queue is drained.
        /// </summary>
        private Action event_queue_get()
        {
            lock (event_queue)
            {
                if (event_queue.Count == 0) return null;
                return event_queue.Dequeue();
            }
        }

        /// <summary>
        /// Background threads do not keep the process alive, so a blocked connect or send thread
        /// never delays exit.
        /// </summary>
        private static void launch_thread(ThreadStart fn)
        {
            new Thread(fn) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs on its own thread so the caller never waits on the timeout, which WaitOne reads as
        /// milliseconds. A null result means no attempt started, and nothing is posted here. The
        /// timeout event is posted only when cancel_connect reports that it cancelled the attempt.
        /// </summary>
        private void thread_connect(string host, int port, int timeout)
        {
            IAsyncResult r = async_sock.connect(host, port);
            if (r == null) return;
            if (!r.AsyncWaitHandle.WaitOne(timeout))
            {
                if (async_sock.cancel_connect())
                {
                    event_queue_put(() => { event_cb.on_connect_timeout(); });
                }
            }
        }

        /// <summary>
        /// One instance runs per connection: on_connected starts it with a fresh key_c2s and
        /// write_buf, and a Quit task ends it. It first moves every queued task into write_buf.
        /// Once the queue is empty, it encrypts the whole batch and writes it in one call, and it
        /// blocks only when both are empty. All client-to-server encryption happens here in queue
        /// order, which keeps the RC4 stream in step with the bytes sent.
        /// </summary>
        private void thread_sending()
        {
            FIFOBuffer write_buf = new FIFOBuffer();
            RC4 key_c2s = new RC4(KeyC2S);

            for (; ; )
            {
                SendTask t = send_queue_get(false);
                if (t == null)
                {
                    if (write_buf.length > 0)
                    {
                        // ready to rc4 and stream the data to buffer flush worker
                        byte[] wbuf = new byte[write_buf.length];
                        int l = write_buf.read(wbuf, 0, write_buf.length);
                        key_c2s.crypt(wbuf, 0, l);
                        async_sock.write(wbuf, 0, l);
                        // Rechecks the queue before blocking, since tasks may have arrived during
                        // the write.
                        continue;
                    }
                    t = send_queue_get(true);
                }
                switch (t.cmd)
                {
                    case SendTask.SendBody:
                        // A frame is the header followed by the body. send_message has already
                        // checked size against MsgBufferMax, so the ushort cast keeps the value.
                        // Only size bytes of body are copied because the encoded buffer can be
                        // longer.
                        byte[] hbuf = Header.encode(t.type, (ushort)t.size);
                        write_buf.write(hbuf, 0, Header.Length);
                        write_buf.write(t.body, 0, t.size);
                        break;
                    case SendTask.ClearBuffer:
                        // Discards batched bytes that have not been encrypted yet.
                        write_buf.clear();
                        Log.Debug("write buffer cleared");
                        break;
                    case SendTask.Quit:
                        Log.Debug("exit sending thread");
                        // Returning drops anything still waiting in write_buf.
                        return;
                    default:
                        Log.Warn("unknown task cmd: {0}", t.cmd);
                        break;
                }
            }
        }

        // ------------------------
        // | public io operations |
        // ------------------------
        public void connect(string host, int port, int timeout)
        {
            // Returns at once. The outcome arrives later through poll as a connected, timeout or
            // connect-error event.
            launch_thread(() => { thread_connect(host, port, timeout); });
        }

        public void disconnect()
        {
            async_sock.disconnect();
        }

        /// <summary>
        /// These checks run on the caller's thread and report through event_cb directly, not
        /// through poll. A null msg is dropped without any event. On success the task is only
        /// queued, and write failures come back later through on_write_error.
        /// </summary>
        public void send_message(byte type, titan.Client msg)
        {
            // pre-check
            if (!async_sock.is_connected)
            {
                event_cb.on_message_error(MessageError.SendNotConnected, 0, "not connected, cannot send message now");
                return;
            }
            if (null == msg) { return; }
            // encode
            byte[] buf = null;
            int size = 0;
            try
            {
                buf = Protocol.encode(msg, out size);
            }
            catch (ProtoBuf.ProtoException e)
            {
                event_cb.on_message_error(MessageError.SendEncode, 0, e.Message);
                return;
            }
            // For example, a 70000-byte encoding is rejected here because its length could not be
            // carried in the header.
            if (size > MsgBufferMax)
            {
                event_cb.on_message_error(MessageError.SendLengthExceeded, 0, String.Format("message length({0}) limit({1}) exceeded", size, MsgBufferMax));
                return;
            }
            send_queue_put(new SendTask
            {
                cmd = SendTask.SendBody,
                type = type,
                body = buf,
                size = size,
            });
            return;
        }

        /// <summary>
        /// Runs queued events on the caller's thread until the queue is empty. Events that a
        /// callback queues during this call also run before it returns.
        /// </summary>
        public void poll()
        {
            for (; ; )
            {
                Action act = event_queue_get();
                if (null == act) break;
                act();
            }
        }

        // ---------------
        // | net event   |
        // ---------------
        public void on_connected()
        {
            // Leftover bytes belong to the previous connection's cipher stream and could not be
            // decoded with the new key.
            if (read_buf.length > 0)
            {
                Log.Warn("read-buffer is not empty, miscarriage may occur");
                read_buf.clear();
            }
            read_state = ReadState.Header;
            // Starts a fresh server-to-client stream for this connection, in step with the fresh
            // key_c2s the new sending thread builds.
            key_s2c = new RC4(KeyS2C);
            launch_thread(thread_sending);
            event_queue_put(() => { event_cb.on_connected(); });
            return;
        }

        public void on_closed()
        {
            // clear unsent task
            send_queue_clear();
            // Quit is queued after the clear, so it is the only task left. The sending thread
            // wakes if it was waiting and exits instead of sending stale data.
            send_queue_put(new SendTask
            {
                cmd = SendTask.Quit,
            });
            // post connection event
            event_queue_put(() => { event_cb.on_closed(); });
            return;
        }

        /// <summary>
        /// The data is decrypted in place, so the caller's array is changed. Chunks must arrive in
        /// stream order for RC4 to decode them. The pump extracts frames until a step needs more
        /// bytes or fails. Unconsumed bytes stay in read_buf for the next call.
        /// </summary>
        public void on_read(byte[] data, int size)
        {
            key_s2c.crypt(data, 0, size);
            read_buf.write(data, 0, size);
            // message pump
            while (read_buf.length > 0)
            {
                bool ok = false;
                switch (read_state)
                {
                    case ReadState.Header:
                        ok = read_hdr();
                        break;
                    case ReadState.Body:
                        ok = read_body();
                        break;
                    default:
                        event_queue_put(() => 
                            { event_cb.on_message_error(MessageError.RecvUnknown, 0, "unknown read state"); });
                        return;
                }
                if (!ok) break;
            }
        }

        public void on_connect_error(int errno, string errmsg)
        {
            event_queue_put(() => 
                { event_cb.on_connect_error(errno, errmsg); });
        }

        public void on_read_error(int errno, string errmsg)
        {
            event_queue_put(() => 
                { event_cb.on_message_error(MessageError.RecvSocketRead, errno, errmsg); });
        }

        public void on_write_error(int errno, string errmsg)
        {
            event_queue_put(() => 
                { event_cb.on_message_error(MessageError.SendSocketWrite, errno, errmsg); });
        }

        /// <summary>
        /// Returns false when the header is incomplete, in which case nothing is consumed. It also
        /// returns false when the header is bad, in which case its bytes are consumed and an error
        /// is queued. Either way the pump stops.
        /// </summary>
        private bool read_hdr()
        {
            // not enough data
            if (read_buf.length < Header.Length) return false;
            // copy head
            byte[] hbuf = new byte[Header.Length];
            if (read_buf.read(hbuf, 0, Header.Length) != Header.Length)
            {
                event_queue_put(() => 
                    { event_cb.on_message_error(MessageError.RecvHeaderRead, 0, "cannot read from buffer"); });
                return false;
            }
            // header decode
            if (!header.decode(hbuf))
            {
                event_queue_put(() => 
                    { event_cb.on_message_error(MessageError.RecvHeaderDecode, 0, "checksum mismatch"); });
                return false;
            }
            // go body read
            read_state = ReadState.Body;
            // A zero-length body is finished here because the pump only loops while read_buf has
            // bytes. If this header was the last data, the empty message would otherwise wait for
            // the next on_read.
            if (header.message_size == 0) return read_body();
            return true;
        }

        /// <summary>
        /// Returns false while the body is incomplete, leaving the state at Body so the next
        /// on_read resumes here.
        /// </summary>
        private bool read_body()
        {
            // not enough data
            if (read_buf.length < header.message_size) return false;
            // copy body
            byte[] buf = new byte[header.message_size];
            if (read_buf.read(buf, 0, (int)header.message_size) != (int)header.message_size)
            {
                event_queue_put(() => 
                    { event_cb.on_message_error(MessageError.RecvBodyRead, 0, "cannot read from buffer"); });
                return false;
            }
            // The state returns to Header before decoding, so a body that fails to decode still
            // leaves parsing aligned on the next frame.
            read_state = ReadState.Header;
            // pb deserialize
            titan.Client msg = null;
            try
            {
                msg = Protocol.decode(buf, buf.Length);
            }
            catch (ProtoBuf.ProtoException e)
            {
                event_queue_put(() => 
                    { event_cb.on_message_error(MessageError.RecvBodyDecode, 0, e.Message); });
                return false;
            }
            // callback
            byte msg_type = header.message_type;
            event_queue_put(() => 
                { event_cb.on_message(msg_type, msg); });
            return true;
        }
        
        private AsyncSock async_sock;
        private FIFOBuffer read_buf;
        private ReadState read_state;
        private Header header;
        private RC4 key_s2c;
        private Queue<SendTask> send_queue;
        private Queue<Action> event_queue;
        private NetCoreEvent event_cb;
    }
}
