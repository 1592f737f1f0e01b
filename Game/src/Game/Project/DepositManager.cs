/*
 * Keeps the client's deposit state (product list, how the deposit window appears, first-deposit
 * and first-launch flags) and turns deposit RPC replies into UI actions. Its dispatcher is created
 * in Awake, and four reply handlers are attached in OnEnable and detached in OnDisable.
 * RequestDeposit locks the "Deposit" key and sends a list request. The matching reply releases
 * that lock and opens the deposit window, and the unlock-process event releases it without opening
 * anything.
 */
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.Event;
using Game.Core.Scene;
using Game.Core.Gui;
using Game.Conf;
using Game.RpcImplement;
using Game.Scene;
using Game.Common;
using Game.Project.Manager;
namespace Game.Project{
	/// <summary>
	/// 存款类型
	/// </summary>
	public class DepositData{
		public int id;
		public int price;
		
		public DepositData(int id, int price){
			this.id = id;
			this.price = price;
		}
	}
	/// <summary>
	/// 存款管理员
	/// </summary>
	public sealed class DepositManager : SingletonBase<DepositManager>{
		public const int MonthCardProductKey = 1000; //月卡产品ID
		public enum ShowType{
			NONE,//表示不会被显示
			AUTO,//表示发生游戏事件触发的显示，或者弹过点特殊情况下的弹法
			BANKRUPTCYGUIDE,//破产引导类型的弹窗
		}
		
		private List<ProductInfo> _productInfo = new List<ProductInfo>();
		private ShowType _depositShowType;
		private bool _isFirstDepositDone;//是否是完成过一次成功的充值
		private bool _isFirstOpenApp;// 表示是否是第一次打开应用程序
		
		/// <summary>
		/// 道具列表
		/// </summary>
		public List<ProductInfo> ProductInfoList { get{ return _productInfo; } set{ _productInfo = value; } }
		
		/// <summary>
		/// 存款界面显示的类型
		/// </summary>
		public ShowType DepositShowType { get { return _depositShowType; } set { _depositShowType = value; } }
		
		/// <summary>
		/// 是否是第一次充值
		/// </summary>
		public bool IsFirstDepositDone { get { return _isFirstDepositDone; } set { _isFirstDepositDone = value; } }
		
		/// <summary>
		/// 是否是第一次打开APP
		/// </summary>
		public bool IsFirstOpenApp { get { return _isFirstOpenApp; } set { _isFirstOpenApp = value; } }
		
		/// <summary>
		/// 事件管理类
		/// </summary>
		public EventDispatcher<DepositEvent> Event { get; private set; }
		
		private void Awake() {

			// Must run before OnEnable, because adding listeners to a null Event would throw.
			Event = new EventDispatcher<DepositEvent>();
		}
		
		private void OnEnable(){
			// Only these four ids get a handler here, so other DepositEvent ids sent to this
			// dispatcher reach no listener of this class.
			Event.AddListener(DepositEvent.ReplyLoadDeposit, ReplyLoadDeposit);
			Event.AddListener(DepositEvent.ReplyLoadMonthlyCard, ReplyLoadMonthlyCard);
			Event.AddListener(DepositEvent.ReplyBuyMonthlyCard, ReplyBuyMonthlyCard);
			Event.AddListener(DepositEvent.ReplyUnlockProcess, ReplyUnlockProcess);
		}
		
		private void OnDisable(){
			// Keep this list identical to OnEnable so every handler added there is removed again.
			Event.RemoveListener(DepositEvent.ReplyLoadDeposit, ReplyLoadDeposit);
			Event.RemoveListener(DepositEvent.ReplyLoadMonthlyCard, ReplyLoadMonthlyCard);
			Event.RemoveListener(DepositEvent.ReplyBuyMonthlyCard, ReplyBuyMonthlyCard);
			Event.RemoveListener(DepositEvent.ReplyUnlockProcess, ReplyUnlockProcess);
		}
		
		//收到load deposite query 回复
		private void ReplyLoadDeposit(DepositEvent e){
			// Releases the "Deposit" lock that RequestDeposit took; the event payload is not read.
			LockManager.Instance.UnlockAll("Deposit");
			SceneGlobal.Instance.PopupWndMgr.Deposit.Show();
		}
		
		//收到load monthly card query 回复
		private void ReplyLoadMonthlyCard(DepositEvent e){
			LockManager.Instance.UnlockUI("MonthCardRPC", true);
			SceneGlobal.Instance.PopupWndMgr.MonthlyCard.ShowBuyMonthlyCard();
		}
		
		//收到buy monthly card query 回复
		private void ReplyBuyMonthlyCard(DepositEvent e){
			LockManager.Instance.UnlockUI("MonthCardRPC", true);
			SceneGlobal.Instance.PopupWndMgr.MonthlyCard.ShowGetMonthlyCard( Common.DefString.GetString(903));
		}
		
		//收到登录回复
		private void ReplyUnlockProcess(DepositEvent e){
			// Acts as a catch-all release: the month card lock is released only when it is held,
			// both deposit keys are unlocked unconditionally, and the loading screen is hidden
			// only if it is showing.
			if(LockManager.Instance.ContainKey("MonthCardRPC"))
			{
				LockManager.Instance.UnlockUI("MonthCardRPC", true);
			}
			LockManager.Instance.UnlockAll("Deposit");
			LockManager.Instance.UnlockAll("DepositRpc");
			
			if(SceneGlobal.Instance.Loading.IsActive)
			{
				SceneGlobal.Instance.Loading.Hide();
			}
		}

		/// <summary>
		/// 请求充值（list）
		/// </summary>
		public void RequestDeposit(){
			
			var configBilling = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigBilling>();
			uint billing_type = 0;
			// Google sends 1 and TaiwanMobile sends 4, while Apple sends the initial 0. UJPlatform
			// takes no lock and goes straight to BillingManager, and any other billing type does
			// nothing.
			switch(configBilling.BillingType){
			case BillingType.Google:
				LockManager.Instance.LockAll("Deposit");
				billing_type = 1;
				RpcSender.DepositList(billing_type);
				break;
				
			case BillingType.TaiwanMobile:
				LockManager.Instance.LockAll("Deposit");
				billing_type = 4;
				RpcSender.DepositList(billing_type);
				break;
			
			case BillingType.UJPlatform:
				BillingManager.Instance.DepositByMyCard();
				break;
				
			case BillingType.Apple:
				LockManager.Instance.LockAll("Deposit");
				RpcSender.DepositList(billing_type);
				break;
			}
		}
	}
}
