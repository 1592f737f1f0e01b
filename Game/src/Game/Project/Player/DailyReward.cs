/*
 * Holds the player's daily-reward state (year, month, claim count, next claim time and a
 * box-id-keyed reward dictionary) and builds the current month's reward list from
 * DailyRewardDesignTable. GetSortDailyRewardData keeps the design rows whose year and month match
 * the stored Year and Month, wraps each as DailyRewardData and sorts them by box id ascending.
 */
using System.Collections.Generic;
using Game.Core.Event;
using Game.RpcImplement;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Util;
using Game.Form.Table;
using Game.Form.Row;
using Game.Common;
using Game.Project.Data;
using Game.Project.Comparer;

namespace Game.Project.Player
{
	/// <summary>
	/// 玩家每日獎勵紀錄類別
	/// </summary>
	public sealed class DailyReward
	{
		public DailyReward()
		{
			Event = new EventDispatcher<DailyRewardEvent>();
		}

		public EventDispatcher<DailyRewardEvent> Event { get; private set; }

		/// <summary>
		/// 每日獎勵年
		/// </summary>
		public int Year { get; set; }

		/// <summary>
		/// 每日獎勵月份
		/// </summary>
		public int Month { get; set; }

		/// <summary>
		/// 每日獎勵領取的次數
		/// </summary>
		public int RewardCount { get; set; }

		/// <summary>
		/// 下個獎勵領取時間
		/// </summary>
		public int NextGetRewardTime { get; set; }

		/// <summary>
		/// 每日獎勵儲存的容器
		/// </summary>
		private Dictionary<int, DailyRewardData> dailyRewardDic;
		/// <summary>
		/// The getter creates an empty dictionary whenever the field is null, even right after a
		/// null was set, so readers never get null.
		/// </summary>
		public Dictionary<int, DailyRewardData> DailyRewardDic
		{
			set
			{
				dailyRewardDic = value;
			}
			get
			{
				if (dailyRewardDic == null)
				{
					dailyRewardDic = new Dictionary<int, DailyRewardData>();
				}
				return dailyRewardDic;
			}
		}

		/// <summary>
		/// 參考dailyReward表中的year與month 去抓當月份的獎勵
		/// 回傳當月所有獎勵
		/// </summary>
		/// <returns>The daily reward.</returns>
		private List<DailyRewardData> GetDailyReward()
		{
			DailyRewardData dailyRewardData = null;
			List<DailyRewardData> tmpResult = new List<DailyRewardData>();
			// All design ids are fetched once; each id is then looked up again in the same table.
			int[] allId = SingletonBase<DesignTableManager>.Instance.GetDesignTable<DailyRewardDesignTable>().GetAllID();
			for (int i = 0; i < allId.Length; i++)
			{
				DailyRewardDesignData data = SingletonBase<DesignTableManager>.Instance.GetDesignTable<DailyRewardDesignTable>().GetDesignData(allId[i]);
				if(data == null)
				{
					DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find item design data, id:{0}", allId[i]));
				}
				// Rows from other months are skipped; while Year and Month are unset they stay 0,
				// so only rows with year and month 0 would match.
				if (data.year != Year)
				{
					continue;
				}
				if (data.month != Month)
				{
					continue;
				}
				// Each matching row becomes a new DailyRewardData; the list is built fresh on
				// every call.
				dailyRewardData = new DailyRewardData(data.box_id, data.item_id, data.item_amount, data.vip_bonus, data.awards_enable);
				tmpResult.Add(dailyRewardData);
			}

			return tmpResult;
		}


		public List<DailyRewardData> GetSortDailyRewardData()
		{
			List<DailyRewardData> dailyRewardDataList = new List<DailyRewardData>();
			dailyRewardDataList = GetDailyReward();
			// A single key: box id ascending, so rewards come out in box order.
			DailyRewardDataComparer.ComparerStruct[] arr =
			{
				new DailyRewardDataComparer.ComparerStruct(DailyRewardDataSortFunc.BoxId, Definition.OrderType.ASC)
			};
			DailyRewardDataComparer comp = new DailyRewardDataComparer(arr);
			dailyRewardDataList.Sort(comp);
			return dailyRewardDataList;
		}

		public bool isExist(int boxId)
		{
			// Reads the dictionary of the DailyReward held by the PlayerData singleton, not this
			// instance's own dictionary; the two match only when this is that instance.
			if (SingletonBase<PlayerData>.Instance.DailyReward.DailyRewardDic.ContainsKey(boxId) == true)
			{
				return true;
			}
			return false;
		}
	}
}
