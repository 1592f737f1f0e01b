/*
 * Handles a machine list reply. The JSON string is deserialized into a top-level dictionary. Then,
 * depending on the loaded scene, the paging counts, the optional focus machine and the machine
 * list are written into Slot1Data or Slot2Data. The two process methods differ only in the data
 * type they target.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Core.Util;
    using Game.Project;
    using Game.Project.Player;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using rpc;
    using System;
    using System.Collections.Generic;
    using TitanUtil;

    public class MachineReplyDataListRT : ClientRpcRTBase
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

    public sealed class MachineReplyDataList : MachineReplyDataListRT
    {
        protected override void Invoke(string p1)
        {
            // Parsing happens before the scene check, so a malformed payload throws even when the
            // loaded scene would not use it.
            Dictionary<string, JToken> json = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(p1);
            string loadedSceneName = GameRuntime.LoadedSceneName;
            switch (loadedSceneName)
            {
                case "slot1lobby":
                case "slot1play":
                    this.Slot1Process(json);
                    break;

                case "slot2lobby":
                case "slot2play":
                    this.Slot2Process(json);
                    break;

                default:
                    Log.Warn("No process [LoadedSceneName({0})]", new object[] { GameRuntime.LoadedSceneName });
                    break;
            }
        }

        /// <summary>
        /// errno 0 means success, and count_per_page, machine_sum and machine_list must then be
        /// present, since the dictionary indexer throws on a missing key. Any other errno only logs
        /// an error and leaves Slot1Data unchanged.
        /// </summary>
        private void Slot1Process(Dictionary<string, JToken> json)
        {
            int num = (int)json["errno"];
            if (num == 0)
            {
                int num2 = (int)json["count_per_page"];
                int num3 = (int)json["machine_sum"];
                PlayerData.Instance.GetPlatformGameData<Slot1Data>().CountPerPage = num2;
                PlayerData.Instance.GetPlatformGameData<Slot1Data>().MachineSum = num3;
                // machine_no is optional. Without it the focus is reset to 0 rather than left at
                // its previous value.
                PlayerData.Instance.GetPlatformGameData<Slot1Data>().FocusMachineID = json.ContainsKey("machine_no") ? json["machine_no"].ToObject<int>() : 0;
                // The list token is turned back into JSON text with ToString because
                // ParseMachineList takes a string.
                PlayerData.Instance.GetPlatformGameData<Slot1Data>().ParseMachineList(json["machine_list"].ToString());
            }
            else
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "Something wrong.", new object[0]);
            }
        }

        private void Slot2Process(Dictionary<string, JToken> json)
        {
            int num = (int)json["errno"];
            if (num == 0)
            {
                int num2 = (int)json["count_per_page"];
                int num3 = (int)json["machine_sum"];
                PlayerData.Instance.GetPlatformGameData<Slot2Data>().CountPerPage = num2;
                PlayerData.Instance.GetPlatformGameData<Slot2Data>().MachineSum = num3;
                // Same rule as for slot 1: an absent machine_no sets FocusMachineID to 0.
                PlayerData.Instance.GetPlatformGameData<Slot2Data>().FocusMachineID = json.ContainsKey("machine_no") ? json["machine_no"].ToObject<int>() : 0;
                PlayerData.Instance.GetPlatformGameData<Slot2Data>().ParseMachineList(json["machine_list"].ToString());
            }
            else
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "Something wrong.", new object[0]);
            }
        }
    }
}
