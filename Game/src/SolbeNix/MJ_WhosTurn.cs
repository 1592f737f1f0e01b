/*
 * Records whose turn it is from a single uint32 RPC argument and announces the change.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Mj;
    using Game.Project.Player;
    using rpc;
    using System;

    public class MJ_WhosTurnRT : ClientRpcRTBase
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

    public sealed class MJ_WhosTurn : MJ_WhosTurnRT
    {
        protected override void Invoke(uint p1)
        {
            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.SetWhosTurn(p1);
            // Event 7 carries no arguments, so listeners read the turn from GameInfoData.
            // SetWhosTurn must therefore run before this dispatch.
            PlayerData.Instance.GetPlatformGameData<MjData>().Event.Dispatch(7, new MjEvent());
        }
    }
}
