/*
 * Runs in-app purchases for the game: it loads the product catalogue from the game's web service,
 * starts the configured store platform (GooglePlatform or TWMTTGPlatform), starts purchases, and
 * asks the server for the player's gold once the store reports payment. Each public entry point
 * stores _depositEventType, and purchases also store _billingType. The store callbacks and
 * RequestGold read these fields later to choose which DepositManager event to dispatch, so a new
 * entry point overwrites what an earlier one left there. Several entry points do nothing while
 * Loading is set, and failure and cancel callbacks clear it. Other coroutines fetch a URL from the
 * server and open it through UJPlugin, forcing portrait orientation while it is shown.
 */
using com.telveza.mars;
using Game.Common;
using Game.Conf;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Project.Player;
using Game.Project.Player.Billing;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Project.Manager
{
    /// <summary>
    /// Singleton component. Coroutines normally run on this object, but a background catalogue load
    /// continues on PlayerData.Instance instead.
    /// </summary>
    public class BillingManager : SingletonBase<BillingManager>
    {
        /// <summary>
        /// The cast integer is what RequestGold sends to the server as the billing kind, for
        /// example MONTHLYCARD is sent as 2.
        /// </summary>
        public enum BillingType
        {
            COMMON = 1,			    // 一般
            MONTHLYCARD = 2,		// 月卡
            PROMOTION = 3,			// 儲值優惠
            LUCKYDEPOSIT = 4		// 幸運儲值
        }

        /// <summary>
        /// Set by RequestProductList. While true, ShowBillingDisable, ShowBillingSuccess,
        /// ShowBillingError and ShowBillingProcess return before doing anything.
        /// </summary>
        bool _backgroundWork;
        /// <summary>
        /// Catalogue exactly as returned by the server. It is reset to null at the start of each
        /// load.
        /// </summary>
        BillingGetListRequest.ProductItem[] _sProductList;
        /// <summary>
        /// Maps productID to its item and keeps the first item when an ID repeats. PurchaseProduct
        /// reads the store key from here.
        /// </summary>
        Dictionary<string, BillingGetListRequest.ProductItem> _sProductItemLayerID;

        /// <summary>
        /// Saved by DepositByMyCard and OpenReport before portrait is forced.
        /// ChangeScreenOrientation(false) puts it back.
        /// </summary>
        ScreenOrientation _screenOrientation;

        private bool _loading = false;
        BillingType _billingType;
        /// <summary>
        /// A Define.DEPOSIT_EVENT_TYPE value chosen by the last entry point. It is dispatched when
        /// the platform is ready and matched in RequestGold.
        /// </summary>
        int _depositEventType = 0;
        /// <summary>
        /// The web view the report flow is showing, or null. It is set when loading begins and
        /// cleared by the close callback, and OnApplicationPause uses it.
        /// </summary>
        UniWebView _currOpenUniWebView = null;

        //////////////////////////////////////////////////////////////////////////////
        #region public property
        public string[] ProductIDs
        {
            // Filled by RequestProductList in server order, with repeated IDs kept, unlike the
            // lookup dictionary.
            get;
            set;
        }

		bool Loading
		{
			get
			{
				return _loading;
			}
			set
			{
				_loading = value;
			}
		}

        /// <summary>
        /// Set by doEventInitFailed and polled by the wait loops in RequestPlatformProductList,
        /// which reset it once they see it.
        /// </summary>
        bool InitFailed
        {
            get;
            set;
        }

        #endregion

        //////////////////////////////////////////////////////////////////////////////
        #region private method
        IEnumerator RequestProductList(bool backgroundWork = false)
        {
            // Loads the catalogue, then hands over to RequestPlatformProductList, and Loading
            // stays true across both coroutines. Every early exit in this method clears it.
            Loading = true;

            _backgroundWork = backgroundWork;

            // Cleared up front so a failed request leaves no earlier catalogue behind.
            _sProductList = null;

            if(_sProductItemLayerID == null)
            {
                _sProductItemLayerID = new Dictionary<string, BillingGetListRequest.ProductItem> ();
            }
            _sProductItemLayerID.Clear ();

            PlayerBilling playerBilling = PlayerData.Instance.Billing;

            BillingGetListRequest req = playerBilling.SendWebProductList(1);
            // Polls the request once per frame until it finishes.
            while(!req.IsDone)
            {
                yield return null;
            }

            // Timeout is checked before Error. It shows a popup and dispatches DEPOSIT_FINISH.
            if(req.TimeOut)
            {
                ShowBillingTimeOut();
                Loading = false;
                yield break;
            }

            if (req.Error != null)
            {
				DebugTracer.Error(DebugTracer.KEY_ERROR, req.Error.ToString());
                ShowBillingDisable();

                Loading = false;
                yield break;
            }

            // A null list ends the load with no popup and no event.
            if (req.ProductList == null)
            {
                Loading = false;
                yield break;
            }

            _sProductList = req.ProductList;

            List<string> sProductIDs = new List<string>();
            for (int i = 0; i < _sProductList.Length; ++i)
            {
                sProductIDs.Add(_sProductList[i].productID);

                // For IDs A, B, A, ProductIDs gets three entries while the dictionary holds two,
                // with A mapped to the first item.
                if (_sProductItemLayerID.ContainsKey(_sProductList[i].productID) == false)
                {
                    _sProductItemLayerID.Add(_sProductList[i].productID, _sProductList[i]);
                }
            }

            ProductIDs = sProductIDs.ToArray();

            // 大廳背景取得 SKU 資料
            IEnumerator nextCo = RequestPlatformProductList();

            // With backgroundWork the platform step runs on PlayerData's coroutine host rather
            // than on this component.
            if (_backgroundWork)
            {
                PlayerData.Instance.StartCoroutine(nextCo);
            }
            else
            {
				StartCoroutine(nextCo);
            }
        }

        IEnumerator RequestPlatformProductList()
        {
            ConfigBilling config = ConfigManager.Instance.GetConfig<ConfigBilling>();

            // Callbacks are registered before init so that doEventInitFailed can set InitFailed
            // while the loop below waits.
            InitBillingEvent();

            if (config.BillingType == Game.Conf.BillingType.Google)
            {
				GooglePlatform.Instance().InitGoogleIAB(config.GoogleIABRsa);

                // Waits frame by frame until the platform reports it is supplied or init fails.
                while (GooglePlatform.Instance().IsSupplied() == false && InitFailed == false)
                {
                    yield return null;
                }

                if (InitFailed)
                {
					TitanUtil.Log.Info("Init IAB Fail, stop RequestPlatformProductList process.");
					// Reset so that the next attempt does not stop on the first check.
					InitFailed = false;
                    yield break;
                }

                // Dispatches the type the entry point stored, for example MONTHLYCARD_REQUEST
                // after RequestMonthlyCard.
                DepositManager.Instance.Event.Dispatch(_depositEventType);

                Loading = false;
            }
            else if (config.BillingType == Game.Conf.BillingType.TaiwanMobile)
            {
				TWMTTGPlatform.Instance().Init();

				while (TWMTTGPlatform.Instance().IsSupplied() == false && InitFailed == false)
				{
					yield return null;
				}

				if (InitFailed)
				{
					TitanUtil.Log.Info("Init IAB Fail, stop RequestPlatformProductList process.");
					InitFailed = false;
					yield break;
				}

                DepositManager.Instance.Event.Dispatch(_depositEventType);

				Loading = false;
            }
        }

        void RequestPurchase(int sProductKey)
        {
            // Loading is cleared later by the cancel and failure callbacks, or at the end of
            // RequestGold after payment.
            Loading = true;

            // The store's answer (cancelled, failed, paid) comes back through these callbacks, also
            // when no product list or deposit check registered them first.
            InitBillingEvent();

            ConfigBilling config = ConfigManager.Instance.GetConfig<ConfigBilling>();

            if (config.BillingType == Game.Conf.BillingType.Google)
            {
				// The key is sent as its decimal text, so 1000 becomes "1000".
				GooglePlatform.Instance().DoPurchase(string.Empty + sProductKey);
            }
			else if (config.BillingType == Game.Conf.BillingType.TaiwanMobile)
			{
				TWMTTGPlatform.Instance().DoPurchase(string.Empty + sProductKey);
			}
        }

        void RequestUJOrderList()
        {
			// Always goes to GooglePlatform, whatever billing type is configured. The event is
			// dispatched right after the call, without waiting for a result.
			GooglePlatform.Instance().RequestUJOrderList();
            DepositManager.Instance.Event.Dispatch(_depositEventType);
        }

        IEnumerator RequestGold()
        {
            // Started by doEventRequestGold after the store reports payment. It asks the server to
            // credit gold for the account on the default server.
            PlayerData player = PlayerData.Instance;
            PlayerBilling playerBilling = PlayerData.Instance.Billing;

            // 取得遊戲資訊
            string token = player.Account.Acc;

            // Without an account token no request is sent. The "cannot purchase" popup is shown
            // and Loading is cleared.
            if (string.IsNullOrEmpty(token))
            {
                ShowBillingDisable();

                Loading = false;
                yield break;
            }

            ConfigSetup config = ConfigManager.Instance.GetConfig<ConfigSetup>();
            GameServer server = config.Runtime.GetGameServer(config.Runtime.ServerDefault);

            // Sends _billingType as an int, for example PROMOTION as 3.
            BillingGetGoldRequest req = playerBilling.SendWebGetGold(server.Id, token, MarsFunction.GetPlayerId(), (int)(_billingType));
            while (!req.IsDone)
            {
                yield return null;
            }

            // Only the four *_REQUEST_GOLD types cause a dispatch. Any other stored type, such as
            // one left by a catalogue load, dispatches nothing, but Loading is still cleared.
            if (_depositEventType == (int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_REQUEST_GOLD)
            {
                DepositManager.Instance.Event.Dispatch((int)(Define.DEPOSIT_EVENT_TYPE.DEPOSIT_REQUEST_GOLD)); //通知Deposit視窗要刷新
            }
            else if (_depositEventType == (int)Define.DEPOSIT_EVENT_TYPE.MONTHLYCARD_REQUEST_GOLD)
            {
                DepositManager.Instance.Event.Dispatch((int)(Define.DEPOSIT_EVENT_TYPE.MONTHLYCARD_REQUEST_GOLD));  //月卡
            }
            else if (_depositEventType == (int)Define.DEPOSIT_EVENT_TYPE.PREPAIDPROMOTION_REQUEST_GOLD)
            {
                DepositManager.Instance.Event.Dispatch((int)(Define.DEPOSIT_EVENT_TYPE.PREPAIDPROMOTION_REQUEST_GOLD));
            }
            else if (_depositEventType == (int)Define.DEPOSIT_EVENT_TYPE.LUCKYDEPOSIT_REQUEST_GOLD)
            {
                DepositManager.Instance.Event.Dispatch((int)(Define.DEPOSIT_EVENT_TYPE.LUCKYDEPOSIT_REQUEST_GOLD));
            }

            Loading = false;
        }

        void ChangeScreenOrientation(bool active)
        {
            // Passing true locks portrait and allows only portrait autorotation. Passing false
            // restores _screenOrientation and allows only landscape autorotation, so the
            // orientation must be saved before calling with true.
            if (active == true)
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }
            else
            {
                Screen.orientation = _screenOrientation;
            }

            Screen.autorotateToPortrait = active;
            Screen.autorotateToPortraitUpsideDown = active;
            Screen.autorotateToLandscapeLeft = !active;
            Screen.autorotateToLandscapeRight = !active;
        }

        IEnumerator RequestToMPPrepay()
        {
            // Gets a prepay URL for the account from the server, then opens it through UJPlugin's
            // login page in portrait.
            ConfigSetup config = ConfigManager.Instance.GetConfig<ConfigSetup>();
            GameServer server = config.Runtime.GetGameServer(config.Runtime.ServerDefault);

            ConfigBilling configBilling = ConfigManager.Instance.GetConfig<ConfigBilling>();
            // The config's test flag is copied into UJPlugin.TestMode before the page is opened.
            bool testMode = configBilling.UJPluginTestMode;
            if (testMode)
            {
                TitanUtil.Log.Info("==== UJPlugin TestMode: {0}", testMode);
            }

            PlayerData player = PlayerData.Instance;
            PlayerBilling playerBilling = player.Billing;

            TitanUtil.Log.Debug("==== sid: {0}", server.Id);

            BillingGetMPApiRequest req = playerBilling.SendWebGetMPPrepay(server.Id, player.Account.Acc, 1);
            while (!req.IsDone)
            {
                yield return null;
            }

            // A timeout shows the timeout popup and stops before the page is opened.
            if (req.TimeOut)
            {
                ShowBillingTimeOut();
                yield break;
            }

            if (req.Error != null)
            {
                ShowBillingError(req.Error);
                Loading = false;
                yield break;
            }
            
            // Switched before opening so the page appears in portrait. The callback passed to
            // toLogin switches back.
            ChangeScreenOrientation(true);

            UJPlugin.TestMode = testMode;
            UJPlugin.Instance.Login_UJMPStore.toLogin(req.url, () =>
            {
                ChangeScreenOrientation(false);
            });
        }

        IEnumerator RequestToMPReport()
        {
            // Gets a report URL from the server and shows it in a UJPlugin web view in portrait.
            // OpenReport saves the orientation first.
            ConfigSetup config = ConfigManager.Instance.GetConfig<ConfigSetup>();
            GameServer server = config.Runtime.GetGameServer(config.Runtime.ServerDefault); 
            
            PlayerData player = PlayerData.Instance;
            PlayerBilling playerBilling = player.Billing;

            BillingGetMPApiRequest req = playerBilling.SendWebGetMPReport(server.Id, player.Account.Acc, 1);
            while (!req.IsDone)
            {
                yield return null;
            }

            // A timeout here ends the coroutine with no popup.
            if (req.TimeOut)
            {
                yield break;
            }

            if (req.Error != null)
            {
                ShowBillingError(req.Error);
                Loading = false;
                yield break;
            }

            ChangeScreenOrientation(true);

            // Records the view as soon as it starts loading so that OnApplicationPause can hide
            // and show it.
            UJPlugin.Instance.webViewLoadBeginAction = (webView, loadingUrl) =>
            {
                _currOpenUniWebView = webView;
            };

            // Close callback: forgets the view and restores the saved orientation.
            UJPlugin.Instance.cb = () =>
            {
                _currOpenUniWebView = null;
                ChangeScreenOrientation(false);
            };

            UJPlugin.Instance.RunWebView(req.url, (webView, success, errorMessage) =>
            {
                // The view is shown only after a successful load. A failed load only logs a
                // warning.
                if (success)
                {
                    if (UJPlugin.DebugMsg)
                    {
                        TitanUtil.Log.Info("OnLoadComplete[url:{0}, currurl:{1}]", webView.url, webView.currentUrl);
                    }

                    webView.Show(fade: false);
                }
                else
                {
                    TitanUtil.Log.Warn("Something wrong in webview loading: " + errorMessage);
                }
            });
        }

        void ShowBillingDisable()
        {
            // In background work it returns before the popup and before DEPOSIT_FINISH, so no
            // event is dispatched either.
            if (_backgroundWork)
            {
                return;
            }

            List<PopupBtnData> btnDataList = new List<PopupBtnData>();
            btnDataList.Add(new PopupBtnData("確定", null));
            SceneGlobal.Instance.PopupWndMgr.MsgBox.Show("無法購買", btnDataList);

            DepositManager.Instance.Event.Dispatch((int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_FINISH);
        }

        void ShowBillingProcess(bool active)
        {
            if (_backgroundWork)
            {
                return;
            }

            if (active)
            {

            }
            else
            {

            }            
        }

        void ShowBillingSuccess()
        {
            // The popup's OK button dispatches DEPOSIT_REQUEST_GOLD so the deposit window
            // refreshes.
            if (_backgroundWork)
            {
                return;
            }

            List<PopupBtnData> btnDataList = new List<PopupBtnData>();
            btnDataList.Add(new PopupBtnData("確定", () =>
            {
                DepositManager.Instance.Event.Dispatch((int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_REQUEST_GOLD);
            }));

            SceneGlobal.Instance.PopupWndMgr.MsgBox.Show("購買成功", btnDataList);
        }

        void ShowBillingError(ExceptionBase ex)
        {
            // A null error is ignored. Otherwise the error is always logged, and the popup and
            // DEPOSIT_FINISH follow only outside background work.
            if (ex == null)
            {
                return;
            }

            DebugTracer.Error(DebugTracer.KEY_ERROR, ex.ToString());

            if (_backgroundWork)
            {
                return;
            }

            List<PopupBtnData> btnDataList = new List<PopupBtnData>();
            btnDataList.Add(new PopupBtnData("確定", null));
            SceneGlobal.Instance.PopupWndMgr.MsgBox.Show("購買失敗 錯誤:" + ex.Message, btnDataList);

            DepositManager.Instance.Event.Dispatch((int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_FINISH);
        }

        void ShowBillingTimeOut()
        {
            // It has no _backgroundWork check, so this popup and DEPOSIT_FINISH also appear during
            // background loads.
            List<PopupBtnData> btnDataList = new List<PopupBtnData>();
            btnDataList.Add(new PopupBtnData("確定", null));
            SceneGlobal.Instance.PopupWndMgr.MsgBox.Show("處理逾時", btnDataList);

            DepositManager.Instance.Event.Dispatch((int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_FINISH);
        }

        void ShowError(string text)
        {
            // Shows a plain one-button popup and dispatches no deposit event.
            List<PopupBtnData> btnDataList = new List<PopupBtnData>();
            btnDataList.Add(new PopupBtnData("確定", null));
            SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(text, btnDataList);
        }

        void PurchaseProduct(string productID)
        {
            // A key of 0 means "not found". An unknown productID, or an item whose key is 0,
            // returns without purchasing and without touching Loading.
            int sProductKey = 0;
            if (_sProductItemLayerID.ContainsKey(productID))
            {
                sProductKey = _sProductItemLayerID[productID].key;
            }

            if (sProductKey == 0)
            {
                return;
            }

            RequestPurchase(sProductKey);
        }
        #endregion

        //////////////////////////////////////////////////////////////////////////////
        #region public method
        public void RequestInitDeposit()
        {
            // Ignored while Loading is set, and it does not set Loading itself.
            if (Loading)
            {
                return;
            }

            _depositEventType = (int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_INIT_REQUEST;
            // Registers the callbacks, then RequestUJOrderList dispatches DEPOSIT_INIT_REQUEST.
            InitBillingEvent();
            RequestUJOrderList();
        }

        public void RequestProductListFromServer()
        {
            if (Loading)
            {
                return;
            }

            // This stored type is dispatched when RequestPlatformProductList finds the platform
            // ready.
            _depositEventType = (int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_PRODUCT_LIST_REQUEST;
            StartCoroutine(RequestProductList());
        }

        public void PurchaseDepositProduct(int productKey)
        {
            if (Loading)
            {
                return;
            }

            // The key is passed straight to the store. RequestGold will send COMMON and dispatch
            // DEPOSIT_REQUEST_GOLD.
            _depositEventType = (int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_REQUEST_GOLD;
            _billingType = BillingType.COMMON;

            RequestPurchase(productKey);
        }

        public void RequestMonthlyCard()
        {
            if (Loading)
            {
                return;
            }

            // Same catalogue load as RequestProductListFromServer. Only the event dispatched when
            // the platform is ready differs, here and in the next two methods.
            _depositEventType = (int)Define.DEPOSIT_EVENT_TYPE.MONTHLYCARD_REQUEST;
            StartCoroutine(RequestProductList());
        }

        public void RequestPrepaidPromotion()
        {
            if (Loading)
            {
                return;
            }

            _depositEventType = (int)Define.DEPOSIT_EVENT_TYPE.PREPAIDPROMOTION_REQUEST;
            StartCoroutine(RequestProductList());
        }

        public void RequestLuckyDeposit()
        {
            if (Loading)
            {
                return;
            }

            _depositEventType = (int)Define.DEPOSIT_EVENT_TYPE.LUCKYDEPOSIT_REQUEST;
            StartCoroutine(RequestProductList());
        }

        public void PurchaseMonthlyCard()
        {
            // Unlike PurchaseDepositProduct, this method and the two below do not check Loading,
            // so they overwrite the stored types even during another flow.
            _depositEventType = (int)Define.DEPOSIT_EVENT_TYPE.MONTHLYCARD_REQUEST_GOLD;
            _billingType = BillingType.MONTHLYCARD;

            // 公版固定1000EX
            RequestPurchase(1000);
        }

        public void PurchasePrepaidPromotion(int productKey)
        {
            // RequestGold will send PROMOTION and dispatch PREPAIDPROMOTION_REQUEST_GOLD.
            _billingType = BillingType.PROMOTION;
            _depositEventType = (int)Define.DEPOSIT_EVENT_TYPE.PREPAIDPROMOTION_REQUEST_GOLD;

            RequestPurchase(productKey);
        }

        public void PurchaseLuckyDeposit(int productKey)
        {
            // RequestGold will send LUCKYDEPOSIT and dispatch LUCKYDEPOSIT_REQUEST_GOLD.
            _billingType = BillingType.LUCKYDEPOSIT;
            _depositEventType = (int)Define.DEPOSIT_EVENT_TYPE.LUCKYDEPOSIT_REQUEST_GOLD;

            RequestPurchase(productKey);
        }

        public void DepositByMyCard()
        {
            // Saves the orientation and registers the callbacks so that a later gold request from
            // the platform reaches doEventRequestGold.
            _screenOrientation = Screen.orientation;

            InitBillingEvent();

            ConfigSetup config = ConfigManager.Instance.GetConfig<ConfigSetup>();
            GameServer configServerInfo = config.Runtime.GetGameServer(config.Runtime.ServerDefault);
            PlayerData playerData = PlayerData.Instance;

            // Passes the player's name, the default server's ID and two empty strings.
            MarsFunction.StartWebBilling(playerData.name, configServerInfo.Id.ToString(), "", "");
        }

        public void OpenReport()
        {
            // Saved before RequestToMPReport forces portrait, so the close callback can restore
            // it.
            _screenOrientation = Screen.orientation;

            StartCoroutine(RequestToMPReport());
        } 
        #endregion

        //////////////////////////////////////////////////////////////////////////////
        #region EventProcess
        void InitBillingEvent()
        {
            // Assigns the static delegates with =, replacing earlier handlers, so repeated calls
            // are harmless. UJPlatform uses the GooglePlatform hooks, and TaiwanMobile gets six of
            // the nine handlers.
            ConfigBilling config = ConfigManager.Instance.GetConfig<ConfigBilling>();

            if (config.BillingType == Game.Conf.BillingType.Google || config.BillingType == Game.Conf.BillingType.UJPlatform)
            {
				GooglePlatform.doEventInitSucceeded = doEventInitSucceeded;
				GooglePlatform.doEventInitFailed = doEventInitFailed;
				GooglePlatform.doEventUserCanceled = doEventUserCanceled;
				GooglePlatform.doEventPurchaseFailed = doEventPurchaseFailed;
				GooglePlatform.doEventDeviceNotSupportGooglePlayService = doEventDeviceNotSupportGooglePlayService;
				GooglePlatform.doEventMissGoogleAccount = doEventMissGoogleAccount;
				GooglePlatform.doEventRequestGold = doEventRequestGold;
				GooglePlatform.doEventPurchaseSucceeded = doEventPurchaseSucceeded;
				GooglePlatform.doEventRSAKeyNotMatch = doEventRSAKeyNotMatch;
            }
			else if (config.BillingType == Game.Conf.BillingType.TaiwanMobile)
			{
				TWMTTGPlatform.doEventInitSucceeded = doEventInitSucceeded;
				TWMTTGPlatform.doEventInitFailed = doEventInitFailed;
				TWMTTGPlatform.doEventPurchaseSucceeded = doEventPurchaseSucceeded;
				TWMTTGPlatform.doEventPurchaseFailed = doEventPurchaseFailed;
				TWMTTGPlatform.doEventUserCanceled = doEventUserCanceled;
				TWMTTGPlatform.doEventRequestGold = doEventRequestGold;
			}
        }

        public void doEventInitSucceeded()
        {
			// Only logs. Readiness is detected by polling IsSupplied instead.
			TitanUtil.Log.Debug("Init IAB Success.");
        }

        public void doEventInitFailed()
        {
			TitanUtil.Log.Error("Init IAB Fail.");
            // Ends the wait loop in RequestPlatformProductList.
            InitFailed = true;
        }

        public void doEventUserCanceled()
        {
            // Ends the deposit flow and clears Loading. The popup shows text 912 under log ID 912,
            // and its OK button tells the lobby popup manager the popup closed.
            DepositManager.Instance.Event.Dispatch((int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_FINISH);
            Loading = false;

            List<PopupBtnData> btnDataList = new List<PopupBtnData>();

            btnDataList.Add(new PopupBtnData("確定", () =>
            {
                PlayerData.Instance.PlatformLobbyPopupManager.Event.Dispatch(PlatformLobbyPopupEventType.PopupClosed);
            }));
            
            SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(912, DefString.GetString(912), btnDataList);
        }

        public void doEventPurchaseFailed()
        {
            // Ends the flow with no popup and notifies the lobby popup manager right away.
            DepositManager.Instance.Event.Dispatch((int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_FINISH);
            Loading = false;

            PlayerData.Instance.PlatformLobbyPopupManager.Event.Dispatch(PlatformLobbyPopupEventType.PopupClosed);
        }

        public void doEventPurchaseSucceeded()
        {
        }

        public void doEventRequestGold()
        {
            // Releases every "Deposit" lock before asking for gold. RequestGold clears Loading
            // when it finishes.
            LockManager.Instance.UnlockAll("Deposit");
            StartCoroutine(RequestGold());
        }

        public void doEventDeviceNotSupportGooglePlayService()
        {
            // Same flow end as a cancel, with message 918 in the popup.
            DepositManager.Instance.Event.Dispatch((int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_FINISH);
            Loading = false;

            List<PopupBtnData> btnDataList = new List<PopupBtnData>();

            btnDataList.Add(new PopupBtnData("確定", () =>
            {
                PlayerData.Instance.PlatformLobbyPopupManager.Event.Dispatch(PlatformLobbyPopupEventType.PopupClosed);
            }));

            SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(918), btnDataList);
			// 不支援GooglePlayService
        }

        public void doEventMissGoogleAccount()
        {
            // Same flow end as a cancel, with message 917 in the popup.
            DepositManager.Instance.Event.Dispatch((int)Define.DEPOSIT_EVENT_TYPE.DEPOSIT_FINISH);
            Loading = false;
            
            List<PopupBtnData> btnDataList = new List<PopupBtnData>();
            
            btnDataList.Add(new PopupBtnData("確定", () =>
            {
                PlayerData.Instance.PlatformLobbyPopupManager.Event.Dispatch(PlatformLobbyPopupEventType.PopupClosed);
            }));

            SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(917), btnDataList);
            // 沒有Google帳號
        }

        public void doEventRSAKeyNotMatch()
        {
            
        }
        #endregion

        void Awake()
        {
        }

        void OnApplicationPause(bool paused)
        {
            // Hides the report web view on pause and shows it again on resume. It does nothing
            // when no view is open.
            TitanUtil.Log.Debug("[BillingManager] OnApplicationPause: {0}", paused);
            if (paused == true)
            {
                if (_currOpenUniWebView != null)
                {
                    _currOpenUniWebView.Hide(fade: false);
                }
            }
            else
            {
                if (_currOpenUniWebView != null)
                {
                    _currOpenUniWebView.Show(fade: false);
                }
            }
        }
    }
}
