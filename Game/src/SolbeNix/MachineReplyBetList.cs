/*
 * Passes a bet-list reply string to the slot data for the loaded scene, which parses it.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player;
    using rpc;
    using System;
    using TitanUtil;

    public class MachineReplyBetListRT : ClientRpcRTBase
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

    public sealed class MachineReplyBetList : MachineReplyBetListRT
    {
        protected override void Invoke(string p1)
        {
            string loadedSceneName = GameRuntime.LoadedSceneName;
            Log.Debug(p1, new object[0]);
            // Only the two play scenes are handled, unlike the notice and prize-record handlers,
            // which also accept lobby scenes. In a lobby scene the reply only produces a warning.
            switch (loadedSceneName)
            {
                case "slot1play":
                    // The raw string is passed unchanged, and Slot1Data does the parsing.
                    PlayerData.Instance.GetPlatformGameData<Slot1Data>().ParseBetListByMachineReplyBetList(p1);
                    break;

                case "slot2play":
                    PlayerData.Instance.GetPlatformGameData<Slot2Data>().ParseBetListByMachineReplyBetList(p1);
                    break;

                default:
                    Log.Warn("No process [LoadedSceneName({0})]", new object[] { GameRuntime.LoadedSceneName });
                    break;
            }
        }
    }
}
