using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// The frame and message constants of the client's SolbeNix.StackCore and SolbeNix.Header:
    /// a 4-byte header [checksum, type, size hi, size lo], checksum = ((type*3 + size) % 30) ^ 0x5c.
    /// Kept here so the server builds on its own; the bodies are the game's titan.Client contracts
    /// (SolbeNix.Protocol) and the stream cipher is the game's RC4.
    /// </summary>
    public static class Wire
    {
        public const byte MessageTypeLogin = 121;
        public const byte MessageTypeRPC = 131;
        public const uint CmdTypeLogin = 11;
        public const uint CmdTypeLoginReply = 12;
        public const uint CmdTypeRPC = 13;
        public const int HeaderLength = 4;

        static byte Checksum(byte type, ushort size)
        {
            return (byte)((type * 3 + size) % 30 ^ 0x5c);
        }

        public static void EncodeHeader(byte type, ushort size, byte[] buf)
        {
            buf[0] = Checksum(type, size);
            buf[1] = type;
            buf[2] = (byte)(size >> 8);
            buf[3] = (byte)(size & 0xff);
        }

        /// <summary>
        /// False when the checksum does not match.
        /// </summary>
        public static bool DecodeHeader(byte[] buf, out byte type, out ushort size)
        {
            type = buf[1];
            size = (ushort)((buf[2] << 8) + buf[3]);
            return buf[0] == Checksum(type, size);
        }
    }

    /// <summary>
    /// Rpc argument slots as the client's SolbeNix.RpcUtil lays them out: one slot per pushed
    /// value in the list of its type, a scalar as a one-element list; slots count per type.
    /// </summary>
    public static class Args
    {
        public static void PushUInt32(rpc.Rpc r, uint v)
        {
            var s = new rpc.Rpc.UInt32();
            s.args.Add(v);
            r.uint32.Add(s);
        }

        public static void PushUInt32Array(rpc.Rpc r, List<uint> vs)
        {
            var s = new rpc.Rpc.UInt32();
            s.args.AddRange(vs);
            r.uint32.Add(s);
        }

        public static void PushSInt32(rpc.Rpc r, int v)
        {
            var s = new rpc.Rpc.SInt32();
            s.args.Add(v);
            r.sint32.Add(s);
        }

        public static void PushUInt64(rpc.Rpc r, ulong v)
        {
            var s = new rpc.Rpc.UInt64();
            s.args.Add(v);
            r.uint64.Add(s);
        }

        public static void PushString(rpc.Rpc r, string v)
        {
            var s = new rpc.Rpc.String();
            s.args.Add(Encoding.UTF8.GetBytes(v));
            r.@string.Add(s);
        }

        public static void PushStringArray(rpc.Rpc r, List<string> vs)
        {
            var s = new rpc.Rpc.String();
            foreach (var v in vs)
            {
                s.args.Add(Encoding.UTF8.GetBytes(v));
            }
            r.@string.Add(s);
        }

        public static uint PopUInt32(rpc.Rpc r, int idx)
        {
            var a = r.uint32[idx].args;
            return a.Count == 0 ? 0u : a[0];
        }

        public static List<uint> PopUInt32Array(rpc.Rpc r, int idx)
        {
            return r.uint32[idx].args;
        }

        public static ulong PopUInt64(rpc.Rpc r, int idx)
        {
            var a = r.uint64[idx].args;
            return a.Count == 0 ? 0ul : a[0];
        }

        public static string PopString(rpc.Rpc r, int idx)
        {
            var a = r.@string[idx].args;
            return a.Count == 0 ? string.Empty : Encoding.UTF8.GetString(a[0]);
        }
    }
}
