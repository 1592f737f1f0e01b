using UnityEngine;
using System.Collections.Generic;
using System;
using Game.Core.Gui.Panel;
using Game.Core;
using Game.Core.Scene;
using Game.Common;
using Game.Project;
using Game.Project.Mj;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Core.Common;
using Game.Core.Form;
using Game.RpcImplement;
using Game.Core.Util;
using Game.Form.Table;
using Game.Form.Row;
using Game.Scene;
using Game.Project.Definition;
using Game.Gui.Component;
using TitanUtil;
#if (USE_TYPE_PROTOBUF)
#else
#endif

namespace Game.Gui.Panel
{	
	public class PanelLobby : PanelBase
	{
		[SerializeField]
		private UIButton _quickPlayBtn;
		[SerializeField]
		private UIButton _rewardPlayBtn;
		[SerializeField]
		private UIButton _pickingPlayBtn;
		[SerializeField]
		private UIButton _superPlayBtn;
		[SerializeField]
		private UIButton _messageBtn;
		[SerializeField]
		private UIButton _dailySignBtn;
		[SerializeField]
		private UIButton _activityBtn;
        [SerializeField]
        private UIButton _missionBtn;
        [SerializeField]
        private UIButton _photoBtn;
        [SerializeField]
        private UIButton _itemBtn;
		[SerializeField]
		private UIButton _menuBtn;
		[SerializeField]
		private UIButton _depositBtn;
        [SerializeField]
		private UIButton _storeBtn;
        [SerializeField]
        private UIButton _profileBtn;
        [SerializeField]
		private UIButton _momthlyCardBtn;

		[SerializeField]
		private UISprite _role;

		[SerializeField]
		private UILabel _quickPlayInfo;
		[SerializeField]
		private UILabel _title;
		[SerializeField]
		private UILabel _name;
		[SerializeField]
		private UILabel _nickname;
		[SerializeField]
		private UILabel _dan;
        [SerializeField]
		private UILabel _money;
        [SerializeField]
        private UILabel _bonus;

		[SerializeField]
		private UIPlayTween _uiPlayTween;
		[SerializeField]
        private UiMarquee _uiMarquee;
		[SerializeField]
		private UiLobbyCertificate _uiLobbyCertificate;
        [SerializeField]
        private UiLobbyDailyMission _uiDailyMission;

		[SerializeField]
		private UISprite _monthlyRewardRemind;
		[SerializeField]
		private UISprite _messageRemind;
        [SerializeField]
        private UISprite _dailySignRemind;
        [SerializeField]
        private UISprite _dailyMissionRemind;
        [SerializeField]
        private UISprite _storeDiscountRemind;
		[SerializeField]
		private GameObject _raceRemind;
		[SerializeField]
		private GameObject _menuRemind;

		private uint _quickTableId;
		private bool _haveMonthlyCard = false;
		private bool _enteringTweenReady = false;

		private SceneLobby sLobby = null;
		bool _isDoQuickPlay = false;

		public PanelLobby()
		{			
		}

		protected override void OnPanelAwake()
		{
			NGUITools.AddMissingComponent<UJUIEventListener>(_quickPlayBtn.gameObject).onClick = DoQuickPlay;
			NGUITools.AddMissingComponent<UJUIEventListener>(_rewardPlayBtn.gameObject).onClick = DoRewardPlay;
			NGUITools.AddMissingComponent<UJUIEventListener>(_pickingPlayBtn.gameObject).onClick = DoPickingPlay;
			NGUITools.AddMissingComponent<UJUIEventListener>(_superPlayBtn.gameObject).onClick = DoSuperPlay;
			NGUITools.AddMissingComponent<UJUIEventListener>(_momthlyCardBtn.gameObject).onClick = DoMonthlyCard;
		}
		protected override void OnPanelStart()
		{
		}

