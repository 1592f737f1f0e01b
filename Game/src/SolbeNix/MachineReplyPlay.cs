/*
 * Handles play replies for the slot play scenes. The handler for the loaded scene reads the cmd
 * field from the JSON. It hands the unchanged string to the bet-result parser for cmd 1 or to the
 * play-result parser for cmd 2. Lobby scenes and unknown cmd values only produce warnings.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using rpc;
    using System;
    using System.Collections.Generic;
    using TitanUtil;

    public class MachineReplyPlayRT : ClientRpcRTBase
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

    public sealed class MachineReplyPlay : MachineReplyPlayRT
    {
        protected override void Invoke(string p1)
        {
            string loadedSceneName = GameRuntime.LoadedSceneName;
            Log.Debug(p1, new object[0]);
            // Only play scenes are accepted; a reply received in a lobby scene is only logged as a
            // warning.
            switch (loadedSceneName)
            {
                case "slot1play":
                    this.Slot1Process(p1);
                    break;

                case "slot2play":
                    this.Slot2Process(p1);
                    break;

                default:
                    Log.Warn("No process [LoadedSceneName({0})]", new object[] { GameRuntime.LoadedSceneName });
                    break;
            }
        }

        /// <summary>
        /// The string is deserialized here only to read cmd, and the parse method receives the
        /// original text and parses it again. A missing cmd key throws from the dictionary indexer.
        /// </summary>
        private void Slot1Process(string p1)
        {
            Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(p1);
            int num = dictionary["cmd"].ToObject<int>();
            switch (num)
            {
                case 1:
                    PlayerData.Instance.GetPlatformGameData<Slot1Data>().ParseBetResult(p1);
                    return;

                case 2:
                    PlayerData.Instance.GetPlatformGameData<Slot1Data>().ParsePlayResult(p1);
                    return;
            }
            // Reached only when cmd is neither 1 nor 2, because both cases return.
            Log.Warn("No cmd process [cmd({0})]", new object[] { num });
        }

        /// <summary>
        /// Mirrors Slot1Process, but targets Slot2Data.
        /// </summary>
        private void Slot2Process(string p1)
        {
            Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(p1);
            int num = dictionary["cmd"].ToObject<int>();
            switch (num)
            {
                case 1:
                    PlayerData.Instance.GetPlatformGameData<Slot2Data>().ParseBetResult(p1);
                    return;

                case 2:
                    PlayerData.Instance.GetPlatformGameData<Slot2Data>().ParsePlayResult(p1);
                    return;
            }
            Log.Warn("No cmd process [cmd({0})]", new object[] { num });
        }
    }
}
