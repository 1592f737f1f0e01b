using System;
using System.Collections.Generic;
using TitanUtil;
using Game.RpcImplement;
using Game.Core.Common;
using Game.Common;
using Game.Core.Event;
using Game.Form.Table;

namespace Game.Project.Player {
	/// <summary>
	/// Info.
	/// </summary>
	public sealed class Info {

		private int _vipRank;
		private bool _telephoneIdentifyIsBind;
		/// <summary>
		/// Balances are keyed by currency type string. "2" is the gold balance and "1" is the bonus
		/// balance.
		/// </summary>
		private Dictionary<string, MoneyInfo> _corrency;

		public Info() {
			Event = new EventDispatcher<InfoEvent> ();
			_corrency = new Dictionary<string, MoneyInfo>();
			Credit = new Data.Credit();
		}

		public EventDispatcher<InfoEvent> Event { get; private set; }

		/// <summary>
		/// 玩家暱稱
		/// </summary>
		public string Nickname { get; set; }

		/// <summary>
		/// 玩家等級
		/// </summary>
		public uint Level { get; set; }

		/// <summary>
		/// 玩家uid
		/// </summary>
		public string PlayerUid { get; set; }

		/// <summary>
		/// 經驗值
		/// </summary>
		public double Experience { get; set; }

		/// <summary>
		/// 定時同步玩家所在的table_id (廳)
		/// </summary>
		public int GameTime { get; set; }

		/// <summary>
		/// 玩家Vip分級
		/// </summary>
		public int VipRank {
			get {
				return _vipRank;
			}
			// Event code 8 fires on every assignment, even when the rank does not change.
			set {
				_vipRank = value;
				Event.Dispatch (8);
			}
		}

		/// <summary>
		/// 玩家vip到期時間
		/// </summary>
		public int VipDeadline { get; set; }

		/// <summary>
		/// 玩家認證時間
		/// </summary>
		public int Authenticate { get; set; }

		/// <summary>
		/// 玩家稱號
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// 玩家最高積分 
		/// </summary>
		public int MaxWinPoint { get; set; }

		/// <summary>
		/// 玩家單局最高遊戲幣
		/// </summary>
		public int MaxWinGold { get; set; }

		/// <summary>
		/// 玩家上次登入時間
		/// </summary>
		public uint LastLoginTime { get; set; }

		/// <summary>
		/// 月卡啟用時間
		/// </summary>
		public int MonthCardEndTime { get; set; }

		/// <summary>
		/// 月卡寶石生成時間
		/// </summary>
		public int MonthCardGemDailyTime { get; set; }

		/// <summary>
		/// 商店的打折狀態
		/// </summary>
		public bool StoreDiscountStatue {get; set;}

		/// <summary>
		/// 是否有bind gb
		/// </summary>
		public bool IsBindGB { get; set; }

		public string FbUID { get; set; }

		/// <summary>
		/// 是否顯示打卡分享按鈕的開關
		/// </summary>
		public int ShowFacebookShareFlag{ get; set; }

		/// <summary>
		/// 是否電話驗證有改動(會由打電話回來送api2通知)
		/// </summary>
		public bool TelephoneIdentifyIsBind {
			get {
				return _telephoneIdentifyIsBind;
			}
			set {
				_telephoneIdentifyIsBind = value;
			}
		}

		/// <summary>
		/// 設置貨幣資訊
		/// </summary>
		/// <param name="moneyType">Money type.</param>
		/// <param name="nowAmount">Now amount.</param>
		/// <param name="prepaidAmount">Prepaid amount.</param>
		/// <param name="changeCode">change code.</param>
		public void SetMoneyInfo(string moneyType,double nowAmount, double prepaidAmount,int changeCode) {
			// An unseen currency type starts at a zero balance.
			if (!_corrency.ContainsKey(moneyType)) {
				_corrency[moneyType] = new MoneyInfo ();
			}
			// Both amounts are stored, and the event is raised, only when the current amount
			// changes. A change to the prepaid amount alone is dropped.
			if (_corrency [moneyType].NowAmount != nowAmount) {
				_corrency [moneyType].NowAmount = nowAmount;
				_corrency [moneyType].PrepaidAmount = prepaidAmount;
				// Type "2" raises event code 1 and type "1" raises event code 6, each carrying the
				// change code. Other types raise nothing.
				switch (moneyType) {
				case "2":
					Event.Dispatch(1, new InfoEvent(new object[]{changeCode}));
					break;
				case "1":
					Event.Dispatch(6, new InfoEvent(new object[]{changeCode}));
					break;
				}
			}
		}

