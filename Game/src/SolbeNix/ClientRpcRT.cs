namespace SolbeNix
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Derby command: sint32[0] = command, sint32[1] = result code, string[0] = JSON (the reply
    /// to DerbyServerCmd(cmd, json)).
    /// </summary>
    public class DerbyClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            int p1 = RpcUtil.pop_sint32(r, 0);
            int p2 = RpcUtil.pop_sint32(r, 1);
            string p3 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(int cmd, int code, string json)
        {
        }
    }

    /// <summary>
    /// Player-info command: uint32[0] = sub command, uint32[1] = numbers, string[0] = texts (the
    /// layout of PlayerInfoServerCmd).
    /// </summary>
    public class PlayerInfoClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            List<uint> p2 = RpcUtil.pop_uint32_array(r, 1);
            List<string> p3 = RpcUtil.pop_string_array(r, 0);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, List<uint> p2, List<string> p3)
        {
        }
    }

    /// <summary>
    /// uint32[0] = seat, string[0] = the player's JSON.
    /// </summary>
    public class MJ_UpdatePlayerInfoRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    /// <summary>
    /// uint32[0] = race id, string[0] = top 50 JSON, uint32[1] = own rank, uint32[2] = own score.
    /// </summary>
    public class ReplyLeaderboardListRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            uint p3 = RpcUtil.pop_uint32(r, 1);
            uint p4 = RpcUtil.pop_uint32(r, 2);
            return () => this.Invoke(p1, p2, p3, p4);
        }

        protected virtual void Invoke(uint raceId, string top50Data, uint rank, uint score)
        {
        }
    }
}
