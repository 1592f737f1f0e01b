/*
 * Holds one race's id, type and second-based start and end times, and reads the race's settings
 * and display text from design tables that DesignTableManager loads. The race row, reward row and
 * string row are each looked up on first use and then kept. The reward row is reached through the
 * race row's race_reward_id, so the race row must exist first. The time methods compare GameTime's
 * adjusted clock with StartTime and EndTime to give the race phase and a countdown. GetRewardInfo
 * builds a display line for a rank from the reward row and item names. GetRaceTableId scans the
 * table-group table for the first row whose group matches this race.
 */
using System;
using Game.Common;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Util;
using Game.Form.Table;
using Game.Form.Row;
using Game.Project.Definition;
using Game.Project.Manager;

namespace Game.Project.Data
{
    /// <summary>
    /// 比賽基本資料
    /// </summary>
    public class RaceData
    {
        /// <summary>
        /// RaceType values (Race.RaceType): the mahjong king race is the regular one, played at
        /// the race tables of the table list; None while no race runs.
        /// </summary>
        public enum eRaceType
        {
            /// <summary>
            /// None is 0, so an eRaceType field that is never assigned reads as None.
            /// </summary>
            None = 0,
            /// <summary>
            /// MAHJONGKING and CELEBRITY take their numbers from Player.Race.RaceType, so a cast
            /// between the two enums keeps the same member.
            /// </summary>
            MAHJONGKING = Player.Race.RaceType.mahjong,
            CELEBRITY = Player.Race.RaceType.celebrity,
            /// <summary>
            /// Regular has the same value as MAHJONGKING, so the two compare equal, and
            /// Enum.ToString on that value may give either name.
            /// </summary>
            Regular = MAHJONGKING,
        }

        /// <summary>
        /// Cached design rows. A lookup that returns null is stored as null, so the next access
        /// repeats the lookup and logs the error again.
        /// </summary>
        private RaceDesignData _designData;
        /// <summary>
        /// This field only keeps the row that RaceTableGroupDesignData(int) last returned, for
        /// whatever id was asked. It is not tied to this race's group.
        /// </summary>
        private RaceTableGroupDesignData _raceTableGroupDesignData;
        /// <summary>
        /// Set by the RaceRewardDesignData property. Nothing else in the class assigns it, so once
        /// a row is found it stays for the life of the object.
        /// </summary>
        private RaceRewardDesignData _raceRewardDesignData;
        private RaceStringDesignData _raceStringDesignData;
        /// <summary>
        /// Like _raceTableGroupDesignData, this only holds the last result of
        /// ItemCompositeDesignData(int). It is overwritten on every call.
        /// </summary>
        private ItemCompositeDesignData _itemCompositeDesignData;
        /// <summary>
        /// Overwritten by each ItemDesignData(int) call. GetRewardInfo can pass different item ids
        /// for different ranks, so it reflects only the latest rank.
        /// </summary>
        private ItemDesignData _itemDesignData;

        /// <summary>
        /// Start and end are second timestamps compared against GameTime's adjusted clock. The
        /// design rows are not loaded here; they load on first use.
        /// </summary>
        public RaceData(uint id, uint raceType, uint startTime, uint endTime)
        {
            // Id is the key for both the race row and the string row. Nothing here checks that
            // either exists; a missing row shows up only when a property reads it.
            this.Id = id;
            // The raw raceType argument is kept as given. It is not checked against eRaceType or
            // against the design row's own type column.
            this.Type = raceType;
            // StartTime and EndTime are not checked against each other. If EndTime is at or before
            // StartTime, IsStartRace can never be true.
            this.StartTime = startTime;
            this.EndTime = endTime;
        }

        #region Properties

        /// <summary>
        /// Id has a private setter, so the cached rows, which are keyed by it, cannot go out of
        /// step with it.
        /// </summary>
        public uint Id
        {
            get;
            private set;
        }

