/*
 * Pops three uint32 arguments at positions 0, 1 and 2 when building. The returned delegate
 * forwards the captured values to Invoke in the same order.
 */
namespace SolbeNix
{
    using rpc;
    using System;

    public class MJ_UpdateTournamentStateRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            return delegate {
                this.Invoke(p1, p2, p3);
            };
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3)
        {
        }
    }

    public sealed class MJ_UpdateTournamentState : MJ_UpdateTournamentStateRT
    {
    }
}
