/*
 * Routes the JSON replies of slot machine calls to the slot game that the loaded scene belongs to.
 * MachineRpc pulls the error number out of a reply and maps the scene name to slot 1, slot 2 or 0.
 * Each reply handler uses these to pick Slot1Data or Slot2Data from PlayerData, fill it from the
 * JSON and raise that game's event. The sign-in handler also clears the lobby's wait lock and
 * shows a message box on refusal, while the sign-out and machine-data handlers only forward.
 * Replies that arrive in any other scene get slot 0 and change no game data.
 */
namespace SolbeNix
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Game.Common;
    using Game.Core.Common;
    using Game.Core.Scene;
    using Game.Project;
    using Game.Project.Data;
    using Game.Project.Manager;
    using Game.Project.Player;
    using TitanUtil;

    /// <summary>
    /// Slot machine replies carry one JSON string (with "errno"); it goes to the slot game of the
    /// loaded scene.
    /// </summary>
    static class MachineRpc
    {
        /// <summary>
        /// Reads "errno" from a reply object. A reply without that key, or one that deserializes to
        /// null, counts as 0 (success).
        /// </summary>
        public static int Errno(string json)
        {
            var dict = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            JToken errno;
            return dict != null && dict.TryGetValue("errno", out errno) ? (int)errno : 0;
        }

        /// <summary>
        /// 1 or 2 for the slot game of the loaded scene, 0 outside them.
        /// </summary>
        public static int SlotOfScene()
        {
            // The lobby and the play scene of a game map to the same slot, so a reply that lands
            // during either scene is handled alike.
            switch (GameRuntime.LoadedSceneName)
            {
                case "slot1lobby":
                case "slot1play":
                    return 1;
                case "slot2lobby":
                case "slot2play":
                    return 2;
                default:
                    // Unlisted scenes are logged and give 0, which every caller treats as no slot
                    // game.
                    Log.Warn("No process [LoadedSceneName({0})]", GameRuntime.LoadedSceneName);
                    return 0;
            }
        }
    }

    /// <summary>
    /// Sitting down at a machine: string[0] = {"errno", "no", "reserve_time", "bet_list"(, slot2:
    /// "all_bet_list")}. The lobby's wait for the reply ends; seated, the machine is the one played
    /// with its bets and the lobby goes to the table, refused (2 taken, 3 kept by another player)
    /// the lobby shows why.
    /// </summary>
    public sealed class MachineReplySignIn : MachineReplySignInRT
    {
        protected override void Invoke(string p1)
        {
            int errno = MachineRpc.Errno(p1);
            int slot = MachineRpc.SlotOfScene();
            // The lock is cleared before any error check, so the lobby stops waiting on both
            // success and refusal. Slot 0 falls to the slot 1 key, since only 2 picks the slot 2
            // key.
            SingletonBase<LockManager>.Instance.UnlockAll(slot == 2 ? LockKey.SLOT2_WAIT_REPLYSIGNIN : LockKey.SLOT1_WAIT_REPLYSIGNIN);
            // A refusal outside a slot scene (slot 0) skips the popup and continues below, where
            // no case matches and nothing is stored.
            if (errno != 0 && slot != 0)
            {
                // Only the reserved error gets the keeping text; every other nonzero errno, such
                // as 2, gets the playing text.
                int text = errno == (int)Slot1ErrorCode.ERROR_SLOT1_MACHINE_HAS_RESERVED ? (int)slot_zenrotor.STR_ENTER_KEEPING_CONTENT : (int)slot_zenrotor.STR_ENTER_PLAYING_CONTENT;
                var query = new QueryData();
                query.SetBtn(new List<PopupBtnData> { new PopupBtnData(DefString.Confirm) });
                query.SetContent(DefString.GetString(text));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(text, query);
                return;
            }
            // On the success path, the machine number is read from the same JSON the data objects
            // parse, and this happens before the event tells listeners to move to the table.
            var json = JObject.Parse(p1);
            switch (slot)
            {
                case 1:
                    var slot1 = PlayerData.Instance.GetPlatformGameData<Slot1Data>();
                    slot1.ParseKeepingData(p1);
                    slot1.PlayingMachineID = (int)json["no"];
                    slot1.ParseBetList(json["bet_list"].ToString());
                    slot1.Event.Dispatch(Slot1EventType.OnReplySignIn, new Slot1Event(errno));
                    break;
                case 2:
                    var slot2 = PlayerData.Instance.GetPlatformGameData<Slot2Data>();
                    slot2.ParseKeepingData(p1);
                    slot2.PlayingMachineID = (int)json["no"];
                    // Slot 2 is given the whole reply because its bet lists, including
                    // "all_bet_list", are read from the full object. Slot 1 is given only the
                    // "bet_list" value as text.
                    slot2.ParseBetListByMachineReplyBetList(p1);
                    slot2.Event.Dispatch(Slot2EventType.OnReplySignIn, new Slot2Event(errno));
                    break;
            }
        }
    }

    /// <summary>
    /// Leaving a machine: string[0] = {"errno"}.
    /// </summary>
    public class MachineReplySignOutRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MachineReplySignOut : MachineReplySignOutRT
    {
        protected override void Invoke(string p1)
        {
            int errno = MachineRpc.Errno(p1);
            // The errno is passed on unchecked; listeners of the sign-out event decide what a
            // nonzero value means.
            switch (MachineRpc.SlotOfScene())
            {
                case 1:
                    PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.Dispatch(Slot1EventType.OnReplySignOut, new Slot1Event(errno));
                    break;
                case 2:
                    PlayerData.Instance.GetPlatformGameData<Slot2Data>().Event.Dispatch(Slot2EventType.OnReplySignOut, new Slot2Event(errno));
                    break;
            }
        }
    }

    /// <summary>
    /// One machine's data: string[0] = {"errno", "award_rate", "jp1_cnt", ...}.
    /// </summary>
    public class MachineReplySingleMachineDataRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MachineReplySingleMachineData : MachineReplySingleMachineDataRT
    {
        protected override void Invoke(string p1)
        {
            // The machine's figures are parsed by the game's own data object. Outside a slot scene
            // the reply is dropped without a trace beyond the scene warning.
            switch (MachineRpc.SlotOfScene())
            {
                case 1:
                    PlayerData.Instance.GetPlatformGameData<Slot1Data>().ParseMachineData(p1);
                    break;
                case 2:
                    PlayerData.Instance.GetPlatformGameData<Slot2Data>().ParseMachineData(p1);
                    break;
            }
        }
    }
}