        /// <summary>
        /// Type comes from the constructor. The RaceType property below reads the design row's type
        /// column instead, and the two are separate values.
        /// </summary>
        public uint Type
        {
            get;
            private set;
        }

        /// <summary>
        /// StartTime can be set after construction. SetTime, IsStartRace and IsEndRace read it on
        /// every call, so a change takes effect at once, while the cached design rows stay as they
        /// were.
        /// </summary>
        public uint StartTime
        {
            get;
            set;
        }
        /// <summary>
        /// EndTime is read live by the time methods and by EndTimeStamp, so moving it shifts the
        /// countdown and the end test right away.
        /// </summary>
        public uint EndTime
        {
            get;
            set;
        }
        #region RaceString
        /// <summary>
        /// Each string below reads the RaceStringDesignData row keyed by Id. If that row is
        /// missing, access dereferences null.
        /// </summary>
        public string BoardRaceIconStart
        {
            get
            {
                // The first read of any of these string properties loads the string row and keeps
                // it. Later reads of any of them reuse that row without another table lookup.
                return RaceStringDesignData.board_raceicon_start;
            }
        }
        public string BoardRaceIconEnd
        {
            get
            {
                // Start and end icon names come from two separate columns. Which one to show is
                // left to the caller, for example by testing IsStartRace or IsEndRace.
                return RaceStringDesignData.board_raceicon_end;
            }
        }
        public string BoardRewardIcon
        {
            get
            {
                return RaceStringDesignData.board_rewardicon;
            }
        }
        public string BoardSimpleRule
        {
            get
            {
                return RaceStringDesignData.board_simplerules;
            }
        }
        public string BoardReward
        {
            get
            {
                return RaceStringDesignData.board_reward;
            }
        }
        public string RaceSimpleRule
        {
            get
            {
                // race_simplerules and board_simplerules are different columns of the same row, so
                // one race can show different short-rule text in the two places.
                return RaceStringDesignData.race_simplerules;
            }
        }
        public string RaceRule
        {
            get
            {
                return RaceStringDesignData.race_rule;
            }
        }
        public string RaceSetting
        {
            get
            {
                return RaceStringDesignData.race_setting;
            }
        }
        public string RaceItemRule
        {
            get
            {
                return RaceStringDesignData.race_itemrule;
            }
        }
        public string ScoreCalculate
        {
            get
            {
                return RaceStringDesignData.score_calculate;
            }
        }
        public string RaceTime
        {
            get
            {
                // race_time is a text column taken from the design row. It is not built from
                // StartTime or EndTime, so it can differ from what SetTime counts down.
                return RaceStringDesignData.race_time;
            }
        }
        #endregion
        #region RaceDesign
        public string ItemCombineIds
        {
            get
            {
                // The combined item ids come back exactly as stored. This class does not split
                // them or check them against the item composite table.
                return DesignData.item_combine_ids;
            }
        }

        /// <summary>
        /// The reward row is found through DesignData.race_reward_id, so the race row must exist
        /// before either amount can be read.
        /// </summary>
        public int BaseAmount
        {
            get
            {
                // The first read of either amount can trigger two lookups: the race row, if it is
                // not yet loaded, and then the reward row keyed by its race_reward_id.
                return RaceRewardDesignData.base_amount;
            }
        }
        public int ExtraAmount
        {
            get
            {
                // extra_amount comes from the same reward row as base_amount. Nothing here adds
                // the two together or relates them to the per-rank jackpot percents.
                return RaceRewardDesignData.extra_amount;
            }
        }
        public int RaceType
        {
            get
            {
                // RaceType is an int read from the design row, while Type is the uint passed to
                // the constructor. Code that compares with eRaceType must pick one of the two.
                return DesignData.type;
            }
        }
        public int RaceTableGroupId
        {
            get
            {
                // GetRaceTableId compares each table-group row's group_id with this value to find
                // the table.
                return DesignData.race_table_group_id;
            }
        }
        public int RaceTimeType
        {
            get
            {
                // time_type and time_param are returned as stored. SetTime, IsStartRace and
                // IsEndRace do not use them; they work only from StartTime and EndTime.
                return DesignData.time_type;
            }
        }
        public int RaceTimeParam
        {
            get
            {
                return DesignData.time_param;
            }
        }
        #endregion

