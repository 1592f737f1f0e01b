using System;
using System.IO;
using ProtoBuf.Meta;

namespace SolbeNix
{
    /// <summary>
    /// The type model of the wire messages (titan.Client and what it carries), built once on
    /// protobuf-net and shared by every instance.
    /// </summary>
    public sealed class TitanProto
    {
        static readonly RuntimeTypeModel model = Build();

        static RuntimeTypeModel Build()
        {
            RuntimeTypeModel m = RuntimeTypeModel.Create("TitanProto");
            m.Add(typeof(titan.Client), true);
            m.Add(typeof(titan.Login), true);
            m.Add(typeof(titan.LoginReply), true);
            m.Add(typeof(rpc.Rpc), true);
            m.CompileInPlace();
            return m;
        }

        public void Serialize(Stream dest, object value)
        {
            model.Serialize(dest, value);
        }

        public object Deserialize(Stream source, object value, Type type)
        {
            return model.Deserialize(source, value, type);
        }
    }
}
