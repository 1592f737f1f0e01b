/*
 * Drives the deposit (gold purchase) popup: it builds a product list from the deposit manager's
 * list and the gold price design tables, shows it in one of two scroll views, and starts a billing
 * purchase when a buy button is pressed. Show activates the panel, picks the scroll view and
 * accumulate bar via SetScrollView, sets the banner, binds the items and plays the entry tween;
 * Hide plays the exit tween and does the close work only when that tween finishes. Listeners on
 * the deposit manager are added in OnPanelEnable and removed in OnPanelDisable, so purchase
 * results and list refreshes reach the panel only while it is enabled. A global "DepositRpc" lock
 * and the loading screen are turned on when a buy button is clicked and turned off in
 * UpdateDeposit.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Form;
using Game.Core.Gui;
using Game.Core.Gui.Component;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Row;
using Game.Form.Table;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.RpcImplement;
using System;
using System.Collections.Generic;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Panel
{
    public class PanelDeposit : PanelBase
    {
        /// <summary>
        /// True once the panel's GameObject is inactive in the hierarchy, which happens when
        /// ClosePanel runs at the end of the exit tween or when a parent is deactivated.
        /// </summary>
        public bool IsDone
        {
            get { return !gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// Callback passed to Show. It runs at the end of the exit tween, and ClosePanel then
        /// clears it; while it is set and the panel is active, further Show calls are ignored.
        /// </summary>
        public Action CloseCb { get; private set; }

        private const string BILLING_CONFIG_PATH = @"Assets/Game/conf/billing_config.asset";

        [SerializeField]
        private UIButton _closeBtn;

        [SerializeField]
        private UIButton _descriptionBtn;

        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UjScrollView _scrollView;

        [SerializeField]
        private UjScrollView _scrollView2;

        private UICustomScrollViewItem[] _depositScrollViewItems;

        [SerializeField]
        private UISprite _banner;

        [SerializeField]
        private UISlider _slider;

        [SerializeField]
        private UILabel _accumulateLabel;

        [SerializeField]
        private UILabel _descriptionLabel;

        [SerializeField]
        private UISprite _rewardGetHint;

        [SerializeField]
        private GameObject _rewardObj;

        [SerializeField]
        private UiDepositItemInfo _uiDepositItemInfo;

        /// <summary>
        /// Setup table keyed by ProductInfo.product_id (price in NTD and base gold); the list table
        /// below is keyed by ProductInfo.id (sort order, icon, product_id).
        /// </summary>
        private GoldpriceSetupDesignTable _goldpriceSetupDesignTable;
        private GoldpriceListDesignTable _goldpriceListDesignTablee;
        private DepositBannerDesignTable _depositBannerDesignTable;
        private DepositEventDesignTable _depositEventDesignTable;

        /// <summary>
        /// Scroll view chosen by SetScrollView; ShowDeposit binds items into it, so SetScrollView
        /// must run first.
        /// </summary>
        private UjScrollView currnetScrollView;

        /// <summary>
        /// 儲值商品列表
        /// </summary>
        private List<ProductInfo> _productList = new List<ProductInfo>();

        /// <summary>
        /// 購買金幣商品台幣價格
        /// </summary>
        private string productNTD = string.Empty;

        /// <summary>
        /// 進入遊戲後儲值, 如只關閉面板而沒看到儲值禮物, 會再開啟一次面板讓使用者看新手專屬禮物
        /// </summary>
        private bool isFirstPopup = true;

        /// <summary>
        /// Clicks on the panel's own GameObject go to ClickButton, the same handler the close
        /// button uses.
        /// </summary>
        protected override void OnPanelAwake()
        {
            gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;

            _descriptionBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = DescriptionBtnOnClick;
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelEnable()
        {
            // The tables are fetched again on every enable, before GetProductList, which reads the
            // gold price list table.
            _goldpriceSetupDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<GoldpriceSetupDesignTable>();
            _goldpriceListDesignTablee = SingletonBase<DesignTableManager>.Instance.GetDesignTable<GoldpriceListDesignTable>();
            _depositBannerDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<DepositBannerDesignTable>();
            _depositEventDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<DepositEventDesignTable>();

            // 列出儲值商品
            _productList = GetProductList();

            // 註冊儲值 Event
            SingletonBase<DepositManager>.Instance.Event.AddListener(DepositEvent.UpdateDeposit, UpdateDeposit);

            // 註冊購買儲值 Event
            SingletonBase<DepositManager>.Instance.Event.AddListener(DepositEvent.ReplyUpdateDeposit, ReplyUpdateDeposit);

            // 註冊更新產品清單 Event
            SingletonBase<DepositManager>.Instance.Event.AddListener(DepositEvent.ReplyUpdateDepositList, ReplyUpdateDepositList);

            // Added with += here and removed with -= in OnPanelDisable; each enable/disable pair
            // must match, or a second ClickButton handler would pile up on the close button.
            _closeBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick += ClickButton;
        }

        protected override void OnPanelDisable()
        {
            // Removing these listeners on disable stops deposit events from updating a hidden
            // panel and keeps repeated enables from registering the same handler twice.
            SingletonBase<DepositManager>.Instance.Event.RemoveListener(DepositEvent.UpdateDeposit, UpdateDeposit);
            SingletonBase<DepositManager>.Instance.Event.RemoveListener(DepositEvent.ReplyUpdateDeposit, ReplyUpdateDeposit);
            SingletonBase<DepositManager>.Instance.Event.RemoveListener(DepositEvent.ReplyUpdateDepositList, ReplyUpdateDepositList);

            _closeBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick -= ClickButton;
        }

        protected override void OnPanelDestroy()
        {
        }

        #region
        /// <summary>
        /// 取得商品清單
        /// </summary>
        /// <returns>ProductInfo list</returns>
        private List<ProductInfo> GetProductList()
        {
            // 取得原始列表
            List<ProductInfo> productList = new List<ProductInfo>();
            // This takes the manager's own list reference, so the sort values written below and
            // the Sort call change the manager's list in place.
            productList = SingletonBase<DepositManager>.Instance.ProductInfoList;

            // 設定排序用 Value (排序需求同 Web)
            GoldpriceListDesignData _goldpriceListDesignData = null;
            // Each product's sort value comes from the list table row for its id; a product whose
            // id has no row there would make GetDesignData's result null here.
            for (int i = 0; i < productList.Count; i++)
            {
                ProductInfo product = productList[i];
                _goldpriceListDesignData = _goldpriceListDesignTablee.GetDesignData(product.id);
                product.sort = _goldpriceListDesignData.sort;
            }

            // 排序商品清單
            productList.Sort((x, y) => x.sort.CompareTo(y.sort));

            // Double Check 同金額商品只留最優惠的
            Dictionary<int, ProductInfo> productDic = new Dictionary<int, ProductInfo>();
            // Products are walked in sort order and only the first one per product_id is kept. For
            // example, sorted entries with product_id 5, 5, 7 keep the first 5 and the 7.
            for (int i = 0; i < productList.Count; i++)
            {
                ProductInfo product = productList[i];

                if (productDic.ContainsKey(product.product_id))
                    continue;

                productDic.Add(product.product_id, product);
            }

            // The result is a new list built from the dictionary, so later changes to it do not
            // touch the manager's list.
            productList = new List<ProductInfo>(productDic.Values);
            return productList;
        }

        /// <summary>
        /// 進場或退場動畫
        /// </summary>
        /// <param name="isForward">播進場或退場 true.進場, false.退場</param>
        /// <param name="finishCb">動畫播完之後要做的動作</param>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The lock key differs for entry and exit, e.g. "DepositPopupTween(in)", so each tween
            // releases only its own lock.
            string lockKeyString = "DepositPopupTween" + ((isForward) ? "(in)" : "(out)");
            LockManager.Instance.LockAll(lockKeyString);

            // 解除 Lock
            EventDelegate.Callback unlockAllCallback = delegate () { LockManager.Instance.UnlockAll(lockKeyString); };
            // Both callbacks are added as one-shot, so they fire on the next finish of this tween
            // only. The unlock is added before finishCb, so input is unlocked before the caller's
            // work, such as Hide's close steps, runs.
            EventDelegate.Add(_uiPlayTween.onFinished, unlockAllCallback, true);

            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            // 透過 Tweener Group 控制播進場或退場
            _uiPlayTween.tweenGroup = (isForward) ? 0 : 1;
            // Tween group 0 holds the entry tweens and group 1 the exit tweens; both play forward.
            _uiPlayTween.Play(true);
        }

        private void EventRewardBtnOnClick(GameObject go)
        {
            // The first reward click after opening only closes the panel and clears the flag.
            // ClickButton also clears it, so a later click in the same session opens the events
            // scene.
            if (isFirstPopup)
            {
                isFirstPopup = false;
                Hide();
                return;
            }

            SceneGlobal.Instance.PlaySound("game_click");

            // 反登出機制
            if (LoginManager.Instance.HasNewABHolderAndSwitchToPrelogin())
            {
                return;
            }

            // 到活動場景, 並開啟新手專屬禮物
            if (SceneManager.Instance.CurScene.GetSubScene("events") != null)
            {
                SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("events", false);
                SceneGlobal.Instance.PlaySound("sys_ui");
            }

            Hide();
        }

        /// <summary>
        /// 設置新手儲值或新手累積儲值的ScrollView
        /// </summary>
        private void SetScrollView()
        {
            bool isNotFirstDeposit = true;
            int eventId = 0;

            // The deposit event row gives the event id. If that row is missing, eventId stays 0
            // and the check below looks up event 0.
            DepositEventDesignData depositEventData = _depositEventDesignTable.GetDesignData((int)DepositEventDesignTable.type.EVENT_ID);

            if (depositEventData != null)
                eventId = depositEventData.event_id;
            else
                Log.Debug("depositEventData is null");

            // A player who has an entry for this event is treated as having made a first deposit:
            // the accumulate bar is filled and the second scroll view is used. Otherwise the
            // first-deposit scroll view is shown.
            if (SingletonBase<PlayerData>.Instance.EventInfo.PlayerEventList.ContainsKey(eventId))
            {
                EventData data = SingletonBase<PlayerData>.Instance.EventInfo.PlayerEventList[eventId];
                SetAccumulateBar(data, depositEventData.progressText);
            }
            else
            {
                isNotFirstDeposit = false;
            }

            // Views are shown or hidden by setting their scale to one or zero, not by SetActive,
            // so their GameObjects stay active.
            _scrollView.gameObject.transform.localScale = !isNotFirstDeposit ? Vector3.one : Vector3.zero;
            _scrollView2.gameObject.transform.localScale = isNotFirstDeposit ? Vector3.one : Vector3.zero;

            currnetScrollView = isNotFirstDeposit ? _scrollView2 : _scrollView;
            // The accumulate slider is visible only in the accumulate layout.
            _slider.gameObject.transform.localScale = isNotFirstDeposit ? Vector3.one : Vector3.zero;
        }

        /// <summary>
        /// 設置累積儲值Bar
        /// </summary>
        private void SetAccumulateBar(EventData data, string progressText)
        {
            EventDesignTable eventDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<EventDesignTable>();
            EventStageAccumulateDesignTable eventStageAccumulateDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<EventStageAccumulateDesignTable>();
            EventDesignData eventDesignData = eventDesignTable.GetDesignData(data.eventId);
            EventStageAccumulateDesignData eventStageAccumulateDesignData = eventStageAccumulateDesignTable.GetDesignData(eventDesignData.sub_type);
            // data.status is read as the stage already reached and data.value as the amount so
            // far; the bar always targets the next stage.
            int currentStage = data.status;
            int currentStageValue = data.value;
            int nextStage = currentStage + 1;
            int reachStageValue = SingletonBase<PlayerData>.Instance.EventInfo.GetStageValue(nextStage, eventStageAccumulateDesignData);

            // Example: status 2, value 300, and stage 3 needing 500 gives "300/500", a slider
            // value of 0.6, the hint hidden and 200 left to reach the goal.
            _accumulateLabel.text = currentStageValue + "/" + reachStageValue;

            // When the value meets or passes the target, the reward hint is shown.
            bool isBarFull = currentStageValue >= reachStageValue;
            if (isBarFull)
            {
                _rewardGetHint.gameObject.SetActive(true);
            }
            else
            {
                _rewardGetHint.gameObject.SetActive(false);
            }

            // The remaining amount is clamped at 0 so the description never shows a negative
            // number once the stage is reached.
            int subValue = reachStageValue - currentStageValue;
            if (subValue < 0)
            {
                subValue = 0;
            }
            // The value is not clamped here; 600 against a target of 500 passes 1.2 to the slider.
            _slider.value = (float)currentStageValue / (float)reachStageValue;

            Type stageType = eventStageAccumulateDesignData.GetType();
            // Reward fields are looked up by name through reflection, e.g. "stage3_item1" and
            // "stage3_item_num1" for next stage 3. The design data type must have public fields
            // with these exact names for the next stage, or GetField returns null and the call
            // fails.
            int itemId = (int)stageType.GetField("stage" + nextStage + "_item1").GetValue(eventStageAccumulateDesignData);
            int itemCount = (int)stageType.GetField("stage" + nextStage + "_item_num1").GetValue(eventStageAccumulateDesignData);
            ItemDetail item = ItemManager.CreateItemDetail((uint)itemId, (uint)itemCount);

            // progressText gets the remaining amount as {0} and the reward item's name as {1}.
            _descriptionLabel.text = string.Format(progressText, subValue, item.Name);

            // The reward area is clickable only when the gold bank panel is not active; otherwise
            // its click handler is cleared so that an earlier binding does not stay.
            if (CheckPopUpEnable())
            {
                _rewardObj.gameObject.AddMissingComponent<UJUIEventListener>().onClick = EventRewardBtnOnClick;
            }
            else
            {
                _rewardObj.gameObject.AddMissingComponent<UJUIEventListener>().onClick = null;
            }
        }

        private bool CheckPopUpEnable()
        {
            if (SceneGlobal.Instance.PanelGoldBank.IsActive)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 顯示
        /// </summary>
        public void Show(Action closeCb)
        {
            // 如果有包含關閉面板的子面板, 則不看子面板的關閉動作
            if (IsActive && CloseCb != null)
            {
                return;
            }

            // The callback may be null; Hide checks for null before calling it.
            CloseCb = closeCb;

            if (!IsActive)
            {
                SetActive(true);
            }

            // SetScrollView must come before ShowDeposit because it picks the scroll view that
            // ShowDeposit fills.
            SetScrollView();
            ShowBanner();
            ShowDeposit();
            PlayTweener(true);

            // 如果是第一次跳入遊戲並且有開啟超值儲值
            if (SingletonBase<DepositManager>.Instance.IsFirstOpenApp && (!SingletonBase<DepositManager>.Instance.IsFirstDepositDone))
            {
                SingletonBase<DepositManager>.Instance.IsFirstOpenApp = false;
                SceneGlobal.Instance.PopupWndMgr.FirstDeposit.Show();
            }
        }
        
        /// <summary>
        /// 隱藏
        /// </summary>
        public void Hide()
        {
            // Calling Hide on an inactive panel does nothing, so it does not start a second exit
            // tween.
            if (!IsActive)
            {
                return;
            }

            // Everything below runs only after the exit tween finishes. CloseCb is called before
            // ClosePanel clears it, and ClosePanel deactivates the panel, which runs
            // OnPanelDisable.
            EventDelegate.Callback hideCallback = () =>
            {
                if (CloseCb != null)
                {
                    CloseCb();
                }

                ClosePanel();

                // Tells the platform lobby popup manager that this popup has closed.
                SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Event.Dispatch(Game.Project.Player.PlatformLobbyPopupEventType.PopupClosed);

                // 埋紀錄
                SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_DEPOSIT_CLOSE_BTN);

                // 如果是在主畫面因破產而跳出此面板, 需再跳出協助專案面板
                if (SingletonBase<DepositManager>.Instance.DepositShowType == DepositManager.ShowType.BANKRUPTCYGUIDE && SceneManager.Instance.CurScene.SceneName == "lobby")
                {
                    // 取消跳出此面板
                    SingletonBase<DepositManager>.Instance.DepositShowType = DepositManager.ShowType.NONE;
                    // Resets the show type to NONE and then tells the lobby popup manager that
                    // this popup closed; the reset keeps the panel from being shown again for the
                    // same bankruptcy case.
                    SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.Dispatch(Game.Project.Player.MjLobbyPopupEventType.PopupClosed);
                }
                else if (SingletonBase<DepositManager>.Instance.DepositShowType == DepositManager.ShowType.AUTO)
                {
                    // 取消跳出此面板
                    SingletonBase<DepositManager>.Instance.DepositShowType = DepositManager.ShowType.NONE;
                }
            };

            PlayTweener(false, hideCallback);
        }

        /// <summary>
        /// 顯示儲值 iten
        /// </summary>
        private void ShowDeposit()
        {
            // The view is repositioned first, so a refreshed list is laid out again from the
            // start.
            currnetScrollView.Reposition(null);

            // SetContent is told the product count and calls SetDepositItem for each item it
            // binds, passing the index into _productList.
            currnetScrollView.SetContent<GridDepositItem>(_productList.Count, (GridDepositItem obj, int idx) =>
            {
                SetDepositItem(obj, idx);
            });
        }

        /// <summary>
        /// 顯示儲值 item
        /// </summary>
        /// <param name="gridDepositItem">進行設定的 GridDepositItem</param>
        /// <param name="idx">該內容要用到的視覺項目 index</param>
        private void SetDepositItem(GridDepositItem gridDepositItem, int idx)
        {
            // 設定索引值
            gridDepositItem.Idx = idx;

            // 設定購買按鈕
            gridDepositItem.ActionBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = ActionBtnOnClick;

            ProductInfo productInfo = _productList[idx];
            GoldpriceListDesignData goldpriceListDesignData = _goldpriceListDesignTablee.GetDesignData(productInfo.id);
            GoldpriceSetupDesignData goldpriceSetupDesignData = _goldpriceSetupDesignTable.GetDesignData(productInfo.product_id);

            // 設定購買按鈕
            gridDepositItem.ActionBtnText.text = "NT " + goldpriceSetupDesignData.NTD.ToString("N0");

            // 設定圖片
            gridDepositItem.Icon.spriteName = goldpriceListDesignData.ICON;

            // 設置折扣數值
            int totalGold = System.Convert.ToInt32(goldpriceSetupDesignData.gold + goldpriceSetupDesignData.gold * productInfo.preferential_percent / 100d);
            string discount = totalGold.ToString("N0");
            string discountString = null;
            // Each digit becomes "num1_" plus that digit and each comma becomes "mark_1"; other
            // separator characters are treated as digits.
            for (int i = 0; i < discount.Length; i++)
            {
                if (discount[i].Equals(','))
                {
                    discountString += "mark_1";
                }
                else
                {
                    discountString += "num1_" + discount[i];
                }
            }

            string originGold = goldpriceSetupDesignData.gold.ToString("N0");
            string originGoldString = null;
            for (int i = 0; i < originGold.Length; i++)
            {
                if (originGold[i].Equals(','))
                {
                    originGoldString += "mark_2";
                }
                else
                {
                    originGoldString += "num2_" + originGold[i];
                }
            }

            // The bonus item is shown only when both its id and its count are non-zero; "plus" is
            // then added to the end of the amount string and the icon opens the item info.
            if (productInfo.item_id != 0 && productInfo.item_number != 0)
            {
                ItemDetail item = ItemManager.CreateItemDetail((uint)productInfo.item_id, (uint)productInfo.item_number);
                gridDepositItem.ItemIcon.spriteName = item.Icon;
                discountString += "plus";
                gridDepositItem.ItemIcon.gameObject.SetActive(true);
                gridDepositItem.ItemIconBg.gameObject.SetActive(true);
                gridDepositItem.ItemIconFrame.gameObject.SetActive(true);
                gridDepositItem.ItemIcon.gameObject.AddMissingComponent<UJUIEventListener>().onClick = ClickItemIcon;
            }
            else
            {
                // Bonus item visuals are turned off explicitly because items can be bound again
                // for a product with no bonus.
                gridDepositItem.ItemIcon.gameObject.SetActive(false);
                gridDepositItem.ItemIconBg.gameObject.SetActive(false);
                gridDepositItem.ItemIconFrame.gameObject.SetActive(false);
            }

            gridDepositItem.DiscountAmount.text = discountString;

            // 暫時關閉HOT
            gridDepositItem.Hot.SetActive(false);		

            // 首購
            gridDepositItem.FirstBuy.SetActive(productInfo.preferential_count == 1);
        }

        private void ClickItemIcon(GameObject go)
        {
            // The icon is a child of the grid item, so the item, and through its Idx the product,
            // is found by searching up the parents.
            GridDepositItem gridDepositItem = go.transform.GetComponentInParent<GridDepositItem>();
            ProductInfo productInfo = this._productList[gridDepositItem.Idx];
            ItemDetail item = ItemManager.CreateItemDetail((uint)productInfo.item_id, (uint)productInfo.item_number);
            this._uiDepositItemInfo.Show(item);
        }

        /// <summary>
        /// 根據banner_level顯示Banner
        /// </summary>
        private void ShowBanner()
        {
            DepositBannerDesignData depositBannerDesignData;
            string bannerPath = string.Empty;

            // Before the first deposit the fixed BANNER row is used. After it, the first other row
            // whose time window contains the adjusted current time wins; scan order follows
            // GetAllID.
            if (!SingletonBase<DepositManager>.Instance.IsFirstDepositDone)
            {
                depositBannerDesignData = _depositBannerDesignTable.GetDesignData((int)DepositBannerDesignTable.type.BANNER);

                if (depositBannerDesignData != null)
                    bannerPath = depositBannerDesignData.picture;
            }
            else
            {
                foreach (int bannerIndex in _depositBannerDesignTable.GetAllID())
                {
                    if (bannerIndex == (int)DepositBannerDesignTable.type.BANNER)
                        continue;

                    depositBannerDesignData = _depositBannerDesignTable.GetDesignData(bannerIndex);
                    if (depositBannerDesignData == null)
                        continue;

                    // The window starts at second 0 of the start minute and ends at second 59 of
                    // the end minute, so the whole end minute counts.
                    DateTime begin = new DateTime(depositBannerDesignData.start_year, depositBannerDesignData.start_month, depositBannerDesignData.start_day, depositBannerDesignData.start_hour, depositBannerDesignData.start_min, 0);
                    DateTime end = new DateTime(depositBannerDesignData.end_year, depositBannerDesignData.end_month, depositBannerDesignData.end_day, depositBannerDesignData.end_hour, depositBannerDesignData.end_min, 59);

                    int nowTimeStamp = GameTime.instance.GetAdjustTime();
                    int beginTimeStamp = (int)GameTime.instance.GetDateTime2TimeStamp(begin);
                    int endTimeStamp = (int)GameTime.instance.GetDateTime2TimeStamp(end);

                    // Both ends are inclusive, comparing timestamps from GameTime.
                    if (nowTimeStamp >= beginTimeStamp && nowTimeStamp <= endTimeStamp)
                    {
                        bannerPath = depositBannerDesignData.picture;
                        break;
                    }
                }
            }

            // If no row matched or the BANNER row was missing, the fallback name "deposit_02" is
            // used.
            if (bannerPath == string.Empty)
            {
                bannerPath = "deposit_02";
            }

            // The banner name is used as both the atlas name and the sprite name.
            SetBannerSprite(_banner, bannerPath, bannerPath);
        }

        /// <summary>
        /// 設置banner背景圖
        /// </summary>
        private void SetBannerSprite(UISprite bannerSprite, string atlasName, string spriteName)
        {
            // The atlas component is added if missing, so later calls reuse the one already on the
            // banner.
            AssignAtlasCtrl assignAtlas = bannerSprite.gameObject.GetAddComponent<AssignAtlasCtrl>();
            AssignAtlasData assignAtlasData = new AssignAtlasData();
            // The atlas is loaded from the deposit GUI root given by GuiPathDefine.DEPOSITROOT.
            assignAtlasData.path = GuiPathDefine.DEPOSITROOT;
            assignAtlasData.atlasName = atlasName;
            assignAtlasData.spriteName = spriteName;

            assignAtlas.SetAtlas(assignAtlasData);
        }

        /// <summary>
        /// 關掉面板的動作
        /// </summary>
        private void ClosePanel()
        {
            // Clearing CloseCb before deactivating lets the next Show set a new callback.
            CloseCb = null;
            SetActive(false);
        }

        #endregion Private Method

        #region Event Method

        /// <summary>
        /// 儲值成功後從交易平台做轉單
        /// </summary>
        private void UpdateDeposit(DepositEvent e)
        {
            // Releases the "DepositRpc" lock and hides the loading screen that ActionBtnOnClick
            // turned on.
            Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockAll("DepositRpc");
            Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.Loading.Hide();

            List<PopupBtnData> buttonList = new List<PopupBtnData>()
            { 
                new PopupBtnData(DefString.Confirm, null),
            };
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(916, 
                DefString.GetString(916), 
                buttonList, 
                null);

            // productNTD is the price saved by the last ActionBtnOnClick, so this log carries the
            // price of the product clicked last.
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_DEPOSIT_BUY_BTN, productNTD);

            // 如果是破產引導, 打點
            if (SingletonBase<DepositManager>.Instance.DepositShowType == DepositManager.ShowType.BANKRUPTCYGUIDE)
            {
                // The click in ActionBtnOnClick logs with 1 and this completion logs with 2; both
                // send the same bankruptcy guide fields, including the DepositMoney saved at click
                // time.
                RpcSender.DepositLog(
                    SingletonBase<PlayerData>.Instance.BankruptcyGuide.ShowType,
                    2,
                    SingletonBase<PlayerData>.Instance.BankruptcyGuide.LastSignUpTable,
                    SingletonBase<PlayerData>.Instance.BankruptcyGuide.DepositMoney);
            }
        }

        /// <summary>
        /// 儲值之後更新清單
        /// </summary>
        private void ReplyUpdateDeposit(DepositEvent e)
        {
            // 移除購買的商品
            int removeId = Convert.ToInt32(e.Value);
            ProductInfo removeProduct = SingletonBase<DepositManager>.Instance.ProductInfoList.Find(x => x.id == removeId);
            SingletonBase<DepositManager>.Instance.ProductInfoList.Remove(removeProduct);

            // 重新取得購買清單
            _productList = GetProductList();

            ShowDeposit();
        }

        /// <summary>
        /// 重新刷新儲值商品列表
        /// </summary>
        private void ReplyUpdateDepositList(DepositEvent e)
        {
            // 重新取得購買清單
            _productList = GetProductList();

            ShowDeposit();
        }

        private void DescriptionBtnOnClick(GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");
            // Message 915 is shown as the description text.
            string description = DefString.GetString(915);
            SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(915, description);
        }

        private void ClickButton(GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");
            // Clearing isFirstPopup means a later reward click opens the events scene instead of
            // only closing.
            isFirstPopup = false;
            Hide();
        }

        private void IconBtnOnClick(GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");
        }

        /// <summary>
        /// 購買按鈕 Click Event method
        /// </summary>
        private void ActionBtnOnClick(GameObject go)
        {
            // Input is locked and a loading screen is shown until UpdateDeposit reports the
            // finished deposit.
            Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockAll("DepositRpc");
            Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.Loading.Show(0.5f, true);
            SceneGlobal.Instance.PlaySound("game_click");
            
            // 取得 Item Index
            GridDepositItem gridDepositItem = go.transform.GetComponent<GridDepositItem>();
            int idx = gridDepositItem.Idx;
            int productId = _productList[idx].id;

            GoldpriceListDesignData goldpriceListDesignData = this._goldpriceListDesignTablee.GetDesignData(productId);
            // The price is read through the list table's product_id, going from product id to
            // setup row.
            GoldpriceSetupDesignData goldpriceSetupDesignData = this._goldpriceSetupDesignTable.GetDesignData(goldpriceListDesignData.product_id);
            // Saved so UpdateDeposit can log the same price when the purchase completes.
            this.productNTD = goldpriceSetupDesignData.NTD.ToString();

            // 埋紀錄
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_DEPOSIT_CLICK_BTN, productNTD);

            // 如果是點擊破產超值禮包, 則紀錄點到的儲值額度
            if (SingletonBase<DepositManager>.Instance.DepositShowType == DepositManager.ShowType.BANKRUPTCYGUIDE)
            {
                // The clicked price is stored on the bankruptcy guide, and the log below and the
                // one in UpdateDeposit both send it.
                SingletonBase<PlayerData>.Instance.BankruptcyGuide.DepositMoney = (uint)goldpriceSetupDesignData.NTD;

                RpcSender.DepositLog(
                    SingletonBase<PlayerData>.Instance.BankruptcyGuide.ShowType,
                    1,
                    SingletonBase<PlayerData>.Instance.BankruptcyGuide.LastSignUpTable,
                    SingletonBase<PlayerData>.Instance.BankruptcyGuide.DepositMoney);
            }

            // Starts the purchase with the list product id; the result comes back through the
            // deposit manager events registered in OnPanelEnable.
            BillingManager.Instance.PurchaseDepositProduct(productId);
        }

        /// <summary>
        /// 根據表格索引與子索引得到 字典 index
        /// </summary>
        private int GetDataIndx(int gridItemChildCount, int idx, int gridItemChildIdx)
        {
            // Turns a row index and child index into a flat index. Example: 3 children per item,
            // idx 2, child 1 gives 3 * 2 + 1 = 7.
            return gridItemChildCount * idx + gridItemChildIdx;
        }

        #endregion Event Method
    }
}
