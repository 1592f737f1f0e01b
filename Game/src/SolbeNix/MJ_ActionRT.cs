/*
 * build reads one string from the rpc.Rpc when called and returns an Action passing it to Invoke,
 * which is empty unless overridden.
 */
namespace SolbeNix
{
    using System;
    using System.Runtime.CompilerServices;

    public class MJ_ActionRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }
}
