/*
 * Passes a prize record string to the slot data for the loaded scene. The lobby and play scenes of
 * a slot game route to the same data object, and any other scene only logs a warning.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player;
    using rpc;
    using System;
    using TitanUtil;

    public class MachineReplyPrizeRecordRT : ClientRpcRTBase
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

    public sealed class MachineReplyPrizeRecord : MachineReplyPrizeRecordRT
    {
        protected override void Invoke(string p1)
        {
            string loadedSceneName = GameRuntime.LoadedSceneName;
            // The payload is logged at debug level before routing in every scene, including scenes
            // that are then rejected.
            Log.Debug(p1, new object[0]);
            switch (loadedSceneName)
            {
                case "slot1lobby":
                case "slot1play":
                    // The string reaches ParsePriceRecord unparsed; this handler checks nothing in
                    // it.
                    PlayerData.Instance.GetPlatformGameData<Slot1Data>().ParsePriceRecord(p1);
                    break;

                case "slot2lobby":
                case "slot2play":
                    PlayerData.Instance.GetPlatformGameData<Slot2Data>().ParsePriceRecord(p1);
                    break;

                default:
                    Log.Warn("No process [LoadedSceneName({0})]", new object[] { GameRuntime.LoadedSceneName });
                    break;
            }
        }
    }
}
