/*
 * Adapts an incoming Rpc into a deferred call: build pops two uint32 values and one string, and
 * the returned action passes them to Invoke, which is empty here.
 */
using System;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Project;
using TitanUtil;
using UnityEngine;
using rpc;
using Game.Common;

namespace SolbeNix
{
    public class FbInviteClientCmdRT : ClientRpcRTBase
    {
        public override Action build(Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            string p3 = RpcUtil.pop_string(r, 0);
            return () => Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, string p3)
        {
        }
    }
}
