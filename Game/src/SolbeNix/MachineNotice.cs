/*
 * Routes a machine notice string to the slot data matching the currently loaded scene, where it is
 * parsed.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player;
    using rpc;
    using System;
    using TitanUtil;

    public class MachineNoticeRT : ClientRpcRTBase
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

    public sealed class MachineNotice : MachineNoticeRT
    {
        protected override void Invoke(string p1)
        {
            string loadedSceneName = GameRuntime.LoadedSceneName;
            Log.Debug(p1, new object[0]);
            // The lobby and play scenes of each slot game go to the same data object. In any other
            // scene the notice is only logged as a warning and then dropped.
            switch (loadedSceneName)
            {
                case "slot1lobby":
                case "slot1play":
                    // Parsing is left to Slot1Data; this handler does not inspect the string.
                    PlayerData.Instance.GetPlatformGameData<Slot1Data>().ParseMachineNotice(p1);
                    break;

                case "slot2lobby":
                case "slot2play":
                    PlayerData.Instance.GetPlatformGameData<Slot2Data>().ParseMachineNotice(p1);
                    break;

                default:
                    Log.Warn("No process [LoadedSceneName({0})]", new object[] { GameRuntime.LoadedSceneName });
                    break;
            }
        }
    }
}
