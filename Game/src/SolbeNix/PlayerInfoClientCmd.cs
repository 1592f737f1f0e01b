/*
 * Receives server commands about the player, each made of a sub-command number, a list of unsigned
 * integers and a list of strings, and applies them to the shared PlayerData singleton. Invoke
 * routes each sub-command to a decoder. The own-profile paths (player info and login info) end in
 * DecodeBattleRecord, which merges a profile JSON into PlayerData.Instance.Info field by field and
 * rebuilds the title data from a statistics JSON. Other players' profiles are passed on unparsed.
 * Listeners learn of changes through events dispatched on PlayerData.Instance.Info.Event after the
 * data is written. The generated RT classes at the end pop typed arguments from an rpc.Rpc in
 * build and return a delegate that calls the virtual Invoke later.
 */
using System.Collections.Generic;
using TitanUtil;
using Game.Core.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Game.Project;
using com.telveza.mars;
using Game.RpcImplement;

namespace SolbeNix
{
	/// <summary>
	/// The overridden Invoke is the entry for every sub-command, and the public invoke forwards to
	/// it, so both paths behave the same.
	/// </summary>
	public sealed class PlayerInfoClientCmd : PlayerInfoClientCmdRT
	{
		/// <summary>
		/// Sub-command numbers matched by the switch in Invoke; numbers 9 to 15 have no case and
		/// reach the default branch.
		/// </summary>
		public class CommandType
		{
			public const uint UPDATE_PLAYER_INFO = 1;
			public const uint UPDATE_MONEY = 2;
			public const uint VIEW_PLAYER_INFO = 3;
			public const uint VIEW_RECORD = 4;
			public const uint DO_NEW_BIE = 5;
			public const uint LOGIN_INFO = 6;
			public const uint MUSIC_SETTING = 7;
			public const uint PLAYER_BANK_CREDIT = 8; // 玩家銀行信用系統
			public const uint OTHER = 16;
		}

		/// <summary>
		/// Property names of the profile JSON are numeric strings, so SetPlayerInfo looks fields up
		/// by these strings rather than by integers.
		/// </summary>
		private class PlayerInfoKey
		{
			public const string NICKNAME = "1";
			public const string LEVEL = "2";
			public const string EXPERIENCE = "3";
			public const string GAME_TIME = "4";
			public const string VIP_RANK = "5";
			public const string VIP_DEADLINE = "6";
			public const string AUTHENTICATE = "7";
			public const string TITLE = "8";
			public const string DISPLAY_ITEMS = "9";
			public const string GOGO_LEVEL = "10";
			public const string GOGO_EXP = "11";
			public const string FUN_LEVEL = "12";
			public const string FUN_EXP = "13";
			public const string MAX_WIN_POINT = "14";
			public const string MAX_WIN_GOLD = "15";
			public const string MONTH_CARD_END_TIME = "16";
			public const string MONTH_CARD_GEM_DAILY_TIME = "17";
			public const string STORE_DISCOUNT_STATUE = "18";
			public const string TELEPHONE_IDENTIFY_IS_BIND = "19";
			public const string TELEPHONE_LAST_VERIFY_TIME = "20";
			public const string FB_ID = "21";
			public const string LOGIN_PWD = "22";            
			public const string PLAYER_UID = "23";
		}
		private const int ERROR_NO_SUB_CMD_OFFLINE = 1;
		private const int ERROR_NO_SUB_CMD_SELF = 2;

		public PlayerInfoClientCmd() :
			base()
		{
		}

