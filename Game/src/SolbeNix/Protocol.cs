/*
 * Converts titan.Client messages to bytes and back through one shared TitanProto model, for use as
 * NetCore message bodies.
 */
using System.IO;

using ProtoBuf;
using ProtoBuf.Meta;

namespace SolbeNix
{
    public static class Protocol
    {
        static TitanProto proto = new TitanProto();

        public static byte[] encode(titan.Client msg, out int size)
        {
            MemoryStream ms = new MemoryStream();
            proto.Serialize(ms, msg);
            size = (int)ms.Length;
            // GetBuffer returns the whole backing array, which can be longer than size, so callers
            // must use size.
            return ms.GetBuffer();
        }

        public static titan.Client decode(byte[] buf, int size)
        {
            MemoryStream ms = new MemoryStream(buf, 0, size);
            titan.Client msg = proto.Deserialize(ms, null, typeof(titan.Client)) as titan.Client;
            return msg;
        }
    }
}
