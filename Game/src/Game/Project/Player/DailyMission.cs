/*
 * Keeps the player's daily missions keyed by mission id, updates their progress, sorts them for
 * display, and asks the server for a fresh list once the adjusted time passes ResetTime. A
 * progress update raises event code 2 whenever the updated mission is finished but not yet
 * claimed.
 */
using System.Collections.Generic;
using Game.Form.Row;
using Game.Form.Table;
using Game.Core.Common;
using Game.Core.Event;
using Game.RpcImplement;
using Game.Common;
using Game.Project.Definition;
using Game.Project.Data;
using Game.Project.Comparer;

namespace Game.Project.Player
{
	/// <summary>
	/// 玩家每日任務類別
	/// </summary>
	public sealed class DailyMission
	{
		private Dictionary<uint, DailyMissionData> _dict;

		public DailyMission()
		{
			Event = new EventDispatcher<DailyMissionEvent>();
			_dict = new Dictionary<uint, DailyMissionData>();
		}

		public EventDispatcher<DailyMissionEvent> Event { get; private set; }

		/// <summary>
		/// 玩家任務重置時間
		/// </summary>
		public uint ResetTime { get; set; }

		public void SetData(Dictionary<uint, DailyMissionData> dict)
		{
			_dict = dict;
		}

		/// <summary>
		/// Replaces only ids already present; unknown ids are ignored, so new missions arrive only
		/// through the whole-dictionary overload.
		/// </summary>
		public void SetData(uint missionId, DailyMissionData data)
		{
			if (_dict.ContainsKey(missionId))
			{
				_dict[missionId] = data;
			}
		}
		//在list存資料之後用排序的方式排列
		public List<DailyMissionData> GetSortedList()
		{
			List<DailyMissionData> list = new List<DailyMissionData>();
			list.AddRange(_dict.Values);
			// Keys handed to DailyMissionDataComparer: finished-and-claimed ascending,
			// finished-but-unclaimed descending, then group id ascending.
			DailyMissionDataComparer.ComparerStruct[] arr =
			{ 
				new DailyMissionDataComparer.ComparerStruct(DailyMissionDataSortFunc.IsFinishAndIsGot, OrderType.ASC),
				new DailyMissionDataComparer.ComparerStruct(DailyMissionDataSortFunc.IsFinishAndNotGot, OrderType.DESC),
				new DailyMissionDataComparer.ComparerStruct(DailyMissionDataSortFunc.GroupId, OrderType.ASC),
			};
			DailyMissionDataComparer comp = new DailyMissionDataComparer(arr);
			list.Sort(comp);
			return list;
		}

		public void UpdateMissionNowValue(uint missionId, uint value)
		{
			if (_dict.ContainsKey(missionId))
			{
				_dict[missionId].NowValue = value;
				if (_dict[missionId].IsFinishAndNotGot)
				{
					// Raised with no parameters, and raised again on each update while the mission
					// stays finished and unclaimed.
					Event.Dispatch(2, new DailyMissionEvent());
				}
			}
		}

		/// <summary>
		/// True as soon as one mission is finished but unclaimed; an empty dictionary gives false.
		/// </summary>
		public bool IsOneFinish()
		{
			List<DailyMissionData> list = new List<DailyMissionData>();
			list.AddRange(_dict.Values);
			for (int i = 0, count = list.Count; i < count; i++)
			{
				DailyMissionData daliyData = list[i];
				if (daliyData.IsFinishAndNotGot)
				{
					return true;
				}
			}
			return false;
		}

		public void IsNeedToRequestData()
		{
			int nowTime = GameTime.instance.GetAdjustTime();
			// The int and uint are both widened to long for this comparison, so nothing wraps
			// around. While ResetTime stays unchanged, every call past it sends another request.
			if (nowTime > ResetTime)
			{
				RpcSender.DailyMissisonList();
			}
		}
	}
}
