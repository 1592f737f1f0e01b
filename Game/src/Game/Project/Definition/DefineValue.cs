/*
 * Serves numeric and text settings from the DefineValue design table. Each public getter reads a
 * fixed row ID and accepts the row only when its name matches the expected key; otherwise it logs
 * an error and returns 0 or an empty string. The two heartbeat settings come from client
 * preferences instead. They are read there only when their key appears in a comma-separated
 * preference list, which is parsed once and cached.
 */
using System;
using System.Collections.Generic;

using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Util;
using Game.Form.Row;
using Game.Form.Table;

namespace Game.Project.Definition {
	/// <summary>
	/// SingletonBase supplies the shared instance, so the cached preference list lives as long as
	/// that instance.
	/// </summary>
	public class DefineValue : SingletonBase<DefineValue> {
		/// <summary>
		/// 需要從PlayerPrefs讀取定義值的key清單，以逗號分隔
		/// </summary>
		private List<string> _loadFromPlayerPrefsList;

		/// <summary>
		/// 透過設計表ID取得數字類型的引數
		/// </summary>
		/// <param name="mappingId">設計表ID</param>
		/// <param name="mappingName">引數名稱</param>
		private int GetIntValue( int mappingId, string mappingName ) {
			// Looking up by ID and then comparing the name rejects a row at that ID that holds a
			// different setting; the static string.Equals is case-sensitive and ordinal.
			var designData = DesignTableManager.Instance.GetDesignTable<DefineValueDesignTable>().GetDesignData( mappingId );
			if ( designData != null && string.Equals( designData.name, mappingName ) ) {
				// Convert.ToInt32 throws FormatException on non-numeric text and returns 0 for a
				// null string.
				return Convert.ToInt32( designData.value );
			}
			// A missing row or a name mismatch is not fatal: callers get 0, which the bool getters
			// below read as disabled.
			DebugTracer.Error( DebugTracer.KEY_ERROR, "GetIntValue fail!! id={0},name={1}", mappingId, mappingName );
			return 0;
		}

		/// <summary>
		/// 透過設計表ID取得字串類型的引數
		/// </summary>
		/// <param name="mappingId">設計表ID</param>
		/// <param name="mappingName">引數名稱</param>
		private string GetStringValue( int mappingId, string mappingName ) {
			var designData = DesignTableManager.Instance.GetDesignTable<DefineValueDesignTable>().GetDesignData( mappingId );
			if ( designData != null && string.Equals( designData.name, mappingName ) ) {
				return designData.value;
			}
			DebugTracer.Error( DebugTracer.KEY_ERROR, "GetStringValue fail!! id={0},name={1}", mappingId, mappingName );
			return string.Empty;
		}

		/// <summary>
		/// 初始化PlayerPrefs的設定
		/// </summary>
		private void InitLoadFromPlayerPrefsList() {
			// Parsed only once, so this instance never sees later changes to the preference
			// string.
			if ( _loadFromPlayerPrefsList != null ) {
				return;
			}
			_loadFromPlayerPrefsList = new List<string>();

			var PrefsString = ClientPrefs.DefineValueLoadFromPlayerPrefsList;
			// Entries are not trimmed, so "a, b" yields " b", which won't match "b"; an empty
			// string yields one empty entry.
			var PrefsStringSplit = PrefsString.Split( ',' );

			for ( var i = 0; i < PrefsStringSplit.Length; ++i ) {
				_loadFromPlayerPrefsList.Add( PrefsStringSplit[i] );
			}
		}

