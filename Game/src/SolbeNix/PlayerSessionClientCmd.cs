namespace SolbeNix
{
    using System;
    using Game.Project.Player.Session;

    /// <summary>
    /// Session command from the server: uint32[0] = SessionRpcCmd, uint64[0] = its argument
    /// (session id, logout reason or heartbeat stamp), the layout of PlayerSessionServerCmd.
    /// </summary>
    public class PlayerSessionClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            ulong p2 = RpcUtil.pop_uint64(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, ulong p2)
        {
        }
    }

    public sealed class PlayerSessionClientCmd : PlayerSessionClientCmdRT
    {
        protected override void Invoke(uint p1, ulong p2)
        {
            PlayerSession session = PlayerSession.Active;
            if (session != null)
            {
                session.OnSessionCmd(p1, p2);
            }
        }
    }
}