		/// <param name="p1">子命令類型</param>
		protected override void Invoke(uint p1, List<uint> p2, List<string> p3)
		{
			// UPDATE_PLAYER_INFO and VIEW_PLAYER_INFO share DecodePlayerInfo and differ only in
			// the self flag; an unmatched number is logged with a full dump of its arguments from
			// ShowCmdInfo.
			switch (p1)
			{
				case CommandType.UPDATE_PLAYER_INFO: DecodePlayerInfo(p3, true);
					break;
				case CommandType.UPDATE_MONEY: DecodeUpdateMoney(p2, p3);
					break;
				case CommandType.VIEW_PLAYER_INFO: DecodePlayerInfo(p3, false);
					break;
				case CommandType.VIEW_RECORD: DecodeBattleRecord(p3);
					break;
				case CommandType.DO_NEW_BIE: DecodeTutorial(p2);
					break;
				case CommandType.LOGIN_INFO: DecodeLoginInfo(p2, p3);
					break;
				case CommandType.MUSIC_SETTING: DecodeVloume(p2);
					break;
				case CommandType.PLAYER_BANK_CREDIT: DecodePlayerBankCredit(p2);
					break;
				case CommandType.OTHER: DecodeErrorNo(p2);
					break;
				default:
					{
						string c = ShowCmdInfo(p1, p2, p3);
						DebugTracer.Error(
							DebugTracer.KEY_ERROR
							, "get cmd type {0}, need to process, contents:{1}."
							, p1 //子命令類型
							, c
							);
					} break;
			}
		}

		/// <summary>
		/// Lets code outside the RPC path feed a command directly, for example invoke(2, [0],
		/// ["{...}"]) to run a money update.
		/// </summary>
		public void invoke(uint p1, List<uint> p2, List<string> p3)
		{
			this.Invoke(p1, p2, p3);
		}

