/*
 * Builds and reads the argument lists of an Rpc message. Each push appends one entry to the list
 * for its value type: a single value becomes a one-element entry, and an array becomes one entry
 * holding all its elements. An argument's index is therefore its position among pushes of the same
 * type. Strings are stored as UTF-8 bytes in the same @string list as raw byte arrays, so the two
 * share one index sequence. Pops read entries back by that index and return a type default for an
 * empty entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Game.Core.Util;
using TitanUtil;
using rpc;

namespace SolbeNix
{
    public static class RpcUtil
    {
        //--- helpers ---
        private static void check_array_elm<T>(List<T> vs)
        {
            // A null list passes, and exactly RpcArrayElmMax elements are allowed. A list one
            // element longer logs an error and throws before anything is added to r.
            if (null != vs && vs.Count > RpcArrayElmMax)
            {
                string msg = String.Format("rpc array elm count({0}) limit({1}) exceeded", vs.Count, RpcArrayElmMax);
                DebugTracer.Error(DebugTracer.KEY_ERROR, msg);
                throw new System.Exception(msg);
            }
        }

        //--- constants ---
        public static readonly UInt32 RpcArrayElmMax = 32;
        /// <summary>
        /// Returned by the single pops when an entry holds no values, such as one pushed from a
        /// null or empty array.
        /// </summary>
        public static readonly UInt32 TypeUInt32Default = 0;
        public static readonly Int32 TypeSInt32Default = 0;
        public static readonly UInt64 TypeUInt64Default = 0;
        public static readonly Int64 TypeSInt64Default = 0;
        public static readonly Double TypeDoubleDefault = 0;
        public static readonly Byte[] TypeByteDefault = null;
        public static readonly String TypeStringDefault = String.Empty;

        //--- statics ---
        private static Encoding BinaryEnc = Encoding.UTF8;

        //--- interfaces ---
        //> push single
        public static void push_uint32(Rpc r, UInt32 v)
        {
            // Each call adds its own entry. Pushing 5 then 7 gives uint32 entries 0 and 1, read
            // back with pop_uint32(r, 0) and pop_uint32(r, 1).
            Rpc.UInt32 u = new Rpc.UInt32();
            u.args.Add(v);
            r.uint32.Add(u);
        }
        public static void push_sint32(Rpc r, Int32 v)
        {
            Rpc.SInt32 u = new Rpc.SInt32();
            u.args.Add(v);
            r.sint32.Add(u);
        }
        public static void push_uint64(Rpc r, UInt64 v)
        {
            Rpc.UInt64 u = new Rpc.UInt64();
            u.args.Add(v);
            r.uint64.Add(u);
        }
        public static void push_sint64(Rpc r, Int64 v)
        {
            Rpc.SInt64 u = new Rpc.SInt64();
            u.args.Add(v);
            r.sint64.Add(u);
        }
        public static void push_double(Rpc r, Double v)
        {
            Rpc.Double u = new Rpc.Double();
            u.args.Add(v);
            r.@double.Add(u);
        }
        public static void push_bytes(Rpc r, Byte[] v)
        {
            // Shares the @string list with push_string. After push_string then push_bytes, these
            // bytes are read with index 1.
            Rpc.String u = new Rpc.String();
            u.args.Add(v);
            r.@string.Add(u);
        }
        public static void push_string(Rpc r, String v)
        {
            Rpc.String u = new Rpc.String();
            // Encoded with BinaryEnc (UTF-8). pop_string and pop_string_array decode with the same
            // encoding.
            u.args.Add(BinaryEnc.GetBytes(v));
            r.@string.Add(u);
        }

        //> push array
        public static void push_uint32_array(Rpc r, List<UInt32> vs)
        {
            // The limit is checked first, so an oversized list throws without touching r. A null
            // list still adds an empty entry, which keeps later indexes of this type aligned.
            check_array_elm(vs);
            Rpc.UInt32 u = new Rpc.UInt32();
            if (null != vs)
            {
                u.args.AddRange(vs);
            }
            r.uint32.Add(u);
        }
        public static void push_sint32_array(Rpc r, List<Int32> vs)
        {
            check_array_elm(vs);
            Rpc.SInt32 u = new Rpc.SInt32();
            if (null != vs)
            {
                u.args.AddRange(vs);
            }
            r.sint32.Add(u);
        }
        public static void push_uint64_array(Rpc r, List<UInt64> vs)
        {
            check_array_elm(vs);
            Rpc.UInt64 u = new Rpc.UInt64();
            if (null != vs)
            {
                u.args.AddRange(vs);
            }
            r.uint64.Add(u);
        }
        public static void push_sint64_array(Rpc r, List<Int64> vs)
        {
            check_array_elm(vs);
            Rpc.SInt64 u = new Rpc.SInt64();
            if (null != vs)
            {
                u.args.AddRange(vs);
            }
            r.sint64.Add(u);
        }
        public static void push_double_array(Rpc r, List<Double> vs)
        {
            check_array_elm(vs);
            Rpc.Double u = new Rpc.Double();
            if (null != vs)
            {
                u.args.AddRange(vs);
            }
            r.@double.Add(u);
        }
        public static void push_bytes_array(Rpc r, List<Byte[]> vs)
        {
            check_array_elm(vs);
            Rpc.String u = new Rpc.String();
            if (null != vs)
            {
                u.args.AddRange(vs);
            }
            r.@string.Add(u);
        }
        public static void push_string_array(Rpc r, List<String> vs)
        {
            check_array_elm(vs);
            Rpc.String u = new Rpc.String();
            if (null != vs)
            {
                // The element limit counts strings, not their encoded bytes.
                List<Byte[]> bytes = vs.ConvertAll<Byte[]>(s => BinaryEnc.GetBytes(s));
                u.args.AddRange(bytes);
            }
            r.@string.Add(u);
        }

        //> pop single
        public static UInt32 pop_uint32(Rpc r, int idx)
        {
            // idx counts entries of this type only, and an index past the end throws from the list
            // indexer. An empty entry returns the default, and an array entry yields only its
            // first value.
            if (r.uint32[idx].args.Count == 0)
            {
                return TypeUInt32Default;
            }
            return r.uint32[idx].args[0];
        }
        public static Int32 pop_sint32(Rpc r, int idx)
        {
            if (r.sint32[idx].args.Count == 0)
            {
                return TypeSInt32Default;
            }
            return r.sint32[idx].args[0];
        }
        public static UInt64 pop_uint64(Rpc r, int idx)
        {
            if (r.uint64[idx].args.Count == 0)
            {
                return TypeUInt64Default;
            }
            return r.uint64[idx].args[0];
        }
        public static Int64 pop_sint64(Rpc r, int idx)
        {
            if (r.sint64[idx].args.Count == 0)
            {
                return TypeSInt64Default;
            }
            return r.sint64[idx].args[0];
        }
        public static Double pop_double(Rpc r, int idx)
        {
            if (r.@double[idx].args.Count == 0)
            {
                return TypeDoubleDefault;
            }
            return r.@double[idx].args[0];
        }
        /// <summary>
        /// The default here is null, unlike pop_string, which returns an empty string for the same
        /// case.
        /// </summary>
        public static Byte[] pop_bytes(Rpc r, int idx)
        {
            if (r.@string[idx].args.Count == 0)
            {
                return TypeByteDefault;
            }
            return r.@string[idx].args[0];
        }
        public static String pop_string(Rpc r, int idx)
        {
            // An empty entry gives String.Empty. Otherwise only the first element is decoded.
            if (r.@string[idx].args.Count == 0)
            {
                return TypeStringDefault;
            }
            return BinaryEnc.GetString(r.@string[idx].args[0]);
        }

        //> pop array
        public static List<UInt32> pop_uint32_array(Rpc r, int idx)
        {
            // Returns the entry's args as stored. An entry made by a single push gives a
            // one-element list, and one made from a null list gives an empty list.
            return r.uint32[idx].args;
        }
        public static List<Int32> pop_sint32_array(Rpc r, int idx)
        {
            return r.sint32[idx].args;
        }
        public static List<UInt64> pop_uint64_array(Rpc r, int idx)
        {
            return r.uint64[idx].args;
        }
        public static List<Int64> pop_sint64_array(Rpc r, int idx)
        {
            return r.sint64[idx].args;
        }
        public static List<Double> pop_double_array(Rpc r, int idx)
        {
            return r.@double[idx].args;
        }
        /// <summary>
        /// Entries pushed as strings come back here as their UTF-8 bytes.
        /// </summary>
        public static List<Byte[]> pop_bytes_array(Rpc r, int idx)
        {
            return r.@string[idx].args;
        }
        public static List<String> pop_string_array(Rpc r, int idx)
        {
            // Builds a new list by decoding each element as UTF-8.
            return r.@string[idx].args.ConvertAll<String>(s => BinaryEnc.GetString(s));
        }
    }// RpcUtil
}//NS: SolbeNix