		protected override void OnPanelEnable()
		{
			if( _enteringTweenReady == false )
				return;
			_enteringTweenReady = false;
			// 開視窗時覆蓋初始狀態
			if( _menuBtn != null )
				_menuBtn.gameObject.SetActive( false );
			if( _activityBtn != null )
				_activityBtn.gameObject.SetActive( false );
			if (_missionBtn != null)
				_missionBtn.gameObject.SetActive(false);
			if( _itemBtn != null )
                _itemBtn.gameObject.SetActive( false );
            if( _photoBtn != null)
                _photoBtn.gameObject.SetActive( false );
			if( _storeBtn != null)
				_storeBtn.gameObject.SetActive( false );
			if( _depositBtn != null )
				_depositBtn.gameObject.SetActive( false );
			if (_profileBtn != null)
				_profileBtn.transform.parent.gameObject.SetActive(false);
            if( _messageBtn != null )
                _messageBtn.gameObject.SetActive(false);
            if( _dailySignBtn != null )
                _dailySignBtn.gameObject.SetActive(false);
			if( _uiMarquee != null )
				_uiMarquee.gameObject.SetActive( false );

            SingletonBase<PlayerData>.Instance.Info.Event.AddListener(InfoEventType.RefreshGold, RefreshQuickPlayInfo);
            SingletonBase<PlayerData>.Instance.Info.Event.AddListener(InfoEventType.ReplyGetMonthlyCardReward, ReplyGetMonthlyCardReward);
			SingletonBase<PlayerData>.Instance.Race.Event.AddListener(RaceEventType.ReplyRaceList, ReplyRaceList);
			if (SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.HasListener(MjLobbyPopupEventType.PopupClosed, OnPopupClosed) == false)
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.AddListener(MjLobbyPopupEventType.PopupClosed, OnPopupClosed);

			sLobby = SingletonBase<SceneManager>.Instance.CurScene as SceneLobby;
			if( sLobby.panelNameFromLastScene == "panel_lobby" )
            {
                PlayEnteringTweenAndStart();
			}

			SingletonBase<LoginManager>.Instance.LoginResultCb = ReloginResultCb;
		}

		protected override void OnPanelDisable()
		{
			if( _enteringTweenReady == true )
				return;
			_enteringTweenReady = true;

            SingletonBase<PlayerData>.Instance.Info.Event.RemoveListener(InfoEventType.RefreshGold, RefreshQuickPlayInfo);
            SingletonBase<PlayerData>.Instance.Info.Event.RemoveListener(InfoEventType.ReplyGetMonthlyCardReward, ReplyGetMonthlyCardReward);
			SingletonBase<PlayerData>.Instance.Race.Event.RemoveListener(RaceEventType.ReplyRaceList, ReplyRaceList);
			if (SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.HasListener(MjLobbyPopupEventType.PopupClosed, OnPopupClosed) == true)
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.RemoveListener(MjLobbyPopupEventType.PopupClosed, OnPopupClosed);
			SingletonBase<LoginManager>.Instance.LoginResultCb = null;

		}

		protected override void OnPanelUpdate()
		{
		}

		protected override void OnPanelDestroy()
		{
		}

		private void ReloginResultCb() 
		{
			if (_isDoQuickPlay == true)
			{
				_isDoQuickPlay = false;
			}
			SingletonBase<LoginManager>.Instance.LoginResultCb = ReloginResultCb;
		}

		private void PlayEnteringTweenAndStart()
		{
			// 更改視窗狀態
			SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.Lobby;
			SetActive( true );
			SetRole( SingletonBase<PlayerData>.Instance.Role.CharNo,
				SingletonBase<PlayerData>.Instance.Role.ClothNo );
			SetRaceRemind();

			_quickTableId = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TableListsData.GetTableIdOfQuickPlay();
			SetQuickPlayInfo(_quickTableId);

			if (SingletonBase<SceneGlobal>.Instance.PanelTitle.IsActive && !SingletonBase<SceneGlobal>.Instance.PanelTitle.IsPlayingTween)
	           	SingletonBase<SceneGlobal>.Instance.PanelTitle.Hide(true);
			InitPopup();			
			OnEnterLobby();
		}

		private void PlayLeavingTweenAndSwitchToLobby()
		{
		}

		private void DoQuickPlay(GameObject e) 
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MJLOBBY_QUICK_TABLE_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
					return;

			if (_isDoQuickPlay == true)
			{
				return;
			}

			if (_quickTableId <= 0) {
				DebugTracer.Error(DebugTracer.KEY_ERROR, "cannot get table index.");
				return;
			}

