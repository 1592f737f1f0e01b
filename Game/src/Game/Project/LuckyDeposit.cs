/*
 * Drives the lucky-deposit popup and falls back to the prepaid promotion when there is no lucky
 * deposit. ShowLuckyDeposit locks the UI under the key "LuckyDepositPopup" and sends a request.
 * ReplyLuckyDeposit handles event 1 on this class's own Event: it picks NowType and starts the
 * matching billing request, or it releases the lock and tells the open lobby that the popup
 * closed. Later DepositManager events switch to the matching sub-scene, log a trace point chosen
 * by the show status, and release the locks. ClientPrefs.GameFirstLogin is shared state:
 * IsFirstLogin sets it to 0, the replies set it to 1, and IsShowLuckyDeposit reads it.
 */
using UnityEngine;
using System;
using Game.Core.Event;
using LuaInterface;
using Game.RpcImplement;
using Game.Core.Common;
using Game.Core.Util;
using Game.Core.Audio;
using Game.Core.Gui.Panel;
using Game.Conf;
using Game.Core.Conf;
using Game.Core.Gui;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Form.Table;
using Game.Common;
using Game.Form.Row;
using Game.Core.Form;
using Game.Project.Data;
using Game.Project.Manager;

namespace Game.Project
{
	public sealed class LuckyDeposit: SingletonBase<LuckyDeposit>
	{
		/// <summary>
		/// Which offer the current flow is on. ReplyUnlockProcess and
		/// CalculateLuckyDepositCountdown branch on it; with None the first does nothing and the
		/// second returns 0.
		/// </summary>
		public enum ShowType
		{
			None 				= 0,
			LuckyDeposit    	= 1,
			PrepaidPromotion	= 2,
		}

		private LuckyDepositDesignData _designData;
		
		private uint _id;
		private uint _endTime;
		private bool _isFirstLogin;
		/// <summary>
		/// Values for ShowUIStatus. They only choose which trace point ReplyLoadLuckyDeposit logs,
		/// and None logs nothing.
		/// </summary>
		public static readonly int ShowStatusNone = 0;
		public static readonly int ShowStatusAuto = 1;
		public static readonly int ShowStatusManually = 2;
		private int _showStatus = ShowStatusNone;
		public EventDispatcher<LuckyDepositEvent> Event { get; private set; }
		public ShowType NowType { get; set; }
		public int ShowUIStatus
		{
			get
			{
				return _showStatus;
			}
			set
			{
				_showStatus = value;
			}
		}
		
		// Use this for initialization
		private void Awake()
		{
			// Created here because OnEnable registers ReplyLuckyDeposit on it.
			Event = new EventDispatcher<LuckyDepositEvent>();
		}

		private void OnEnable()
		{
			// OnDisable removes these same four id/handler pairs, so keep both lists in step.
			Event.AddListener(1, ReplyLuckyDeposit);
			SingletonBase<DepositManager>.Instance.Event.AddListener((int)DepositEvent.UNLOCK_PROCESS, ReplyUnlockProcess);
			SingletonBase<DepositManager>.Instance.Event.AddListener((int)DepositEvent.REPLY_LUCKY_DEPOSIT, ReplyLoadLuckyDeposit);
			SingletonBase<DepositManager>.Instance.Event.AddListener((int)DepositEvent.REPLY_PREPAID_PROMOTION, ReplyLoadPrepaidPromotion);
		}
		
		private void OnDisable()
		{
			Event.RemoveListener(1, ReplyLuckyDeposit);
			SingletonBase<DepositManager>.Instance.Event.RemoveListener((int)DepositEvent.UNLOCK_PROCESS, ReplyUnlockProcess);
			SingletonBase<DepositManager>.Instance.Event.RemoveListener((int)DepositEvent.REPLY_LUCKY_DEPOSIT, ReplyLoadLuckyDeposit);
			SingletonBase<DepositManager>.Instance.Event.RemoveListener((int)DepositEvent.REPLY_PREPAID_PROMOTION, ReplyLoadPrepaidPromotion);
		}
		
