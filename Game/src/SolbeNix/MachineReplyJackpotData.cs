/*
 * Stores the two jackpot amounts from a reply whose first argument selects the game. A value of 3
 * goes to Slot1Data and 4 to Slot2Data; any other value is logged and ignored. Unlike the string
 * handlers, routing here does not depend on the loaded scene.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player;
    using rpc;
    using System;
    using TitanUtil;

    public class MachineReplyJackpotDataRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            return delegate {
                this.Invoke(p1, p2, p3);
            };
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3)
        {
        }
    }

    public sealed class MachineReplyJackpotData : MachineReplyJackpotDataRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3)
        {
            // Widening the uint to long lets the switch use long case labels. Every uint fits in a
            // long, so no value is lost.
            long num = Convert.ToInt64(p1);
            switch (num)
            {
                case 3L:
                    this.Slot1Process(p2, p3);
                    break;

                case 4L:
                    this.Slot2Process(p2, p3);
                    break;

                default:
                    Log.Warn("No process [game_type({0})]", new object[] { num });
                    break;
            }
        }

        /// <summary>
        /// p2 becomes Jp1Money and p3 becomes Jp2Money. A value such as 4000000000, above int
        /// range, is kept intact in the long.
        /// </summary>
        private void Slot1Process(uint p2, uint p3)
        {
            long num = Convert.ToInt64(p2);
            long num2 = Convert.ToInt64(p3);
            PlayerData.Instance.GetPlatformGameData<Slot1Data>().Jp1Money = num;
            PlayerData.Instance.GetPlatformGameData<Slot1Data>().Jp2Money = num2;
        }

        private void Slot2Process(uint p2, uint p3)
        {
            long num = Convert.ToInt64(p2);
            long num2 = Convert.ToInt64(p3);
            PlayerData.Instance.GetPlatformGameData<Slot2Data>().Jp1Money = num;
            PlayerData.Instance.GetPlatformGameData<Slot2Data>().Jp2Money = num2;
        }
    }
}
