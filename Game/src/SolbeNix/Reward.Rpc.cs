/*
 * Handles reward and record replies by writing the decoded values into the PlayerData singleton
 * and raising events on the matching sub-object. Each RT class pops its arguments from the Rpc in
 * build and returns a closure, so decoding happens when the message is read. The sealed subclass's
 * Invoke runs later, when that action is executed. The JSON replies treat an empty string or "[]"
 * as no data and start from empty objects.
 */
namespace SolbeNix
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Data;
    using Game.Project.Player;

    /// <summary>
    /// Answer to Evaluation: uint32[0..2] = rewards got for Android, iOS and Facebook (0/1),
    /// [3] = a game played today, [4] = shown today, [5] = reset time.
    /// </summary>
    public class ReplyEvaluationRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            // The six values sit in consecutive uint32 slots 0 to 5 and are passed on in that
            // order.
            var p = new uint[6];
            for (int i = 0; i < p.Length; i++)
            {
                p[i] = RpcUtil.pop_uint32(r, i);
            }
            return () => this.Invoke(p[0], p[1], p[2], p[3], p[4], p[5]);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3, uint p4, uint p5, uint p6)
        {
        }
    }

    public sealed class ReplyEvaluation : ReplyEvaluationRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3, uint p4, uint p5, uint p6)
        {
            // All six fields are written before CheckShow so that the decision uses this reply's
            // values; any nonzero value counts as true.
            var evaluation = SingletonBase<PlayerData>.Instance.Evaluation;
            evaluation.IsAndroidGot = p1 != 0;
            evaluation.IsIosGot = p2 != 0;
            evaluation.IsFacebookGot = p3 != 0;
            evaluation.ResetTime = (int)p6;
            evaluation.IsPlayedToday = p4 != 0;
            evaluation.IsShowToday = p5 != 0;
            // The show event is raised only when CheckShow agrees; otherwise the stored flags are
            // updated silently.
            if (evaluation.CheckShow())
            {
                evaluation.Event.Dispatch(EvaluationEventType.ShowEvaluation, new EvaluationEvent());
            }
        }
    }

    /// <summary>
    /// The player's mahjong hand records: string[0] = {"ConcealedHand": n, ...}.
    /// </summary>
    public class ReplyCardTypeRecordRT : ClientRpcRTBase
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

    public sealed class ReplyCardTypeRecord : ReplyCardTypeRecordRT
    {
        protected override void Invoke(string p1)
        {
            // The server sends an empty JSON array when there are no records, and deserializing
            // "[]" into an object type throws, so both the empty string and "[]" give a default
            // record.
            var record = string.IsNullOrEmpty(p1) || p1 == "[]" ? new CardTypeRecord() : JsonConvert.DeserializeObject<CardTypeRecord>(p1);
            SingletonBase<PlayerData>.Instance.Info.Event.Dispatch(InfoEventType.ReplyCardTypeRecord, new InfoEvent(record));
        }
    }

    /// <summary>
    /// The player's celebrity-race record: string[0] = {"key": value}.
    /// </summary>
    public class ReplyCelebrityRecordRT : ClientRpcRTBase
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

    public sealed class ReplyCelebrityRecord : ReplyCelebrityRecordRT
    {
        protected override void Invoke(string p1)
        {
            var dict = string.IsNullOrEmpty(p1) || p1 == "[]" ? new Dictionary<string, uint>() : JsonConvert.DeserializeObject<Dictionary<string, uint>>(p1);
            // The race event carries no data, so listeners read CelebrityRecord after SetData has
            // stored the new map.
            SingletonBase<PlayerData>.Instance.CelebrityRecord.SetData(dict);
            SingletonBase<PlayerData>.Instance.Race.Event.Dispatch(RaceEventType.ReplyRaceRecord);
        }
    }

    /// <summary>
    /// The all-roles-downloaded reward: uint32[0] = result (0 granted), [1] = item got, [2] = amount.
    /// </summary>
    public class ReplyDownloadRewardRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3)
        {
        }
    }

    public sealed class ReplyDownloadReward : ReplyDownloadRewardRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3)
        {
            var role = SingletonBase<PlayerData>.Instance.Role;
            // Only result 0 marks the reward as got and announces the item; other results change
            // nothing and raise no event.
            if (p1 == 0)
            {
                role.GetDownloadReward = 1;
                role.Event.Dispatch(RoleEventType.DOWNLOAD_REWARD, new RoleEvent(new ItemDetail(p2, p3)));
            }
        }
    }

    /// <summary>
    /// uint32[0] = result (0 bought), [1] = role id, [2] = stamps bought.
    /// </summary>
    public class ReplyBuyStampByGoldRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3)
        {
        }
    }

    public sealed class ReplyBuyStampByGold : ReplyBuyStampByGoldRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3)
        {
            var role = SingletonBase<PlayerData>.Instance.Role;
            if (p1 == 0)
            {
                // Stamps are added only on success, but the event below is raised for every result
                // so that the UI can report a failure code.
                role.AddStamp((int)p2, (int)p3);
            }
            role.Event.Dispatch(RoleEventType.BUY_STAMP_BY_GOLD, new RoleEvent(p1));
        }
    }

    /// <summary>
    /// The VIP part of a daily reward box: uint32[0] = result (0 received), [1] = box id; answered as
    /// the box's claim (the box state comes first, in ReplyDailyReward).
    /// </summary>
    public class ReplyGetVipDailyRewardRT : ClientRpcRTBase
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

    public sealed class ReplyGetVipDailyReward : ReplyGetVipDailyRewardRT
    {
        protected override void Invoke(uint p1, uint p2)
        {
            // The result and box id are forwarded unchanged as ints, raising the same DAILY_REWARD
            // event that a box claim uses.
            SingletonBase<PlayerData>.Instance.DailyReward.Event.Dispatch(DailyRewardEventType.DAILY_REWARD, new DailyRewardEvent((int)p1, (int)p2));
        }
    }
}