		//顯示地精視窗
		public void ShowLuckyDeposit()
		{
			// The lock stays until one of the reply handlers releases "LuckyDepositPopup".
			LockManager.Instance.LockAll("LuckyDepositPopup");
			RpcSender.GetLuckyDeposit();
		}

		//地精回應
		private void ReplyLuckyDeposit(LuckyDepositEvent e)
		{
			NowType = ShowType.None;
			// An Id of 0 means there is no lucky deposit, so the prepaid promotion is tried
			// instead. CheckShowPrepaidPromotion(true) decides whether it shows.
			if(Id == 0)
			{
				NowType = ShowType.PrepaidPromotion;
				if(SingletonBase<PlayerData>.Instance.PrepaidPromotion.CheckShowPrepaidPromotion(true))
				{
					SingletonBase<PlayerData>.Instance.PrepaidPromotion.ShowUIStatus = Game.Project.Player.PrepaidPromotion.ShowStatusAuto;
					//billing cost
					BillingManager.Instance.RequestPrepaidPromotion();
				}
				else
				{
					// Nothing is shown. This marks the first-login popup as done, releases the
					// lock, and tells the first lobby panel found, checked in this order, that the
					// popup closed. It falls back to a Lua broadcast when no known lobby is open.
					SingletonBase<PlayerData>.Instance.PrepaidPromotion.ShowUIStatus = Game.Project.Player.PrepaidPromotion.ShowStatusNone;
					ClientPrefs.GameFirstLogin = 1;
					LockManager.Instance.UnlockAll("LuckyDepositPopup");
					if(PanelManager.Instance.PanelIsExist("panel_lobby"))
					{
						SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.Dispatch(Game.Project.Events.PopupManagerEvent.LOBBY_POPUP_CLOSED);
					}
					else if(PanelManager.Instance.PanelIsExist("panel_slot1_lobby"))
					{
						SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Event.Dispatch(Game.Project.Events.PopupManagerEvent.LOBBY_POPUP_CLOSED);
					}
					else if(PanelManager.Instance.PanelIsExist("panel_slot2_lobby"))
					{
						SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.Event.Dispatch(Game.Project.Events.PopupManagerEvent.LOBBY_POPUP_CLOSED);
					}
					else
					{
						HLUA.CallMethod("events.lua", "events", "NoCorutineBrocast", "PopupClosed");
					}
				}
			}
			else
			{
				NowType = ShowType.LuckyDeposit;
				// Auto status makes ReplyLoadLuckyDeposit log the auto-show trace point.
				ShowUIStatus = ShowStatusAuto;
				//billing cost
				BillingManager.Instance.RequestLuckyDeposit();
			}
		}

		//扣amount後解鎖
		private void ReplyUnlockProcess(DepositEvent e)
		{
			// Releases the locks that belong to the current flow. With None it releases nothing.
			if(NowType == ShowType.None)
			{
				return;
			}
			if(NowType == ShowType.PrepaidPromotion)
			{
				LockManager.Instance.UnlockAll("PrepaidPromotion");
				LockManager.Instance.UnlockAll("LuckyDepositPopup");
			}
			else if(NowType == ShowType.LuckyDeposit)
			{
				LockManager.Instance.UnlockAll("LuckyDepositPopup");
				LockManager.Instance.UnlockAll("LuckyDepositRpc");
			}
		}

		//接收前購資料收到就解鎖
		private void ReplyLoadPrepaidPromotion(DepositEvent e)
		{
			// Switches only if the current scene has a sub-scene registered under that name. The
			// trace point depends on the PrepaidPromotion status set in ReplyLuckyDeposit.
			if(SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("prepaidPromotion") != null)
			{
				SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("prepaidPromotion", false);
			}

			if(SingletonBase<PlayerData>.Instance.PrepaidPromotion.ShowUIStatus==Game.Project.Player.PrepaidPromotion.ShowStatusAuto)
			{
				TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_PREPAIDPROMOTION_AUTO_SHOW);
			}
			else if(SingletonBase<PlayerData>.Instance.PrepaidPromotion.ShowUIStatus==Game.Project.Player.PrepaidPromotion.ShowStatusmanually)
			{
				TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_PREPAIDPROMOTION_MANUALLY_SHOW);
			}

