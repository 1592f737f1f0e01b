/*
 * Holds the client-side state of one table: the local seat, the table rule id, dealer and turn
 * data, per-seat settlement lists and the four seat-relative player records. Callers pass absolute
 * winds 1 to 4. SwitchPosition turns each wind into a type id relative to the local player (1
 * self, 2 right, 3 front, 4 left, following the switch comments). The setters and DealAllTiles
 * route data by that id. SwitchPosition and the static lookups read the GameInfoData held by the
 * MjData singleton, so SetTableInfo must store UserWind there before any seat is mapped. Init
 * returns the object to its empty state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Game.Core;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Util;
using Game.Project;
using Game.Project.Player;
using Game.Project.Data;
using Game.Form;
using Game.Form.Row;
using Game.Form.Table;
using Game.Common;

namespace Game.Project.Mj
{
	public class GameInfoData
	{
		/// <summary>
		/// Plain holder for ranking settlement values. The RankSettlement getter creates one on
		/// first read, so callers never see null unless they assign it.
		/// </summary>
		public class RankSettlementInfo
		{
			public RankSettlementInfo()
			{
			}
			public bool OpenRoundInfo { get; set; }
			public bool OpenTotalInfo { get; set; }
			public uint RoundGainScore { get; set; }
			public uint TotalRoundGainScore { get; set; }
			public uint Rank { get; set; }
			public uint Score { get; set; }
		}
		
		/// <summary>
		/// Plain holder for the table id and button flag. SignUpAgain creates one on first read.
		/// Init does not clear it, so it keeps its values across resets.
		/// </summary>
		public class SignUpAgainInfo
		{
			public SignUpAgainInfo()
			{}
			public uint TableId { get; set; }		
			public bool ShowBtn { get; set; }
		}

		/// <summary>
		/// Calls Init so a new object starts in exactly the state a reset leaves behind.
		/// </summary>
		public GameInfoData()
		{

			Init();
		}

		private RankSettlementInfo _rankSettlement = null;
		private SignUpAgainInfo _signUpAgain = null;
		public uint UserWind { get; private set; }
		public uint TableRuleId { get; private set; }
		public double PointMultiple { get; private set; }
		public List<uint> DiceNumList { get; private set; }

		public uint DealerWind { get; private set; }
		public uint DealerPos { get; private set; }
		public uint WindRound { get; private set; }
		public uint DealerSerial { get; private set; }
		public uint TotalTiles { get; set; }

		public uint WhosTurn { get; private set; }
		public int WinSelectMode { get; private set; }
		/// <summary>
		/// Cached rule row looked up by TableRuleId. Only Init clears it, so it reflects
		/// TableRuleId at the first successful read after a reset.
		/// </summary>
		private Game.Form.Row.TableRulesDesignData _boardRuleInfo = null;
		public uint ResultWinner { get; set; }
		public uint ResultChucker { get; set; }
		public List<List<uint>> RoundScoreBasic { get; set; }
		public List<List<uint>> RoundScoreDealer { get; set; }
		public double WinnerRankingPoint { get; set; }

		/// <summary>
		/// Each of these lists is built on first read with four zero entries, one per seat. Init
		/// sets them back to null so the next read starts again from zeros.
		/// </summary>
		private List<double> _roundGainPoint = null;
		private List<double> _roundGainMoney = null;
		private List<double> _totalGainPoint = null;
		private List<double> _totalGainMoney = null;
		private List<double> _tRRankingPoint = null;
		private List<ItemDetail> _roundGainItem = null;

		//for Timer
		private uint _pauseSec = 0;
		/// <summary>
		/// A stored 0 reads as 30, and the getter also writes 30 back. Because the field is a uint,
		/// the check is true only for 0. Init sets it to 0, so the first read after a reset yields
		/// 30.
		/// </summary>
		public uint PauseSec
		{
			get
			{
				if (0 >= _pauseSec)
				{
					_pauseSec = 30;
				}

				return _pauseSec;
			}
			set
			{
				_pauseSec = value;
			}
		}
		
		/// <summary>
		/// Both result timers default to 8, and Init restores that value.
		/// </summary>
		private uint _roundResultSec = 8;
		public uint RoundResultSec
		{
			get {return _roundResultSec;}
			set {_roundResultSec = value;}
		}
		private uint _totalResultSec = 8;
		public uint TotalResultSec
		{
			get {return _totalResultSec;}
			set {_totalResultSec = value;}
		}


		public uint RoundOverType { get; set; }
		/// <summary>
		/// RoundOverType and PrevSeaTileIndex are not touched by Init, so they keep their values
		/// across resets.
		/// </summary>
		public List<uint> PrevSeaTileIndex { get; set; }
		public List<double> TRRankingPoint
		{
			get
			{
				if (null == _tRRankingPoint)
				{
					_tRRankingPoint = new List<double>();
					_tRRankingPoint.Add(0);
					_tRRankingPoint.Add(0);
					_tRRankingPoint.Add(0);
					_tRRankingPoint.Add(0);
				}
				return _tRRankingPoint;
			}
			set
			{
				_tRRankingPoint = value;
			}
		}
		public List<double> RoundGainPoint
		{
			get
			{
				if (null == _roundGainPoint)
				{
					_roundGainPoint = new List<double>();
					_roundGainPoint.Add(0);
					_roundGainPoint.Add(0);
					_roundGainPoint.Add(0);
					_roundGainPoint.Add(0);
				}
				return _roundGainPoint;
			}
			set
			{
				_roundGainPoint = value;
			}
		}
		public List<double> RoundGainMoney
		{
			get
			{
				if (null == _roundGainMoney)
				{
					_roundGainMoney = new List<double>();
					_roundGainMoney.Add(0);
					_roundGainMoney.Add(0);
					_roundGainMoney.Add(0);
					_roundGainMoney.Add(0);
				}
				return _roundGainMoney;
			}
			set
			{
				_roundGainMoney = value;
			}
		}
		public List<double> TotalGainPoint
		{
			get
			{
				if (null == _totalGainPoint)
				{
					_totalGainPoint = new List<double>();
					_totalGainPoint.Add(0);
					_totalGainPoint.Add(0);
					_totalGainPoint.Add(0);
					_totalGainPoint.Add(0);
				}
				return _totalGainPoint;
			}
			set
			{
				_totalGainPoint = value;
			}
		}
		public List<double> TotalGainMoney
		{
			get
			{
				if (null == _totalGainMoney)
				{
					_totalGainMoney = new List<double>();
					_totalGainMoney.Add(0);
					_totalGainMoney.Add(0);
					_totalGainMoney.Add(0);
					_totalGainMoney.Add(0);
				}
				return _totalGainMoney;
			}
			set
			{
				_totalGainMoney = value;
			}
		}
		/// <summary>
		/// Unlike the point and money lists, this one starts empty rather than with four entries.
		/// </summary>
		public List<ItemDetail> RoundGainItem
		{
			get
			{
				if (null == _roundGainItem)
				{
					_roundGainItem = new List<ItemDetail>();
				}
				return _roundGainItem;
			}
			set
			{
				_roundGainItem = value;
			}
		}

		/// <summary>
		/// The four seat-relative player records, filled by SetMjPlayerInfo and read through
		/// GetMjPlayerInfoByTypeId. Each is null until set and again after Init.
		/// </summary>
		public MjPlayerInfo PlayerInfo { get; private set; }
		public MjPlayerInfo RightPlayerInfo { get; private set; }
		public MjPlayerInfo FrontPlayerInfo { get; private set; }
		public MjPlayerInfo LeftPlayerInfo { get; private set; }
		/// <summary>
		/// Bet, Tai and Timer each read a column of the cached rule row and fall back to 0 when no
		/// row is available.
		/// </summary>
		public int Bet
		{
			get { return BoardRuleInfo != null ? BoardRuleInfo.bet : 0; }
		}
		public int Tai
		{
			get { return BoardRuleInfo != null ? BoardRuleInfo.tai : 0; }
		}
		public int Timer
		{
			get
			{
				return BoardRuleInfo != null ? BoardRuleInfo.player_second : 0;
			}
		}
		public RankSettlementInfo RankSettlement
		{
			get { if (null == _rankSettlement) { _rankSettlement = new RankSettlementInfo(); } return _rankSettlement; }
			set { _rankSettlement = value; }
		}
		public SignUpAgainInfo SignUpAgain
		{
			get { if (null == _signUpAgain) { _signUpAgain = new SignUpAgainInfo(); } return _signUpAgain; }
			set { _signUpAgain = value; }
		}
		public bool IsShowTotalSettlementOnce { get; set; }
		/// <summary>
		/// Looks up and caches the rule row for TableRuleId. When the design table is not loaded,
		/// it returns null without caching, so a later read tries the lookup again.
		/// </summary>
		private TableRulesDesignData BoardRuleInfo
		{
			get
			{
				if (null == this._boardRuleInfo)
				{
					if(null == SingletonBase<DesignTableManager>.Instance.GetDesignTable<TableRulesDesignTable>())
					{
						return null;
					}
					_boardRuleInfo = SingletonBase<DesignTableManager>.Instance.GetDesignTable<TableRulesDesignTable>().GetDesignData((int)this.TableRuleId);
				}

				return _boardRuleInfo;
			}
		}
		public bool NoActionTimeout {get; set;}

		/// <summary>
		/// Resets every per-game value: ids and counters to 0, lists and player records to null,
		/// timers to their defaults. The rule cache and settlement holder are dropped so they are
		/// rebuilt on the next read.
		/// </summary>
		public void Init()
		{
			UserWind = 0;
			TableRuleId = 0;
			PointMultiple = 0;
			DiceNumList = null;

			DealerWind = 0;
			DealerPos = 0;
			WindRound = 0;
			DealerSerial = 0;
			TotalTiles = 0;

			WhosTurn = 0;
			WinSelectMode = 0;
			ResultWinner = 0;
			ResultChucker = 0;
			RoundScoreBasic = null;
			RoundScoreDealer = null;
			WinnerRankingPoint = 0;

			PlayerInfo = null;
			RightPlayerInfo = null;
			FrontPlayerInfo = null;
			LeftPlayerInfo = null;

			this._boardRuleInfo = null;

			this._roundGainPoint = null;
			this._roundGainMoney = null;
			this._totalGainPoint = null;
			this._totalGainMoney = null;
			this._tRRankingPoint = null;
			this._roundGainItem = null;

			this._pauseSec = 0;
			this._roundResultSec = 8;
			this._totalResultSec = 8;

			this._rankSettlement = null;
			this.IsShowTotalSettlementOnce = false;

			this.NoActionTimeout = false;
		}

		/// <summary>
		/// Maps an absolute wind to its seat-relative record. Returns null for an out-of-range wind
		/// or a seat that has not been set yet.
		/// </summary>
		public static MjPlayerInfo GetMjPlayerInfo(uint wind)
		{
			var playerTypeId = SwitchPosition(wind);

			return GetMjPlayerInfoByTypeId(playerTypeId);
		}


		/// <summary>
		/// Always reads from the singleton's GameInfoData, never from the instance that may be
		/// calling it. Type ids other than 1 to 4 log an error and return null.
		/// </summary>
		public static MjPlayerInfo GetMjPlayerInfoByTypeId(uint playerTypeId)
		{
			MjPlayerInfo playerInfo = null;
			switch (playerTypeId)
			{
				//Me
				case 1:
					playerInfo = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().GameInfoData.PlayerInfo;
					break;
				//右邊人
				case 2:
					playerInfo = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().GameInfoData.RightPlayerInfo;
					break;
				//前邊人
				case 3:
					playerInfo = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().GameInfoData.FrontPlayerInfo;
					break;
				//左邊人
				case 4:
					playerInfo = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().GameInfoData.LeftPlayerInfo;
					break;
				default:
					DebugTracer.Error(DebugTracer.KEY_ERROR,"User Type is not exist!, playerTypeId:{0}", playerTypeId);
					break;
			}

			return playerInfo;
		}

		/// <summary>
		/// Must run before any seat mapping, because SwitchPosition counts from UserWind. For
		/// example, with UserWind 0 left by Init, wind 1 maps to type 2.
		/// </summary>
		public void SetTableInfo(uint tableRuleId,uint userWind, double pointMultiple, List<uint> diceNumList)
		{
			UserWind = userWind;
			TableRuleId = tableRuleId;
			PointMultiple = pointMultiple;
			DiceNumList = diceNumList;
		}

		/// <summary>
		/// The wind is converted to a relative type id and the record stored in the matching slot.
		/// An out-of-range wind logs an error and stores nothing.
		/// </summary>
		public void SetMjPlayerInfo(uint pos, MjPlayerInfo playerInfo)
		{
			var playerTypeId = SwitchPosition(Convert.ToUInt32(pos));

			switch (playerTypeId)
			{
				//Me
				case 1:
				{
					PlayerInfo = playerInfo;
				}
				break;
				//右邊人
				case 2:
				{
					RightPlayerInfo = playerInfo;
				}
				break;
				//前邊人
				case 3:
				{
					FrontPlayerInfo = playerInfo;
				}
				break;
				//左邊人
				case 4:
				{
					LeftPlayerInfo = playerInfo;
				}
				break;
				default:
					DebugTracer.Error(DebugTracer.KEY_ERROR,"User Type is not exist!");
					break;
			}
		}

		/// <summary>
		/// DealerWind keeps the raw seat, while DealerPos holds its relative type id. DealAllTiles
		/// compares each seat against DealerPos to tell InitHandList which hand is the dealer's.
		/// </summary>
		public void SetGameInfo(uint windRound, uint dealerSeat, uint dealerSerial)
		{
			//目前是設定seat值，不是巡別排序
			DealerWind = dealerSeat;
			DealerPos = SwitchPosition(dealerSeat);

			WindRound = windRound;
			DealerSerial = dealerSerial;
			// Each call resets the tile count to 128.
			TotalTiles = 128;
		}

		/// <summary>
		/// WhosTurn stores the relative type id (1 to 4), not the absolute wind.
		/// </summary>
		public void SetWhosTurn(uint userPos)
		{
			WhosTurn = SwitchPosition(userPos);
		}

		/// <summary>
		/// Resets the shared tile data and starts each seat's hand, passing true only for the seat
		/// whose type id equals DealerPos. SetGameInfo must already have run so DealerPos is set.
		/// </summary>
		public void DealAllTiles(List<uint> firstHand, List<uint> replaceFirstFlower, Dictionary<string, List<List<uint>>> othersFirstFlower)
		{
			SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.Init();
			
			SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.PlayerTiles.InitHandList((1 == DealerPos));
			SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.RightPlayerTiles.InitHandList((2 == DealerPos));
			SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.FrontPlayerTiles.InitHandList((3 == DealerPos));
			SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.LeftPlayerTiles.InitHandList((4 == DealerPos));

			// The replacement flower tiles are appended to the caller's firstHand list itself, and
			// that same list becomes the local hand. A null firstHand or replaceFirstFlower throws
			// here.
			firstHand.AddRange(replaceFirstFlower);
			SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.PlayerTiles.handList = firstHand;

			//others
			if (null != othersFirstFlower)
			{
				// Each key is a wind number as text. Entries with a null or empty list are skipped
				// before the key is parsed.
				var othersIt = othersFirstFlower.GetEnumerator();
				while (othersIt.MoveNext())
				{
					if (null == othersIt.Current.Value || 0 == othersIt.Current.Value.Count)
						continue;
					
					var othersMap = othersIt.Current.Value;
					// Convert.ToUInt32 throws a FormatException for a key that is not a number.
					var playerTypeId = SwitchPosition(Convert.ToUInt32(othersIt.Current.Key));
					switch (playerTypeId)
					{
						//Me
						case 1:
						{
						}
						// An entry keyed to the local seat is skipped. The local hand comes only
						// from firstHand and replaceFirstFlower.
						break;
						//右邊人
						case 2:
						{
							SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.RightPlayerTiles.firstFlower = othersMap;
						}
						break;
						//前邊人
						case 3:
						{
							SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.FrontPlayerTiles.firstFlower = othersMap;
						}
						break;
						//左邊人
						case 4:
						{
							SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.LeftPlayerTiles.firstFlower = othersMap;
						}
						break;
						// An out-of-range key maps to type 5 and lands here, so its flowers are
						// dropped after the error is logged.
						default:
							DebugTracer.Error(DebugTracer.KEY_ERROR,"User Type is not exist!");
							break;
					}
				}				
				
			}
		}

		/// <summary>
		/// A negative value wraps to a large uint, for example -1 becomes 4294967295. It then fails
		/// the range check in the uint overload and yields 5.
		/// </summary>
		public static uint SwitchPosition(int windPos)
		{
			uint windPosW = (uint)windPos;
			return SwitchPosition(windPosW);
		}

		public static uint SwitchPosition(uint windPos)
		{
			// Out-of-range input is only logged, not rejected; the loop below still runs.
			if (0 == windPos || 4 < windPos)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR,"Wind Pos value is not correct:{0}", windPos);
			}

			// Counts steps from the local wind to the target wind, moving 1→2→3→4→1. For example,
			// with UserWind 3 and windPos 1: 3 does not match, count 1; 4 does not match, count 2;
			// the wind wraps to 1 and matches, so the result is 3 (front). With windPos 4 the
			// result is 2, and windPos 3 gives 1.
			uint conductor = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().GameInfoData.UserWind;
			uint posCount = 0;
			// At most four steps are taken. If no wind matches, posCount ends at 4 and the method
			// returns 5, which every caller's switch sends to its default branch.
			for (int i = 1; i <= 4; i++)
			{
				if (conductor == windPos)
				{
					break;
				}

				posCount++;
				conductor++;

				// Wraps past 4 back to 1 so counting can continue around the table.
				if (4 < conductor)
				{
					conductor = 1;
				}
			}

			// Adds one so the local seat is 1 rather than 0.
			return posCount + 1;
		}

		/// <summary>
		/// Returns the localized text for a card type id. Ids 1 to 49 use string id + 1212, and ids
		/// 81 to 97 use string id + 1181. Ids 22 and 28, and anything outside those ranges, fall
		/// through to the literal "No string".
		/// </summary>
		public static string GetCardTypePointString(uint CardTypePointId)
		{
			string typePointString = string.Empty;
			switch (CardTypePointId)
			{
				case 1:         typePointString = DefString.GetString(1213);break;
				case 2:         typePointString = DefString.GetString(1214);break;
				case 3:         typePointString = DefString.GetString(1215);break;
				case 4:         typePointString = DefString.GetString(1216);break;
				case 5:         typePointString = DefString.GetString(1217);break;
				case 6:         typePointString = DefString.GetString(1218);break;
				case 7:         typePointString = DefString.GetString(1219);break;
				case 8:         typePointString = DefString.GetString(1220);break;
				case 9:         typePointString = DefString.GetString(1221);break;
				case 10:        typePointString = DefString.GetString(1222);break;
				case 11:        typePointString = DefString.GetString(1223);break;
				case 12:        typePointString = DefString.GetString(1224);break;
				case 13:        typePointString = DefString.GetString(1225);break;
				case 14:        typePointString = DefString.GetString(1226);break;
				case 15:        typePointString = DefString.GetString(1227);break;
				case 16:        typePointString = DefString.GetString(1228);break;
				case 17:        typePointString = DefString.GetString(1229);break;
				case 18:        typePointString = DefString.GetString(1230);break;
				case 19:        typePointString = DefString.GetString(1231);break;
				case 20:        typePointString = DefString.GetString(1232);break;
				case 21:        typePointString = DefString.GetString(1233);break;
				case 23:        typePointString = DefString.GetString(1235);break;
				case 24:        typePointString = DefString.GetString(1236);break;
				case 25:        typePointString = DefString.GetString(1237);break;
				case 26:        typePointString = DefString.GetString(1238);break;
				case 27:        typePointString = DefString.GetString(1239);break;
				case 29:        typePointString = DefString.GetString(1241);break;
				case 30:        typePointString = DefString.GetString(1242);break;
				case 31:        typePointString = DefString.GetString(1243);break;
				case 32:        typePointString = DefString.GetString(1244);break;
				case 33:        typePointString = DefString.GetString(1245);break;
				case 34:        typePointString = DefString.GetString(1246);break;
				case 35:        typePointString = DefString.GetString(1247);break;
				case 36:        typePointString = DefString.GetString(1248);break;
				case 37:        typePointString = DefString.GetString(1249);break;
				case 38:        typePointString = DefString.GetString(1250);break;
				case 39:        typePointString = DefString.GetString(1251);break;
				case 40:        typePointString = DefString.GetString(1252);break;
				case 41:        typePointString = DefString.GetString(1253);break;
				case 42:        typePointString = DefString.GetString(1254);break;
				case 43:        typePointString = DefString.GetString(1255);break;
				case 44:        typePointString = DefString.GetString(1256);break;
				case 45:        typePointString = DefString.GetString(1257);break;
				case 46:        typePointString = DefString.GetString(1258);break;
				case 47:        typePointString = DefString.GetString(1259);break;
				case 48:        typePointString = DefString.GetString(1260);break;
				case 49:        typePointString = DefString.GetString(1261);break;
				// From here the offset changes: 81 maps to 1262, which follows on from 49's 1261.
				case 81:		typePointString = DefString.GetString(1262);break;
				case 82:		typePointString = DefString.GetString(1263);break;
				case 83:		typePointString = DefString.GetString(1264);break;
				case 84:		typePointString = DefString.GetString(1265);break;
				case 85:		typePointString = DefString.GetString(1266);break;
				case 86:		typePointString = DefString.GetString(1267);break;
				case 87:		typePointString = DefString.GetString(1268);break;
				case 88:        typePointString = DefString.GetString(1269);break;
				case 89:        typePointString = DefString.GetString(1270);break;
				case 90:        typePointString = DefString.GetString(1271);break;
				case 91:        typePointString = DefString.GetString(1272);break;
				case 92:        typePointString = DefString.GetString(1273);break;
				case 93:        typePointString = DefString.GetString(1274);break;
				case 94:        typePointString = DefString.GetString(1275);break;
				case 95:        typePointString = DefString.GetString(1276);break;
				case 96:        typePointString = DefString.GetString(1277);break;
				case 97:        typePointString = DefString.GetString(1278);break;
				// Unknown ids get this fixed text rather than an empty string, so they still show
				// as visible text.
				default:        typePointString = "No string";break;
			}

			return typePointString;
		}
	}
}