		/// <summary>
		/// Needs exactly one integer; any other count is logged as an error and ignored, and the
		/// single value is only written to the warning log.
		/// </summary>
		private void DecodeErrorNo(List<uint> uintArgs)
		{
			if (uintArgs.Count != 1)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR,
					 "DoErrorNo() args Error , need 1 but {0} "
					, uintArgs.Count);
				return;
			}
			uint cmdid = uintArgs[0];
			Log.Warn("TODO PlayerInfoClientCmd.DoErrorNo({0})", cmdid);
		}

		/// <summary>
		/// Expects the list to hold at least three values in the order limit, balance, monthly
		/// amount; the casts to int turn values above int.MaxValue negative. The data is updated
		/// before RefreshCredit is dispatched so listeners read the new values.
		/// </summary>
		private void DecodePlayerBankCredit(List<uint> uintArgs)
		{
			int bankMax = (int)uintArgs[0];
			int bankAmount = (int)uintArgs[1];
			int monthlyAmount = (int)uintArgs[2];

			PlayerData.Instance.Info.Credit.Update(bankMax, bankAmount, monthlyAmount);
			PlayerData.Instance.Info.Event.Dispatch(Game.Project.Player.InfoEventType.RefreshCredit);
		}

		/// <summary>
		/// Only checks that two values arrived; a different count is logged as an error.
		/// </summary>
		private void DecodeVloume(List<uint> uintArgs)
		{
			if (uintArgs.Count != 2)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR,
					 "DoMusicSetting() args Error , need 2 but {0} "
					, uintArgs.Count);
				return;
			}
		}

		/// <summary>
		/// Both lists are optional and positional: integer 0 is the last login time and integer 1
		/// the server time; Convert.ToInt32 throws OverflowException for a uint above int.MaxValue.
		/// Any strings are handled as the player's own profile.
		/// </summary>
		private void DecodeLoginInfo(List<uint> uintArgs, List<string> strArgs)
		{
			if (uintArgs.Count >= 1)
			{
				uint loginTime = uintArgs[0];
				PlayerData.Instance.Info.LastLoginTime = loginTime;
				if (uintArgs.Count >= 2)
				{
					int serverTime = System.Convert.ToInt32(uintArgs[1]);
					Game.Common.GameTime.instance.serverTime = serverTime;
				}
			}

			if (strArgs.Count >= 1)
			{
				this.DecodePlayerInfo(strArgs, true);
			}
		}

		/// <summary>
		/// An empty list returns quietly; states 0, 1 and 2 are logged with a description, and any
		/// other state is logged with empty text.
		/// </summary>
		private void DecodeTutorial(List<uint> uintArgs)
		{
			if (uintArgs.Count <= 0)
			{
				return;
			}
			uint tutorialState = uintArgs[0];
			string stateString = string.Empty;
			if (tutorialState == 0)
			{
				stateString = "第一次開啟，主動開啟新手教學";
			}
			else if (tutorialState == 1)
			{
				stateString = "顯示新手教學按鈕";
			}
			else if (tutorialState == 2)
			{
				stateString = "已完成新手教學";
			}
			Log.Warn("新手教學狀態({0})：{1}", tutorialState, stateString);
		}

		/// <summary>
		/// An empty list returns before anything is applied or dispatched, so a view request then
		/// gets no ReplyBattleRecord event.
		/// </summary>
		private void DecodePlayerInfo(List<string> strArgs, bool self)
		{
			if (strArgs.Count < 1)
			{
				return;
			}
			// Only the player's own profile is applied; any other profile is handed on to its viewer.
			if (self)
			{
				this.DecodeBattleRecord(strArgs);
			}
			else
			{
				// a player's info as others see it (info JSON, statistics JSON) goes to the profile's viewer
				PlayerData.Instance.Info.Event.Dispatch(Game.Project.Player.InfoEventType.ReplyBattleRecord, new Game.Project.Player.InfoEvent(strArgs.ToArray()));
			}
		}

		/// <summary>
		/// Passing the field's current value as defaultValue keeps fields the JSON omits; e.g. with
		/// {"2":5}, key "2" yields 5 while key "3" yields the default.
		/// </summary>
		private static T GetDataFromJobject<T>(JObject obj, string key, T defaultValue)
		{
			if (obj[key] == null)
				return defaultValue;
			//如果type是array且為空陣列, 就不該直接ToObject()
			if (obj[key].Type == JTokenType.Array)
				return obj[key].HasValues ? obj[key].ToObject<T>() : defaultValue;
			return obj[key].ToObject<T>();
		}

		/// <summary>
		/// Merges a partial profile: each field changes only when its key is present, so an update
		/// carrying just {"1":"name"} leaves every other field as it was.
		/// </summary>
		private void SetPlayerInfo(Game.Project.Player.Info PlayerInfo, string json)
		{
			JObject obj = JObject.Parse(json);

			PlayerInfo.Nickname = GetDataFromJobject(obj, PlayerInfoKey.NICKNAME, PlayerInfo.Nickname);
			PlayerInfo.Level = GetDataFromJobject(obj, PlayerInfoKey.LEVEL, PlayerInfo.Level);
			PlayerInfo.Experience = GetDataFromJobject(obj, PlayerInfoKey.EXPERIENCE, PlayerInfo.Experience);
			PlayerInfo.GameTime = GetDataFromJobject(obj, PlayerInfoKey.GAME_TIME, PlayerInfo.GameTime);
			PlayerInfo.VipRank = GetDataFromJobject(obj, PlayerInfoKey.VIP_RANK, PlayerInfo.VipRank);
			PlayerInfo.VipDeadline = GetDataFromJobject(obj, PlayerInfoKey.VIP_DEADLINE, PlayerInfo.VipDeadline);
			PlayerInfo.Authenticate = GetDataFromJobject(obj, PlayerInfoKey.AUTHENTICATE, PlayerInfo.Authenticate);
			PlayerInfo.Title = GetDataFromJobject(obj, PlayerInfoKey.TITLE, PlayerInfo.Title);
			PlayerInfo.MaxWinPoint = GetDataFromJobject(obj, PlayerInfoKey.MAX_WIN_POINT, PlayerInfo.MaxWinPoint);
			PlayerInfo.MaxWinGold = GetDataFromJobject(obj, PlayerInfoKey.MAX_WIN_GOLD, PlayerInfo.MaxWinGold);
			PlayerInfo.MonthCardEndTime = GetDataFromJobject(obj, PlayerInfoKey.MONTH_CARD_END_TIME, PlayerInfo.MonthCardEndTime);
			PlayerInfo.MonthCardGemDailyTime = GetDataFromJobject(obj, PlayerInfoKey.MONTH_CARD_GEM_DAILY_TIME, PlayerInfo.MonthCardGemDailyTime);
			PlayerInfo.StoreDiscountStatue = GetDataFromJobject(obj, PlayerInfoKey.STORE_DISCOUNT_STATUE, PlayerInfo.StoreDiscountStatue);
			PlayerInfo.TelephoneIdentifyIsBind = GetDataFromJobject(obj, PlayerInfoKey.TELEPHONE_IDENTIFY_IS_BIND, PlayerInfo.TelephoneIdentifyIsBind);
			PlayerInfo.FbUID = GetDataFromJobject(obj, PlayerInfoKey.FB_ID, PlayerInfo.FbUID);
			PlayerInfo.PlayerUid = GetDataFromJobject(obj, PlayerInfoKey.PLAYER_UID, PlayerInfo.PlayerUid);

			// The password is taken from the profile only while the local account has none, so a
			// stored password is never overwritten; if the key is absent it stays empty.
			if (string.Equals(PlayerData.Instance.Account.Pwd, string.Empty))
			{
				PlayerData.Instance.Account.Pwd = GetDataFromJobject(obj, PlayerInfoKey.LOGIN_PWD, string.Empty);
			}

			// Runs after the merge so it receives the nickname just decoded.
			MarsFunction.CheckRequestSetNickname(PlayerInfo.Nickname);

			// 驗證電話簡訊，發現玩家是已驗證狀態但伺服器完全未收到驗證資訊
			if (TelephoneVerifyPlatform.Instance().IsBind() && (!PlayerInfo.TelephoneIdentifyIsBind))
			{
				PlayerInfo.TelephoneIdentifyIsBind = true;
				RpcSender.TelephoneIdentifyInfo(RpcSender.TelephoneIdentifyInfoType.SYN, 0, string.Empty);
			}
		}

		/// <summary>
		/// Needs at least one string and exactly one integer. The integer is passed through as the
		/// output type, and the string maps each money kind to "u" (updated) and "p" (previous)
		/// amounts; e.g. {"gold":{"u":1500,"p":1000}} with type 3 gives SetMoneyInfo("gold", 1500,
		/// 1000, 3).
		/// </summary>
		private void DecodeUpdateMoney(List<uint> intArgs, List<string> strArgs)
		{
			if (strArgs.Count < 1)
			{
				DebugTracer.Error(
					DebugTracer.KEY_ERROR,
					"DecodeUpdateMoney() args Error, excepted 1 but {0} ", strArgs.Count
				);
				return;
			}
			if (intArgs.Count != 1)
			{
				Log.Error("int args count error, excepted 1 but {0} ", intArgs.Count);
				return;
			}
			int OutType = (int)intArgs[0];
			Dictionary<string, Dictionary<string, double>> updateData
				= JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, double>>>(strArgs[0]);

			Dictionary<string, Dictionary<string, double>>.Enumerator itor = updateData.GetEnumerator();
			while (itor.MoveNext())
			{
				var _moneyKind = itor.Current.Key;
				// The Dictionary indexer throws KeyNotFoundException if an entry lacks "u" or "p".
				var _updated_money = (double)itor.Current.Value["u"];
				var _prev_money = (double)itor.Current.Value["p"];

				PlayerData.Instance.Info.SetMoneyInfo(_moneyKind, _updated_money, _prev_money, OutType);
			}
		}

		/// <summary>
		/// String 0 is the profile JSON and "[]" means no profile; string 2 holds title statistics,
		/// and string 1 is not read here. RefreshTitle is dispatched whenever three strings arrive,
		/// even when the statistics are "[]" and the title data is left untouched.
		/// </summary>
		private void DecodeBattleRecord(List<string> strArgs)
		{
			if (strArgs.Count >= 1 && strArgs[0] != "[]")
			{
				Log.Debug("playerInfo received, length:{0}", strArgs[0].Length);

				this.SetPlayerInfo(PlayerData.Instance.Info, strArgs[0]);
			}
			if (strArgs.Count >= 3)
			{
				Log.Debug("statistics: {0} ", strArgs[2]);

				if (strArgs[2] != "[]")
				{
					Dictionary<string, JToken> data = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(strArgs[2]);
					// Missing keys fall back to 0 for the two ids and null for the two lists.
					int inUserId = data.ContainsKey("in_use_id") ? (int)data["in_use_id"] : 0;
					int isShowToday = data.ContainsKey("is_show_today") ? (int)data["is_show_today"] : 0;
					JToken titles = data.ContainsKey("list") ? (JToken)data["list"] : null;
					JToken newTitles = data.ContainsKey("new_titles") ? (JToken)data["new_titles"] : null;

					// Cleared first so an absent or "[]" list leaves no titles; a present list
					// replaces the dictionary with the parsed one.
					PlayerData.Instance.TitleInfo.PlayerTitleList.Clear();

					// 先 直接解析字典型別
					if (titles != null && titles.ToString() != "[]")
					{
						Dictionary<int, int> tmp = null;
						tmp = JsonConvert.DeserializeObject<Dictionary<int, int>>(titles.ToString());
						PlayerData.Instance.TitleInfo.PlayerTitleList = tmp;
					}

					PlayerData.Instance.TitleInfo.PlayerNewTitles.Clear();

					// Only the keys of the new-title map are kept; e.g. {"12":1,"30":1} adds 12
					// and 30.
					if (newTitles != null && newTitles.ToString() != "[]")
					{
						Dictionary<int, int> tmp = null;
						tmp = JsonConvert.DeserializeObject<Dictionary<int, int>>(newTitles.ToString());
						PlayerData.Instance.TitleInfo.PlayerNewTitles.AddRange(tmp.Keys);
					}

					PlayerData.Instance.TitleInfo.InUseTitleId = inUserId;
					PlayerData.Instance.TitleInfo.IsShowToday = isShowToday;
				}

				PlayerData.Instance.Info.Event.Dispatch(Game.Project.Player.InfoEventType.RefreshTitle);
			}
		}

		/// <summary>
		/// Builds a readable dump; p1=9, p2=[4,7], p3=["a"] gives "p1[cmd]=9\np2[intargs]={arg0:4 ,
		/// arg1:7}\np3[strargs]={arg0:a}".
		/// </summary>
		private string ShowCmdInfo(uint p1, List<uint> p2, List<string> p3)
		{
			string content = string.Empty;
			content += "p1[cmd]=" + p1;

			content += "\np2[intargs]={";
			for (int i = 0; i < p2.Count; ++i)
			{
				if (i != 0)
				{
					content += " , ";
				}
				content += "arg" + i + ":";
				content += p2[i];
			}
			content += '}';

			content += "\np3[strargs]={";
			for (int i = 0; i < p3.Count; ++i)
			{
				if (i != 0)
				{
					content += " , ";
				}
				content += "arg" + i + ":";
				content += p3[i];
			}
			content += '}';

			return content;
		}
	}

	//
	// -- AUTO GENERATION BELOW -------------
	//

	public class PlayerPersonalDetailClientCmdRT : ClientRpcRTBase
	{
		public PlayerPersonalDetailClientCmdRT() {}

		/// <summary>
		/// Arguments are popped from r when the delegate is built, and the returned delegate only
		/// runs Invoke with those captured values when it is called.
		/// </summary>
		public override System.Action build(rpc.Rpc r)
		{
			uint	p1;
			System.Collections.Generic.List<uint> p11;
			System.Collections.Generic.List<string> p12;

			p1 = RpcUtil.pop_uint32(r, 0);
			p11 = RpcUtil.pop_uint32_array(r, 1);
			p12 = RpcUtil.pop_string_array(r, 0);

			return delegate {
				this.Invoke(p1, p11, p12);
			};
		}

		/// <summary>
		/// Empty by default; a subclass overrides it to handle the decoded values.
		/// </summary>
		protected virtual void Invoke(uint p1, System.Collections.Generic.List<uint> p2, System.Collections.Generic.List<string> p3)
		{
		}
	}

	public sealed class PlayerPersonalDetailClientCmd : PlayerPersonalDetailClientCmdRT
	{
		public PlayerPersonalDetailClientCmd() {}
	}

	public class PlayerSceneClientCmdRT : ClientRpcRTBase
	{
		public PlayerSceneClientCmdRT() {}

		/// <summary>
		/// Two signed integers and two strings are popped; pop_sint32 and pop_string each count
		/// positions from 0 on their own, so index 0 appears twice.
		/// </summary>
		public override System.Action build(rpc.Rpc r)
		{
			int	p1;
			int	p2;
			string	p3;
			string	p4;

			p1 = RpcUtil.pop_sint32(r, 0);
			p2 = RpcUtil.pop_sint32(r, 1);
			p3 = RpcUtil.pop_string(r, 0);
			p4 = RpcUtil.pop_string(r, 1);

			return delegate {
				this.Invoke(p1, p2, p3, p4);
			};
		}

		protected virtual void Invoke(int p1, int p2, string p3, string p4)
		{
		}
	}
}
