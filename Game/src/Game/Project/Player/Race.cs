/*
 * Keeps per-race player values (rank, previous rank, jackpot, score and a rank-sorted leaderboard)
 * keyed by race id, and works out from the race design table which mahjong and which celebrity
 * race should be offered now. GetRaceData() drives the selection. GetRaceDataDict first rebuilds
 * per-type lists of active races, with start and end timestamps computed from each row's time
 * fields. MahjongData and CelebrityData then each pick the earliest race not yet past its end,
 * record the latest ended race id, and write both races into the shared race dictionary. The
 * per-race getters index their dictionaries directly, so each needs its matching setter to have
 * run for that id.
 */
using Game.Core.Event;
using System;
using System.Linq;
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Form;
using Game.Form.Table;
using Game.Core.Util;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Project.Comparer;

namespace Game.Project.Player
{
	/// <summary>
	/// 比賽資訊
	/// </summary>
    public sealed class Race
	{
		//key type, value raceData(轉看板定義名稱)
		private Dictionary<uint,List<RaceData>> _raceTypeDic = new Dictionary<uint,List<RaceData>>();

        /// <summary>
        /// Keyed by race id. SetRaceData replaces it wholesale, and MahjongData and CelebrityData
        /// also write into it, so GetRaceData(uint) can return entries that never came from the
        /// server.
        /// </summary>
        private Dictionary<uint, RaceData> _raceDict = new Dictionary<uint, RaceData>();

		private Dictionary<uint, List<LeaderboardRowData>> _leaderboardDict = new Dictionary<uint, List<LeaderboardRowData>>(); // 比賽的排行榜內容

		/// <summary>
		/// 玩家target排名
		/// </summary>
		private Dictionary<uint,uint> _rankDict = new Dictionary<uint, uint>();
		
		/// <summary>
		/// 上一次target排名
		/// </summary>
		private Dictionary<uint,uint> _prevRankDict = new Dictionary<uint, uint>();

		
		/// <summary>
		/// 獎池數值
		/// </summary>
		private Dictionary<uint,uint> _jackpotDict = new Dictionary<uint, uint>();

		/// <summary>
		/// 分數
		/// </summary>
		private Dictionary<uint,uint> _scoreDict = new Dictionary<uint, uint>();

        /// <summary>
        /// Matches the table's time_type. AssignTime repeats daily or weekly from an HHmm start
        /// plus a number of seconds. AssignDayAndTime uses two fixed yyyyMMddHHmm stamps. Any other
        /// value leaves both times at 0 in GetTimerList.
        /// </summary>
        public enum RaceTimeType
        {
            None = 0,
            AssignTime = 1,
            AssignDayAndTime = 2,
        }

        public EventDispatcher<RaceEvent> Event { get; private set; }

        /// <summary>
        /// Value of time_param for AssignTime races: 0 repeats every day, while 1 to 7 name one
        /// weekday and are passed to GameTime's NumberToDayOfWeek, which owns the weekday mapping.
        /// </summary>
        public enum RaceTimeParam
        {
            Everyday = 0,
            Monday = 1,
            Tuesday = 2,
            Wednesday = 3,
            Thursday = 4,
            Friday = 5,
            Saturday = 6,
            Sunday = 7,
        }

        /// <summary>
        /// Compared with the table's type column and used, cast to uint, as the keys of
        /// _raceTypeDic; rows of any other type are dropped when the lists are built.
        /// </summary>
        public enum RaceType
        {
            mahjong = 1,
            celebrity = 2,
        }

        public Race()
        {
            Event = new EventDispatcher<RaceEvent>();
        }
		
		/// <summary>
		/// set raceData from server
		/// </summary>
        public void SetRaceData(Dictionary<uint, RaceData> dict)
        {
            // Keeps the caller's dictionary itself, so later writes from MahjongData and
            // CelebrityData land in that same object.
            _raceDict = dict;
        }

        public RaceData GetRaceData(uint raceId)
        {
            // Returns null for an unknown id instead of throwing, unlike the per-race getters
            // below.
            if (_raceDict.ContainsKey(raceId) == false)
            {
                return null;
            }

            return _raceDict[raceId];
        }
		
