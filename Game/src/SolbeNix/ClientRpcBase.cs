using System;
using TitanUtil;

namespace SolbeNix
{
    /// <summary>
    /// Receiving side of the rpc layer: lookup maps a message index to a fresh handler, dispatch
    /// lets the handler pop its arguments and then runs what it built.
    /// </summary>
    public abstract class ClientRpcBase
    {
        protected abstract ClientRpcRTBase lookup(int index);

        public void dispatch(rpc.Rpc r)
        {
            if (r == null)
            {
                return;
            }

            ClientRpcRTBase rt = lookup(r.index);
            if (rt == null)
            {
                return;
            }

            Action act;
            try
            {
                act = rt.build(r);
            }
            catch (ArgumentOutOfRangeException)
            {
                // the message carries fewer argument slots than the handler pops
                Log.Error("client rpc {0} ({1}): arguments do not match", rt.GetType().Name, r.index);
                RpcDebug.dump("recv", rt.GetType().Name, r);
                return;
            }

            if (act != null)
            {
                act();
            }
        }
    }

    /// <summary>
    /// One received method: build pops the arguments from the message at once and returns the
    /// call to run.
    /// </summary>
    public abstract class ClientRpcRTBase
    {
        public abstract Action build(rpc.Rpc r);
    }
}
