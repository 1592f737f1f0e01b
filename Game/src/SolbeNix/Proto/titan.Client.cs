using System.Collections.Generic;
using ProtoBuf;

// The game-server wire messages (schema "titan"), as protobuf-net contracts. Field numbers are
// fixed here once; the stand-in server (stubs/GameServer) uses these same classes.
namespace titan
{
    /// <summary>
    /// One framed message in either direction. cmd tells which of the optional parts is filled:
    /// login (11, client to server), login_reply (12, server to client) or rpc_pack (13).
    /// </summary>
    [ProtoContract]
    public class Client
    {
        [ProtoMember(1)]
        public uint cmd { get; set; }

        [ProtoMember(2)]
        public Login login { get; set; }

        [ProtoMember(3)]
        public LoginReply login_reply { get; set; }

        [ProtoMember(4)]
        public List<rpc.Rpc> rpc_pack { get { return _rpc_pack; } }
        private readonly List<rpc.Rpc> _rpc_pack = new List<rpc.Rpc>();
    }

    /// <summary>
    /// The login request: the session token (or account) as user name, the password as raw bytes
    /// and free JSON describing the client.
    /// </summary>
    [ProtoContract]
    public class Login
    {
        [ProtoMember(1)]
        public string username { get; set; }

        [ProtoMember(2)]
        public byte[] password { get; set; }

        [ProtoMember(3)]
        public string json_data { get; set; }
    }

    /// <summary>
    /// The answer to Login: success, else errno is a Game.Project.Player.Session.LoginErrno value.
    /// </summary>
    [ProtoContract]
    public class LoginReply
    {
        [ProtoMember(1)]
        public bool success { get; set; }

        [ProtoMember(2)]
        public uint errno { get; set; }
    }
}