		public uint RaceId {get; set;} // 唯一id, 開始時記錄下來. 送後端時使用。
		public uint PreMahjongRaceId {get; set;} //目前麻雀上一次的喜熱chip
        public uint PreCelebrityRaceId { get; set; } //目前名人上一次的喜熱chip

		/// <summary>
		/// 設定target排名
		/// </summary>
		public void SetRank(uint raceId,uint value)
		{
			// Indexer assignment adds or overwrites, so repeated calls for one id keep only the
			// latest value; SetPrevRank, SetJackpot and SetScore behave the same way.
			_rankDict[raceId] = value;
		}
		
		/// <summary>
		/// 設定上一次target排名
		/// </summary>
        public void SetPrevRank(uint raceId, uint value)
		{
			_prevRankDict[raceId] = value;
		}
		
		/// <summary>
		/// 設定獎池數值
		/// </summary>
        public void SetJackpot(uint raceId,uint value)
		{
			_jackpotDict[raceId] = value;
		}


		/// <summary>
		/// 設定分數
		/// </summary>
        public void SetScore(uint raceId, uint value)
		{
			_scoreDict[raceId] = value;
		}
		/// <summary>
		/// 設定比賽一覽表資料
		/// </summary>
        public void SetLeaderBoardData(uint raceId, List<LeaderboardRowData> list)
		{
			// GetSortedList sorts the given list in place and stores that same instance, so the
			// caller's list is reordered too, and later changes to it show up here.
			_leaderboardDict[raceId] = GetSortedList(list);
		}

		/// <summary>
		/// 取得排序過的list
		/// </summary>
		private List<LeaderboardRowData> GetSortedList(List<LeaderboardRowData> list)
		{
			//比賽名次ASC排序
			LeaderboardRowDataComparer.ComparerStruct[] compareStructList = new LeaderboardRowDataComparer.ComparerStruct[] 
			{
				new LeaderboardRowDataComparer.ComparerStruct(LeaderboardRowDataSortFunc.Rank, OrderType.ASC),
			};
			var comparer = new LeaderboardRowDataComparer(compareStructList);
			// List.Sort is not stable, so rows that tie on rank may come out in any order.
			list.Sort(comparer);

            return list;
		}

		public List<RaceData> GetRaceData()
		{
            // Called for its side effect of rebuilding _raceTypeDic from the design table, which
            // MahjongData and CelebrityData index without a key check.
            GetRaceDataDict();
            List<RaceData> raceDataList = new List<RaceData>();
            raceDataList.Add(MahjongData());
            raceDataList.Add(CelebrityData());
            // Each picker returns null when its type has nothing left to open, so the result holds
            // zero, one or two races.
            raceDataList.RemoveAll(r => r == null);
            raceDataList = GetRaceDataSortedList(raceDataList);
            return raceDataList;
		}

        private List<RaceData> GetRaceDataSortedList(List<RaceData> list)
        {
            // Orders by the IsStartRace key descending and breaks ties by race type descending.
            RaceDataComparer.ComparerStruct[] compareStructList = new RaceDataComparer.ComparerStruct[] 
			{
				new RaceDataComparer.ComparerStruct(RaceDataSortFunc.IsStartRace, OrderType.DESC),
                new RaceDataComparer.ComparerStruct(RaceDataSortFunc.RaceType, OrderType.DESC),
			};
            var comparer = new RaceDataComparer(compareStructList);
            list.Sort(comparer);
            return list;
        }

		/// <summary>
		/// 取得玩家target 獎池數值
		/// </summary>
        public uint GetJackpot(uint raceId)
		{
			// A plain dictionary indexer, so it throws KeyNotFoundException if SetJackpot was
			// never called for this id; the other getters below fail the same way for their own
			// setters.
			return _jackpotDict[raceId];
		}
		
		/// <summary>
		/// 取得玩家target 排名
		/// </summary>
        public uint GetRank(uint raceId)
		{
			return _rankDict[raceId];
		}
		
