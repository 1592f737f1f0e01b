/*
 * Client data for the Derby horse race. DerbyData keeps four phase timestamps from the server and,
 * on each CheckTimesState call, compares them with GameTime's adjusted clock to set TimeState,
 * which dispatches DERBY_TIMESTATE through its Event. It also owns the bet, in-race, settlement
 * and horse-info objects. The bet data's setters fetch DerbyData back from the PlayerData
 * singleton to dispatch their own Derby events, so they rely on that lookup returning the
 * registered DerbyData.
 */
using System;
using System.Collections.Generic;
using Game.Core.Event;
using Game.Core.Common;
using Game.Common;
using UnityEngine;
using Game.Core.Util;
using Game.Core.Scene;

namespace Game.Project.Player
{


	public class DerbyData : IPlatfomGameData {

		public DerbyData() {
			Event = new EventDispatcher<DerbyDataEvent>();
			BetData = new DerbyBetData();
			IngameData = new DerbyIngameData();
			SettleData = new DerbySettleData();
			horseInfoData = new DerbyHorseInfoData();
		}





		/// <summary>
		/// Win bets: one per horse; double-win bets: one per pair of horses.
		/// </summary>
		public const int FirstWinCount = DerbyDefine.MAX_HORSE_COUNT;
		/// <summary>
		/// Number of unordered horse pairs, n(n-1)/2; for example, n = 6 gives 6*5/2 = 15.
		/// </summary>
		public const int DoubleWinCount = FirstWinCount * (FirstWinCount - 1) / 2;

		#region TimeStamp
		/// <summary>
		/// The state numbers are not contiguous, and they double as the keys of the dictionary
		/// passed to SetTimeStamp.
		/// </summary>
		public static readonly int TimeStateNoRace = 0;
		public static readonly int TimesStateBet = 1;
		public static readonly int TimeStateCountdown = 3;
		public static readonly int TimeStateIngameStart = 5;
		public static readonly int TimeStateNextGame = 6;

		private int _timeStampBetStart = 0; // 賭盤開盤時間
		private int _timeStampBetEnd = 0; // 賭盤收盤時間
		private int _timeStampCountdownEnd = 0; // 比賽開始時間
		private int _timeStampNextGame = 0; // 比賽結束時間，下場比賽開盤

		public EventDispatcher<DerbyDataEvent> Event { get; private set; }

		private int _timeState;
		public int TimeState {
			get { return _timeState; }
			private set {
				// Dispatches on every change, and also on each assignment of NextGame or NoRace
				// even when the state is unchanged, so repeated checks in those states keep firing
				// DERBY_TIMESTATE.
				if (TimeState != value || value == TimeStateNextGame || value == TimeStateNoRace) {
					_timeState = value;
					Event.Dispatch(DerbyEvent.DERBY_TIMESTATE, new DerbyDataEvent());
				}
			}
		}
		public int TimeStampBetStart {
			get { return _timeStampBetStart; }
		}
		public int TimeStampBetEnd {
			get { return _timeStampBetEnd; }
		}
		public int TimeStampCountdownEnd {
			get { return _timeStampCountdownEnd; }
		}
		public int TimeStampIngameEnd {
			get { return _timeStampNextGame; }
		}
		/** 確認狀態 */
		private void CheckTimesState() {
			// 當數值不齊全時，無法確認狀態
			if(_timeStampCountdownEnd == 0 || _timeStampBetEnd == 0 || _timeStampBetStart == 0 || _timeStampNextGame == 0) { return; }

			// Tests from the latest phase back to the earliest with strict greater-than, so the
			// first boundary passed wins. With stamps 100, 160, 170 and 230, time 165 gives
			// Countdown, time exactly 160 still gives Bet, and time 100 gives NoRace.
			if (GameTime.instance.GetAdjustTime() > _timeStampNextGame) {
				TimeState = TimeStateNextGame;
			}
			else if (GameTime.instance.GetAdjustTime() > _timeStampCountdownEnd) {
				TimeState = TimeStateIngameStart;
			}
			else if (GameTime.instance.GetAdjustTime() > _timeStampBetEnd) {
				TimeState = TimeStateCountdown;
			}
			else if (GameTime.instance.GetAdjustTime() > _timeStampBetStart) {
				TimeState = TimesStateBet;
			}
			else {
				TimeState = TimeStateNoRace;
			}
		}
		/** 設定時間戳 */
		public void SetTimeStamp(Dictionary<int, int> state2timestampDic) {
			// All four stamps are reset first, so a key missing from the new dictionary leaves its
			// stamp at 0, and CheckTimesState then does nothing until a full set arrives.
			_timeStampBetStart = 0;
			_timeStampBetEnd = 0;
			_timeStampCountdownEnd = 0;
			_timeStampNextGame = 0;
			List<int> _keys = new List<int>(state2timestampDic.Keys);
			for (int i = 0; i < _keys.Count; i++) {
				int key = _keys[i];
				// Each key names the state that begins at its timestamp: Bet sets bet start,
				// Countdown sets bet end, IngameStart sets countdown end, and NextGame sets the
				// next-game stamp. Any other key is ignored.
				if (key == TimesStateBet) {
					_timeStampBetStart = state2timestampDic[key];
				}
				else if (key == TimeStateCountdown) {
					_timeStampBetEnd = state2timestampDic[key];
				}
				else if (key == TimeStateIngameStart) {
					_timeStampCountdownEnd = state2timestampDic[key];
				}
				else if (key == TimeStateNextGame) {
					_timeStampNextGame = state2timestampDic[key];
				}
			}
		}
		#endregion