        #endregion

        #region Table
        /// <summary>
        /// 比賽對應物件表格
        /// </summary>
        private RaceDesignData DesignData
        {
            get
            {
                // The design row is looked up by Id, cast to int, so an Id above int.MaxValue
                // becomes a negative key.
                if (_designData == null)
                {
                    // GetDesignTable is called again every time the cache is empty, so a missing
                    // race row is searched for, and logged, on every access.
                    RaceDesignData designData =
                        DesignTableManager.Instance.GetDesignTable<RaceDesignTable>().GetDesignData((int)Id);
                    if (designData == null)
                    {
                        // Logging does not stop the getter. It returns null, and callers that read
                        // a column, such as ItemCombineIds or RaceType, then throw
                        // NullReferenceException.
                        DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find race design data, id:{0}", Id));
                    }
                    _designData = designData;
                }
                return _designData;
            }
        }

        /// <summary>
        /// 比賽獎勵對應物件表格
        /// </summary>
        private RaceRewardDesignData RaceRewardDesignData
        {
            get
            {
                // This depends on DesignData resolving first. The reward row is keyed by the race
                // row's race_reward_id, not by Id.
                if ( _raceRewardDesignData == null)
                {
                    // Reading DesignData.race_reward_id here can trigger the race row lookup. If
                    // that row is null, this line throws before the reward table is searched.
                    RaceRewardDesignData raceRewardDesignData =
                        DesignTableManager.Instance.GetDesignTable<RaceRewardDesignTable>().GetDesignData(DesignData.race_reward_id);
                    if (raceRewardDesignData == null)
                    {
                        DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find race reward design data, id:{0}", DesignData.race_reward_id));
                    }
                    // Once a reward row is stored, later changes to the race row's cache have no
                    // effect, because this property checks only its own field.
                    _raceRewardDesignData = raceRewardDesignData;
                }
                return _raceRewardDesignData;
            }
        }

        private RaceStringDesignData RaceStringDesignData
        {
            get
            {
                // The string table shares its key with the race table, so one Id must have rows in
                // both.
                if (_raceStringDesignData == null)
                {
                    RaceStringDesignData raceStringDesignData =
                        DesignTableManager.Instance.GetDesignTable<RaceStringDesignTable>().GetDesignData((int)Id);
                    if (raceStringDesignData == null)
                    {
                        // The string row is kept separately from the race row, so one can be found
                        // while the other is missing. Each fails only when its own properties are
                        // read.
                        DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find string race zh design data, id:{0}", Id));
                    }
                    _raceStringDesignData = raceStringDesignData;
                }
                return _raceStringDesignData;
            }
        }

        /// <summary>
        /// 取得，物品 id 對應牌桌 id
        /// </summary>
        public RaceTableGroupDesignData RaceTableGroupDesignData(int id)
        {
            // Unlike the cached properties, this looks up the row again on every call and
            // overwrites the field with the latest result, even when it is null.
            RaceTableGroupDesignData raceTableGroupDesignData =
                DesignTableManager.Instance.GetDesignTable<RaceTableGroupDesignTable>().GetDesignData(id);
            if (raceTableGroupDesignData == null)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find race table group design data, id:{0}", Id));
            }
            _raceTableGroupDesignData = raceTableGroupDesignData;
            return _raceTableGroupDesignData;
        }

