/*
 * Pops one string argument when building the action and passes it to Invoke when the delegate
 * runs. The base Invoke is empty, for subclasses to override.
 */
namespace SolbeNix
{
    using rpc;
    using System;

    public class MachineReplySignInRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return delegate {
                this.Invoke(p1);
            };
        }

        protected virtual void Invoke(string p1)
        {
        }
    }
}