		#region UI BetKey
		public static readonly int defaultTicketCount = 99999999; // 初始免費火鵝券主程式用來顯示的值
		/// <summary>
		/// Puts the smaller number first so both argument orders give one key; for example, (5, 2)
		/// and (2, 5) both give "2|5".
		/// </summary>
		public static string CombineKey(int front, int back) {
			string _key = string.Empty;
			if (front < back) {
				_key = string.Format("{0}|{1}", front, back);
			}
			else {
				_key = string.Format("{0}|{1}", back, front);
			}
			return _key;
		}
		public static string[] SplitBetKey(string key) {
			return key.Split('|');
		}
		#endregion

		public DerbyBetData BetData;
		public DerbyIngameData IngameData;
		public DerbySettleData SettleData;
		public DerbyHorseInfoData horseInfoData;
		private void Update() {
			if (SingletonBase<SceneManager>.Instance.CurScene == null || 
				(SingletonBase<SceneManager>.Instance.CurScene.SceneName != "derbybet" &&
				 SingletonBase<SceneManager>.Instance.CurScene.SceneName != "derbyplay")
				) {
				GameObject.Destroy(this);
				return;
			}
			CheckTimesState();
		}
	}
	public class DerbyBetData {
		public DerbyBetData() {
			ticketNum = new List<int>();
			horseNumber2HorseId = new List<int>();
			betKey2LastPlayerBet = new Dictionary<string, int>();
			_accessBetValueList = new List<int>();
			_betKey2PlayerBet = new Dictionary<string, int>();
			_betKey2Odds = new Dictionary<string, float>();
			// 將自動下注填值為0
			hasTicketBetCount = DerbyData.defaultTicketCount;
			// Both values start at 0, so the AutoBetCount setter dispatches nothing here, while
			// the jpMoney setter runs its DerbyData lookup regardless.
			AutoBetCount = 0;
			jpMoney = 0;
		}

		/** 大小獎金 */
		private long _jpMoney;
		public long jpMoney {
			get {
				// A stored value of 0 falls back to the Derby platform's jp from PlayerData, so
				// setting 0 restores that fallback.
				if (_jpMoney == 0) {
					return SingletonBase<PlayerData>.Instance.GamePlatform.GetPlatformInfo((uint)GamePlatform.GamePlatformEnum.Derby).jp;
				}
				else {
					return _jpMoney;
				}
			}
			set { 
				_jpMoney = value;
				if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event != null) {
					SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.Dispatch(DerbyEvent.DERBY_JP_MONEY, new DerbyDataEvent());
				}
			}
		}

		/** Block狀態 */
		public List<int> ticketNum;
		public List<int> horseNumber2HorseId;
		/** 存取玩家下注數額 */
		private List<int> _accessBetValueList;
		/** 存取玩家下注HorseKey */
		private Dictionary<string, int> _betKey2PlayerBet;
		public Dictionary<string, int> BetKey2PlayerBet {
			get {
				return _betKey2PlayerBet;
			}
			// Dispatches DERBY_BET on every assignment, even of the same dictionary; editing the
			// dictionary in place dispatches nothing.
			set {
				_betKey2PlayerBet = value;
				SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.Dispatch(DerbyEvent.DERBY_BET, new DerbyDataEvent());
			}
		}
		/** 過去下注的存取 */
		public Dictionary<string, int> betKey2LastPlayerBet;
		/** Odds對應結果(未計算退水) */
		private Dictionary<string, float> _betKey2Odds;
		public Dictionary<string, float> BetKey2Odds {
			get { return _betKey2Odds; }
			set {
				_betKey2Odds = value;
				SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.Dispatch(DerbyEvent.DERBY_BET_ODDS, new DerbyDataEvent());
			}
		}
		/** 下注金額 */
		public int betValue;
		/** 可用的含有火鵝券數量 */
		public int hasTicketBetCount;