		/// <summary>
		/// 取得玩家target 上次排名
		/// </summary>
        public uint GetPreRank(uint raceId)
		{
			return _prevRankDict[raceId];
		}

		/// <summary>
		/// 取得玩家 分數
		/// </summary>
        public uint GetScore(uint raceId)
		{
			return _scoreDict[raceId];
		}

		/// <summary>
		/// 取得排行榜資料
		/// </summary>
        public List<LeaderboardRowData> GetLeaderboardList(uint raceId)
		{
			return _leaderboardDict[raceId];
		}
		
		/// <summary>
		/// 比賽是否開跑中
		/// </summary>
        public bool IsRaceStart
        {
            get
            {
                // Each read of this property reruns the whole selection, so it re-reads the design
                // table and rewrites _raceDict, PreMahjongRaceId and PreCelebrityRaceId.
                List<RaceData> dataList = GetRaceData();
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (dataList[i].IsStartRace())
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        


		#region 找出時間應開啟的喜熱比賽資訊

        public Dictionary<uint, List<RaceData>> GetRaceDataDict()
        {

            List<RaceData> mahjonglist = new List<RaceData>(); //麻雀喜熱比賽
            List<RaceData> celebritylist = new List<RaceData>(); //名人喜熱比賽
			RaceData data = null;
            // Both lists are rebuilt from scratch on every call, so times shifted by ResetTime on
            // an earlier call are not carried over.
            int[] ids = SingletonBase<DesignTableManager>.Instance.GetDesignTable<RaceDesignTable>().GetAllID();
			for(int i =0 ; i<ids.Length; i++)
			{
				int raceId = ids[i];
				var race = SingletonBase<DesignTableManager>.Instance.GetDesignTable<RaceDesignTable>().GetDesignData(raceId);

                if (race == null)
                {
                    DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find race design data, id:{0}", raceId));
                    continue;
                }

                // Rows with is_active 0 reach neither list, so they can neither open nor count as
                // the previous race.
                if (race.is_active == 0)
                {
                    continue;
                }

                // Always returns two entries, with the start at index 0 and the end at index 1, so
                // the indexing below stays in range.
                List<uint> time = GetTimerList(race.time_type, race.time_param, race.start_time, race.end_time);

                data = new RaceData((uint)race.id, 0, time[0], time[1]);

                if (race.type == (int)RaceType.mahjong)
                {
                    mahjonglist.Add(data);
                }
                else if (race.type == (int)RaceType.celebrity)
                {
                    celebritylist.Add(data);
                }
			}

            // After these two blocks both type keys exist, even with empty lists, which
            // MahjongData and CelebrityData rely on.
            if (_raceTypeDic.ContainsKey((uint)RaceType.mahjong))
            {
                _raceTypeDic[(uint)RaceType.mahjong] = mahjonglist;
            }
            else
            {
                _raceTypeDic.Add((uint)RaceType.mahjong, mahjonglist);
            }
            if (_raceTypeDic.ContainsKey((uint)RaceType.celebrity))
            {
                _raceTypeDic[(uint)RaceType.celebrity] = celebritylist;
            }
            else
            {
                _raceTypeDic.Add((uint)RaceType.celebrity, celebritylist);
            }
            return _raceTypeDic;
        }
        #region target mahjong

        public RaceData MahjongData()
		{
            // Throws KeyNotFoundException if GetRaceDataDict has never run, because the mahjong
            // key only exists after that call.
            var list = _raceTypeDic[(uint)RaceType.mahjong];

            List<RaceData> canOpenRace = new List<RaceData>();
            List<RaceData> endRaceList = new List<RaceData>();
            //1.先查詢有沒有已開啟結束的比賽
            for (int i = 0; i < list.Count; i++)
            {
                RaceData data = list[i];
                // The first pass only collects ended races to find the latest one; it changes no
                // times.
                if (data.IsEndRace())
                {
                    endRaceList.Add(data);
                }
            }
            //2.沒有 結束可開啟的
            if (endRaceList.Count == 0)
            {
                PreMahjongRaceId = 0;
            }
            else//3.取出結束時間最近的資料來判斷是否結束
            {
                // Ascending by seconds since the end, so index 0 is the latest end time among the
                // ended races.
                endRaceList = GetRaceDataSortedByEndTimeStamp(endRaceList);
                PreMahjongRaceId = endRaceList[0].Id;

                //unshow強制開起比賽,若該比賽於結束時間,不需再強制開,使用該場比賽的結束,顯得排行榜 ConfirmPopPanelController
                if (_raceDict.ContainsKey(endRaceList[0].Id))
                {
                    _raceDict[endRaceList[0].Id] = endRaceList[0];
                }
                else
                {
                    _raceDict.Add(endRaceList[0].Id, endRaceList[0]);
                }
            }

            // The second pass moves each ended race forward one period with ResetTime, then skips
            // any race whose end is still behind the adjusted clock. For example, a daily
            // 20:00–21:00 race that IsEndRace reports as ended is shifted to tomorrow's
            // 20:00–21:00 and stays a candidate. A fixed-date race keeps its past end and is
            // dropped.
            for (int i = 0; i < list.Count; i++)
            {
                RaceData data = list[i];

                if (data.IsEndRace())
                {
                    ResetTime(data);
                }

                // Only a strictly later time excludes a race, so a race whose end equals the
                // current time is still a candidate.
                if (GameTime.instance.GetAdjustTime() > data.EndTime)
                {
                    continue;
                }
                else
                {
                    canOpenRace.Add(data);
                }
            }

            //依開始時間 ASC排序
            canOpenRace = GetRaceDataSortedByStartTimeStamp(canOpenRace);

            // Returns null when no race of this type is active and
            // unfinished, for example when the table has no active mahjong rows.
            if (canOpenRace.Count == 0)
                return null;
            // After the ascending start-time sort, index 0 is the candidate with the earliest
            // start, which can be one already running or the next one to come.
            RaceData openRace = canOpenRace[0];
            //unshow強制開起比賽
            if (_raceDict.ContainsKey(openRace.Id))
            {
                _raceDict[openRace.Id] = openRace;
            }
            else
            {
                _raceDict.Add(openRace.Id, openRace);
            }

            return openRace;
		}

 		#endregion
		
		#region target celebrity

        public RaceData CelebrityData()
		{
			// Runs the same steps as MahjongData on the celebrity list, writing PreCelebrityRaceId
			// instead; it also throws if GetRaceDataDict has not run first.
			var list = _raceTypeDic[(uint)RaceType.celebrity];
			
            List<RaceData> canOpenRace = new List<RaceData>();
            List<RaceData> endRaceList = new List<RaceData>();
            
            //1.先查詢有沒有已開啟結束的比賽
			for(int i=0;i<list.Count;i++)
			{
				RaceData data = list[i];
                if (data.IsEndRace())
				{
                    endRaceList.Add(data);
				}
				
			}
            //2.沒有 結束可開啟的
            if (endRaceList.Count == 0)
            {
                PreCelebrityRaceId = 0;
            }
            else//3.取出結束時間最近的資料來判斷是否結束
            {
                endRaceList = GetRaceDataSortedByEndTimeStamp(endRaceList);
                PreCelebrityRaceId = endRaceList[0].Id;

                //unshow強制開起比賽(已有顯示則保持)
                if (_raceDict.ContainsKey(endRaceList[0].Id))
                {
                    _raceDict[endRaceList[0].Id] = endRaceList[0];
                }
                else
                {
                    _raceDict.Add(endRaceList[0].Id, endRaceList[0]);
                }
            }

            for (int i = 0; i < list.Count; i++)
            {
                RaceData data = list[i];

                if (data.IsEndRace())
                {
                    ResetTime(data);
                }

                if (GameTime.instance.GetAdjustTime() > data.EndTime)
                {
                    continue;
                }
                else
                {
                    canOpenRace.Add(data);
                }
            }
			
			//依開始時間 ASC排序
			canOpenRace = GetRaceDataSortedByStartTimeStamp(canOpenRace);
			
			// Returns null when the celebrity list has no race left after the filter above.
			if (canOpenRace.Count == 0)
				return null;
			RaceData openRace = canOpenRace[0];
			//unshow強制開起比賽
			if(_raceDict.ContainsKey(openRace.Id))
			{
				_raceDict[openRace.Id] = openRace;
			}
			else
			{
				_raceDict.Add(openRace.Id,openRace); 
			}

			return openRace;
		}
		#endregion

        private void ResetTime(RaceData data)
        {
            // One day is 86400 seconds; weekly races shift by seven times this.
            int day = 24 * 60 * 60;

            // Fixed-date races have no next occurrence, so their times stay as they are and the
            // caller's end check drops them.
            if (data.RaceTimeType == (uint)RaceTimeType.AssignDayAndTime)
                return;

            if (data.RaceTimeType == (uint)RaceTimeType.AssignTime)
            {
                switch ((uint)data.RaceTimeParam)
                {
                    case (uint)RaceTimeParam.Everyday:
                        // Shifts both ends by exactly one period, and only once per call, so a
                        // race that is still behind the clock after the shift is filtered out by
                        // the caller.
                        data.StartTime += System.Convert.ToUInt32(day);
                        data.EndTime += System.Convert.ToUInt32(day);
                        break;
                    case (uint)RaceTimeParam.Monday:
                    case (uint)RaceTimeParam.Tuesday:
                    case (uint)RaceTimeParam.Wednesday:
                    case (uint)RaceTimeParam.Thursday:
                    case (uint)RaceTimeParam.Friday:
                    case (uint)RaceTimeParam.Saturday:
                    case (uint)RaceTimeParam.Sunday:
                        data.StartTime += System.Convert.ToUInt32(7 * day);
                        data.EndTime += System.Convert.ToUInt32(7 * day);
                        break;
                }
            }
        }

        /// <summary>
        /// 依RaceData的開始時間ASC排序
		/// </summary>
        private List<RaceData> GetRaceDataSortedByStartTimeStamp(List<RaceData> list)
        {
            RaceDataComparer.ComparerStruct[] compareStructList = new RaceDataComparer.ComparerStruct[] 
			{
				new RaceDataComparer.ComparerStruct(RaceDataSortFunc.StartTimeStamp, OrderType.ASC),
			};
            var comparer = new RaceDataComparer(compareStructList);
            list.Sort(comparer);

            return list;
        }

        private List<RaceData> GetRaceDataSortedByEndTimeStamp(List<RaceData> list)
        {
            RaceDataComparer.ComparerStruct[] compareStructList = new RaceDataComparer.ComparerStruct[] 
			{
				new RaceDataComparer.ComparerStruct(RaceDataSortFunc.EndTimeStamp, OrderType.ASC),
			};
            var comparer = new RaceDataComparer(compareStructList);
            list.Sort(comparer);

            return list;
        }
		#endregion
		
		#region 依時間類型的combine開始時間秒數與結束時間秒數
		/// <summary>
		/// Returns two timestamps in seconds for a table row. Both are 0 when the type or param is
		/// not recognised. The conversion to uint throws OverflowException if a computed value is
		/// negative.
		/// </summary>
		private List<uint> GetTimerList(int timeType, int timeParam, string startTime, string endTime)
        {
            List<uint> list = new List<uint>();
            int start = 0;
            int end = 0;
            if (timeType == (int)RaceTimeType.AssignTime)
            {
                switch (timeParam)
                {
                    //每天
                    case (int)RaceTimeParam.Everyday:
                        start = GetEveryDayTime(startTime);
                        // For repeating races, endTime is an integer number of seconds added to
                        // the start. For example, startTime "2030" with endTime "3600" gives 20:30
                        // to 21:30 on the computed day.
                        end = start + System.Convert.ToInt32(endTime);
                        break;
                    //每週特定時間
                    case (int)RaceTimeParam.Monday:
                    case (int)RaceTimeParam.Tuesday:
                    case (int)RaceTimeParam.Wednesday:
                    case (int)RaceTimeParam.Thursday:
                    case (int)RaceTimeParam.Friday:
                    case (int)RaceTimeParam.Saturday:
                    case (int)RaceTimeParam.Sunday:
                        start = GetEveryWeekTime(timeParam, startTime);
                        end = start + System.Convert.ToInt32(endTime);
                        break;
                }
            }
            //特定日與時間
            else if (timeType == (int)RaceTimeType.AssignDayAndTime)
            {
                // For fixed-date races, both strings are full stamps converted separately, so the
                // end can fall on a different day from the start.
                start = GetSpecifiedTime(startTime);
                end = GetSpecifiedTime(endTime);
            }
            list.Add(System.Convert.ToUInt32(start));
            list.Add(System.Convert.ToUInt32(end)); return list;
        }
		
		#region Time
		private int GetEveryWeekTime(int timeParam,string timer)
		{
			//1. 把timer的時間取出來
			string hour = timer.Substring(0,2);
			// Only the first four characters are read, as HHmm; a shorter string makes Substring
			// throw, and non-digits make Convert throw.
			string minute = timer.Substring(2,2);
			
			int day = 24 * 60 * 60; //86400
			int zone = 8 * 60 * 60; //28800
			
			
			//2. 取得今天伺服器timeStamp
			int todayTime = GameTime.instance.GetTodayTime();
            // Takes 28800 seconds off the GetTodayTime value before adding the hour and minute
            // offsets; GetEveryDayTime applies the same offset.
            int todayZero = todayTime - zone;
			int compareTime =todayZero + Convert.ToInt16(hour) * 60 * 60 +
				Convert.ToInt16(minute) * 60; 
			
			//3. 取得今天伺服器DateTime.DayOfWeek先取系統is + Utc
			DateTime now = GameTime.instance.UnixTimeStampToDateTime(todayTime);
			var dayOfWeek = GameTime.instance.NumberToDayOfWeek(timeParam);
			if(now.DayOfWeek == dayOfWeek)
			{
				return compareTime;
			}
			
			// DayOfWeek runs from Sunday as 0 to Saturday as 6, so the difference ranges from -6
			// to 6 and the start can fall earlier in the current week. For example, today
			// Wednesday (3) with a Monday (1) target gives -2, placing the start two days back.
			int func = (int)dayOfWeek - (int)now.DayOfWeek;
			
			int distance = func * day;
            return compareTime + distance;
		}
		
		private int GetEveryDayTime(string timer)
		{
			//1. 把timer的時間取出來
			string hour = timer.Substring(0,2);
			string minute = timer.Substring(2,2);
			int zone = 8 * 60 * 60; //28800
			
			//2. 取得今天伺服器timeStamp
			int todayTime = GameTime.instance.GetTodayTime();
			// Uses the same HHmm parsing and offset as GetEveryWeekTime but no weekday shift, so a
			// daily start is always anchored to today's value.
			int compareTime = todayTime - zone + Convert.ToInt16(hour) * 60 * 60 +
				Convert.ToInt16(minute) * 60; 
			return compareTime;
		}
		
		//年月日時分轉timeStamp
		private int GetSpecifiedTime(string timer)
		{
			//0. 把timer的時間取出來
			int year = Convert.ToInt16(timer.Substring(0,4));
			// The string must hold at least twelve digits in yyyyMMddHHmm order; seconds are
			// always 0.
			int month = Convert.ToInt16(timer.Substring(4,2));
			int day = Convert.ToInt16(timer.Substring(6,2));
			int hour = Convert.ToInt16(timer.Substring(8,2));
			int minute = Convert.ToInt16(timer.Substring(10,2));
			
			// The DateTime has Kind Unspecified, so how it maps to a timestamp is decided by
			// GetDateTime2TimeStamp.
			DateTime dt = new DateTime(year,month,day,hour,minute,0);
			// Convert.ToInt32 throws OverflowException if the returned stamp does not fit in an
			// int.
			return Convert.ToInt32(GameTime.instance.GetDateTime2TimeStamp(dt));
		}
		#endregion
		#endregion
    }
}
