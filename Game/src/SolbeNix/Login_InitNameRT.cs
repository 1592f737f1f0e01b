/*
 * build reads nothing from the rpc.Rpc and returns an Action calling Invoke, which is empty unless
 * overridden.
 */
namespace SolbeNix
{
    using System;
    using System.Runtime.CompilerServices;

    public class Login_InitNameRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            return () => this.Invoke();
        }

        protected virtual void Invoke()
        {
        }
    }
}