		/// <summary>
		/// 是否要從PlayerPrefs載入
		/// </summary>
		private bool LoadFromPlayerPrefs( string key_ ) {
			// Builds the list lazily on first use, so callers need no set-up call beforehand.
			InitLoadFromPlayerPrefsList();
			if ( _loadFromPlayerPrefsList.Contains( key_ ) ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// 透過設計表ID取得布幕集章數量
		/// </summary>
		/// <param name="closeIndex">布幕index</param>
		/// <returns>布幕index相對應的集章數量</returns>
		public int GetRoleClothesStamp( int closeIndex ) {
			// Out-of-range indexes are clamped, so 0 reads stamp_count_01 and 12 reads
			// stamp_count_08.
			if ( closeIndex < 1 ) {
				closeIndex = 1;
			} else if ( closeIndex > 8 ) {
				closeIndex = 8;
			}
			switch ( closeIndex ) {
				case 1:
					// Row IDs 1 to 8 line up with the clamped index.
					return GetIntValue( 1, "stamp_count_01" );

				case 2:
					return GetIntValue( 2, "stamp_count_02" );

				case 3:
					return GetIntValue( 3, "stamp_count_03" );

				case 4:
					return GetIntValue( 4, "stamp_count_04" );

				case 5:
					return GetIntValue( 5, "stamp_count_05" );

				case 6:
					return GetIntValue( 6, "stamp_count_06" );

				case 7:
					return GetIntValue( 7, "stamp_count_07" );

				case 8:
					return GetIntValue( 8, "stamp_count_08" );

				default:
					return 0;
			}
		}

		/// <summary>
		/// 下載抵用金的獎勵金額 
		/// </summary>
		public int GetDownloadRewardAmount() {
			return GetIntValue( 23, "download_reward_amount" );
		}

		/// <summary>
		/// 儲值優惠金
		/// </summary>
		public int GetPrepaidPromotionGoldAmount() {
			return GetIntValue( 24, "prepaid_promotion_amount" );
		}

		/// <summary>
		/// 儲值優惠練習最短時間間隔，單位秒
		/// </summary>
		public int GetPrepaidPromotionShowIntervalSecond() {
			return GetIntValue( 25, "prepaid_promotion_second" );
		}

		/// <summary>
		/// 儲值優惠NA開啟
		/// </summary>
		public int GetPrepaidPromotionEnabled() {
			// Returned as a raw int, not compared to 1 like the ranking getters, so callers decide
			// what counts as enabled.
			return GetIntValue( 26, "prepaid_promotion_enabled" );
		}


		/// <summary>
		/// 透過設計表ID取得集章購買valuepack每月扣除購買的數量
		/// </summary>
		public int GetBuyStampAmount() {
			return GetIntValue( 27, "buy_stamp_amount" );
		}

		/// <summary>
		/// 出錢延長Time Out秒數
		/// </summary>
		public int GetExtendMoneyAmount() {
			return GetIntValue( 29, "extend_money_amount" );
		}

		/// <summary>
		/// 月卡發送全項一天數量
		/// </summary>
		public int GetMonthlyCardDailyGold() {
			return GetIntValue( 31, "monthly_card_daily_gold" );
		}

		/// <summary>
		/// 幸運存款產品相關定義
		/// </summary>
		public int LuckyDepositProductKey1() {
			// The shipped table has no lucky_deposit_product_key rows: rows 39 to 41 are the
			// transfer payee max and bankruptcy mobile rewards read below, and 42 to 44 are absent,
			// so these getters return 0. Nothing calls them; the lucky deposit offer takes its
			// product from the lucky_deposit table.
			return GetIntValue( 39, "lucky_deposit_product_key1" );
		}
		public int LuckyDepositProductKey2() {
			return GetIntValue( 40, "lucky_deposit_product_key2" );
		}
		public int LuckyDepositProductKey3() {
			return GetIntValue( 41, "lucky_deposit_product_key3" );
		}
		public int LuckyDepositProductKey4() {
			return GetIntValue( 42, "lucky_deposit_product_key4" );
		}
		public int LuckyDepositProductKey5() {
			return GetIntValue( 43, "lucky_deposit_product_key5" );
		}
		public int LuckyDepositProductKey6() {
			return GetIntValue( 44, "lucky_deposit_product_key6" );
		}


		/// <summary>
		/// 破產保護金
		/// </summary>
		public int GetBankruptcyProtectGoldAmount() {
			return GetIntValue( 21, "bankruptcy_protect_gold_amount" );
		}

		/// <summary>
		/// 轉帳收款人上限
		/// </summary>
		public int GetTransferPayeeListMax() {
			// The row at ID 39 can answer only one name, so this getter and
			// LuckyDepositProductKey1 cannot both get a non-zero value from it.
			return GetIntValue( 39, "transfer_payee_list_max" );
		}

		/// <summary>
		/// 破產保護 已驗證手機發給紅利
		/// </summary>
		public int GetBankruptcyProtectHasMobileReward() {
			return GetIntValue( 40, "bankruptcy_protect_has_mobile_reward" );
		}

		/// <summary>
		/// 破產保護 無驗證手機發給紅利
		/// </summary>
		public int GetBankruptcyProtectNoMobileReward() {
			return GetIntValue( 41, "bankruptcy_protect_no_mobile_reward" );
		}


		/// <summary>
		/// 留言板字數
		/// </summary>
		public int GetMessageBoardStringLimit() {
			return GetIntValue( 46, "message_board_str_limit" );
		}

		/// <summary>
		/// 發送簡訊給玩家，連線失敗的次數
		/// </summary>
		public int GetPhoneIdentifyDailyFailCount() {
			return GetIntValue( 48, "telephone_identify_daily_fail_count" );
		}

		/// <summary>
		/// 發送簡訊給玩家，嘗試次數
		/// </summary>
		public int GetPhoneIdentifyTotalFailCount() {
			return GetIntValue( 49, "telephone_identify_total_fail_count" );
		}

		/// <summary>
		/// Log訊息冷卻時間 (unuse)
		/// </summary>
		public int GetClientLogMsgCDSec() {
			return GetIntValue( 50, "client_log_msg_cd_sec" );
		}

		/// <summary>
		/// Log訊息冷卻次數 (unuse)
		/// </summary>
		public int GetClientLogMsgCDCount() {
			return GetIntValue( 51, "client_log_msg_cd_count" );
		}

		/// <summary>
		/// 公有聊天CD
		/// </summary>
		public int GetChatCDTime() {
			return GetIntValue( 58, "chat_cd_time" );
		}
		/// <summary>
		/// 私聊天CD
		/// </summary>
		public int GetPrivateChatCDTime() {
			return GetIntValue( 59, "private_chat_cd_time" );
		}

		/// <summary>
		/// 開啟排行榜
		/// </summary>
		public bool GetRankingEnabled() {
			// Any stored value other than 1, including the 0 returned on lookup failure, reads as
			// disabled.
			return GetIntValue( 67, "ranking_enabled" ) == 1;
		}

		/// <summary>
		/// top_1 排行精算
		/// </summary>
		public bool GetRankingTop1Info2Enabled() {
			return GetIntValue( 73, "ranking_top1_info2_enabled" ) == 1;
		}

		public int GetApprovalEventId() {
			return GetIntValue( 74, "approval_event_id" );
		}

		public int GetTransferAmountMax() {
			return GetIntValue( 80, "transfer_amount_max" );
		}

		public int GetCertificateCountLimit() {
			return GetIntValue( 83, "certificate_count_limit" );
		}

		/// <summary>
		/// 心跳包逾時時間
		/// </summary>
		public float GetHeartbeatTimeout() {
			// The value is 3.0 unless "heartbeatTimeout" is listed for preference loading and the
			// stored preference parses.
			var key_ = "heartbeatTimeout";
			var amount = 3.0f;
			if ( LoadFromPlayerPrefs( key_ ) ) {
				try {
					// A value that fails to parse is logged and falls back to 3.0.
					amount = Convert.ToSingle( ClientPrefs.HeartbeatTimeout );
				} catch ( Exception e ) {
					TitanUtil.Log.Error( "msg:{0}, stack:{1}", e.Message, e.StackTrace );
					amount = 3.0f;
				}
				return amount;
			}
			return amount;
		}

		/// <summary>
		/// 偵測多少次後重連
		/// </summary>
		public int GetHeartbeatLostCount() {
			var key_ = "heartbeatLostCount";
			// The value is 1 unless "heartbeatLostCount" is listed for preference loading and the
			// stored preference parses as an int.
			int amount = 1;
			if ( LoadFromPlayerPrefs( key_ ) ) {
				try {
					amount = Convert.ToInt32( ClientPrefs.HeartbeatLostCount );
				} catch ( Exception e ) {
					TitanUtil.Log.Error( "msg:{0}, stack:{1}", e.Message, e.StackTrace );
					amount = 1;
				}
				return amount;
			}
			return amount;
		}
	}
}
