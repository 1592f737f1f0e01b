/*
 * Pops one uint32 argument from the RPC message when the action is built. The returned delegate
 * captures it and passes it to Invoke whenever the delegate runs.
 */
namespace SolbeNix
{
    using rpc;
    using System;

    public class MJ_UpdateRemainderTablesRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            return delegate {
                this.Invoke(p1);
            };
        }

        protected virtual void Invoke(uint p1)
        {
        }
    }

    public sealed class MJ_UpdateRemainderTables : MJ_UpdateRemainderTablesRT
    {
    }
}
