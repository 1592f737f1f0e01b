/*
 * Implements the RC4 stream cipher. The constructor runs the key schedule over a 256-byte
 * permutation, and crypt XORs the keystream into a buffer range in place. Because XOR undoes
 * itself, the same call both encrypts and decrypts. x and y persist between calls, so successive
 * calls continue one stream, and both sides must process bytes in the same order.
 */
namespace TitanUtil
{
    public class RC4
    {
        public RC4(byte[] key)
        {
            byte[] s = state;
            byte i1 = 0;
            for (int i = 0; i < 256; ++i)
            {
                s[i] = (byte)i;
            }
            for (int i = 0; i < 256; ++i)
            {
                // Byte arithmetic wraps modulo 256, keeping i1 a valid index, and the key repeats
                // when it is shorter than 256 bytes.
                i1 += (byte)(s[i] + key[i % key.Length]);
                swap(ref s[i], ref s[i1]);
            }
        }

        public void crypt(byte[] buf, int offset, int size)
        {
            if (buf == null)
            {
                throw new System.ArgumentNullException("buf is null");
            }

            if (offset < 0 || size < 0)
            {
                throw new System.ArgumentOutOfRangeException("offset or size is negative");
            }

            if (offset + size > buf.Length)
            {
                throw new System.ArgumentException(
                        "offset subtracted from the buf length is less than size");
            }

            byte[] s = state;
            byte i = x;
            byte j = y;

            for(int k = offset; k < offset + size; ++k)
            {
                // ++i on a byte wraps from 255 to 0, so the index cycles through the state.
                j += s[++i];
                swap(ref s[i], ref s[j]);
                buf[k] ^= s[(s[i] + s[j]) & 0xff];
            }
            x = i;
            y = j;
        }

        private static void swap(ref byte a, ref byte b)
        {
            byte tmp = a;
            a = b;
            b = tmp;
        }

        private byte x, y;

        private byte[] state = new byte[256];
    }
}
