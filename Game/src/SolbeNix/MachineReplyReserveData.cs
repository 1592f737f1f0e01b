/*
 * Routes a reserve data string to ParseKeepingData on Slot1Data or Slot2Data according to the
 * loaded scene. Lobby and play scenes of a slot game are treated alike, and other scenes only
 * produce a warning.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player;
    using rpc;
    using System;
    using TitanUtil;

    public class MachineReplyReserveDataRT : ClientRpcRTBase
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

    public sealed class MachineReplyReserveData : MachineReplyReserveDataRT
    {
        protected override void Invoke(string p1)
        {
            string loadedSceneName = GameRuntime.LoadedSceneName;
            Log.Debug(p1, new object[0]);
            // The scene is read when the delegate runs, not when the RPC action was built, so
            // routing follows whatever scene is loaded at that moment.
            switch (loadedSceneName)
            {
                case "slot1lobby":
                case "slot1play":
                    this.Slot1Process(p1);
                    break;

                case "slot2lobby":
                case "slot2play":
                    this.Slot2Process(p1);
                    break;

                default:
                    Log.Warn("No process [LoadedSceneName({0})]", new object[] { GameRuntime.LoadedSceneName });
                    break;
            }
        }

        /// <summary>
        /// Each process method is a single forwarding call. The string is passed as received, so
        /// all parsing happens in ParseKeepingData.
        /// </summary>
        private void Slot1Process(string p1)
        {
            PlayerData.Instance.GetPlatformGameData<Slot1Data>().ParseKeepingData(p1);
        }

        private void Slot2Process(string p1)
        {
            PlayerData.Instance.GetPlatformGameData<Slot2Data>().ParseKeepingData(p1);
        }
    }
}