		/// <summary>
		/// A missing type is logged and created with zero amounts, so reading a balance never
		/// throws and always returns 0 before the first update.
		/// </summary>
		private MoneyInfo GetMoneyInfo(string moneyType) {
			if (!_corrency.ContainsKey (moneyType)) {
				Log.Warn ("money info not found, type:{0}", moneyType);
				_corrency [moneyType] = new MoneyInfo ();
			}
			return _corrency [moneyType];
		}

		/// <summary>
		/// 取得玩家擁有的現金
		/// </summary>
		public double Gold {
			get {
				return GetMoneyInfo ("2").NowAmount;
			}
		}

		/// <summary>
		/// 取得玩家擁有的禮金
		/// </summary>
		public double PrepaidGold {
			get {
				return GetMoneyInfo ("2").PrepaidAmount;
			}
		}

		/// <summary>
		/// 取得玩家擁有的体験金
		/// </summary>
		public double Bonus {
			get {
				return GetMoneyInfo ("1").NowAmount;
			}
		}

		/// <summary>
		/// 下一等級經驗值
		/// </summary>
		public double NextExperience {
			get {
				// Looks up the level after the current one, capped at the number of table rows.
				// Example: at level 5 with 3 rows, row 3 is used.
				int nextLv = Convert.ToInt32(SingletonBase<PlayerData>.Instance.Info.Level + 1u);
				int numItem = SingletonBase<Game.Core.Form.DesignTableManager>.Instance.GetDesignTable<LevelExpDesignTable>().GetAllID().Length;

				if(nextLv >= numItem)
				{
					nextLv = numItem;
				}

				return Convert.ToDouble (SingletonBase<Game.Core.Form.DesignTableManager>.Instance.GetDesignTable<LevelExpDesignTable>().GetDesignData(nextLv).lv_exp);
			}
		}

		/// <summary>
		/// 取得玩家征信資訊
		/// </summary>
		public Data.Credit Credit {
			get;private set;
		}

		/// <summary>
		/// 取得現金字串
		/// </summary>
		/// <returns>The money string.</returns>
		/// <param name="money">現金.</param>
		public string GetMoneyString(double money) {
			// Amounts above 999999999 show as a capped "999999999+". Anything else is shown with
			// no decimals, so 12.6 shows as "13".
			if (money > 999999999) {
				return "999999999+";
			}
			return money.ToString("F0");
		}

		/// <summary>
		/// 取得目前現金字串
		/// </summary>
		/// <returns>The money string.</returns>
		public string GetMoneyString() {
			if (Gold > 999999999) {
				return "999999999+";
			}
			return Gold.ToString("F0");
		}

		/// <summary>
		/// 送命令至服務器
		/// </summary>
		/// <param name="cmd">Cmd.</param>
		/// <param name="intargs">Intargs.</param>
		/// <param name="strargs">Strargs.</param>
		private void SendRpc(uint cmd, List<uint> intargs, List<string> strargs) {
			// Both argument lists may be null, as RequestCredit and RequestBattle show.
			RpcSender.PlayerInfoServerCmd (cmd, intargs, strargs);
		}

		/// <summary>
		/// 要求玩家征信資訊
		/// </summary>
		public void RequestCredit() {
			// Command 8 asks for credit info and command 1 asks for battle records.
			SendRpc (8u, null, null);
		}

		/// <summary>
		/// 要求玩家大局戰績
		/// </summary>
		public void RequestBattle() {
			SendRpc (1u, null, null);
		}

		/// <summary>
		/// 貨幣資訊
		/// </summary>
		public class MoneyInfo {
			/// <summary>
			/// 累積賺得禮金
			/// </summary>
			public double PrepaidAmount;    
			/// <summary>
			/// 現金
			/// </summary>
			public double NowAmount;     
			public MoneyInfo() {
			}
		}
	}

	/// <summary>
	/// Info event.
	/// </summary>
	public class InfoEvent : EventBase {
		/// <summary>
		///  num[0] - GAME_GOLD_CHANGE: change code <br/>
		///  num[0] - BONUS_CHANGE: change code <br/>
		/// </summary>          
		public InfoEvent() {
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Game.Project.Player.InfoEvent"/> class.
		/// </summary>
		/// <param name="list">List.</param>
		public InfoEvent (params object[] list) {
			paramsList = list;
		}
		/// <summary>
		/// 參數列
		/// </summary>
		public object[] paramsList { get; private set; }

		/// <summary>Profile replies (battle record and card type record).</summary>
		public enum EventCode : uint {
			ReplyProfileInfo = InfoEventType.ReplyBattleRecord,
			ReplyProfileInfo2 = InfoEventType.ReplyCardTypeRecord,
		}
	}
}