			LockManager.Instance.UnlockAll("LuckyDepositPopup");
		}

		//接收地精資料收到就解鎖
		private void ReplyLoadLuckyDeposit(DepositEvent e)
		{
			if(SingletonBase<SceneManager>.Instance.CurScene.GetSubScene("luckyDeposit") != null)
			{
				SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("luckyDeposit", false);
			}

			if(ShowUIStatus==ShowStatusAuto)
			{
				TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_LUCKYDEPOSIT_AUTO_SHOW);
			}
			else if(ShowUIStatus==ShowStatusManually)
			{
				TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_LUCKYDEPOSIT_MANUALLY_SHOW);
			}

			// Marks the first-login display as done, so IsShowLuckyDeposit becomes false.
			ClientPrefs.GameFirstLogin = 1;
			LockManager.Instance.UnlockAll("LuckyDepositPopup");
		}

		//是否顯示地精
		public bool CheckLuckyDeposit()
		{
			ConfigBilling config = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigBilling>();
			// True only when UJPluginMyCard is 0 and GameFirstLogin is 0. Any other config value
			// hides the popup.
			if(config.UJPluginMyCard == 0)
			{
				if(IsShowLuckyDeposit)
				{
					return true;
				}
				return false;
			}
			return false;
		}

		//request server lucky deposit status
		public void GetLuckyDepositStatus()
		{
			RpcSender.GetLuckyDepositStatus(Id);
		}

		//LuckyDeposit ID
		public uint Id 
		{ 
			get
			{
				return _id;
			}
			set 
			{
				// Changing to a different nonzero id switches NowType to LuckyDeposit. Setting 0
				// or the same id leaves NowType unchanged.
				if (_id != value && value > 0)
				{
					NowType = ShowType.LuckyDeposit;
				}
				_id = value;
			}
		}
		//LuckyDeposit 時間
		public uint EndTime 
		{ 
			get
			{
				return _endTime;
			}
			set 
			{
				_endTime = value;
			}
		}
		//第一次登入顯示
		public bool IsFirstLogin 
		{ 
			get
			{
				return _isFirstLogin;
			}
			set 
			{
				// Only a change from false to true resets GameFirstLogin to 0, which turns
				// IsShowLuckyDeposit back on. Setting false never touches it.
				if (_isFirstLogin != value && value == true)
				{
					ClientPrefs.GameFirstLogin = 0;
				}
				_isFirstLogin = value;
			}
		}
		//設計檔
		public LuckyDepositDesignData DesignData
		{
			get
			{
				// Looked up with the current Id on first read and then cached. A missing row is
				// logged, and because _designData stays null the lookup repeats on the next read.
				if (_designData == null)
				{
					LuckyDepositDesignData designData = SingletonBase<DesignTableManager>.Instance.GetDesignTable<LuckyDepositDesignTable>().GetDesignData((int)Id);
					if(designData == null)
					{
						DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find lucky deposit design data, id:{0}", Id));
					}
					_designData = designData;
				}
				return _designData;
			}
		} 

		//顯示地精視窗
		public bool IsShowLuckyDeposit
		{
			get
			{
				if(ClientPrefs.GameFirstLogin==0)
				{
					return true;
				}
				return false;
			}
		}

		//剩餘時間
		public int CalculateLuckyDepositCountdown()
		{
			int countdown = 0;

			// The difference between the offer's end time and GameTime's adjusted time, for
			// whichever offer NowType names; 0 when NowType is None. Example: EndTime 1000 and
			// adjusted time 940 give 60.
			if(SingletonBase<LuckyDeposit>.Instance.NowType == ShowType.LuckyDeposit)
			{
				countdown = Convert.ToInt32(SingletonBase<LuckyDeposit>.Instance.EndTime - GameTime.instance.GetAdjustTime());
			}
			else if(SingletonBase<LuckyDeposit>.Instance.NowType == ShowType.PrepaidPromotion)
			{
				countdown = Convert.ToInt32(SingletonBase<PlayerData>.Instance.PrepaidPromotion.ResetTime - GameTime.instance.GetAdjustTime());
			}

			return countdown;
		}
	}
}
