/*
 * Builds and parses the 4-byte header sent before each message: a checksum byte, a type byte and a
 * 2-byte size. The static encode overloads write a header into a caller's buffer or a new array.
 * The instance decode reads one back, checks the checksum, and keeps the type and size for the
 * getters only when it matches.
 */
using System;
using Game.Core.Util;

namespace SolbeNix
{
    /*
	 * Message Header:
	 *   ChkSum | Type | Size  | Message
	 *   1 byte | 1b   | 2 byte| Size bytes
	 */
    public class Header
    {
        private static byte ChkSumKey = 0x5c;
        private static byte ChkSumMod = 30;
        private static byte MsgTypeMul = 3;

        private static int ChkSumLen = 1;
        private static int MsgTypeLen = 1;
        private static int MsgSizeLen = 2;
        private static int HeaderLen = ChkSumLen + MsgTypeLen + MsgSizeLen;

        public static int Length
        {
            get { return HeaderLen; }
            private set { }
        }

        private byte type;
        public byte message_type
        {
            get { return type; }
            private set { }
        }

        private ushort size;
        public ushort message_size
        {
            get { return size; }
            private set { }
        }

        private static byte calc_chksum(byte msg_type, ushort msg_size)
        {
            // Because % binds tighter than ^, the sum is reduced mod 30 before the XOR. Example:
            // type 2, size 100 gives 2*3+100=106, 106%30=16, 16^0x5c=0x4c.
            return (byte)((msg_type * MsgTypeMul + msg_size) % ChkSumMod ^ ChkSumKey);
        }

        private static void ushort2byte(ushort s, out byte b1, out byte b2)
        {
            // On little-endian hosts the high byte goes first, so the size is big-endian on the
            // wire; byte2ushort mirrors this exact branch.
            if (BitConverter.IsLittleEndian)
            {
                b1 = (byte)(s >> 8);
                b2 = (byte)(s & 0xff);
            }
            else
            {
                b2 = (byte)(s >> 8);
                b1 = (byte)(s & 0xff);
            }
        }

        private static ushort byte2ushort(byte b1, byte b2)
        {
            if (BitConverter.IsLittleEndian)
                return (ushort)((b1 << 8) + b2);
            else
                return (ushort)((b2 << 8) + b1);
        }

        public static void encode(byte msg_type, ushort msg_size, byte[] buf)
        {
            // buf must hold at least 4 bytes; only the first four are written.
            buf[0] = calc_chksum(msg_type, msg_size);
            buf[1] = msg_type;
            ushort2byte(msg_size, out buf[2], out buf[3]);
        }

        public static byte[] encode(byte msg_type, ushort msg_size)
        {
            var buf = new byte[HeaderLen];
            encode(msg_type, msg_size, buf);
            return buf;
        }

        public bool decode(byte[] buf)
        {
            var chksum = buf[0];
            var type = buf[1];
            var size = byte2ushort(buf[2], buf[3]);
            var chksum_calc = calc_chksum(type, size);
            // A mismatch returns false and leaves the type and size from any earlier decode in
            // place.
            if (chksum != chksum_calc)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR,
     "invalid header checksum, 0x{0:x} expected, got 0x{1:x}", chksum, chksum_calc);
                return false;
            }

            this.type = type;
            this.size = size;
            return true;
        }
    }
}
