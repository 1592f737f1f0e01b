namespace GameServer
{
    /// <summary>
    /// The derby's calls (DerbyServerCmd: sint32[0] = command, string[0] = JSON), answered by the
    /// world's DerbyTrack, and its replies and pushes (DerbyClientCmd: command, result code, JSON).
    /// </summary>
    public sealed partial class GameRpc
    {
        const int DerbyServerCmd = -1178752385;
        const int DerbyClientCmd = -1206770199;

        internal Player Player
        {
            get { return P; }
        }

        bool AnswerDerby(rpc.Rpc r)
        {
            if (r.index != DerbyServerCmd)
            {
                return false;
            }
            _conn.Server.World.Derby.Answer(this, _conn.Server.World, r.sint32[0].args[0], Args.PopString(r, 0));
            return true;
        }

        internal void SendDerby(int cmd, int code, string json)
        {
            var reply = new rpc.Rpc { index = DerbyClientCmd };
            Args.PushSInt32(reply, cmd);
            Args.PushSInt32(reply, code);
            Args.PushString(reply, json);
            _conn.SendRpc(reply);
        }

        internal void SendMoney()
        {
            _conn.SendRpc(Money(0));
        }
    }
}
