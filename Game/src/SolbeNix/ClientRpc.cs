using SolbeNix;
using TitanUtil;

namespace SolbeNix {
  public sealed class ClientRpc: ClientRpcBase {

    #region LUA_HOOK
    private static string _FLastLuaRpcFuncName = null;
    /// <summary>
    /// Warns only when a stored name is replaced before Get_LastRpcFuncName took it, and only while
    /// HLUA.IsDeveLogLuaGame is set. The new value is stored either way.
    /// </summary>
    static string FRpcLuaFun { get { return _FLastLuaRpcFuncName; } set { if (!string.IsNullOrEmpty(_FLastLuaRpcFuncName) && HLUA.IsDeveLogLuaGame) { HLUA.LogWarning("發生儲存協定的Lua功能" + _FLastLuaRpcFuncName + "沒被取出的取代"); } _FLastLuaRpcFuncName = value; } }
    /// <summary>
    /// Returns the stored name at most once: it is cleared on read. Null and empty both come back
    /// as null, so a second call without a new lookup yields null.
    /// </summary>
    public static string Get_LastRpcFuncName() { if (string.IsNullOrEmpty(_FLastLuaRpcFuncName)) { return null; } string _R = _FLastLuaRpcFuncName; _FLastLuaRpcFuncName = null; return _R; }
    /// <summary>
    /// Stores the looked-up name as a side effect, so it can be read back later with
    /// Get_LastRpcFuncName. A null or empty result still overwrites what was stored before.
    /// </summary>
    private string LuaFuncLookup(int iIndex) { FRpcLuaFun = ProjLuaCalls.S2CRpcLookup(iIndex); return FRpcLuaFun; }
    #endregion LUA_HOOK

