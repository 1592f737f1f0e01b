namespace SolbeNix
{
    using System;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player;

    /// <summary>
    /// Answer to CreateName: uint32[0] = result code (0 accepted, 1 empty, 2 forbidden word,
    /// 3 bad character, 4 bad length, 5 bad format, other: shown by number).
    /// </summary>
    public class ReplyCreateNameRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(uint p1)
        {
        }
    }

    public sealed class ReplyCreateName : ReplyCreateNameRT
    {
        protected override void Invoke(uint p1)
        {
            SingletonBase<PlayerData>.Instance.Info.Event.Dispatch(InfoEventType.ReplyCreateNickname, new InfoEvent(p1));
        }
    }
}
