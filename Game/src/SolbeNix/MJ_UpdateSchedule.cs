/*
 * Pops four uint32 arguments, positions 0 to 3, while building. The delegate captures them, so
 * Invoke receives values already taken from the message even if it runs later.
 */
namespace SolbeNix
{
    using rpc;
    using System;

    public class MJ_UpdateScheduleRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            uint p4 = RpcUtil.pop_uint32(r, 3);
            return delegate {
                this.Invoke(p1, p2, p3, p4);
            };
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3, uint p4)
        {
        }
    }

    public sealed class MJ_UpdateSchedule : MJ_UpdateScheduleRT
    {
    }
}
