/*
 * build reads two uint32 values and one string from an rpc.Rpc and returns an Action passing them
 * to Invoke, which subclasses override.
 */
namespace SolbeNix
{
    using System;
    using System.Runtime.CompilerServices;

    public class FriendsClientCmdRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            string p3 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, string p3)
        {
        }
    }
}
