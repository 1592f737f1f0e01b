/*
 * Queues marquee messages by type and hands them out one at a time in a fixed priority order.
 * AddMarqueeData files each message in a list under its Type, first dropping an earlier entry with
 * the same StringId when SubType is 1. GetMarqueeData and Count look only at the types in
 * _orderList, walked in that order, so messages of any other type are stored but never returned or
 * counted until Clear empties everything.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Project.Data;
using Newtonsoft.Json;
using System;

namespace Game.Project.Manager
{
	public class MarqueeManager : SingletonBase<MarqueeManager> {

		Dictionary<int, List<MarqueeData>> _dict;
		List<int>						   _orderList;

		public MarqueeManager()
		{
            _dict = new Dictionary<int, List<MarqueeData>>();
            // Priority order for GetMarqueeData: a REV_Hold_down message is served before any
            // CHANNEL one, and CHANNEL before REV_Current_Display.
            _orderList = new List<int>{ 
                (int)MarqueeDefine.TypeEnum.REV_Hold_down,
                (int)MarqueeDefine.TypeEnum.CHANNEL,
                (int)MarqueeDefine.TypeEnum.REV_Current_Display
            };
		}

		/// <summary>
		/// Requires a list for _type to exist; removes only the first entry whose StringId matches,
		/// and does nothing when none does.
		/// </summary>
		void ClearOldMarqueeData(int _type, int _id)
		{
			int removeIndex = _dict[_type].FindIndex(x => x.StringId == _id);
			if (-1 != removeIndex) {
				_dict[_type].RemoveAt(removeIndex);
			}
		}

		public void AddMarqueeData(MarqueeData marquee)
		{
			if (!_dict.ContainsKey(marquee.Type)) {
				_dict[marquee.Type] = new List<MarqueeData>();
			}

			if (marquee.SubType == 1) {
				ClearOldMarqueeData(marquee.Type, marquee.StringId);
			}

			_dict[marquee.Type].Add(marquee);
		}

		public MarqueeData GetMarqueeData()
		{
			for (int i = 0 ; i < _orderList.Count ; ++i)
			{
				if (!_dict.ContainsKey(_orderList[i])) continue;

				if (_dict[_orderList[i]].Count > 0) {
					MarqueeData data = _dict[_orderList[i]][0];
					// Taking index 0 makes each type's list first-in, first-out.
					_dict[_orderList[i]].RemoveAt(0);
					return data;
				}
			}
			return null;
		}

		public int Count()
		{
			int result = 0;
			for (int i = 0 ; i < _orderList.Count ; ++i)
			{
				if (!_dict.ContainsKey(_orderList[i])) continue;
				result += _dict[_orderList[i]].Count;
			}
			return result;
		}

        public void Clear()
        {
            _dict.Clear();
        }
		
	}



}