    /// <summary>
    /// Maps a server message id to a fresh handler instance on every call; instances are never
    /// reused.
    /// </summary>
    protected override ClientRpcRTBase lookup(int index) {
      // The script check runs first, so any id that has a script function takes priority over the
      // built-in handler below. Because of the short-circuit, when ZENROTOR.RunLua is false nothing is
      // looked up or stored. When it is true, an id with no script function still overwrites the
      // stored name with its empty result before falling through to the switch.
      if(ZENROTOR.RunLua && !string.IsNullOrEmpty(LuaFuncLookup(index))) { return new LuaHookRT(); }//NEW:Lua委託
      // Ids are fixed signed 32-bit values that must match what the server sends. Each id appears
      // in exactly one case, so changing one silently routes that message to the fallback below.
      switch (index) {
      case 760700321: return new BonusGame(); // rpc :: server bonus game
      case -751851395: return new DailyComplement(); // rpc :: DailyComplement
      case -1206770199: return new DerbyClientCmd(); // rpc :: Client-command for matching game
      case 335480634: return new FbInviteClientCmd(); // rpc :: client-command for fb invite
      case 1051339114: return new FriendsClientCmd(); // rpc :: client-command for friends
      case 1945357468: return new Login_InitName(); // rpc :: login_initname
      case -82952352: return new MJ_Action(); // rpc :: 麻將呼叫出牌
      case -1498814373: return new MJ_AllTournamentContestants(); // rpc :: MJ_AllTournamentContestants
      case 1107452149: return new MJ_AskPlayAck(); // rpc :: 要求玩家開始遊戲，如果不想玩時發送MJ_AskPlayNak
      case 1472652105: return new MJ_AskRevive(); // rpc :: MJ_AskRevive
      case 176412735: return new MJ_ConfirmSignUp(); // rpc :: MJ_ConfirmSignUp
      case 1802159076: return new MJ_CreateContestantsData(); // rpc :: MJ_CreateContestantsData
      case 665594578: return new MJ_DealAllTiles(); // rpc :: 發牌 ( se -> cl )
      case -2124318809: return new MJ_DealOne(); // rpc :: 發一章的牌序號(se -> cl)
      case 626040086: return new MJ_GameOverAndFinalResult(); // rpc :: MJ_GameOverAndFinalResult
      case 447226102: return new MJ_GetBonus(); // rpc :: MJ_GetBonus
      case 1986273504: return new MJ_GetBonusPoint(); // rpc :: MJ_GetBonusPoint
      case -1749198757: return new MJ_GetPrizeInAdvance(); // rpc :: MJ_GetPrizeInAdvance
      case 2065736485: return new MJ_Invite(); // rpc :: MJ_Invite
      case -841085082: return new MJ_JudgePromotion(); // rpc :: MJ_JudgePromotion
      case 1182431687: return new MJ_NewGameRound(); // rpc :: MJ_NewGameRound
      case -1528307067: return new MJ_NotifyRule(); // rpc :: MJ_NotifyRule
      case -1584162182: return new MJ_Reconstruct(); // rpc :: server 發送各玩家麻將資訊
      case 871954621: return new MJ_ReplyChangeCard(); // rpc :: MJ_ReplyChangeCard
      case -1529934738: return new MJ_ReplyTournament(); // rpc :: MJ_ReplyTournament
      case -1875356510: return new MJ_ReviveResult(); // rpc :: MJ_ReviveResult
      case 214767929: return new MJ_RoundChangePoint(); // rpc :: MJ_RoundChangePoint
      case -389863585: return new MJ_RoundOver(); // rpc :: MJ_RoundOver
      case -609833504: return new MJ_RoundScore(); // rpc :: MJ_RoundScore
      case 411424234: return new MJ_ShowAction(); // rpc :: MJ_ShowAction
      case 1038182767: return new MJ_ShowChangeCard(); // rpc :: MJ_ShowChangeCard
      case 682978439: return new MJ_ShowTournamentInfo(); // rpc :: MJ_ShowTournamentInfo
      case -1826516237: return new MJ_TableCheckage(); // rpc :: MJ_TableCheckage
      case 603452434: return new MJ_TableInfo(); // rpc :: 告知牌桌資訊, 包含各玩家資訊(se -> cl)
      case 1880074313: return new MJ_TableTournamentInfo(); // rpc :: MJ_TableTournamentInfo
      case 455512600: return new MJ_UpdateContestantsScore(); // rpc :: MJ_UpdateContestantsScore
      case 1109595290: return new MJ_UpdatePlayerInfo(); // rpc :: MJ_UpdatePlayerInfo
      case -1382836073: return new MJ_UpdateRemainderTables(); // rpc :: MJ_UpdateRemainderTables
      case -1250715767: return new MJ_UpdateSchedule(); // rpc :: MJ_UpdateSchedule
      case 450572587: return new MJ_UpdateTournamentState(); // rpc :: MJ_UpdateTournamentState
      case -376776100: return new MJ_WhosTurn(); // rpc :: 是誰的回合
      case -418096542: return new MachineNotice(); // rpc :: Notify client
      case 738113940: return new MachineReplyBetList(); // rpc :: Notify client
      case -1337009664: return new MachineReplyDataList(); // rpc :: Notify client
      case -578304905: return new MachineReplyJackpotData(); // rpc :: Notify client
      case 1753061791: return new MachineReplyPlay(); // rpc :: Notify client
      case -1179571884: return new MachineReplyPrizeRecord(); // rpc :: Notify client
      case -1747587704: return new MachineReplyReserveData(); // rpc :: Notify client
      case -954963885: return new MachineReplySignIn(); // rpc :: Notify client
      case -629868122: return new MachineReplySignOut(); // rpc :: Notify client
      case -623016336: return new MachineReplySingleMachineData(); // rpc :: Notify client
      case 1765988459: return new MessageCount(); // rpc :: rpc for message count
      case -1235063111: return new NotifyItemAdd(); // rpc :: notify item add
      case 2137136798: return new PlayerBankClientCmd(); // rpc :: ClientCmd_Bank
      case 1823577340: return new PlayerChannelClientCmd(); // rpc :: client-command for player-channel
      case 2046874409: return new PlayerChatClientCmd(); // rpc :: ClientCmd_GameChat
      case 1303816625: return new PlayerGamePlatformLobbyClientCmd(); // rpc :: client-command for None
      case 949798173: return new PlayerGamePlatformMahjongClientCmd(); // rpc :: client-command for None
      case 1494712179: return new PlayerInfoClientCmd(); // rpc :: client-command for player-info
      case -29730871: return new PlayerPersonalDetailClientCmd(); // rpc :: ClientCmd_PersonalDetail
      case 1241563938: return new PlayerSceneClientCmd(); // rpc :: client-command for player-scene
      case -1867675843: return new PlayerSessionClientCmd(); // rpc :: client-command for player-session
      case -1395808135: return new PlayerVipClientCmd(); // rpc :: PlayerVip
      case 2130352300: return new RankingClientCmd(); // rpc :: ranking
      case -562296213: return new RecvChat(); // rpc :: 聊天
      case 1554781433: return new RecvChatFromRedis(); // rpc :: 從Redis上傳來的聊天訊息(給開放聊天室肥的)
      case 953383615: return new ReplyBackpackExtends(); // rpc :: Response backpack-extends
      case -1228101653: return new ReplyBankGetCredit(); // rpc :: 取得信用額度
      case -112881936: return new ReplyBankGetCreditHistory(); // rpc :: 取得額度明細
      case 784988941: return new ReplyBankGetTransferHistory(); // rpc :: 取得轉帳記錄明細
      case 367325591: return new ReplyBankGetTransferList(); // rpc :: 取得轉帳監理
      case 1661450000: return new ReplyBankGetTransferPayeeList(); // rpc :: 取得轉帳對象清單
      case -1234998295: return new ReplyBankTransfer(); // rpc :: 發動轉帳
      case 1322159245: return new ReplyBankTransferHistoryUpdated(); // rpc :: 通知有新的轉帳紀錄
      case -1796278641: return new ReplyBankUpdateTransfer(); // rpc :: 更新轉帳監理
      case -1801219675: return new ReplyBankruptcyProtect(); // rpc :: response 破產保護
      case 1013235170: return new ReplyBuyMonthCard(); // rpc :: Response 購買月卡
      case -2146911472: return new ReplyBuyStampByGold(); // rpc :: Response 金幣購買郵票
      case -133785431: return new ReplyBuyStoreItem(); // rpc :: Response reply-buy-store-item
      case -827300033: return new ReplyCardTypeRecord(); // rpc :: response
      case 1944425504: return new ReplyCelebrityRecord();
      case -874728757: return new ReplyCreateName(); // rpc :: reply-create-name
      case -711864628: return new ReplyDailyMissisonList(); // rpc :: reply-daily-mission-list
      case -1151239782: return new ReplyDailyReward(); // rpc :: 登入領取免費金幣通知
      case -2034355450: return new ReplyDepositList(); // rpc :: Response 儲值商品列表回覆
      case 1290453039: return new ReplyDownloadReward();
      case 1947106216: return new ReplyEvaluation(); // rpc :: 回應好評回饋反應
      case -37238086: return new ReplyEventSystem();
      case -1871028008: return new ReplyGetBulletinBoard(); // rpc :: 取得公告
      case -15294209: return new ReplyGetDailyMissionReward(); // rpc :: reply 獲得每日任務
      case 43097236: return new ReplyGetDailyReward(); // rpc :: Reply 取得每日贈送
      case 61278899: return new ReplyGetMonthlyCardReward(); // rpc :: response-get-monthly-card-reward
      case -189129972: return new ReplyGetVipDailyReward(); // rpc :: Response Vip等級領取每日金幣
      case 654512304: return new ReplyItemComposite(); // rpc :: reply-item-composite
      case 1804164196: return new ReplyItemCompositeList(); // rpc :: reply-item-composite-list
      case -720967042: return new ReplyItemList(); // rpc :: reply-item-list
      case 173064731: return new ReplyItemSell(); // rpc :: reply-item-sell
      case 1053768965: return new ReplyItemUse(); // rpc :: reply-item-use
      case -405356193: return new ReplyLeaderboardList(); // rpc :: reply-leaderboard-list
      case 485911441: return new ReplyLuckyDeposit(); // rpc :: Reply 幸運兌換
      case -230297345: return new ReplyLuckyDepositStatus(); // rpc :: Reply 幸運兌換狀態
      case 822082876: return new ReplyMahjongKingRecord(); // rpc :: response
      case 783234878: return new ReplyMessageConfirm(); // rpc :: reply-message-confirm
      case -2041952677: return new ReplyMessageDel(); // rpc :: response-message-del
      case 2023835527: return new ReplyMessageList(); // rpc :: reply-message-list
      case 1303358770: return new ReplyPrepaidPromotion(); // rpc :: Response 儲值商品列表回覆
      case -1470556679: return new ReplyRaceInfo(); // rpc :: reply-race-info
      case 655940790: return new ReplyRaceList(); // rpc :: reply-race-list
      case -471984886: return new ReplyRaceRankAndScore(); // rpc :: reply-race-rank-and-score
      case -1662110074: return new ReplyRefreshStore(); // rpc :: Response 更新商城
      case 1563566456: return new ReplyRoleChange(); // rpc :: change role player
      case -111020622: return new ReplyRoleClothesChange(); // rpc :: roleClothes switch
      case 245326244: return new ReplyRoleExchangeClothes();
      case -2021547240: return new ReplyRoleStamp(); // rpc :: response-stamp
      case -1286589820: return new ReplyShowVipCertificate(); // rpc :: show vip certificate
      case 92767682: return new ReplyStoreItemList(); // rpc :: Response 商店清單
      case 2083376609: return new ReplyTitleSystem();
      case -1090557357: return new ReplyUpdateDailyMissison(); // rpc :: reply-update-daily-missison
      case 2142689064: return new ReplyUpdateDeposit(); // rpc :: 通知更新玩家儲值資訊
      case 2074056401: return new ReplyUpdateDepositList(); // rpc :: 更新商品列表
      case 627033599: return new ResetItemRpc(); // rpc :: reset item rpc
      case -1924202480: return new RoleList(); // rpc :: role list
      case 227330120: return new RoleRentFinishMessage(); // rpc :: role rent finish message
      // This id has a dedicated built-in handler. It is reached only when the script lookup above
      // found no function for it or scripting is off.
      case -1828240153: return new S2CLuaCmd(); // rpc :: server to client lua function cmd
      case 960272118: return new ScratchCardClientCmd(); // rpc :: client-command for scratch card
      case -1131558343: return new ShowActUI(); // rpc :: Notify client
      case 861327890: return new ShowMessage(); // rpc :: show message
      case 1002425294: return new ShowTipsRpc(); // rpc :: client-command for show tips
      case 469464916: return new TelephoneIdentifyInfoReply(); // rpc :: response 電話驗証認証更改返回
      case 1911509662: return new UpdateRoleInfo(); // rpc :: update role info
      }
      // Unknown ids are logged and yield null rather than throwing, so callers must handle a null
      // handler.
      Log.Warn("unknown client rpc ({0})", index);
      return null;
    }
  }
}
