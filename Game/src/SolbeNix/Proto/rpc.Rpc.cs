/*
 * Declares the protobuf-net wire form of one remote call: a method index, a byte id and one
 * repeated field per value type. Each repeated entry is a nested wrapper holding its own list, so
 * one argument slot can carry a single value or an array. Slot numbers are counted separately
 * within each type's list. RESULT names the success code the replies share.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    /// <summary>
    /// One remote call: index names the method, arguments sit in one list per value type, each
    /// slot holding a scalar (one element) or an array (SolbeNix.RpcUtil pushes and pops them).
    /// </summary>
    [ProtoContract]
    public class Rpc
    {
        /// <summary>
        /// The ProtoMember numbers are the field tags on the wire and must match the sender's;
        /// renumbering them breaks decoding.
        /// </summary>
        [ProtoMember(1)]
        public int index { get; set; }

        [ProtoMember(2)]
        public byte[] uid { get; set; }

        /// <summary>
        /// Inside Rpc, UInt32 and the other type names resolve to the nested wrapper classes below,
        /// not to the System types.
        /// </summary>
        [ProtoMember(3)]
        public List<UInt32> uint32 { get { return _uint32; } }
        /// <summary>
        /// The lists are read-only and created here, so protobuf-net adds decoded entries to the
        /// existing list through the getter, and a new Rpc never has a null list.
        /// </summary>
        private readonly List<UInt32> _uint32 = new List<UInt32>();

        [ProtoMember(4)]
        public List<SInt32> sint32 { get { return _sint32; } }
        private readonly List<SInt32> _sint32 = new List<SInt32>();

        [ProtoMember(5)]
        public List<UInt64> uint64 { get { return _uint64; } }
        private readonly List<UInt64> _uint64 = new List<UInt64>();

        [ProtoMember(6)]
        public List<SInt64> sint64 { get { return _sint64; } }
        private readonly List<SInt64> _sint64 = new List<SInt64>();

        [ProtoMember(7)]
        public List<Double> @double { get { return _double; } }
        private readonly List<Double> _double = new List<Double>();

        [ProtoMember(8)]
        public List<String> @string { get { return _string; } }
        private readonly List<String> _string = new List<String>();

        [ProtoContract]
        public class UInt32
        {
            /// <summary>
            /// Packed encoding writes the numbers of one slot as a single length-prefixed block;
            /// both sides must agree on it.
            /// </summary>
            [ProtoMember(1, IsPacked = true)]
            public List<uint> args { get { return _args; } }
            private readonly List<uint> _args = new List<uint>();
        }

        [ProtoContract]
        public class SInt32
        {
            /// <summary>
            /// ZigZag encoding keeps small negative numbers short on the wire, and the sender must
            /// use the same signed encoding.
            /// </summary>
            [ProtoMember(1, IsPacked = true, DataFormat = DataFormat.ZigZag)]
            public List<int> args { get { return _args; } }
            private readonly List<int> _args = new List<int>();
        }

        [ProtoContract]
        public class UInt64
        {
            [ProtoMember(1, IsPacked = true)]
            public List<ulong> args { get { return _args; } }
            private readonly List<ulong> _args = new List<ulong>();
        }

        [ProtoContract]
        public class SInt64
        {
            [ProtoMember(1, IsPacked = true, DataFormat = DataFormat.ZigZag)]
            public List<long> args { get { return _args; } }
            private readonly List<long> _args = new List<long>();
        }

        [ProtoContract]
        public class Double
        {
            [ProtoMember(1, IsPacked = true)]
            public List<double> args { get { return _args; } }
            private readonly List<double> _args = new List<double>();
        }

        /// <summary>
        /// Strings travel as bytes (UTF-8 for text).
        /// </summary>
        [ProtoContract]
        public class String
        {
            /// <summary>
            /// This list is not packed because packed encoding applies only to numeric scalars, and
            /// each string is a separate length-delimited byte array.
            /// </summary>
            [ProtoMember(1)]
            public List<byte[]> args { get { return _args; } }
            private readonly List<byte[]> _args = new List<byte[]>();
        }
    }
}

namespace rpc
{
    /// <summary>
    /// Result codes of the replies (0 = done).
    /// </summary>
    public static class RESULT
    {
        public enum CODE : uint
        {
            SUCCEED = 0,
        }
    }
}