        /// <summary>
        /// 抓取道具合成表
        /// </summary>
        public ItemCompositeDesignData ItemCompositeDesignData(int id)
        {
            // This looks up the row again on every call. The field only keeps the most recent
            // result.
            ItemCompositeDesignData raceCompositeDesignData =
                DesignTableManager.Instance.GetDesignTable<ItemCompositeDesignTable>().GetDesignData(id);
            if (raceCompositeDesignData == null)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find item conposite design data, id:{0}", Id));
            }
            _itemCompositeDesignData = raceCompositeDesignData;
            return _itemCompositeDesignData;
        }

        /// <summary>
        /// 抓取道具設定表
        /// </summary>
        public ItemDesignData ItemDesignData(int id)
        {
            // GetRewardInfo calls this for each rank it formats, so the item table is read once
            // per formatted rank.
            ItemDesignData itemDesignData =
                DesignTableManager.Instance.GetDesignTable<ItemDesignTable>().GetDesignData(id);
            if (itemDesignData == null)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find item design data, id:{0}", Id));
            }
            _itemDesignData = itemDesignData;
            return _itemDesignData;
        }

        #endregion

        /// <summary>
        /// 取得比賽倒數秒
        /// </summary>
        public uint SetTime()
        {
            // The result is one number for two phases: seconds until the start before the race,
            // and seconds until the end during it. Callers need IsStartRace to tell them apart.
            // Example with StartTime 1000 and EndTime 4600: now 900 gives 100, now 1200 gives
            // 3400, now 5000 gives 0.
            uint remainingTime = 0;//剩餘秒數

            // The adjusted clock is cast to uint so it can be compared directly with StartTime and
            // EndTime, which are stored as uint seconds.
            uint nowTime = (uint)GameTime.instance.GetAdjustTime();

            // When nowTime equals EndTime, this branch is skipped and the next one returns EndTime
            // - nowTime, which is 0. So 0 covers both the exact end second and any time after it.
            if (nowTime > EndTime)//比賽已結束
            {
                remainingTime = 0;
            }
            else if (nowTime >= StartTime)//比賽已開始
            {
                // Here nowTime is at most EndTime, because the first branch took every later time,
                // so this unsigned subtraction cannot wrap.
                remainingTime = EndTime - nowTime;
            }
            else if (nowTime < StartTime)//比賽還沒開始
            {
                // Here nowTime is below StartTime, so the difference is at least 1. This case can
                // only be told apart from the running case by calling IsStartRace.
                remainingTime = StartTime - nowTime;
            }

            // SetTime reads the clock on its own, so a separate IsStartRace call made just before
            // or after may see a different second at a boundary.
            return remainingTime;
        }

        /// <summary>
        /// 比賽開始
        /// </summary>
        public bool IsStartRace()
        {
            // Each call reads the clock again, so IsStartRace and IsEndRace called one after the
            // other can fall on either side of EndTime.
            uint nowTime = (uint)GameTime.instance.GetAdjustTime();

            // The window is half-open, [StartTime, EndTime). At exactly EndTime the race counts as
            // ended, which matches IsEndRace.
            if (nowTime >= StartTime && nowTime < EndTime)
            {
                // Example with StartTime 1000 and EndTime 4600: now 1000 gives true, now 4599
                // gives true, and now 4600 gives false.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 比賽結束
        /// </summary>
        public bool IsEndRace()
        {
            // IsStartRace and IsEndRace are never both true. Before StartTime both are false.
            uint nowTime = (uint)GameTime.instance.GetAdjustTime();

            // At exactly EndTime this returns true while SetTime returns 0, so the countdown
            // reaching 0 and the race ending happen on the same second.
            if (nowTime >= EndTime)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 比賽結束後經過秒數
        /// </summary>
        public uint EndTimeStamp
        {
            get
            {
                // This is only meaningful once IsEndRace is true. The subtraction is unsigned, so
                // it does not go negative before EndTime. Example: EndTime 4600, now 4660 gives
                // 60.
                uint nowTime = (uint)GameTime.instance.GetAdjustTime();
                // In C#'s default unchecked context, a time before EndTime wraps to a large value
                // instead of going below zero. Example: now 4590 with EndTime 4600 gives
                // 4294967286.
                return nowTime - EndTime;
            }
        }
        /// <summary>
        /// 字串規格
        /// </summary>
        public string GetRewardInfoNumber(int num)
        {
            // Ranks run from 1 to 20, and each maps to its own ranksN column. Any other number
            // returns an empty string.
            string rewardInfo = string.Empty;

            // Each case reads the RaceRewardDesignData property. The first read loads the race and
            // reward rows, and a missing race row makes this throw for ranks 1 to 20.
            switch (num)
            {
                case 1:
                    // Example: num 1 returns the text stored in ranks1. A null column is returned
                    // as null, not as an empty string.
                    rewardInfo = RaceRewardDesignData.ranks1;
                    break;
                case 2:
                    rewardInfo = RaceRewardDesignData.ranks2;
                    break;
                case 3:
                    rewardInfo = RaceRewardDesignData.ranks3;
                    break;
                case 4:
                    rewardInfo = RaceRewardDesignData.ranks4;
                    break;
                case 5:
                    rewardInfo = RaceRewardDesignData.ranks5;
                    break;
                case 6:
                    rewardInfo = RaceRewardDesignData.ranks6;
                    break;
                case 7:
                    rewardInfo = RaceRewardDesignData.ranks7;
                    break;
                case 8:
                    rewardInfo = RaceRewardDesignData.ranks8;
                    break;
                case 9:
                    rewardInfo = RaceRewardDesignData.ranks9;
                    break;
                case 10:
                    rewardInfo = RaceRewardDesignData.ranks10;
                    break;
                case 11:
                    rewardInfo = RaceRewardDesignData.ranks11;
                    break;
                case 12:
                    rewardInfo = RaceRewardDesignData.ranks12;
                    break;
                case 13:
                    rewardInfo = RaceRewardDesignData.ranks13;
                    break;
                case 14:
                    rewardInfo = RaceRewardDesignData.ranks14;
                    break;
                case 15:
                    rewardInfo = RaceRewardDesignData.ranks15;
                    break;
                case 16:
                    rewardInfo = RaceRewardDesignData.ranks16;
                    break;
                case 17:
                    rewardInfo = RaceRewardDesignData.ranks17;
                    break;
                case 18:
                    rewardInfo = RaceRewardDesignData.ranks18;
                    break;
                case 19:
                    rewardInfo = RaceRewardDesignData.ranks19;
                    break;
                case 20:
                    rewardInfo = RaceRewardDesignData.ranks20;
                    break;
                default:
                    break;
            }
            // Only the default case leaves the empty string in place. Every valid rank returns its
            // column as stored.
            return rewardInfo;
        }
        /// <summary>
        /// 組合 百分比 , 物品 ,數量
        /// </summary>
        public string GetRewardInfo(int num)
        {
            // Branch order matters. A nonzero jackpot percent uses the combined text only when the
            // item amount is nonzero, and the jackpot-only text otherwise. When the percent is zero
            // the item-only text prints, and with a zero amount it shows "X 0" with the item name.
            string rewardInfo = string.Empty;

            // The property RaceRewardDesignData is read several times per case. After the first
            // successful lookup it returns the kept row, so the extra reads do no table work.
            switch (num)
            {
                case 1:
                    // Example: jackpot_percent1 = 5, an item named N and item_amount1 = 2 give "5%
                    // 彩金 + N X 2". With the percent at 0 and amount 2, the result is "N X 2".
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent1) && isHaveItem(RaceRewardDesignData.item_amount1))
                    {
                        // Only this branch and the last one read the item table. A missing item
                        // row for item_id1 throws here, before any text is built.
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent1, ItemDesignData(RaceRewardDesignData.item_id1).item_name, RaceRewardDesignData.item_amount1);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent1))
                    {
                        // This branch ignores item_id1 and item_amount1 and never reads the item
                        // table, so a jackpot-only rank needs no valid item row.
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent1);
                    }
                    else
                    {
                        // This branch runs whenever the percent is 0, even if the amount is also
                        // 0. item_id1 must therefore still name an existing item row, or
                        // .item_name throws.
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id1).item_name, RaceRewardDesignData.item_amount1);
                    }
                    break;
                case 2:
                    // Cases 2 to 20 repeat case 1, using the columns whose number matches the
                    // rank.
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent2) && isHaveItem(RaceRewardDesignData.item_amount2))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent2, ItemDesignData(RaceRewardDesignData.item_id2).item_name, RaceRewardDesignData.item_amount2);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent2))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent2);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id2).item_name, RaceRewardDesignData.item_amount2);
                    }
                    break;
                case 3:
                     // Rank 3 reads jackpot_percent3, item_id3 and item_amount3, and follows the
                     // same branch order as rank 1.
                     if (isHaveExtra(RaceRewardDesignData.jackpot_percent3) && isHaveItem(RaceRewardDesignData.item_amount3))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent3, ItemDesignData(RaceRewardDesignData.item_id3).item_name, RaceRewardDesignData.item_amount3);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent3))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent3);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id3).item_name, RaceRewardDesignData.item_amount3);
                    }
                    break;
                case 4:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent4) && isHaveItem(RaceRewardDesignData.item_amount4))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent4, ItemDesignData(RaceRewardDesignData.item_id4).item_name, RaceRewardDesignData.item_amount4);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent4))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent4);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id4).item_name, RaceRewardDesignData.item_amount4);
                    }
                    break;
                case 5:
                    // Example for rank 5: jackpot_percent5 = 3 and item_amount5 = 0 take the
                    // middle branch and give "3% 彩金", without reading item_id5.
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent5) && isHaveItem(RaceRewardDesignData.item_amount5))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent5, ItemDesignData(RaceRewardDesignData.item_id5).item_name, RaceRewardDesignData.item_amount5);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent5))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent5);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id5).item_name, RaceRewardDesignData.item_amount5);
                    }
                    break;
                case 6:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent6) && isHaveItem(RaceRewardDesignData.item_amount6))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent6, ItemDesignData(RaceRewardDesignData.item_id6).item_name, RaceRewardDesignData.item_amount6);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent6))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent6);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id6).item_name, RaceRewardDesignData.item_amount6);
                    }
                    break;
                case 7:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent7) && isHaveItem(RaceRewardDesignData.item_amount7))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent7, ItemDesignData(RaceRewardDesignData.item_id7).item_name, RaceRewardDesignData.item_amount7);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent7))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent7);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id7).item_name, RaceRewardDesignData.item_amount7);
                    }
                    break;
                // Example for rank 8: jackpot_percent8 = 0 and item_amount8 = 4 with an item named
                // M give "M X 4".
                case 8:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent8) && isHaveItem(RaceRewardDesignData.item_amount8))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent8, ItemDesignData(RaceRewardDesignData.item_id8).item_name, RaceRewardDesignData.item_amount8);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent8))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent8);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id8).item_name, RaceRewardDesignData.item_amount8);
                    }
                    break;
                case 9:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent9) && isHaveItem(RaceRewardDesignData.item_amount9))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent9, ItemDesignData(RaceRewardDesignData.item_id9).item_name, RaceRewardDesignData.item_amount9);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent9))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent9);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id9).item_name, RaceRewardDesignData.item_amount9);
                    }
                    break;
                case 10:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent10) && isHaveItem(RaceRewardDesignData.item_amount10))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent10, ItemDesignData(RaceRewardDesignData.item_id10).item_name, RaceRewardDesignData.item_amount10);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent10))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent10);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id10).item_name, RaceRewardDesignData.item_amount10);
                    }
                    break;
                case 11:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent11) && isHaveItem(RaceRewardDesignData.item_amount11))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent11, ItemDesignData(RaceRewardDesignData.item_id11).item_name, RaceRewardDesignData.item_amount11);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent11))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent11);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id11).item_name, RaceRewardDesignData.item_amount11);
                    }
                    break;
                case 12:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent12) && isHaveItem(RaceRewardDesignData.item_amount12))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent12, ItemDesignData(RaceRewardDesignData.item_id12).item_name, RaceRewardDesignData.item_amount12);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent12))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent12);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id12).item_name, RaceRewardDesignData.item_amount12);
                    }
                    break;
                case 13:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent13) && isHaveItem(RaceRewardDesignData.item_amount13))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent13, ItemDesignData(RaceRewardDesignData.item_id13).item_name, RaceRewardDesignData.item_amount13);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent13))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent13);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id13).item_name, RaceRewardDesignData.item_amount13);
                    }
                    break;
                case 14:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent14) && isHaveItem(RaceRewardDesignData.item_amount14))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent14, ItemDesignData(RaceRewardDesignData.item_id14).item_name, RaceRewardDesignData.item_amount14);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent14))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent14);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id14).item_name, RaceRewardDesignData.item_amount14);
                    }
                    break;
                case 15:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent15) && isHaveItem(RaceRewardDesignData.item_amount15))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent15, ItemDesignData(RaceRewardDesignData.item_id15).item_name, RaceRewardDesignData.item_amount15);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent15))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent15);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id15).item_name, RaceRewardDesignData.item_amount15);
                    }
                    break;
                case 16:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent16) && isHaveItem(RaceRewardDesignData.item_amount16))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent16, ItemDesignData(RaceRewardDesignData.item_id16).item_name, RaceRewardDesignData.item_amount16);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent16))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent16);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id16).item_name, RaceRewardDesignData.item_amount16);
                    }
                    break;
                case 17:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent17) && isHaveItem(RaceRewardDesignData.item_amount17))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent17, ItemDesignData(RaceRewardDesignData.item_id17).item_name, RaceRewardDesignData.item_amount17);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent17))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent17);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id17).item_name, RaceRewardDesignData.item_amount17);
                    }
                    break;
                case 18:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent18) && isHaveItem(RaceRewardDesignData.item_amount18))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent18, ItemDesignData(RaceRewardDesignData.item_id18).item_name, RaceRewardDesignData.item_amount18);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent18))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent18);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id18).item_name, RaceRewardDesignData.item_amount18);
                    }
                    break;
                case 19:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent19) && isHaveItem(RaceRewardDesignData.item_amount19))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent19, ItemDesignData(RaceRewardDesignData.item_id19).item_name, RaceRewardDesignData.item_amount19);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent19))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent19);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id19).item_name, RaceRewardDesignData.item_amount19);
                    }
                    break;
                // Rank 20 is the last rank with columns. GetRewardInfoNumber covers the same
                // range, 1 to 20.
                case 20:
                    if (isHaveExtra(RaceRewardDesignData.jackpot_percent20) && isHaveItem(RaceRewardDesignData.item_amount20))
                    {
                        rewardInfo = RewardInfoWithExtra(RaceRewardDesignData.jackpot_percent20, ItemDesignData(RaceRewardDesignData.item_id20).item_name, RaceRewardDesignData.item_amount20);
                    }
                    else if (isHaveExtra(RaceRewardDesignData.jackpot_percent20))
                    {
                        rewardInfo = RewardInfoWithoutItem(RaceRewardDesignData.jackpot_percent20);
                    }
                    else
                    {
                        rewardInfo = RewardInfoWithoutExtra(ItemDesignData(RaceRewardDesignData.item_id20).item_name, RaceRewardDesignData.item_amount20);
                    }
                    break;
                // Ranks outside 1 to 20 return an empty string without touching the reward row.
                default:
                    break;
            }
            // Out-of-range ranks, such as 0 or 21, return the empty string and do not load the
            // reward or item rows.
            return rewardInfo;
        }

        /// <summary>
        /// 是否有彩金
        /// </summary>
        private bool isHaveExtra(int parcent)
        {
            // Zero is the only value treated as "no jackpot". A negative percent still counts as
            // present and is printed as-is.
            if (parcent == 0)
            {
                // Example: a jackpot_percentN of 0 sends GetRewardInfo to the item-only text,
                // whatever the amount is.
                return false;
            }
            // Any nonzero percent, even a negative one, counts as a jackpot and leads to a text
            // that shows the percent.
            return true;
        }

        /// <summary>
        /// 是否有道具
        /// </summary>
        private bool isHaveItem(int itemId)
        {
            // The only caller passes item_amountN here, so the test is whether the amount is zero.
            if (itemId == 0)
            {
                // An amount of 0 is the only value that drops the item from the combined text.
                // Negative amounts still count as having an item.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 彩金 + 道具
        /// </summary>
        private string RewardInfoWithExtra(int parcent, string itemName, int amount)
        {
            // The placeholders are the percent, the item name and the amount. A null item name
            // formats as empty text.
            string rewardInfo = "{0}% 彩金 + {1} X {2}";
            // Example: percent 10, item name "N" and amount 3 give "10% 彩金 + N X 3".
            return string.Format(rewardInfo, parcent, itemName, amount);
        }

        /// <summary>
        /// 無彩金
        /// </summary>
        private string RewardInfoWithoutExtra(string itemName, int amount)
        {
            string rewardInfo = "{0} X {1}";
            // Example: item name "N" and amount 0 give "N X 0", the text shown for a rank with no
            // jackpot and no amount. A null name gives " X 0".
            return string.Format(rewardInfo, itemName, amount);
        }

        /// <summary>
        /// 無道具
        /// </summary>
        private string RewardInfoWithoutItem(int parcent)
        {
            string rewardInfo = "{0}% 彩金";
            // Example: percent 5 gives "5% 彩金", and percent -5 gives "-5% 彩金", because isHaveExtra
            // accepts any nonzero value.
            return string.Format(rewardInfo, parcent);
        }
        /// <summary>
        /// 比賽使用的牌組
        /// </summary>
        public int GetRaceTableId()
        {
            // 0 is returned when no group row matches, and also when any row before the match is
            // missing. Callers cannot tell those cases apart.
            int tableId = 0;
            // The table is scanned in GetAllID order. Only the first row whose group_id equals
            // this race's race_table_group_id is used, so any later rows for the same group are
            // ignored.
            int[] groupIds = DesignTableManager.Instance.GetDesignTable<RaceTableGroupDesignTable>().GetAllID();
            // GetAllID is called once, but each pass calls GetDesignTable again before fetching
            // the row for that id.
            for (int i = 0; i < groupIds.Length; i++)
            {
                // The row is fetched by the id from GetAllID. Its group_id, not its row id, is
                // what gets compared with the race's group.
                RaceTableGroupDesignData designData =
                    DesignTableManager.Instance.GetDesignTable<RaceTableGroupDesignTable>().GetDesignData(groupIds[i]);
                if (designData == null)
                {
                    DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find race table group design data, id:{0}", groupIds[i]));
                    // The loop stops at the first missing row instead of skipping it, so a match
                    // further on is never reached.
                    return tableId;
                }
                // DesignData is read on each pass. If the race row is missing, this line
                // dereferences null.
                if (designData.group_id != DesignData.race_table_group_id)
                {
                    // Rows for other groups are skipped. A race whose group has no row runs
                    // through the whole list and returns 0.
                    continue;
                }
                // Example: ids [1, 2, 3] with group_ids 7, 9, 9, and race_table_group_id 9, return
                // row 2's table_id; row 3 is never read.
                tableId = designData.table_id;
                break;
            }
            // A returned 0 can mean no match, a missing row, or a matching row whose table_id is
            // 0.
            return tableId;
        }
    }
}
