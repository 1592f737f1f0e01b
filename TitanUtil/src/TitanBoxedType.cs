/*
 * Keeps a numeric value in memory only as its text form, with every byte XORed by one random key
 * byte chosen per instance. Setting Value formats the number, using round-trip format for float
 * and double, encodes it as ASCII and masks it. Reading reverses the mask and parses the text back
 * through Convert.ChangeType. BoxedTypeTest round-trips the minimum and maximum of each numeric
 * type and logs whether each came back equal.
 */
using System;
using System.Text;

namespace TitanUtil
{
    public class BoxedType<T> where T : struct, IConvertible, IFormattable
    {
        static Encoding BinaryEnc = Encoding.ASCII;

        private byte[] binary;
        /// <summary>
        /// Overwritten by genkey in the constructor before any value is stored.
        /// </summary>
        private byte key = 0xE5; // 229 // just a random constant

        public BoxedType(T init_value)
        {
            key = genkey(); //each object has an unique key
            Value = init_value;
        }

        static byte genkey()
        {
            var k = new byte[1];
            // A fresh random byte per instance, so equal values in two instances are masked
            // differently.
            using (var r = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                r.GetBytes(k);
            }
            return k[0];
        }

        static string serialize(T v)
        {
            switch (v.GetTypeCode())
            {
            case TypeCode.Double:
            case TypeCode.Single:
                // in notation R format can maintain accuracy between serializing and deserializing floating-point values
                // http://msdn.microsoft.com/en-us/library/dwhawy9k(v=vs.110).aspx
                // http://msdn.microsoft.com/en-us/library/TrfCe0Zb%28v=vs.110%29.aspx
                return v.ToString("r", null);
            default:
                return v.ToString();
            }
        }

        /// <summary>
        /// XOR with the same key reverses itself, so this masks on set and unmasks on get; a new
        /// array is returned and input is left untouched.
        /// </summary>
        static byte[] crypt(byte[] input, byte key)
        {
            var ret = new byte[input.Length];
            for (int i = 0; i < input.Length; ++i)
            {
                ret[i] = (byte)(input[i] ^ key);
            }
            return ret;
        }

        public T Value {
            get {
                // Every read decodes and parses again, allocating a new array and string each
                // time.
                var buf = crypt(binary, key);
                string str = BinaryEnc.GetString(buf);
                return (T)Convert.ChangeType(str, typeof(T));
            }
            set {
                var v = value;
                string str = serialize(v);
                byte[] input = BinaryEnc.GetBytes(str);
                binary = crypt(input, key);
            }
        }

        /// <summary>
        /// Shows the masked bytes as hex pairs, not the stored value.
        /// </summary>
        public override string ToString()
        {
            return BitConverter.ToString(binary);
        }
    }

    public static class BoxedTypeTest
    {
        public static T Test<T>(T v) where T : struct, IConvertible, IFormattable
        {
            var bv = new BoxedType<T>(v);

            // Equals compares value and type, so the round trip must reproduce the exact value.
            if (v.Equals(bv.Value))
            {
                Log.Debug("OK {0}({1}) == Boxed({2}): {3}",
                    typeof(T), v, bv.Value, bv.ToString());
            }
            else
            {
                Log.Warn("FAIL {0}({1}) != Boxed({2}): {3}",
                    typeof(T), v, bv.Value, bv.ToString());
            }

            return bv.Value;
        }

        /// <summary>
        /// Covers both extremes of every type the constraint admits, where formatting and parsing
        /// are most likely to lose digits.
        /// </summary>
        public static void Run()
        {
            Test(SByte.MinValue);
            Test(SByte.MaxValue);
            Test(Byte.MinValue);
            Test(Byte.MaxValue);
            Test(Int16.MinValue);
            Test(Int16.MaxValue);
            Test(UInt16.MinValue);
            Test(UInt16.MaxValue);
            Test(Int32.MinValue);
            Test(Int32.MaxValue);
            Test(UInt32.MinValue);
            Test(UInt32.MaxValue);
            Test(Int64.MinValue);
            Test(Int64.MaxValue);
            Test(UInt64.MinValue);
            Test(UInt64.MaxValue);
            Test(Single.MinValue);
            Test(Single.MaxValue);
            Test(Double.MinValue);
            Test(Double.MaxValue);
            Test(Decimal.MinValue);
            Test(Decimal.MaxValue);
        }
    }
}