			SingletonBase<PlayerData>.Instance.SignUpInfo.LatestSignUpTableId = _quickTableId;

			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.JoinBoard.SignUpEnterFailCb = delegate() {
				_isDoQuickPlay = false;
			};
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.JoinBoard.SignUpQuitCb = delegate() {
				_isDoQuickPlay = false;
			};
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.JoinBoard.Show(SingletonBase<PlayerData>.Instance.SignUpInfo.LatestSignUpTableId);
		}

		private static void DoRewardPlay(GameObject e) 
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MJLOBBY_REWARD_TABLE_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
					return;

			SingletonBase<LockManager>.Instance.LockAll("LobbyToRaceList");
			SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.Race;
			RpcSender.RaceList();
		}

		private static void DoPickingPlay(GameObject e) 
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MJLOBBY_SELECT_TABLE_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
					return;

			SingletonBase<LockManager>.Instance.LockAll("LobbyToTableList");
			SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.TableList;
			RpcSender.RaceList();
		}

		private static void DoSuperPlay(GameObject e)
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MJLOBBY_SUPER_TABLE_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
					return;

			var popupBtnList = new List<PopupBtnData>()
			{
				new PopupBtnData(DefString.Confirm, null)
			};
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(4, DefString.GetString(4), popupBtnList, null);
		}

		private void DoMonthlyCard(GameObject e)
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			if (SingletonBase<LoginManager>.Instance.HasNewABHolderAndSwitchToPrelogin())
					return;

			if (!_haveMonthlyCard)
			{
				SingletonBase<LockManager>.Instance.LockUI("MonthCardRPC", true);
				SingletonBase<BillingManager>.Instance.RequestMonthlyCard();
			}
			else if (GameTime.instance.GetAdjustTime() >= SingletonBase<PlayerData>.Instance.Info.MonthCardGemDailyTime)
			{
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MonthlyCard.ShowGetMonthlyCard(DefString.GetString(904));
				SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
			}
			else
			{
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MonthlyCard.ShowMonthlyCardInfo();
				SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
			}
		}

		private static void OnEnterLobby()
		{
			SingletonBase<PlayerData>.Instance.DailyMission.IsNeedToRequestData();
			SingletonBase<PlayerData>.Instance.SystemNotice.Check();
			SingletonBase<PlayerData>.Instance.PrepaidPromotion.Check();
			SingletonBase<PlayerData>.Instance.Evaluation.Check();

			// 存款確認
			if (Time.time > SceneGlobal.DepositCheckTimer + SceneGlobal.DepositCheckCD)
			{
				SingletonBase<BillingManager>.Instance.RequestInitDeposit();
				SceneGlobal.DepositCheckTimer = Time.time;
			}
		}

		private void SetTitle(string playerTitle)
		{
			_title.gameObject.SetActive(!string.IsNullOrEmpty(playerTitle));
			_title.text = playerTitle;
		}

		private void SetName(string value)
		{
			_name.text = value;
		}

		private void SetNickname(string nickname)
		{
			_nickname.text = nickname;
		}

		private void SetDan(int dan)
		{
			_dan.text = string.Format(DefString.GetString(1401), dan);
		}

		private void SetMoney(double money)
		{
			_money.text = SingletonBase<PlayerData>.Instance.Info.GetMoneyString(money);
		}

		private void SetBonus(double bonus)
		{
			_bonus.text = bonus.ToString("F0");
		}

        private void SetRole( int roleId, int clothId )
        {
			GameFunc.SetMMHalfAtlas(_role, roleId, clothId);
        }
		
		private void SetQuickPlayInfo( uint quickTableId )
		{
			TableInfo info = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TableListsData.tables[quickTableId];
			string tx;
			if( quickTableId != 1 ){
				string txBetTai = string.Format( DefString.GetString( 1402 ), info.boardRuleInfo.bet, info.boardRuleInfo.tai );
				string txRound = string.Format( "[FF76F0]{0}[FFFFFF]{1}"
					, info.boardRuleInfo.round
					, info.boardRuleInfo.round_type == 0
						? DefString.GetString( 1403 )
					    : DefString.GetString( 1404 ) );
				tx = string.Format( "{0} {1}", txBetTai, txRound );
			}
			else
				tx = info.tableStringInfo.money_text;
			_quickPlayInfo.text = tx;
		}

		private void SetMonthlyCardInfo()
		{
			if( GameTime.instance.GetAdjustTime() > SingletonBase<PlayerData>.Instance.Info.MonthCardEndTime) //已過期
			{
				_monthlyRewardRemind.gameObject.SetActive(false);
				_haveMonthlyCard = false;
			}
			else // 還是月卡會員
			{
				_haveMonthlyCard = true;

				//判斷當天有沒有領取
				if (GameTime.instance.GetAdjustTime() >= SingletonBase<PlayerData>.Instance.Info.MonthCardGemDailyTime)
				{
					_monthlyRewardRemind.gameObject.SetActive(true);
				}
				else 
				{
					_monthlyRewardRemind.gameObject.SetActive(false);
				}
			}
		}

		private void ShowEvaluation()
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MJLOBBY_SHOW_EVALUATION);
			if (SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("evaluation") != null)
			{
				SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("evaluation", false);
			}
			else
			{
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.Dispatch(MjLobbyPopupEventType.PopupClosed);
			}
		}

		private void ShowFacebookShare()
		{
			List<PopupBtnData> popupBtnList = new List<PopupBtnData>();
			PopupBtnData btn01 = new PopupBtnData(DefString.GetString(1700),() => 
			{
				int facebookId = 0;
				if (SingletonBase<PlayerData>.Instance.Info.ShowFacebookShareFlag == 1)
				{
					facebookId = 15;
				}
				else if (SingletonBase<PlayerData>.Instance.Info.ShowFacebookShareFlag == 2)
				{
					facebookId = 16;
				}

				FbShareDesignData data = SingletonBase<DesignTableManager>.Instance.GetDesignTable<FbShareDesignTable>().GetDesignData(facebookId);
				SingletonBase<PlayerData>.Instance.Info.ShowFacebookShareFlag = 0;
				if (data == null)
				{
					return;
				}
				string msg = data.string_msg;
				string linkAndroid = data.string_link_android;
				string pic = data.string_pic;
				string decrip = string.Format(data.string_decrip);
				string name = data.string_name;
				string caption = data.string_caption;
				com.telveza.mars.FacebookFunction.PostMessage( msg, linkAndroid, pic, decrip, name, caption );
			});



			popupBtnList.Add(btn01);
			popupBtnList.Add(new PopupBtnData(DefString.Cancel, () => {
				SingletonBase<PlayerData>.Instance.Info.ShowFacebookShareFlag = 0;
			}));
			string message = string.Empty;
			if (SingletonBase<PlayerData>.Instance.Info.ShowFacebookShareFlag == 1)
			{
				message = DefString.GetString(1704);
			}
			else if (SingletonBase<PlayerData>.Instance.Info.ShowFacebookShareFlag == 2)
			{
				message = DefString.GetString(1706);
			}
			System.Action callback = delegate() 
			{
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.Dispatch(MjLobbyPopupEventType.PopupClosed);
				SingletonBase<PlayerData>.Instance.Info.ShowFacebookShareFlag = 0;
			};

			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(message, popupBtnList, callback);
		}

		private static void ShowLuckyDeposit() {
			SingletonBase<LuckyDeposit>.Instance.ShowLuckyDeposit();
		}

		private void CheckAndShowBankruptcyGuide()
		{
			//If signed up table is above Table#1, Set this flag to false.
			uint tabelIndex = SingletonBase<PlayerData>.Instance.SignUpInfo.LatestSignUpTableId;
			SingletonBase<PlayerData>.Instance.BankruptcyGuide.LastSignUpTable = tabelIndex;
			if (tabelIndex > 1)
			{
				SingletonBase<PlayerData>.Instance.BankruptcyGuide.ShowPopup = false;
			}

			//Show popup
			int signUpLimit = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TableListsData.GetTableInfo(1).signUpLimitInfo.upper_property;
			bool isBankruptcyProtect = GameFunc.CheckBankruptcyProtect();
			//If Table is not Table#1, Show Guidence.
			if (tabelIndex != 1)
			{
				SingletonBase<DepositManager>.Instance.DepositShowType = DepositManager.ShowType.BANKRUPTCYGUIDE;
				SingletonBase<PlayerData>.Instance.BankruptcyGuide.ShowType = 1;
				TableInfo info = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TableListsData.GetTableInfo(tabelIndex);
				
				string tx;
				if (isBankruptcyProtect)
					tx = DefString.GetString(607);
				else
					tx = DefString.GetString(608);

				string tx_new = string.Format(tx,info.boardRuleInfo.bet, info.boardRuleInfo.tai);
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MdPopup.Show(38, 2, tx_new, SingletonBase<DepositManager>.Instance.RequestDeposit);
				SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_LOBBY_BANKRUPTCY_GRUID_SHOW_DEPOSIT);
			}
			else if (SingletonBase<PlayerData>.Instance.Info.Gold < signUpLimit && !SingletonBase<PlayerData>.Instance.BankruptcyGuide.ShowPopup)
			{
				SingletonBase<PlayerData>.Instance.BankruptcyGuide.ShowPopup = true;
				SingletonBase<DepositManager>.Instance.DepositShowType = DepositManager.ShowType.BANKRUPTCYGUIDE;
				SingletonBase<PlayerData>.Instance.BankruptcyGuide.ShowType = 2;
				string tx;
				if (isBankruptcyProtect)
					tx = DefString.GetString(603);
				else
					tx = DefString.GetString(604);
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MdPopup.Show(22, 8, tx, SingletonBase<DepositManager>.Instance.RequestDeposit);
				SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_LOBBY_BANKRUPTCY_GRUID_SHOW_DEPOSIT);
			}
			else
			{
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.Dispatch(MjLobbyPopupEventType.PopupClosed);
			}
		}

		private void ShowRanking()
		{
			SingletonBase<PlayerData>.Instance.PlayerRanking.Event.AddListener(RankingEventType.GET_POPUP_DATA_REPLY, OnReplyGetPopupData);
			PanelRanking.SetForOpenPopupInMjLobby();
			PanelRanking.RequestRankingPopupData();
		}

		private void SetMessageRemind()
		{
			if (SingletonBase<PlayerData>.Instance.Message.Count > 0)
				_messageRemind.gameObject.SetActive(true);
			else
				_messageRemind.gameObject.SetActive(false);
		}

		public void SetDailyMessionRemind()
		{
			if (SingletonBase<PlayerData>.Instance.DailyMission.IsOneFinish())
				_dailyMissionRemind.gameObject.SetActive(true);
			else
				_dailyMissionRemind.gameObject.SetActive(false);
		}

		public void SetDailyRewardRemind()
		{
			if (GameTime.instance.GetAdjustTime() >= SingletonBase<PlayerData>.Instance.DailyReward.NextGetRewardTime)
				_dailySignRemind.gameObject.SetActive(true);
			else
				_dailySignRemind.gameObject.SetActive(false);
		}

		private void SetStoreDiscountRemind()
		{
			_storeDiscountRemind.gameObject.SetActive(SingletonBase<PlayerData>.Instance.Info.StoreDiscountStatue);
		}

		private void SetRaceRemind()
		{
			_raceRemind.gameObject.SetActive(SingletonBase<PlayerData>.Instance.Race.IsRaceStart);
		}
		private void SetMenuRemind(RoleEvent evt = null)
		{
			_menuRemind.gameObject.SetActive(false);
		}
					
		private void InitPopup()
		{
			//Lucky deposit
			if (SingletonBase<LuckyDeposit>.Instance.CheckLuckyDeposit()) {
				EventDelegate.Callback a = delegate() {
					SingletonBase<LuckyDeposit>.Instance.ShowLuckyDeposit();
				};
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Enqueue(a);
			}

			//Bankruptcy popup
			if (CheckBankruptcyGuide())
			{
				EventDelegate.Callback bankruptcyCb = delegate() {
					CheckAndShowBankruptcyGuide();
				};
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Enqueue(bankruptcyCb);
			}

			//Evaluation
			if (CheckEvaluation())
			{
				EventDelegate.Callback evaluationCb = delegate() {
					ShowEvaluation();
				};
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Enqueue(evaluationCb);
			}

			//Facebook
			if (CheckFB())
			{
				EventDelegate.Callback facebookCb = delegate() {
					ShowFacebookShare();
				};
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Enqueue(facebookCb);
			}

			// Ranking leaderboard
			if (PanelRanking.MjShowed == false && SingletonBase<DefineValue>.Instance.GetRankingEnabled() == true)
			{
				PanelRanking.MjShowed = true;
				EventDelegate.Callback leaderboardCb = delegate() {
					ShowRanking();
				};
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Enqueue(leaderboardCb);
			}

			SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.ProcessQueue();
		}

		private void OnPopupClosed(MjLobbyPopupEvent e) 
		{
			SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Processing = false;
			SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.ProcessQueue();
		}

		private static bool CheckFB()
		{
			bool isBind = false;
			if (com.telveza.mars.FacebookFunction.IsBindSysFacebook() || com.telveza.mars.FacebookFunction.IsBindFacebook()) {
				isBind = true;
			}
			
			if (isBind == true && SingletonBase<PlayerData>.Instance.Info.ShowFacebookShareFlag > 0) {
				bool isOpened = !GameRuntime.ContainServerEnable(ServerEnableKey.FACEBOOK) || GameRuntime.GetServerEnable(ServerEnableKey.FACEBOOK);
				return isOpened;
			}

			return false;
		}

		private static bool CheckEvaluation()
		{
			return SingletonBase<PlayerData>.Instance.Evaluation.CheckShow();
		}

		private static bool CheckBankruptcyGuide()
		{
			if (ClientPrefs.ShowBankruptcyGuide == 1)
			{
				ClientPrefs.ShowBankruptcyGuide = 0;

				uint tabelIndex = SingletonBase<PlayerData>.Instance.SignUpInfo.LatestSignUpTableId;

				if (tabelIndex == 0)
					return false;

				if (tabelIndex == 1)
					return true;

				TableInfo table = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TableListsData.GetTableInfo(tabelIndex);
				float money = (float)GameFunc.GetMoney((uint)table.signUpLimitInfo.coin_type);
				int checkResult = table.CheckSighUpProperLimit(money);
				 
				if (checkResult == (int)GAME_MENU_STATUS.NO_ENOUGH_CHIP)
				{
					return true;
				}
			}
			return false;
		}

		private void OnReplyGetPopupData(RankingEvent e)
		{
			SingletonBase<LockManager>.Instance.UnlockAll("RankingRpc");
			SingletonBase<PlayerData>.Instance.PlayerRanking.Event.RemoveListener(RankingEventType.GET_POPUP_DATA_REPLY, OnReplyGetPopupData);
			
			if (SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("ranking") != null)
			{
				SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("ranking", false);
			}
			else
			{
				Log.Warn("scene({0}) doesn't have subscene({1})", SingletonBase<SceneManager>.Instance.CurScene.SceneName, "ranking");
				SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.Dispatch(MjLobbyPopupEventType.PopupClosed);
			}
		}

		private void RefreshQuickPlayInfo(InfoEvent evt) 
		{
			_quickTableId = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TableListsData.GetTableIdOfQuickPlay();
			SetQuickPlayInfo(_quickTableId);
		}

		private void RefreshGold(InfoEvent evt)
		{
			SetMoney(SingletonBase<PlayerData>.Instance.Info.Gold);
		}

		private void RefreshBonus(InfoEvent evt)
		{
			SetMoney(SingletonBase<PlayerData>.Instance.Info.Bonus);
		}

		private void ReplyGetMonthlyCardReward(InfoEvent evt)
		{
			SingletonBase<LockManager>.Instance.UnlockUI("MonthCardRPC", true);
			SetMonthlyCardInfo();
		}

		private static void ReplyRaceList(RaceEvent e) 
		{
			SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Hide(delegate() {
				if (SingletonBase<WndTypeManager>.Instance.NowWndType == WndTypeManager.WndType.Race) {
					SingletonBase<LockManager>.Instance.UnlockAll("LobbyToRaceList");
					SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("raceList", false);
				}else if (SingletonBase<WndTypeManager>.Instance.NowWndType == WndTypeManager.WndType.TableList) {
					SingletonBase<LockManager>.Instance.UnlockAll("LobbyToTableList");
					SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("tableList", false);
				}
				SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
			});
		}
	}
}
