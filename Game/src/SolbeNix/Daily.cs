/*
 * Handles daily rewards, daily missions, bankruptcy protection and make-up notices, with the same
 * build/Invoke split as the other rpc classes. Handlers write into the DailyReward, DailyMission
 * and BankruptcyProtect objects of the PlayerData singleton and parse nested JSON with JObject.
 * Taken reward boxes are rebuilt from the box definitions already held by DailyReward. The mission
 * list is rebuilt wholly from JSON and later patched by id. MISSISON_COMPLETE is dispatched
 * whenever IsOneFinish holds after a list or progress update.
 */
namespace SolbeNix
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json.Linq;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Data;
    using Game.Project.Player;
    using TitanUtil;

    /// <summary>
    /// The month's login reward state: uint32[0] = year, [1] = month, [2] = rewards taken,
    /// [3] = time the next one can be taken, string[0] = the boxes taken {"boxId": every part taken}.
    /// </summary>
    public class ReplyDailyRewardRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            uint p4 = RpcUtil.pop_uint32(r, 3);
            string p5 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2, p3, p4, p5);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3, uint p4, string p5)
        {
        }
    }

    public sealed class ReplyDailyReward : ReplyDailyRewardRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3, uint p4, string p5)
        {
            var daily = SingletonBase<PlayerData>.Instance.DailyReward;
            // The uint slots are stored as ints.
            daily.Year = (int)p1;
            daily.Month = (int)p2;
            daily.RewardCount = (int)p3;
            daily.NextGetRewardTime = (int)p4;
            var taken = new Dictionary<int, DailyRewardData>();
            // An empty or "[]" string gives an empty JObject, so every box lookup below returns
            // null.
            var boxes = string.IsNullOrEmpty(p5) || p5 == "[]" ? new JObject() : JObject.Parse(p5);
            // The loop walks the local box definitions, not the JSON keys, so JSON boxes without a
            // definition are ignored.
            foreach (DailyRewardData box in daily.GetSortDailyRewardData())
            {
                // Boxes are matched by their id as text: box 3 looks up "3".
                JToken all = boxes[box.BoxId.ToString()];
                if (all != null)
                {
                    // Only boxes present in the JSON enter the dictionary; an absent box simply
                    // has no entry.
                    taken[box.BoxId] = new DailyRewardData(box.BoxId, box.ItemId, box.Amount, box.VipBonus, (bool)all);
                }
            }
            // The dictionary is replaced wholesale, dropping earlier entries.
            daily.DailyRewardDic = taken;
        }
    }

    /// <summary>
    /// sint32[0] = error (0 taken), [1] = box id, uint32[0] = rewards taken, [1] = next time.
    /// </summary>
    public class ReplyGetDailyRewardRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            // sint32 and uint32 slots are numbered separately, so each starts at 0.
            int p1 = RpcUtil.pop_sint32(r, 0);
            int p2 = RpcUtil.pop_sint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 0);
            uint p4 = RpcUtil.pop_uint32(r, 1);
            return () => this.Invoke(p1, p2, p3, p4);
        }

        protected virtual void Invoke(int p1, int p2, uint p3, uint p4)
        {
        }
    }

    public sealed class ReplyGetDailyReward : ReplyGetDailyRewardRT
    {
        protected override void Invoke(int p1, int p2, uint p3, uint p4)
        {
            var daily = SingletonBase<PlayerData>.Instance.DailyReward;
            // Count and next time are updated only when p1 is 0.
            if (p1 == 0)
            {
                daily.RewardCount = (int)p3;
                daily.NextGetRewardTime = (int)p4;
            }
            // The event fires either way, carrying the error and the box id.
            daily.Event.Dispatch(DailyRewardEventType.DAILY_REWARD, new DailyRewardEvent(p1, p2));
        }
    }

    /// <summary>
    /// uint32[0] = reset time, string[0] = missions {"id": {type, now, require, item_id,
    /// item_amount, got}}.
    /// </summary>
    public class ReplyDailyMissisonListRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class ReplyDailyMissisonList : ReplyDailyMissisonListRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            var mission = SingletonBase<PlayerData>.Instance.DailyMission;
            var dict = new Dictionary<uint, DailyMissionData>();
            if (!string.IsNullOrEmpty(p2) && p2 != "[]")
            {
                // Enumerating a JObject yields each property name with its value.
                foreach (var pair in JObject.Parse(p2))
                {
                    // A key that is not a number makes Convert.ToUInt32 throw.
                    uint id = Convert.ToUInt32(pair.Key);
                    JToken v = pair.Value;
                    // A missing field makes its explicit JToken cast throw, so every mission must
                    // carry all six fields.
                    dict[id] = new DailyMissionData(id, (uint)v["type"], (uint)v["now"], (uint)v["require"],
                        (uint)v["item_id"], (uint)v["item_amount"], (bool)v["got"]);
                }
            }
            // ResetTime is set before SetData, so both are in place when the completion check
            // runs.
            mission.ResetTime = p1;
            mission.SetData(dict);
            if (mission.IsOneFinish())
            {
                mission.Event.Dispatch(DailyMissionEventType.MISSISON_COMPLETE, new DailyMissionEvent());
            }
        }
    }

    /// <summary>
    /// uint32[0] = result (0 taken), [1] = mission id.
    /// </summary>
    public class ReplyGetDailyMissionRewardRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, uint p2)
        {
        }
    }

    public sealed class ReplyGetDailyMissionReward : ReplyGetDailyMissionRewardRT
    {
        protected override void Invoke(uint p1, uint p2)
        {
            var mission = SingletonBase<PlayerData>.Instance.DailyMission;
            // Find returns null when the id is not in the list.
            DailyMissionData data = mission.GetSortedList().Find(m => m.Id == p2);
            if (p1 == 0 && data != null)
            {
                // taken: stored again as got
                data = new DailyMissionData(data.Id, data.Type, data.NowValue, data.RequireValue, data.Item.Id, data.Item.Amount, true);
                // Replaces only this mission's entry.
                mission.SetData(p2, data);
            }
            // data may be null for an unknown id and is passed to listeners as it is.
            mission.Event.Dispatch(DailyMissionEventType.GET_DAILY_MISSION_REWARD, new DailyMissionEvent(p1, data));
        }
    }

    /// <summary>
    /// Progress: uint32[0] = mission id, [1] = its value now.
    /// </summary>
    public class ReplyUpdateDailyMissisonRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, uint p2)
        {
        }
    }

    public sealed class ReplyUpdateDailyMissison : ReplyUpdateDailyMissisonRT
    {
        protected override void Invoke(uint p1, uint p2)
        {
            var mission = SingletonBase<PlayerData>.Instance.DailyMission;
            // Progress is written first, so the completion check below sees the new value.
            mission.UpdateMissionNowValue(p1, p2);
            if (mission.IsOneFinish())
            {
                mission.Event.Dispatch(DailyMissionEventType.MISSISON_COMPLETE, new DailyMissionEvent());
            }
        }
    }

    /// <summary>
    /// uint32[0] = result (0 granted), [1] = next time it can be asked.
    /// </summary>
    public class ReplyBankruptcyProtectRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, uint p2)
        {
        }
    }

    public sealed class ReplyBankruptcyProtect : ReplyBankruptcyProtectRT
    {
        protected override void Invoke(uint p1, uint p2)
        {
            var protect = SingletonBase<PlayerData>.Instance.BankruptcyProtect;
            // NextGetTime is stored whatever the result, and p1 goes to listeners in the event.
            protect.NextGetTime = (int)p2;
            protect.Event.Dispatch(BankruptcyProtectEventType.ReplyBankruptcyProtect, new BankruptcyProtectEvent(p1));
        }
    }

    /// <summary>
    /// Login make-up reward: uint32[0] = days made up, string[0] = rewards JSON; shown as a lobby
    /// notice.
    /// </summary>
    public class DailyComplementRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class DailyComplement : DailyComplementRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            // Only logged; no state changes and no event is dispatched.
            Log.Info("daily complement: {0} day(s), {1}", p1, p2);
        }
    }
}
