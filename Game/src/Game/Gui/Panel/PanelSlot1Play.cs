/*
 * Drives a 15-line slot machine screen: it keeps the bet amount and line count within the player's
 * gold, sends spin requests, and uses Lua scripts to scroll and stop the reel disk and to hold the
 * auto-spin count. A spin runs like this: SendSpin sends the request, the REPLY_SPIN event starts
 * scrolling, and OnReplyResult stores the static diskData. StopDisk polls until that data exists
 * and hands it to Lua, and OnAllScrollStop then starts the win-display coroutine. The CanPlay
 * setter is the hub: setting it true either refreshes the buttons or, while an auto, free-play or
 * ticket count is left, schedules the next spin. Ticket and free-play (scatter) modes change where
 * the spin count comes from, and they are entered and left through a queue of start-up checks.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TitanUtil;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Project;
using Game.Project.Player;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Form.Table;
using Game.Gui.Component;
using Game.Gui.Animation;
using Game.Common;
using Game.Core.Util;
using Game.Utility;
using Game.RpcImplement;
using com.telveza.mars;

namespace Game.Gui.Panel
{
	/// <summary>
	/// Panel hooks come from PanelBase. OnPanelStart fills the start-up queue once, while every
	/// enable rebuilds the UI and reattaches the handlers.
	/// </summary>
	public class PanelSlot1Play : PanelBase
	{
		public enum SLOT_STATE
		{
			INIT = 0,
			PRE_START,
			START,
			SCROLLING,
			PRE_STOP,
			STOP,
			ANIMA,
		}

		public enum JACKPOT_ANI_TYPE
		{
			Jp1 = 0,
			Jp2,
		}

		public enum AWARD_ANI_TYPE
		{
			ONE = 1,
			TWO,
			THREE,
			FOUR,
			FIVE,
			SIX,
			SEVEN,
			EIGHT,
			NINE,
			A = 10,
			K,
			Q,
			J,
		}

		/// <summary>
		/// Symbol values from diskData.disk are cast straight into this enum and into
		/// AWARD_ANI_TYPE. The numbers must therefore match the symbol ids the result data carries:
		/// 1 to 9, then A=10 through J=13.
		/// </summary>
		public enum AWARD_END_TYPE
		{
			ONE = 1,
			TWO,
			THREE,
			FOUR,
			FIVE,
			SIX,
			SEVEN,
			EIGHT,
			NINE,
			A = 10,
			K,
			Q,
			J,
		}

		public enum BONUS_ANI_TYPE
		{
			bouns1 = 0,
			bonus2 = 1,
		}

		[SerializeField] private float SCROLL_MAX_SEC = 1f;
		private const float JP_SCROLL_DURATION = 4f;
		/// <summary>
		/// Win thresholds are multiples of the per-line bet. CheckBigWinAnimation compares
		/// diskData.winMoney against CurrentBetMoney times these rates, so with a bet of 20 the
		/// defaults give a big win from 2000, a super win from 20000 and a mega win from 40000.
		/// </summary>
		[SerializeField] private int BIGWIN_SHOW_RATE = 100;
		[SerializeField] private int SUPERWIN_SHOW_RATE = 1000;
		[SerializeField] private int MEGAWIN_SHOW_RATE = 2000;
		/// <summary>
		/// OnChooseAuto indexes this array by the clicked button's sibling position, so the order
		/// of the child buttons in the choice group must match these counts.
		/// </summary>
		[SerializeField] private int[] AUTO_SPIN_COUNT = new int[]{999999999, 50, 100, 200};
		[SerializeField] private int[] BET_MONEY_TYPE = new int[]{20, 50, 100, 300};
		/// <summary>
		/// Delay in seconds before the SendSpin that the CanPlay setter schedules during auto,
		/// free-play or ticket runs.
		/// </summary>
		[SerializeField] private float DebugTestSendPlayDelay = 0.2f;
		private const int maxLineCount = 15;
		private const int maxPicCount = 15;
		private const float EACH_ANI_MAX_SEC = 2f;
		private const int scroll_count = 10;
		private const string BTN_AUTO_N = "btn_auto_n";
		private const string BTN_AUTO_O = "btn_auto_o";
		private const string BTN_AUTO_D = "btn_auto_d";
		private const string BTN_STOP_AUTO_N = "btn_stop_auto_n";
		private const string BTN_STOP_AUTO_O = "btn_stop_auto_o";
		private const string BTN_STOP_AUTO_D = "btn_stop_auto_d";
		private const string BTN_SPIN_N = "btn_spin_n";
		private const string BTN_SPIN_O = "btn_spin_o";
		private const string BTN_SPIN_D = "btn_spin_d";
		private const string BTN_STOP_N = "btn_stop_n";
		private const string BTN_STOP_O = "btn_stop_o";
		private const string BTN_STOP_D = "btn_stop_d";
		private const string DISK_ITEM = "slot{0}";
		[SerializeField] private UILabel _jp1Label;
		[SerializeField] private UILabel _jp2Label;
		[SerializeField] private UILabel _betMoneyLabel;
		[SerializeField] private UILabel _betLineLabel;
		[SerializeField] private UILabel _betSumLabel;
		[SerializeField] private UILabel _winMoneyLabel;
		[SerializeField] private UILabel _ownMoneyLabel;
		[SerializeField] private UILabel _autoTimesLabel;
		[SerializeField] private UILabel _lineMoneyLabel;
		[SerializeField] private UILabel _betInfoLabel;
		[SerializeField] private UIButton _playBtn;
		[SerializeField] private UIButton _autoBtn;
		[SerializeField] private UIButton _backBtn;
		[SerializeField] private UIButton _paymentBtn;
		[SerializeField] private UIButton _betTableBtn;
		[SerializeField] private UIButton _betMoneyBtn;
		[SerializeField] private UIButton _betLineBtn;
		[SerializeField] private UIButton _awardInfoBtn;
		[SerializeField] private UIButton _chooseAutoBtn;
		[SerializeField] private UIButton _postFbBtn;
		[SerializeField] private UIButton _closeBtn;
		[SerializeField] private slot1_award_item _awardAniObject;
		[SerializeField] private slot1_award_jp _jpAniObject;
		[SerializeField] private slot1_award_bonus _bonusAniObject;
		[SerializeField] private slot1_award_end[] _awardEndAniObjects;
		[SerializeField] private slot1_award_scatter_in _scatter_in;
		[SerializeField] private slot1_award_scatter_end _scatter_end;
		[SerializeField] private slot1_award_bigwin _bigwinAniObject;
		[SerializeField] private slot1_award_superwin _superwinAniObject;
		[SerializeField] private slot1_award_megawin _megawinAniObject;
		[SerializeField] private GameObject[] _line;
		[SerializeField] private GameObject[] _lineBall;
		[SerializeField] private GameObject _lineMoney;
		[SerializeField] private GameObject _logoObj;
		[SerializeField] private GameObject _betInfoGroup;
		[SerializeField] private GameObject _chooseAutoGroup;
		[SerializeField] private GameObject _disk;
		[SerializeField] private GameObject _quick_spin;
		[SerializeField] private UiLobbyCertificate _uiLobbyCertificate;
		[SerializeField] private UiChatMessage _uiChatMessage;
		[SerializeField] private ParticleSystem _coinRoll;
		[SerializeField] private bool ENABLE_EVALUTION;
		[SerializeField] private bool ENABLE_FBPOST;

		/// <summary>
		/// Holds the result of the current spin and is shared statically. PrepareScrollDisk clears
		/// it and OnReplyResult fills it, while StopDisk, the animation code and CaculateWinRate
		/// read it, so those paths assume it is set once the reels stop.
		/// </summary>
		public static slot1_disk_data diskData = null;
		public static float waitingTime;

		private bool _canPlay = true;
		/// <summary>
		/// Setting this true while a bet-list change is pending and no ticket or free play is
		/// active re-picks the bet with InitBetMoney, and cancels normal auto spin if the bet
		/// changed. If a spin count then remains, the next spin is scheduled and the buttons are
		/// left alone. Otherwise the play button shows stop sprites while play is blocked, and the
		/// bet buttons follow the flag.
		/// </summary>
		public bool CanPlay
		{
			get
			{
				return _canPlay;
			}

			set
			{
				_canPlay = value;
				if( _needUpdateBetMoney && _canPlay  && !ScatterMode && !TicketMode )
				{
					int checkMoney = CurrentBetMoney;
					InitBetMoney(true);
					if( checkMoney != CurrentBetMoney )
					{
						AutoSpinCountLeft = 0;
					}
					_needUpdateBetMoney = false;
				}
				if( IsAutoSpin && _canPlay )
				{
					Invoke( "SendSpin", DebugTestSendPlayDelay );
				}
				else
				{
					OnUpdatePlayButton(!_canPlay);
					OnUpdateBetMoneyButton(_canPlay);
					// The line button is enabled only when the game data allows choosing lines.
					OnUpdateBetLineButton(PlayerData.Instance.GetPlatformGameData<Slot1Data>().CanChooseLine ? _canPlay : false);
					// The auto button stays usable during a running auto run so it can be stopped,
					// and this branch disables it in ticket mode.
					_autoBtn.isEnabled = (IsAutoSpin || _canPlay) && !TicketMode;
					UIButtonColor.State state = _autoBtn.isEnabled ? UIButtonColor.State.Hover : UIButtonColor.State.Disabled;
					_autoBtn.SetState( state, true );
				}
			}
		}

		public int CurrentBetMoney
		{
			get
			{
				return _currentBetMoney;
			}
			
			// These private setters also refresh the labels, so assigning the bet or the line
			// alone keeps the shown total in step.
			private set
			{
				_currentBetMoney = value;
				OnUpdateBetMoney( _currentBetMoney );
			}
		}

		public int CurrentBetLine
		{
			get
			{
				return _currentBetLine;
			}

			private set
			{
				_currentBetLine = value;
				OnUpdateBetLine(_currentBetLine);
			}
		}

		/// <summary>
		/// This is true whenever the current mode's remaining count is positive. Free plays and
		/// ticket spins therefore count as auto spin and are driven by the same CanPlay scheduling.
		/// </summary>
		private bool IsAutoSpin
		{
			get
			{
				return AutoSpinCountLeft > 0;
			}
		}

		private bool ScatterMode
		{
			get
			{
				return _scatterMode;
			}

			// Entering free play hides the logo. Leaving it restores the logo and pushes the
			// scatter intro object to a fixed state.
			set
			{
				_scatterMode = value;
				if( _scatterMode )
				{
					_logoObj.SetActive(false);
				}
				else
				{
					_logoObj.SetActive( true );
					_scatter_in.OnState(256);
				}
			}
		}

		/// <summary>
		/// In free-play or ticket mode reads come from Slot1Data, and otherwise from the Lua
		/// auto-spin panel, but the setter writes only to Lua. Decrementing or zeroing this value
		/// in those two modes therefore changes the Lua count, not the count in Slot1Data.
		/// </summary>
		private int AutoSpinCountLeft
		{
			get
			{
				if( ScatterMode )
				{
					return PlayerData.Instance.GetPlatformGameData<Slot1Data>().FreePlay.count;
				}
				else if( TicketMode )
				{
					return PlayerData.Instance.GetPlatformGameData<Slot1Data>().Ticket.spinTimes;
				}
				return CallLuaQuickSpinPanelGetAutoCount();
			}

			set
			{
				CallLuaQuickSpinPanelRefreshAutoCount(value, 0, 0);
				OnUpdateAutoTimes( CallLuaQuickSpinPanelGetAutoCount() );
				OnUpdateAutoButton( IsAutoSpin );
			}
		}

		private bool TicketMode
		{
			get
			{
				return _ticketMode;
			}

			// Leaving ticket mode requests the machine bet list again.
			set
			{
				_ticketMode = value;
				if( !_ticketMode )
				{
					RpcSender.MachineBetList();
				}
			}
		}

		/// <summary>
		/// Win-line controllers keyed by line number 1 to 15, built lazily by InitLineObject.
		/// </summary>
		private Dictionary<int, winLineCtrl> _winLines;
		/// <summary>
		/// Reel cell positions keyed by the cell index as a string. The dictionary is handed to the
		/// Lua disk init, and the award animations look positions up in it.
		/// </summary>
		private Dictionary<string, Vector3> _itemPositionDic;
		/// <summary>
		/// Bet values in descending order. OnBetMoneyBtnClick cycles through them, and
		/// OnUpdateBetType only ever adds values.
		/// </summary>
		private List<int> _betMoneyList;
		private float _spinTimer;
		private bool _stoping;
		private int _isScrollingCount;
		private int _stopScrollingCount;
		private int[] _endShowingCount;
		private int _currentBetMoney;
		private int _currentBetLine;
		/// <summary>
		/// SendSpin sets this and OnReplyResult clears it, so repeated clicks or scheduled calls
		/// send one request per result.
		/// </summary>
		private bool _waitingRpc;
		private bool _scatterMode;
		/// <summary>
		/// Set when new bet values arrive. The CanPlay setter consumes it the next time play is
		/// allowed outside ticket and free-play modes.
		/// </summary>
		private bool _needUpdateBetMoney;
		private bool _ticketMode;
		private string _scrollFunctionName = string.Empty;
		#region  UnityEngine

		protected override void OnPanelAwake()
		{
		}
		
		protected override void OnPanelStart()
		{
			// The start-up checks are queued once here; OnSetActive(true) later pulls the first
			// one.
			SetBeginningAction();
		}
		
		protected override void OnPanelEnable()
		{
			// Runs on every enable and resets the disk, bet, line, money and jackpot displays
			// before the handlers are attached.
			InitUI();
			
			_playBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnPlayBtnClick;
			// The auto button opens the Lua auto-spin chooser instead of toggling auto directly.
			_autoBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnChooseAutoClick;
			_backBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBackBtnClick;
			_paymentBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnPaymentBtnClick;
			_betTableBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBetTableBtnClick;
			_betMoneyBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBetMoneyBtnClick;
			_betLineBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBetLineBtnClick;

			_jp1Label.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnJp1Click;
			
			_jp2Label.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnJp2Click;

			_awardInfoBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnAwardInfoClick;
			
			_chooseAutoBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnChooseAutoClick;

			// Each listener is added only if it is missing, so repeated enable cycles register no
			// duplicates; OnPanelDisable removes them again.
			if( !PlayerData.Instance.Info.Event.HasListener((int)InfoEventType.RefreshGold, InitOwnMoney) )
			{
				PlayerData.Instance.Info.Event.AddListener((int)(InfoEventType.RefreshGold), InitOwnMoney);
			}
			
			if( !PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener( Slot1Event.UPDATE_JP1, InitJackpot ) )
			{
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener( Slot1Event.UPDATE_JP1, InitJackpot );
			}
			
			if( !PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener(	Slot1Event.UPDATE_JP2, InitJackpot ) )
			{
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener( Slot1Event.UPDATE_JP2, InitJackpot );
			}
			
			if( !PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener( Slot1Event.REPLY_SPIN, OnRplySpin ) )
			{
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener( Slot1Event.REPLY_SPIN, OnRplySpin );
			}
			
			if( !PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener( Slot1Event.REPLY_RESULT ,OnReplyResult ) )
			{
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener( Slot1Event.REPLY_RESULT, OnReplyResult );
			}
			
			if( !PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener( Slot1Event.UPDATE_BETTYPE ,OnUpdateBetType ) )
			{
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener( Slot1Event.UPDATE_BETTYPE, OnUpdateBetType );
			}
			
			if( !PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener( Slot1Event.UPDATE_TICKET_SPIN_COUNT ,OnUpdateTicketSpinCount ) )
			{
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener( Slot1Event.UPDATE_TICKET_SPIN_COUNT, OnUpdateTicketSpinCount );
			}
			
			if( !PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener( Slot1Event.GAME_RECONNECT ,OnGameReconnect ) )
			{
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener( Slot1Event.GAME_RECONNECT, OnGameReconnect );
			}
			
			_uiLobbyCertificate.Show();
			_uiChatMessage.Show();
		}
		
		protected override void OnPanelDisable()
		{
			_playBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			_autoBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			_backBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			_paymentBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			_betTableBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			_betMoneyBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			_betLineBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			PlayerData.Instance.Info.Event.RemoveListener((int)(InfoEventType.RefreshGold), InitOwnMoney);
			PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener(Slot1Event.UPDATE_JP1, InitJackpot);
			PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener(Slot1Event.UPDATE_JP2, InitJackpot);
			PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener( Slot1Event.REPLY_SPIN, OnRplySpin);
			PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener( Slot1Event.REPLY_RESULT, OnReplyResult );
			PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener( Slot1Event.UPDATE_BETTYPE, OnUpdateBetType );
			PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener( Slot1Event.UPDATE_TICKET_SPIN_COUNT, OnUpdateTicketSpinCount );
			PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener( Slot1Event.GAME_RECONNECT, OnGameReconnect );
			_uiLobbyCertificate.Hide();
			_uiChatMessage.Hide();
		}
		
		protected override void OnPanelUpdate()
		{
			
		}
		
		protected override void OnPanelDestroy()
		{
		}

		protected override void OnSetActive(bool active)
		{
			TitanUtil.Log.Debug("{0}", active);
			if( active )
			{
				// Each activation dequeues at most one start-up action; the rest run through the
				// chain that each action continues.
				CheckBeginningAction();
			}
		}

		#endregion

		private void OnUpdateJp1(long money)
		{
			if (_jp1Label == null)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR, "variable(_jp1Label) is null.");
				return;
			}

			// The label scrolls to the new value over JP_SCROLL_DURATION seconds through a
			// TurnScrollValue component, which is added on first use.
			double scrlStartVal = Convert.ToDouble( money );
			_jp1Label.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue( scrlStartVal, JP_SCROLL_DURATION, true );
		}
		
		private void OnUpdateJp2(long money)
		{
			if (_jp2Label == null)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR, "variable(_jp2Label) is null.");
				return;
			}
			
			double scrlStartVal = Convert.ToDouble( money );
			_jp2Label.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue( scrlStartVal, JP_SCROLL_DURATION, true );
		}

		private void OnUpdateBetMoney( long money )
		{
			if (_betMoneyLabel == null)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR, "variable(_betMoneyLabel) is null.");
				return;
			}

			_betMoneyLabel.text = money.ToString();
			// The shown total is bet times lines, for example 20 × 15 = 300. When the bet is set
			// before the line, this first uses the old line count, and the total is corrected when
			// CurrentBetLine is assigned.
			OnUpdateBetSum( CurrentBetMoney * CurrentBetLine );
		}

		private void OnUpdateBetMoneyButton( bool enable )
		{
			if( _betMoneyBtn == null )
			{
				return;
			}

			_betMoneyBtn.isEnabled = enable;
			if( enable )
			{
				_betMoneyBtn.SetState( UIButtonColor.State.Hover, true );
			}
		}

		private void OnUpdateBetLine( int count )
		{
			if (_betLineLabel == null)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR, "variable(_betLineLabel) is null.");
				return;
			}
			
			_betLineLabel.text = count.ToString();
			OnUpdateBetSum( CurrentBetMoney * CurrentBetLine );
		}

		private void OnUpdateBetLineButton( bool enable )
		{
			if( _betLineBtn == null )
			{
				return;
			}
			
			_betLineBtn.isEnabled = enable;
		}

		private void OnUpdateBetSum(long money)
		{
			if (_betSumLabel == null)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR, "variable(_betSumLabel) is null.");
				return;
			}
			
			_betSumLabel.text = money.ToString();
		}

		private void OnUpdateOwnMoney(long money)
		{
			if (_ownMoneyLabel == null)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR, "variable(_ownMoneyLabel) is null.");
				return;
			}

			double scrlStartVal = Convert.ToDouble( money );
			_ownMoneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue( scrlStartVal, 1.0, true );
		}

		private void OnUpdateWinMoney(long money)
		{
			if (_winMoneyLabel == null)
			{
				DebugTracer.Error(DebugTracer.KEY_ERROR, "variable(_winMoneyLabel) is null.");
				return;
			}

			_winMoneyLabel.text = money.ToString();
		}

		private void OnUpdateAutoTimes(int count)
		{
			if( _autoTimesLabel == null )
			{
				DebugTracer.Error( DebugTracer.KEY_ERROR, "variable(_autoTimesLabel) is null." );
				return;
			}

			_autoTimesLabel.text = count.ToString();
		}

		private void OnUpdateAutoButton(bool isAuto)
		{
			if( _autoBtn == null )
			{
				DebugTracer.Error( DebugTracer.KEY_ERROR, "variable(_autoBtn) is null.");
				return;
			}

			if( isAuto )
			{
				_autoBtn.normalSprite = BTN_STOP_AUTO_N; 
				_autoBtn.hoverSprite = BTN_STOP_AUTO_O; 
				_autoBtn.pressedSprite = BTN_STOP_AUTO_O; 
				_autoBtn.disabledSprite = BTN_STOP_AUTO_D;
			}
			else
			{
				_autoBtn.normalSprite = BTN_AUTO_N; 
				_autoBtn.hoverSprite = BTN_AUTO_O; 
				_autoBtn.pressedSprite = BTN_AUTO_O; 
				_autoBtn.disabledSprite = BTN_AUTO_D;
			}
		}

		private void OnUpdatePlayButton(bool isPlay)
		{
			if( _playBtn == null )
			{
				DebugTracer.Error( DebugTracer.KEY_ERROR, "variable(_playBtn) is null.");
				return;
			}
			
			
			// isPlay true means a spin is in progress, so the button offers stop.
			if(isPlay)
			{
				_playBtn.normalSprite = BTN_STOP_N; 
				_playBtn.hoverSprite = BTN_STOP_O; 
				_playBtn.pressedSprite = BTN_STOP_O; 
				_playBtn.disabledSprite = BTN_STOP_D;
			}
			else
			{
				_playBtn.normalSprite = BTN_SPIN_N; 
				_playBtn.hoverSprite = BTN_SPIN_O; 
				_playBtn.pressedSprite = BTN_SPIN_O; 
				_playBtn.disabledSprite = BTN_SPIN_D;
			}

			// While any spin count remains, the button is disabled because spins start
			// automatically.
			if( IsAutoSpin )
			{
				_playBtn.isEnabled = false;
			}
			else
			{
				_playBtn.isEnabled = true;
			}
		}

		/// <summary>
		/// 中獎線顯示
		/// </summary>
		/// <param name="no">序號 0~14</param>
		/// <param name="state">狀態 0:隱藏 1:灰 2:白</param>
		public void OnUpdateLine(int no, int state)
		{
			// The line objects are created lazily, because InitDiskScrollView can call this before
			// they exist. Unknown line numbers are ignored by the ContainsKey check below.
			if( _winLines == null )
			{
				InitLineObject();
			}

			if (_winLines.ContainsKey(no))
			{
				_winLines[no].State = state;
			}
		}

		/// <summary>
		/// 得獎金額顯示
		/// </summary>
		/// <param name="lineNo">線號 0~14</param>
		/// <param name="pos">位置</param>
		/// <param name="enable">啟用</param>
		public void OnSetLineMoneyActive(int lineNo, Vector3 pos, bool enable)
		{
			if (_lineMoney == null)
			{
				TitanUtil.Log.Warn("_lineMoney is null.");
				return;
			}

			// Vector3.zero means keep the current position.
			if( pos != Vector3.zero )
			{
				_lineMoney.transform.position = pos;
			}
			
			// A lineNo of -1 skips the text update. For the three bonus reward cases the method
			// returns before changing visibility, so the label keeps its previous state.
			if (lineNo != -1 && _lineMoneyLabel != null)
			{
				if(diskData.rewardCase != (int)Slot1Data.RewardCase.Bonus1 && 
				   diskData.rewardCase != (int)Slot1Data.RewardCase.Bonus2 &&
				   diskData.rewardCase != (int)Slot1Data.RewardCase.Bonus3)
				{
					_lineMoneyLabel.text = diskData.lineReward[lineNo].ToString();
				}
				else
				{
					return;
				}
			}

			_lineMoney.SetActive(enable);
		}
			
		private void InitUI()
		{
			// The Lua disk init runs first and also sets CanPlay true. On the first enable
			// InitBetMoney then runs while CurrentBetLine is still 0, so any positive gold picks
			// the largest bet, and InitBetLine trims the lines to fit.
			InitDiskScrollView();
			// 維護押注點數
			InitBetMoney(false);
			// 最大押線
			InitBetLine();
			// 維護個人資訊
			InitOwnMoney();
			// 維護JP
			InitJackpot();
			// 玩家得分
			OnUpdateWinMoney(0);
			// 快選
			OnChooseAuto(null);
			// 快選
			CallLuaQuickSpinPanelInit(_quick_spin);
		}
		
		/// <summary>
		/// Sorts data.BetType in place, largest first, and keeps a copy. It takes the largest bet
		/// for which gold strictly exceeds bet × CurrentBetLine: with bets 300, 100, 50, 20, 15
		/// lines and 2000 gold, 4500 fails and 1500 passes, giving 100. The smallest bet is the
		/// fallback only while CurrentBetMoney is still 0, and indexing the last entry assumes the
		/// list has at least one value.
		/// </summary>
		private void InitBetMoney(bool autoShowBetInfo = true)
		{
			Slot1Data data = PlayerData.Instance.GetPlatformGameData<Slot1Data>();
			// 調整大到小
			List<int> betMoneyList = data.BetType;
			betMoneyList.Sort((x,y) => -x.CompareTo(y));
			_betMoneyList = new List<int>(betMoneyList);
			
			long ownMoney = Convert.ToInt64(PlayerData.Instance.Info.Gold);
			for( int i = 0; i < betMoneyList.Count; i++ )
			{
				if( ownMoney > ( data.CanChooseLine ? betMoneyList[i] * CurrentBetLine : betMoneyList[i] * CurrentBetLine ) )
				{
					CurrentBetMoney = betMoneyList[i];
					break;
				}
			}
			if( CurrentBetMoney == 0 )
			{
				CurrentBetMoney = betMoneyList[betMoneyList.Count - 1];
			}

			HideBetInfo();
		}
		
		/// <summary>
		/// With choosable lines, drops lines until gold covers bet × lines. With gold 250 and bet
		/// 20 the costs are 15→300, 14→280, 13→260 and 12→240, so 12 lines. If even one line is
		/// unaffordable the count reaches 0 and falls back to 15, and without choosable lines it
		/// stays 15.
		/// </summary>
		private void InitBetLine()
		{
			long ownMoney = Convert.ToInt64(PlayerData.Instance.Info.Gold);
			int lineCount = maxLineCount;
			if(PlayerData.Instance.GetPlatformGameData<Slot1Data>().CanChooseLine)
			{
				while(ownMoney < CurrentBetMoney * lineCount)
				{
					lineCount--;
					if(lineCount == 0)
					{
						break;
					}
				}
			}

			CurrentBetLine = lineCount == 0 ? maxLineCount : lineCount;
		}

		/// <summary>
		/// Also bound to the RefreshGold event, whose argument is ignored. Each refresh updates the
		/// gold label and requests the machine bet list.
		/// </summary>
		private void InitOwnMoney(object notuse = null)
		{
			long ownMoney = Convert.ToInt64(PlayerData.Instance.Info.Gold);
			OnUpdateOwnMoney(ownMoney);
			RpcSender.MachineBetList();
		}
		
		/// <summary>
		/// Both jackpot labels are refreshed together, whichever of the two jackpot events fired.
		/// </summary>
		private void InitJackpot(object notuse = null)
		{
			long jp1Money = PlayerData.Instance.GetPlatformGameData<Slot1Data>().Jp1Money;
			long jp2Money = PlayerData.Instance.GetPlatformGameData<Slot1Data>().Jp2Money;

			OnUpdateJp1(jp1Money);
			OnUpdateJp2(jp2Money);
		}

		/// <summary>
		/// Line i+1 gets _line[i] and ball _lineBall[i], plus _lineBall[i+15] when the array is
		/// long enough. With 30 balls every line has two balls, and with 15 balls each has one;
		/// _line and _lineBall need at least 15 entries.
		/// </summary>
		private void InitLineObject()
		{
			_winLines = new Dictionary<int, winLineCtrl>();
			for (int i = 0; i < maxLineCount; i++)
			{
				int num = i + 1;
				GameObject[] ball;
				if(i+15 < _lineBall.Length)
				{
					ball = new GameObject[2]{_lineBall[i], _lineBall[i+15]};
				}
				else
				{
					ball = new GameObject[1]{_lineBall[i]};
				}
				winLineCtrl winLine = new winLineCtrl(num, _line[i], ball);
				_winLines.Add(winLine.LineNo, winLine);
			}
		}
		
		private void InitDiskScrollView()
		{
			if(_itemPositionDic == null)
			{
				_itemPositionDic = new Dictionary<string, Vector3>();
			}

			CallLuaDiskInit( _disk, _itemPositionDic );
			CanPlay = true;
			for (int j = 0; j < maxLineCount; j++)
			{
				OnUpdateLine(j, 1);
			}
		}


		/// <summary>
		/// 返回鈕按下處理
		/// </summary>
		/// <param name="btn">Button.</param>
		private void OnBackBtnClick(GameObject btn)
		{
			// Leaving is refused during free play, ticket play or a running auto spin. Otherwise,
			// with play allowed, it asks the server for this machine's data instead of switching
			// scenes here.
			if( ScatterMode || TicketMode || AutoSpinCountLeft > 0 )
			{
				return;
			}

			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_BACK_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			if(CanPlay)
			{
				SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
				int machineID = PlayerData.Instance.GetPlatformGameData<Slot1Data>().PlayingMachineID;
				RpcSender.MachineSingleMachineData(machineID);
			}
		}
		
		private void OnPaymentBtnClick(GameObject btn)
		{
			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_PAYMENT_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_SHOW_DEPOSIT);
			SingletonBase<DepositManager>.Instance.RequestDeposit();
		}
		
		private void OnPlayBtnClick(GameObject btn)
		{
			if( ScatterMode || TicketMode )
			{
				return;
			}

			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_PLAY_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			// A click starts a spin when play is allowed. During a manual spin it asks for an
			// early stop instead, which takes effect only once diskData has arrived.
			if(CanPlay)
			{
				SendSpin();
			}
			else
			{
				if( !IsAutoSpin )
				{
					OnStopDiskScroll();
				}
			}
		}
		
		private void OnAutoBtnClick(GameObject btn)
		{
			if( ScatterMode || TicketMode )
			{
				return;
			}

			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_AUTO_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			
			if( !IsAutoSpin )
			{
				SendSpin();
				if(AutoSpinCountLeft == 0)
				{
					AutoSpinCountLeft = AUTO_SPIN_COUNT[0];
				}
			}
			else
			{
				AutoSpinCountLeft = 0;
			}
			OnUpdateAutoButton( IsAutoSpin );
		}
		
		private void OnBetMoneyBtnClick(GameObject btn)
		{
			if( ScatterMode || TicketMode )
			{
				return;
			}

			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_BET_MONEY_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			// Steps to the next entry of the descending list and wraps around, so with 300, 100,
			// 50, 20 a bet of 50 becomes 20 and 20 becomes 300. The inner loop body runs once,
			// because j is set to -1 after the first pass. A bet that is not in the list is left
			// unchanged, and the lines are then re-fitted to the new bet.
			for( int i = 0; i < _betMoneyList.Count; i++ )
			{
				if( _betMoneyList[i] == CurrentBetMoney )
				{
					for( int j = i, count = 0; j >= 0 && count < _betMoneyList.Count; j = -1, count++ )
					{
						j++;
						if( j == _betMoneyList.Count )
						{
							j = 0;
						}
						CurrentBetMoney = _betMoneyList[j];
					}
					break;
				}
			}

			InitBetLine();
		}
		
		private void OnBetLineBtnClick(GameObject btn)
		{
			if( ScatterMode || TicketMode )
			{
				return;
			}

			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_BET_LINE_BTN);
			Slot1Data data = PlayerData.Instance.GetPlatformGameData<Slot1Data>();
			if(!data.CanChooseLine)
			{
				return;
			}
			
			// Tries up to 15 counts after the current one, wrapping from 15 to 1, and takes the
			// first where gold strictly exceeds bet × lines; setting lineCount to -1 ends the
			// loop. With 3 lines, bet 20 and 70 gold, counts 4 to 15 all cost at least 80, so it
			// wraps to 1. If nothing fits, the line count is unchanged.
			int lineCount = CurrentBetLine;
			long ownMoney = Convert.ToInt64(PlayerData.Instance.Info.Gold);
			int tries = 0;
			while( lineCount >= 0 && tries < maxLineCount )
			{
				tries++;
				lineCount++;
				if( lineCount > 15 )
				{
					lineCount = 1;
				}
				if( ownMoney > CurrentBetMoney * lineCount )
				{
					CurrentBetLine = lineCount;
					lineCount = -1;
				}
			}
		}
		
		private void OnBetTableBtnClick(GameObject btn)
		{
			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_BET_TABLE_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			
			// Switches only if the current scene owns the paytable sub-scene, and otherwise logs a
			// warning.
			if( SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("slot1paytable") != null )
			{
				SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene( "slot1paytable", false );
			}
			else
			{
				TitanUtil.Log.Warn( "CurScene({0}) doesn't have subscene({1})", SingletonBase<SceneManager>.Instance.CurScene.SceneName, "slot1paytable" );
			}
		}
		
		private void OnBtnJp1Click(GameObject btn)
		{
			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_JP1_BTN);

			// A confirm-only message box that shows a localized text about this jackpot.
			List<PopupBtnData> btnDataList = new List<PopupBtnData>()
			{
				new PopupBtnData( DefString.Confirm ),
			};
			
			QueryData data = new QueryData();
			data.SetBtn(btnDataList);
			data.SetContent(DefString.GetString(3026));
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(data);
		}
		
		private void OnBtnJp2Click(GameObject btn)
		{
			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_JP2_BTN);

			List<PopupBtnData> btnDataList = new List<PopupBtnData>()
			{
				new PopupBtnData( DefString.Confirm ),
			};
			
			QueryData data = new QueryData();
			data.SetBtn(btnDataList);
			data.SetContent(DefString.GetString(3028));
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(data);
		}

		private void OnBtnAwardInfoClick(GameObject btn)
		{
			SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_AWARDINFO_BTN);
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene( "slot1awardrecord", false );
		}

		private void OnBtnChooseAutoClick(GameObject btn)
		{
			// Ticket mode blocks the chooser. When the chooser closes, OnQuickSpinPanelClose reads
			// the chosen count back and may start spinning.
			if( TicketMode )
			{
				return;
			}
			CallLuaQuickSpinPanelShow( OnQuickSpinPanelClose );
		}

		private void OnChooseAuto(GameObject btn)
		{
			// With a button, this starts a spin if none is automatic yet and takes the count from
			// AUTO_SPIN_COUNT by the button's sibling index, ignoring indexes past the array.
			// InitUI passes null, which only plays the group tween.
			if( btn != null )
			{
				if( !IsAutoSpin )
				{
					SendSpin();
				}
				int index = btn.transform.GetSiblingIndex();
				if( index < AUTO_SPIN_COUNT.Length )
				{
					AutoSpinCountLeft = AUTO_SPIN_COUNT[index];
					SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_CHOOSEAUTO_BTN, AutoSpinCountLeft.ToString() );
				}
			}

			UIPlayTween playTween = _chooseAutoGroup.GetAddComponent<UIPlayTween>();
			playTween.includeChildren = true;
			playTween.tweenTarget = _chooseAutoGroup;
			playTween.tweenGroup = 3;
			
			EventDelegate.Callback onFinished = delegate()
			{
				_chooseAutoGroup.transform.localScale = Vector3.zero;
			};
			// The finish handler is registered as one-shot and shrinks the group to zero scale
			// once the tween ends.
			EventDelegate.Add( playTween.onFinished, onFinished, true );

			playTween.Play(true);
		}

		private void ShowBetInfo(int betmoney = 0)
		{
			_betInfoLabel.text = string.Empty;
			for( int i = 0; i < BET_MONEY_TYPE.Length; i++ )
			{
				if( CurrentBetMoney == BET_MONEY_TYPE[i] && i + 1 < BET_MONEY_TYPE.Length )
				{
					float count = BET_MONEY_TYPE[i+1] * 500.0f / 10000.0f;
					_betInfoLabel.text = string.Format( DefString.GetString(3065), count.ToString("#.#"), BET_MONEY_TYPE[i+1] * 15 );
					break;
				}
			}

			if( _betInfoLabel.text.Equals( string.Empty ) )
			{
				HideBetInfo();
				return;
			}

			UIPlayTween playTween = _betInfoGroup.GetAddComponent<UIPlayTween>();
			playTween.includeChildren = true;
			playTween.tweenTarget = _betInfoGroup;
			
			EventDelegate.Callback onFinished = delegate()
			{
				if( IsInvoking( "HideBetInfo" ) )
				{
					CancelInvoke( "HideBetInfo" );
				}
				Invoke( "HideBetInfo", 10.0f );
			};

			EventDelegate.Add( playTween.onFinished, onFinished, true );
			
			playTween.Play(true);
		}

		private void HideBetInfo()
		{
			// Plays the bet-info tween backward to hide the group; InitBetMoney ends with this
			// call.
			UIPlayTween playTween = _betInfoGroup.GetAddComponent<UIPlayTween>();
			playTween.includeChildren = true;
			playTween.tweenTarget = _betInfoGroup;
			playTween.Play(false);
		}

		private string GetUseTicketMsg( ticket_data ticket )
		{
			// With spins left the ticket message includes the count; otherwise it names only the
			// item.
			if( ticket.spinTimes > 0 )
			{
				return string.Format(DefString.GetString(3070), ticket.ItemDetail.Name, ticket.spinTimes );
			}
			return string.Format(DefString.GetString(3071), ticket.ItemDetail.Name );
		}

		private void ShowUseTicket(ticket_data ticket)
		{
			// Reuses the bet-info group to show the ticket message; HideUseTicket clears and hides
			// it again.
			UIPlayTween playTween = NGUITools.AddMissingComponent<UIPlayTween>(_betInfoGroup);
			playTween.includeChildren = true;
			playTween.tweenTarget = _betInfoGroup;
			_betInfoLabel.text = GetUseTicketMsg( ticket );

			playTween.Play(true);
		}
		
		private void HideUseTicket()
		{
			UIPlayTween playTween = NGUITools.AddMissingComponent<UIPlayTween>(_betInfoGroup);
			playTween.includeChildren = true;
			playTween.tweenTarget = _betInfoGroup;
			_betInfoLabel.text = string.Empty;
			playTween.Play(false);
		}

		public void OnPlayDiskScroll()
		{
			// Entry point from the REPLY_SPIN event, ignored unless play is allowed, which
			// SendSpin also requires.
			if(!CanPlay)
			{
				return;
			}

			PrepareScrollDisk();
			ScrollDisk();
		}

		private void OnStopDiskScroll()
		{
			if( diskData == null )
			{
				return;
			}
			StopDisk();
		}
		
		private void OnPlayAwardAni( AWARD_ANI_TYPE aniType, Vector3 pos, int lineNo, System.Action cb = null )
		{
			if( _awardAniObject == null )
			{
				TitanUtil.Log.Warn("variable(_awardAniObject) is null.");
				return;
			}

			if( pos != Vector3.zero )
			{
				_awardAniObject.transform.position = pos;
			}
			
			// The callback is wrapped, so passing no cb is fine.
			_awardAniObject.endCallBack = delegate()
			{
				if( cb != null )
				{
					cb();
				}
			};
			
			_awardAniObject.Play( aniType, lineNo );
		}
		
		private void OnStopAwardAni()
		{
			if( _awardAniObject == null )
			{
				TitanUtil.Log.Warn("variable(_awardAniObject) is null.");
				return;
			}

			_awardAniObject.Stop();
		}

		/// <summary>
		/// JP動畫
		/// </summary>
		/// <param name="jpType">Jp type.</param>
		public void OnPlayJackpotAni(JACKPOT_ANI_TYPE jpType)
		{
			if( _jpAniObject == null )
			{
				TitanUtil.Log.Warn("Jackpot animation object is null.");
				return;
			}
			
			_jpAniObject.Play(jpType);
		}

		/// <summary>
		/// bonus
		/// </summary>
		/// <param name="type">Type.</param>
		public void OnPlayBonusAni(BONUS_ANI_TYPE type)
		{
			if( _bonusAniObject == null )
			{
				TitanUtil.Log.Warn("Bonus animation object is missing.");
				return;
			}
			
			_bonusAniObject.Play(type);
		}

		public void OnPlayAwardEndAni(int lineNumber, int showCount, bool showAward)
		{
			if( _awardEndAniObjects == null )
			{
				TitanUtil.Log.Warn("Award End animation object is missing.");
				return;
			}
			
			// Line numbers past the LineDefine table do nothing.
			if( lineNumber >= Slot1DiskDefine.LineDefine.Length )
			{
				return;
			}

			// lineNumber is 0-based here while the win lines are keyed 1 to 15, hence the i+1
			// below. Each LineDefine entry is a comma list of cell indices. With an entry like
			// "0,6,12,8,4" and showCount 3, cells 0, 6 and 12 get end animations; with showAward
			// the award animation plays at cell 12, and otherwise the line money appears at cell
			// 0.
			string picLineNo = Slot1DiskDefine.LineDefine[lineNumber];

			// 中獎區標灰
			for(int i = 0; i < maxLineCount; i++)
			{
				if(i == lineNumber)
				{
					OnUpdateLine(i+1,2);
				}
				else
				{
					OnUpdateLine(i+1,1);
				}
			}

			// 只顯示中獎區動畫
			string[] picArray = picLineNo.Split(',');
			// If showCount exceeds the cell list, the method returns after the lines are
			// highlighted but before any animation starts.
			if(showCount > picArray.Length)
			{
				return;
			}

			int[] picValue = new int[picArray.Length];
			for(int picIdx = 0; picIdx < picArray.Length; picIdx++)
			{
				picValue[picIdx] = Convert.ToInt32( picArray[picIdx] );
			}

			for( int idx = 0; idx < _awardEndAniObjects.Length; idx++)
			{
				if( idx < showCount )
				{
					_awardEndAniObjects[idx].transform.position = _itemPositionDic[picValue[idx].ToString()];
					// The symbol value at that cell selects the animation through a direct enum
					// cast.
					_awardEndAniObjects[idx].Play((AWARD_END_TYPE)diskData.disk[picValue[idx]]);
				}
				else
				{
					_awardEndAniObjects[idx].Stop();
				}

				if(showAward)
				{
					if( idx == showCount - 1 )
					{
						OnPlayAwardAni( (AWARD_ANI_TYPE)diskData.disk[picValue[idx]], _itemPositionDic[picValue[idx].ToString()], lineNumber );
					}
				}
				else
				{
					if( idx == 0 )
					{
						OnSetLineMoneyActive( lineNumber, _itemPositionDic[picValue[idx].ToString()], true );
					}
				}
			}
		}

		public void OnStopAwardEndAni()
		{
			if( _awardEndAniObjects == null )
			{
				TitanUtil.Log.Warn("Award End animation object is missing.");
				return;
			}
			// Undoes what OnPlayAwardEndAni set: it hides the line money, stops the award
			// animations and returns every line to state 1.
			OnSetLineMoneyActive( -1, Vector3.zero, false );
			OnStopAwardAni();
			for( int idx = 0; idx < _awardEndAniObjects.Length; idx++)
			{
				_awardEndAniObjects[idx].Stop();
			}
			for(int i = 0; i < maxLineCount; i++)
			{
				OnUpdateLine(i+1,1);
			}

		}

		private void PrepareScrollDisk()
		{
			// Blocking play first also switches the play button to stop, and clearing diskData
			// makes StopDisk wait for the new result. Normal auto runs lose one count here, while
			// free-play and ticket counts come from Slot1Data.
			CanPlay = false;
			diskData =null;
			OnLeaveAnimationState();
			if( !ScatterMode && !TicketMode )
			{
				OnUpdateWinMoney( 0 );
			}
			if( IsAutoSpin && !ScatterMode && !TicketMode )
			{
				AutoSpinCountLeft--;
			}
		}

		private void ScrollDisk()
		{
			// Lua receives the quick-spin flag and two callbacks: OnAllScrollStart fires once all
			// reels run, and OnAnyScrollStart fires per reel with its order.
			CallLuaDiskPlay( CallLuaQuickSpinPanelIsQuickSpin(), OnAllScrollStart, OnAnyScrollStart );
		}

		private void StopDisk()
		{
			// Polled every fixed timestep after OnAllScrollStart, and does nothing until
			// OnReplyResult stores diskData. It then passes the symbol list to Lua and cancels
			// every pending Invoke on this component, which ends the polling and also drops any
			// scheduled SendSpin, HideBetInfo or CloseFbPostDo.
			if( diskData != null )
			{
				CallLuaDiskStop( OnAllScrollStop, OnAnyScrollStop, diskData.disk.ToArray() );
				CancelInvoke();
			}
		}
		
		private int CaculateWinRate()
		{
			// For bonus 1 and 2 the main line's reward is added to winMoney, and the sum is then
			// divided by the per-line bet with integer division. winMoney 900 with bet 20 gives
			// 45; a Bonus1 with mainLine 3 and lineReward[2] = 100 gives (900 + 100) / 20 = 50.
			// CurrentBetMoney must be nonzero here.
			long lineMoney = diskData.winMoney;
			if( diskData.rewardCase == (int)Slot1Data.RewardCase.Bonus1 ||
			   diskData.rewardCase == (int)Slot1Data.RewardCase.Bonus2 )
			{
				int lineNumber = diskData.mainLine - 1;	
				lineMoney += diskData.lineReward[lineNumber];
			}

			long value = lineMoney / CurrentBetMoney;
			return Convert.ToInt32(value);
		}

		public void OnAnimationState()
		{
			// Runs once all reels stop. Ticket spins add winMoney to the ticket total unless the
			// result is ScatterFinish. Free-play spins add the sum of the line rewards unless the
			// result is ScatterFinish or Item.
			if( TicketMode )
			{
				if( diskData.rewardCase != (int)Slot1Data.RewardCase.ScatterFinish )
				{
					AddWinSumDuringUseTicket( diskData.winMoney );
				}
			}
			else if( ScatterMode )
			{
				if( diskData.rewardCase != (int)Slot1Data.RewardCase.ScatterFinish &&
				   diskData.rewardCase != (int)Slot1Data.RewardCase.Item)
				{
					int winLineTotal = 0;
					// The sum reads the first 15 entries of lineReward, so the result must carry
					// at least that many.
					for( int i = 0; i < maxLineCount; i++)
					{
						winLineTotal += diskData.lineReward[i];
					}
					AddWinSumDuringScatter( winLineTotal );
				}
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().Event.Dispatch(Slot1Event.DISABLE_SCATTER_TOAST);
			}
			RpcSender.MachinePlayFinish();
			int winRate = CaculateWinRate();
			CallLuaQuickSpinPanelRefreshAutoCount(-1, diskData.rewardCase, winRate);
			// Started by name so that StopCoroutine with the same name in OnLeaveAnimationState
			// and CheckBigWinAnimation can end it.
			StartCoroutine("DoAnimationState");
		}

		IEnumerator DoAnimationState()
		{
			// Collects the winning lines as a 0-based index mapped to the count of matching cells.
			Dictionary<int, int> lineWinCountDic = new Dictionary<int, int>();
			for(int lineIdx = 0; lineIdx < diskData.line.Count; lineIdx++)
			{
				if(diskData.line[lineIdx] > 0)
				{
					lineWinCountDic.Add(lineIdx,diskData.line[lineIdx]);
				}
			}
			// With no win, this waits 0.5 s and re-allows play, unless a ticket or free-play run
			// just ended; in that case its end animation re-allows play instead.
			if( lineWinCountDic.Count == 0 )
			{
				if( TicketMode )
				{
					if( !CheckUseTicketEnd() )
					{
						yield return new WaitForSeconds( 0.5f );
						CanPlay = true;
						OnUpdateWinMoney( PlayerData.Instance.GetPlatformGameData<Slot1Data>().Ticket.winMoney );
					}
				}
				else if( ScatterMode )
				{
					if( !CheckScatterEnd() )
					{
						yield return new WaitForSeconds( 0.5f );
						CanPlay = true;
						if( ScatterMode )
						{
							OnUpdateWinMoney( PlayerData.Instance.GetPlatformGameData<Slot1Data>().FreePlay.winMoney );
						}
						else
						{
							OnUpdateWinMoney( diskData.winMoney );
						}
					}
				}
				else
				{
					yield return new WaitForSeconds( 0.5f );
					CanPlay = true;
					OnUpdateWinMoney( diskData.winMoney );
				}

				yield break;
			}

			bool first = true;
			// With wins, the loop runs until it is stopped. Each round flashes the winning lines
			// for 1 s, decides the big-win path on the first round only, and then shows each
			// winning line in turn.
			while(true)
			{
				yield return new WaitForSeconds(0.5f);

				// 玩家得分
				if( TicketMode )
				{
					if( diskData.rewardCase == (int)Slot1Data.RewardCase.LinesWinReward )
					{
						OnUpdateWinMoney( PlayerData.Instance.GetPlatformGameData<Slot1Data>().Ticket.winMoney );
					}
				}
				else if( ScatterMode )
				{
					if( diskData.rewardCase == (int)Slot1Data.RewardCase.LinesWinReward )
					{
						OnUpdateWinMoney( PlayerData.Instance.GetPlatformGameData<Slot1Data>().FreePlay.winMoney );
					}
				}
				else
				{
					OnUpdateWinMoney(diskData.winMoney);
				}
				if( diskData.winMoney > 0 )
				{
					_coinRoll.gameObject.SetActive(true);
				}
				
				SingletonBase<SceneGlobal>.Instance.PlaySound("slot1_bigwin");
				for(int i = 0; i < maxLineCount; i++)
				{
					if(lineWinCountDic.ContainsKey(i))
					{
						OnUpdateLine(i+1, 2);
					}
					else
					{
						OnUpdateLine(i+1, 1);
					}
				}
				
				SingletonBase<SceneGlobal>.Instance.PlaySound("slot1_billing");
				yield return new WaitForSeconds(1.0f);

				for(int i = 0; i < maxLineCount; i++)
				{
					OnUpdateLine(i+1, 1);
				}

				bool isBigWin = false;

				if( first )
				{
					if( TicketMode )
					{
						// A ticket run that ends here leaves the rest to CheckUseTicketEnd's
						// animation and exits the coroutine.
						if( CheckUseTicketEnd() )
						{
							yield break;
						}
						yield return new WaitForSeconds( 1f );
					}
					else
					{
						isBigWin = CheckBigWinAnimation();
						
						// An Item result during free play pauses 2.2 s, re-highlights the winning
						// lines, and then waits 2.1 s more.
						if( ScatterMode && diskData.rewardCase == (int)Slot1Data.RewardCase.Item )
						{
							yield return new WaitForSeconds(2.2f);
							for(int i = 0; i < maxLineCount; i++)
							{
								if(lineWinCountDic.ContainsKey(i))
								{
									OnUpdateLine(i+1, 2);
								}
							}
							yield return new WaitForSeconds(2.1f);
						}
					}
				}

				yield return new WaitForSeconds(0.25f);
				_coinRoll.gameObject.SetActive(false);

				// Re-allowing play here lets auto, free-play and ticket runs send the next spin.
				// That spin's PrepareScrollDisk then stops this coroutine through
				// OnLeaveAnimationState.
				if( !isBigWin && first )
				{
					CanPlay = true;
				}
				
				yield return new WaitForSeconds(0.5f);
				
				// On the first pass the main line is shown with its award animation for 2.5 s
				// before the per-line money display, and then each line repeats every 2.5 s. The
				// main line must be among the winning lines, or the dictionary lookup throws.
				foreach(int key in lineWinCountDic.Keys)
				{
					if( first )
					{
						int line = diskData.mainLine - 1;
						OnPlayAwardEndAni(line, lineWinCountDic[line], true);
						yield return new WaitForSeconds(2.5f);
						OnStopAwardEndAni();
					}
					OnPlayAwardEndAni(key, lineWinCountDic[key], false);
					first = false;
					yield return new WaitForSeconds(2.5f);
					OnStopAwardEndAni();
				}
			}
		}
		
		public void OnLeaveAnimationState()
		{
			// Stops the win coroutine and clears its visuals; every spin start calls this.
			StopCoroutine("DoAnimationState");
			OnStopAwardEndAni();
		}

		public bool CheckBigWinAnimation()
		{
			// Checks the cases in a fixed priority: jackpot 1, jackpot 2, bonus 1, bonus 2,
			// scatter entry, then mega, super and big win, and finally the end of free play. True
			// means an animation end callback, the bonus sub-scene or the free-play start now owns
			// re-allowing play, so the caller must not set CanPlay itself.
			bool isBigWin = false;
			if( diskData.rewardCase == (int)Slot1Data.RewardCase.Jp1Win )
			{
				string photoName = string.Empty;
				// At the animation's screenshot point, an offered share pauses the animator until
				// CloseFbPostDo resumes it. Otherwise, if Lua reports a special stop, the animator
				// pauses and the close button resumes it.
				_jpAniObject.screenshotCallback = delegate()
				{
					photoName = TakeScreenShot();
					if( PostFbPopup(photoName) )
					{
						_jpAniObject.gameObject.GetComponent<Animator>().speed = 0.0f;
					}
					else if(CallLuaQuickSpinPanelIsSpicalStop())
					{
						_jpAniObject.gameObject.GetComponent<Animator>().speed = 0.0f;
						_closeBtn.gameObject.SetActive(true);
						_closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = delegate(GameObject go)
						{
							_jpAniObject.gameObject.GetComponent<Animator>().speed = 1.0f;
							_closeBtn.gameObject.SetActive(false);
						};
					}
				};
				// When the animation ends, the extra play is reported, the object is hidden, and
				// play is re-allowed unless free play has just ended.
				_jpAniObject.endCallBack = delegate()
				{
					RpcSender.MachineExtraPlayFinish();
					_jpAniObject.gameObject.SetActive(false);
					if( !CheckScatterEnd() )
					{
						CanPlay = true;
					}
				};
				_jpAniObject.Play( JACKPOT_ANI_TYPE.Jp1 );
				isBigWin = true;
			}
			else if( diskData.rewardCase == (int)Slot1Data.RewardCase.Jp2Win )
			{
				string photoName = string.Empty;
				_jpAniObject.screenshotCallback = delegate()
				{
					photoName = TakeScreenShot();
					if( PostFbPopup(photoName) )
					{
						_jpAniObject.gameObject.GetComponent<Animator>().speed = 0.0f;
					}
					else if(CallLuaQuickSpinPanelIsSpicalStop())
					{
						_jpAniObject.gameObject.GetComponent<Animator>().speed = 0.0f;
						_closeBtn.gameObject.SetActive(true);
						_closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = delegate(GameObject go)
						{
							_jpAniObject.gameObject.GetComponent<Animator>().speed = 1.0f;
							_closeBtn.gameObject.SetActive(false);
						};
					}
				};
				_jpAniObject.endCallBack = delegate()
				{
					RpcSender.MachineExtraPlayFinish();
					_jpAniObject.gameObject.SetActive(false);
					if( !CheckScatterEnd() )
					{
						CanPlay = true;
					}
				};
				_jpAniObject.Play( JACKPOT_ANI_TYPE.Jp2 );
				isBigWin = true;
			}
			else if( diskData.rewardCase == (int)Slot1Data.RewardCase.Bonus1 )
			{
				// Bonus cases hand over to the slot1Bonus sub-scene when the animation ends and
				// stop the line-cycling coroutine. OnBonusGameEnd is the matching point for
				// re-allowing play.
				_bonusAniObject.endCallBack = delegate()
				{
					SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene( "slot1Bonus", false );
				};
				_bonusAniObject.Play( BONUS_ANI_TYPE.bouns1 );
				StopCoroutine("DoAnimationState");
				isBigWin = true;
			}
			else if( diskData.rewardCase == (int)Slot1Data.RewardCase.Bonus2 )
			{
				_bonusAniObject.endCallBack = delegate()
				{
					SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene( "slot1Bonus", false );
				};
				_bonusAniObject.Play( BONUS_ANI_TYPE.bonus2 );
				StopCoroutine("DoAnimationState");
				isBigWin = true;
			}
			else if( diskData.rewardCase == (int)Slot1Data.RewardCase.Item )// Scatter
			{
				// Only a scatter result outside free play starts free play; inside free play this
				// branch returns false.
				if( !ScatterMode )
				{
					ScatterMode = true;

					_scatter_in.endCallBack = delegate()
					{
						CanPlay = true;
					};
					_scatter_in.Play();
					isBigWin = true;
				}
			}
			else if( diskData.winMoney >= CurrentBetMoney * MEGAWIN_SHOW_RATE )
			{
				_megawinAniObject.fbCallBack = delegate()
				{
					string photoName = TakeScreenShot();
					if( PostFbPopup(photoName) )
					{
						_megawinAniObject.gameObject.GetComponent<Animator>().speed = 0.0f;
					}
					else if(CallLuaQuickSpinPanelIsSpicalStop())
					{
						_megawinAniObject.gameObject.GetComponent<Animator>().speed = 0.0f;
						_closeBtn.gameObject.SetActive(true);
						_closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = delegate(GameObject go)
						{
							_megawinAniObject.gameObject.GetComponent<Animator>().speed = 1.0f;
							_closeBtn.gameObject.SetActive(false);
						};
					}
				};
				_megawinAniObject.endCallBack = delegate()
				{
					RpcSender.MachineExtraPlayFinish();
					// After a win animation the evaluation sub-scene may be shown instead of
					// re-allowing play; OnEvolutionHide re-allows it afterwards.
					if(SingletonBase<PlayerData>.Instance.Evaluation.CheckShow() && ENABLE_EVALUTION)
					{
						SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_SHOW_EVALUATION);
						SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene( "evaluation", false );
					}
					else if( !CheckScatterEnd() )
					{
						CanPlay = true;
					}
				};
				_megawinAniObject.AwardType = slot1_award_megawin.MegaWinAwardType.NORMAL;
				_megawinAniObject.Play();
				isBigWin = true;
			}
			else if( diskData.winMoney >= CurrentBetMoney * SUPERWIN_SHOW_RATE )
			{
				_superwinAniObject.fbCallBack = delegate()
				{
					string photoName = TakeScreenShot();
					if( PostFbPopup(photoName) )
					{
						_superwinAniObject.gameObject.GetComponent<Animator>().speed = 0.0f;
					}
					else if(CallLuaQuickSpinPanelIsSpicalStop())
					{
						_superwinAniObject.gameObject.GetComponent<Animator>().speed = 0.0f;
						_closeBtn.gameObject.SetActive(true);
						_closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = delegate(GameObject go)
						{
							_superwinAniObject.gameObject.GetComponent<Animator>().speed = 1.0f;
							_closeBtn.gameObject.SetActive(false);
						};
					}
				};
				_superwinAniObject.endCallBack = delegate()
				{
					RpcSender.MachineExtraPlayFinish();
					if(SingletonBase<PlayerData>.Instance.Evaluation.CheckShow() && ENABLE_EVALUTION)
					{
						SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_SHOW_EVALUATION);
						SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene( "evaluation", false );
					}
					else if( !CheckScatterEnd() )
					{
						CanPlay = true;
					}
				};
				_superwinAniObject.AwardType = slot1_award_superwin.SuperWinAwardType.NORMAL;
				_superwinAniObject.Play();
				isBigWin = true;
			}
			else if( diskData.winMoney >= CurrentBetMoney * BIGWIN_SHOW_RATE )
			{
				_bigwinAniObject.fbCallBack = delegate()
				{
					string photoName = TakeScreenShot();
					if( PostFbPopup(photoName) )
					{
						_bigwinAniObject.gameObject.GetComponent<Animator>().speed = 0.0f;
					}
					else if(CallLuaQuickSpinPanelIsSpicalStop())
					{
						_bigwinAniObject.gameObject.GetComponent<Animator>().speed = 0.0f;
						_closeBtn.gameObject.SetActive(true);
						_closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = delegate(GameObject go)
						{
							_bigwinAniObject.gameObject.GetComponent<Animator>().speed = 1.0f;
							_closeBtn.gameObject.SetActive(false);
						};
					}
				};
				_bigwinAniObject.endCallBack = delegate()
				{
					RpcSender.MachineExtraPlayFinish();
					if(SingletonBase<PlayerData>.Instance.Evaluation.CheckShow() && ENABLE_EVALUTION)
					{
						SingletonBase<TracePointer>.Instance.AddLog( TracePointDesignTable.PANEL_SLOT1PLAY_SHOW_EVALUATION);
						SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene( "evaluation", false );
					}
					else if( !CheckScatterEnd() )
					{
						CanPlay = true;
					}
				};
				_bigwinAniObject.AwardType = slot1_award_bigwin.BigWinAwardType.NORMAL;
				_bigwinAniObject.Play();
				isBigWin = true;
			}
			else if( CheckScatterEnd() )
			{
				isBigWin = true;
			}

			return isBigWin;
		}

		public void OnBonusGameEnd()
		{
			if( !CheckScatterEnd() )
			{
				CanPlay = true;
			}
		}
		
		public void OnEvolutionHide()
		{
			if( !CheckScatterEnd() )
			{
				CanPlay = true;
			}
		}

		/// <summary>
		/// The start-up checks run in order: ticket, free play, then the final bet refresh. Each
		/// one either starts its mode and halts the chain or dequeues the next check, and a mode's
		/// end callback resumes the chain. Once the queue is empty, CheckBeginningAction returns
		/// false and callers simply re-allow play.
		/// </summary>
		private Queue<Action> _beginningAction = new Queue<Action>();
		private void SetBeginningAction()
		{
			_beginningAction.Enqueue( CheckUseTicketOnInit );
			_beginningAction.Enqueue( CheckScatterOnInit );
			_beginningAction.Enqueue( AllBeginningActionDone );
		}
		private bool CheckBeginningAction()
		{
			if( _beginningAction.Count != 0 )
			{
				Action action = _beginningAction.Dequeue();
				action();
				return true;
			}
			return false;
		}

		private void AllBeginningActionDone()
		{
			// Re-picks the bet now that the line count is known; the queue is then empty, so play
			// is re-allowed.
			InitBetMoney(true);
			if( !CheckBeginningAction() )
			{
				CanPlay = true;
			}
		}

		private void CheckUseTicketOnInit()
		{
			ticket_data ticket = PlayerData.Instance.GetPlatformGameData<Slot1Data>().Ticket;
			// An unfinished ticket fixes the bet and lines from the ticket. With spins left,
			// setting CanPlay schedules the first ticket spin at once.
			if(ticket != null && ticket.spinTimes > 0)
			{
				ShowUseTicket(ticket);
				CurrentBetMoney = ticket.bet;
				CurrentBetLine = ticket.betLine;
				TicketMode = true;
				CanPlay = true;
			}
			else
			{
				if( !CheckBeginningAction() )
				{
					CanPlay = true;
				}
			}
		}
		private bool CheckUseTicketEnd()
		{
			ticket_data ticket = PlayerData.Instance.GetPlatformGameData<Slot1Data>().Ticket;
			// Fires when the ticket spins reach 0. It leaves ticket mode and shows the ticket
			// total through the big-win object in ITEM style, overwriting diskData.winMoney with
			// that total. When the animation ends, the start-up chain resumes, for example to
			// check for free play next.
			if(TicketMode && ticket != null && ticket.spinTimes == 0)
			{
				_bigwinAniObject.endCallBack = delegate()
				{
					OnUpdateAutoButton( IsAutoSpin );
					if( !CheckBeginningAction() )
					{
						CanPlay = true;
					}
				};
				TicketMode = false;
				HideUseTicket();
				
				diskData.winMoney = PlayerData.Instance.GetPlatformGameData<Slot1Data>().Ticket.winMoney;
				_bigwinAniObject.AwardType = slot1_award_bigwin.BigWinAwardType.ITEM;
				_bigwinAniObject.Play();
				return true;
			}
			return false;
		}

		private void CheckScatterOnInit()
		{
			// Pending free plays show the scatter intro first. Its end sets the free-play bet, all
			// 15 lines and the mode, and re-allowing play then starts the free spins.
			if(PlayerData.Instance.GetPlatformGameData<Slot1Data>().FreePlay.count > 0)
			{
				_scatter_in.endCallBack = delegate()
				{
					CurrentBetMoney = PlayerData.Instance.GetPlatformGameData<Slot1Data>().FreePlay.bet;
					CurrentBetLine = 15;
					ScatterMode = true;
					CanPlay = true;
				};
				
				_scatter_in.Play();
			}
			else
			{
				if( !CheckBeginningAction() )
				{
					CanPlay = true;
				}
			}
		}
		private bool CheckScatterEnd()
		{
			// Fires when free plays reach 0. It leaves free-play mode, plays the scatter end
			// animation, and on its end resumes the start-up chain or re-allows play.
			if(ScatterMode && PlayerData.Instance.GetPlatformGameData<Slot1Data>().FreePlay.count == 0)
			{
				_scatter_end.endCallBack = delegate()
				{
					OnUpdateAutoButton( IsAutoSpin );
					if( !CheckBeginningAction() )
					{
						CanPlay = true;
						TitanUtil.Log.Debug("end.");
					}
				};
				ScatterMode = false;
				_scatter_end.Play();
				return true;
			}
			return false;
		}

		private void AddWinSumDuringScatter( long money )
		{
			if( ScatterMode )
			{
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().FreePlay.winMoney += money;
			}
		}

		private void AddWinSumDuringUseTicket( long money )
		{
			if( TicketMode )
			{
				PlayerData.Instance.GetPlatformGameData<Slot1Data>().Ticket.winMoney += money;
			}
		}

		private void SendSpin()
		{
			// Needs no pending request and play allowed; the bet and line count are sent as
			// unsigned values.
			if( !_waitingRpc && CanPlay )
			{
				RpcSender.MachinePlay( (uint)CurrentBetMoney, (uint)CurrentBetLine );
				_waitingRpc = true;
			}
		}

		private void OnRplySpin( Slot1Event e)
		{
			OnPlayDiskScroll();
		}
		
		private void OnReplyResult( Slot1Event e)
		{
			// Clearing the flag first lets any branch below send again. Result code 0 carries the
			// disk data in the second parameter, 3 retries the spin after 0.5 s while spins
			// remain, 4 ends auto spin and re-allows play, and other codes are logged. A missing
			// parameter list also ends auto spin and re-allows play.
			_waitingRpc = false;
			if( e.paramsList == null )
			{
				TitanUtil.Log.Warn("param is nil.");
				AutoSpinCountLeft = 0;
				CanPlay = true;
				return;
			}
			int result = Convert.ToInt32(e.paramsList[0]);
			switch(result)
			{
				case 0:
					diskData = (slot1_disk_data)e.paramsList[1];
					break;
					
				case 3:
					if( AutoSpinCountLeft > 0 )
					{
						Invoke( "SendSpin", 0.5f );
					}
					break;
				case 4:
					AutoSpinCountLeft = 0;
					CanPlay = true;
					break;
				default:
					TitanUtil.Log.Error("Reply Result Error:{0}", result);
					break;
			}
		}

		private void OnUpdateBetType( Slot1Event e )
		{
			// Adds bet values not seen before, keeps the list in descending order, and flags a bet
			// refresh for the next time play is allowed. Values are not removed here.
			Slot1Data data = PlayerData.Instance.GetPlatformGameData<Slot1Data>();
			// 調整大到小
			List<int> betMoneyList = data.BetType;
			betMoneyList.Sort((x,y) => -x.CompareTo(y));
			for( int i = 0; i < betMoneyList.Count; i++ )
			{
				if( !_betMoneyList.Contains(betMoneyList[i]) )
				{
					_betMoneyList.Add(betMoneyList[i]);
					_betMoneyList.Sort((x,y) => -x.CompareTo(y));
					_needUpdateBetMoney = true;
				}
			}
		}

		private void OnUpdateTicketSpinCount(Slot1Event e)
		{
			ticket_data ticket = PlayerData.Instance.GetPlatformGameData<Slot1Data>().Ticket;
			if(TicketMode && ticket != null)
			{
				_betInfoLabel.text = GetUseTicketMsg( ticket );
			}
		}

		private void OnGameReconnect(Slot1Event e)
		{
			TitanUtil.Log.Debug("GameReconnect.");
			SingletonBase<SceneManager>.Instance.SwitchScene( "slot1play" );
		}

		private string TakeScreenShot()
		{
			// The file name holds only the date with slashes replaced, so screenshots taken on the
			// same day share a name.
			string moment = String.Format("Screenshot_{0}.png", DateTime.Now.ToShortDateString().Replace("/","-"));
			Application.CaptureScreenshot( moment );
			
			return moment;
		}

		private bool PostFbPopup( string photoName )
		{
			// Sharing is offered only when a Facebook account is bound and ENABLE_FBPOST is set.
			// Both buttons close the offer, and without a Lua special stop it closes itself after
			// 5 s. The return value tells the caller whether to pause its animator.
			bool useSysFB = false;
			if(FacebookFunction.IsBindSysFacebook() || FacebookFunction.IsBindFacebook())
			{
				useSysFB = true;
			}

			bool allow = (useSysFB && ENABLE_FBPOST);
			if(allow)
			{
				_postFbBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = delegate(GameObject go)
				{
					PostToFb(photoName);
					CancelInvoke("CloseFbPostDo");
					CloseFbPostDo();
				};
				_closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = delegate(GameObject go)
				{
					CancelInvoke("CloseFbPostDo");
					CloseFbPostDo();
				};
				_postFbBtn.gameObject.SetActive(true);
				_closeBtn.gameObject.SetActive(true);
				if(!CallLuaQuickSpinPanelIsSpicalStop())
				{
					Invoke("CloseFbPostDo", 5.0f);
				}
			}
			return allow;
		}
		
		private void CloseFbPostDo()
		{
			// Resumes all four win animators, whichever one was paused.
			_jpAniObject.gameObject.GetComponent<Animator>().speed = 1.0f;
			_megawinAniObject.gameObject.GetComponent<Animator>().speed = 1.0f;
			_superwinAniObject.gameObject.GetComponent<Animator>().speed = 1.0f;
			_bigwinAniObject.gameObject.GetComponent<Animator>().speed = 1.0f;
			
			_postFbBtn.gameObject.SetActive(false);
			_closeBtn.gameObject.SetActive(false);
		}

		private void PostToFb(string photoName)
		{
			StartCoroutine("DoPostToFb", photoName);
		}
		
		private IEnumerator DoPostToFb(string photoName)
		{
			// The screenshot may not be on disk yet, so the file under persistentDataPath is
			// checked once a second. After six waits without it, an error is logged and nothing is
			// posted.
			string photoPath = string.Format("{0}/{1}", Application.persistentDataPath, photoName);
			int tryCount = 0;
			while(!File.Exists( photoPath ))
			{
				if(tryCount > 5)
				{
					TitanUtil.Log.Error("image(" + photoPath + ") isn't exists.");
					yield break;
				}
				tryCount++;
				yield return new WaitForSeconds(1.0f);
			}
			byte[] bytes = File.ReadAllBytes( photoPath );
			FacebookFunction.PostPhoto( "ZENROTOR", bytes, string.Empty );
		}

		#region Lua Slot1DiskScrollView

		private static void CallLuaDiskInit( GameObject disk, Dictionary<string, Vector3> dic )
		{
			// Lua calls go through HLUA.CallMethod with a script path, table and function name.
			// The position dictionary is passed in here, and this class only reads it afterwards.
			HLUA.CallMethod( "ZENROTOR/panel/ui_component/SlotDisk/Slot1Disk.lua", "Slot1Disk", "init", (object)disk.gameObject, dic );
		}

		private static void CallLuaDiskPlay( bool is_quick, Action all_start_cb, Action<double> any_start_cb )
		{
			HLUA.CallMethod( "ZENROTOR/panel/ui_component/SlotDisk/Slot1Disk.lua", "Slot1Disk", "play", (object)is_quick, all_start_cb, any_start_cb );
		}
		
		private static void CallLuaDiskStop( Action all_stop_cb, Action<double> any_stop_cb, int[] end_tbl )
		{
			HLUA.CallMethod( "ZENROTOR/panel/ui_component/SlotDisk/Slot1Disk.lua", "Slot1Disk", "stop", all_stop_cb, any_stop_cb, end_tbl );
		}
		
		private void OnAnyScrollStart( double order )
		{
			// order arrives from Lua as a double; the turn sound starts with reel 1.
			if( order == 1 )
			{
				SingletonBase<SceneGlobal>.Instance.PlaySound("slot1_turn", true);
			}
		}
		private void OnAnyScrollStop( double order )
		{
		}
		
		private void OnAllScrollStart()
		{
			// Starts polling StopDisk every fixed timestep once all reels run, so the reels stop
			// as soon as the result is known.
			InvokeRepeating( "StopDisk", 0f, Time.fixedDeltaTime );
		}
		
		private void OnAllScrollStop()
		{
			// Stops the turn sound, starts the result display, and then forces a garbage
			// collection.
			SingletonBase<SceneGlobal>.Instance.StopSound();
			OnAnimationState();
			System.GC.Collect();
		}
		#endregion

		#region Lua Quick Spin Panel

		private static void CallLuaQuickSpinPanelInit( GameObject panel_object )
		{
			HLUA.CallMethod( "ZENROTOR/panel/ui_component/UiSlot1AutoSpin.lua", "UiSlot1AutoSpin", "init", (object)panel_object );
		}

		private static void CallLuaQuickSpinPanelShow( Action on_close )
		{
			HLUA.CallMethod( "ZENROTOR/panel/ui_component/UiSlot1AutoSpin.lua", "UiSlot1AutoSpin", "show", on_close );
		}

		private static void CallLuaQuickSpinPanelHide()
		{
			HLUA.CallMethod( "ZENROTOR/panel/ui_component/UiSlot1AutoSpin.lua", "UiSlot1AutoSpin", "hide" );
		}

		private static int CallLuaQuickSpinPanelGetAutoCount()
		{
			// Lua returns an object array whose first element is a double, converted to int with
			// rounding.
			object[] tTable = HLUA.CallMethod( "ZENROTOR/panel/ui_component/UiSlot1AutoSpin.lua", "UiSlot1AutoSpin", "get_auto_spin_count" );
			double count = GlobalFunc.AryObjtoT<double>( tTable, 0 );
			
			return Convert.ToInt32(count);
		}

		private static bool CallLuaQuickSpinPanelIsQuickSpin()
		{
			object[] tTable = HLUA.CallMethod( "ZENROTOR/panel/ui_component/UiSlot1AutoSpin.lua", "UiSlot1AutoSpin", "is_quick_spin" );
			return GlobalFunc.AryObjtoT<bool>( tTable, 0 );
		}

		private void CallLuaQuickSpinPanelRefreshAutoCount( int count, int reward_case, int win_rate )
		{
			// Numbers go to Lua as doubles, and the label and auto button are then refreshed from
			// the count Lua holds.
			HLUA.CallMethod( "ZENROTOR/panel/ui_component/UiSlot1AutoSpin.lua", "UiSlot1AutoSpin", "refresh_auto_spin_count",
			                 (double)count, (double)reward_case, (double)win_rate );
			OnUpdateAutoTimes( CallLuaQuickSpinPanelGetAutoCount() );
			OnUpdateAutoButton( IsAutoSpin );
		}

		public static bool CallLuaQuickSpinPanelIsSpicalStop()
		{
			// The win animations here use this to decide whether to wait for a manual close, and
			// whether to skip the 5 s auto close of the share offer.
			object[] tTable = HLUA.CallMethod( "ZENROTOR/panel/ui_component/UiSlot1AutoSpin.lua", "UiSlot1AutoSpin", "is_special_stop" );
			return GlobalFunc.AryObjtoT<bool>( tTable, 0 );
		}

		private void OnQuickSpinPanelClose()
		{
			// Reads the chosen count back and starts the first spin if a count was chosen;
			// SendSpin's guards stop this during a running spin.
			OnUpdateAutoTimes( CallLuaQuickSpinPanelGetAutoCount() );
			OnUpdateAutoButton( IsAutoSpin );
			if( IsAutoSpin )
			{
				SendSpin();
			}
		}
		#endregion
	}
}