		private int _autoBetCount;
		public List<int> AccessBetValueList {
			get { return _accessBetValueList; }
			set { 
				// A list is stored and announced only when the current list is empty, the counts
				// differ or the first items differ. A list that differs only after index 0 is not
				// stored: [10,50,100] followed by [10,20,30] keeps the first list.
				if(_accessBetValueList.Count == 0 || _accessBetValueList.Count != value.Count || _accessBetValueList[0] != value[0]) {
					_accessBetValueList = value;
					SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().
						Event.Dispatch(DerbyEvent.DERBY_ACCESSBETVALUE, new DerbyDataEvent());
				}
			}
		}
		public int AutoBetCount {
			get { return _autoBetCount; }
			set {
				if(_autoBetCount != value) {
					_autoBetCount = value;
					SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.Dispatch(DerbyEvent.DERBY_AUTOBETCOUNT, new DerbyDataEvent());
				}
			}
		}
		public bool dataReady;

		#region 其他計算/動作
		/** 計算下注總額 */
		public long CaculateTotalBet() {
			return CalculateBet(BetKey2PlayerBet);
		}
		/** 計算贏得金額 */
		public long CaculateBetWin(string betKey) {
			long win = 0L;
			if(BetKey2PlayerBet.ContainsKey(betKey) && BetKey2Odds.ContainsKey(betKey)) {
				// Stake times odds, rounded by Mathf.RoundToInt, which sends halves to the even
				// integer, so 15 * 1.5 = 22.5 gives 22. A key missing from either dictionary gives
				// 0.
				float fWin = BetKey2PlayerBet[betKey] * BetKey2Odds[betKey];
				win += Mathf.RoundToInt(fWin); // 四捨五入
			}
			return win;
		}
		
		/** 記錄玩家下注數 */
		public void RecordPlayerBet() {
			// A round with no bets resets auto betting and keeps the previous last bet. Otherwise
			// the bets are copied into a new dictionary, so later edits to BetKey2PlayerBet leave
			// the copy unchanged.
			if (CalculateBet(BetKey2PlayerBet) == 0) {
				AutoBetCount = 0;
				return;
			}
			else {
				betKey2LastPlayerBet = new Dictionary<string, int>(BetKey2PlayerBet);
			}
		}

		/** 計算下注總和 */
		private int CalculateBet(Dictionary<string, int> betkey2playerbet) {
			// Sums as int; a null dictionary or one with no entries gives 0.
			if (betkey2playerbet == null) { return 0; }
			int total = 0;
			foreach (int num in betkey2playerbet.Values) {
				total = total + num;
			}
			return total;
		}

		#endregion

		public void Clear() {
			ticketNum = new List<int>();
			horseNumber2HorseId = new List<int>();
			// Assigns through the setters, so DERBY_BET and DERBY_BET_ODDS fire.
			// betKey2LastPlayerBet, AccessBetValueList, AutoBetCount, betValue and jpMoney are
			// left as they are.
			BetKey2PlayerBet = new Dictionary<string, int>();
			BetKey2Odds = new Dictionary<string, float>();
			hasTicketBetCount = 99999999;
			dataReady = false;
		}
	}
	public class DerbyIngameData {

		public List<int> finalRankFromServer;
		public Dictionary<int, int> rank2HorseNum;
		private DerbyRacingType _racingType;

		public Project.Derby.DerbyRacingData racingData;
		public DerbyIngameData() {
			finalRankFromServer = new List<int>();
			rank2HorseNum = new Dictionary<int, int>();
			racingData = new Project.Derby.DerbyRacingData();
		}
		public DerbyRacingType racingType {
			get { return _racingType; }
			set { 
				_racingType = value;
				//因為三倍金牌動畫需要7號馬，其實7號馬不在實際的名次中，這裡做模擬
				if(value == DerbyRacingType.GodHorse) {
					List<int> newRankList = new List<int>();
					newRankList.Add(7);
					// Each assignment of GodHorse prepends another 7, so the ranking must already
					// be filled when it is set: [3,1,5] becomes [7,3,1,5], and setting GodHorse
					// twice gives two 7s.
					for(int i = 0; i < finalRankFromServer.Count; i++) {
						newRankList.Add(finalRankFromServer[i]);
					}
					// The old list object is emptied before it is replaced, so any code still
					// holding it sees an empty list.
					finalRankFromServer.Clear();
					finalRankFromServer = new List<int>(newRankList);
				}
			}
		}
		public bool isReady;

		/// <summary>
		/// racingType is left unchanged and is not re-applied to the new empty ranking.
		/// </summary>
		public void Clear() {
			finalRankFromServer = new List<int>();
			rank2HorseNum = new Dictionary<int, int>();
			racingData = new Project.Derby.DerbyRacingData();
			isReady = false;
		}
	}
	public class DerbySettleData {

		public DerbyJpType jpType;
		public long finalwin;
		public long sp_money;
	}
}

//EOF
