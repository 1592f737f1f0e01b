/*
 * Drives a tabbed shop panel. On enable it subscribes to button clicks and to store and backpack
 * reply events, opens on the gold tab and fills a recycled scroll grid from the StoreManager's
 * current list. Each grid row holds a fixed set of StoreItem children. A row index times the child
 * count, plus the child's position, maps a widget to an entry in _storeDataList, which is shared
 * by drawing, icon tips and purchases. Buying and refreshing go through confirm popups, check the
 * player's bonus or gold and then send an RPC; the replies arrive as events that redraw the sold
 * item or reload the gold list. Tab switches, entering and leaving run UIPlayTween groups that
 * hold a LockManager lock until they finish.
 */
using System;
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Form;
using Game.Core.Util;
using Game.Core.Scene;
using Game.Form.Row;
using Game.Form.Table;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project.Player.Backpack;
using Game.RpcImplement;
using Game.Core.Gui.Panel;
using UnityEngine;
using TitanUtil;

namespace Game.Gui.Panel
{
    /// <summary>
    /// Store panel built on PanelBase; serialized fields are wired in the inspector, and the rest
    /// is runtime state reset between visits.
    /// </summary>
    internal class PanelStore : PanelBase
    {
        /// <summary>
        /// Tween player for the whole panel, used for the TRANS_IN and TRANS_OUT groups.
        /// </summary>
        [SerializeField]
        private UIPlayTween _playTweenOuter;
        /// <summary>
        /// Tween player for the content area, used for INNER_OUT followed by INNER_IN on each tab
        /// switch.
        /// </summary>
        [SerializeField]
        private UIPlayTween _playTweenInner;

        /// <summary>
        /// Shown only on the gold tab, since a refresh reply reloads the gold list.
        /// </summary>
        [SerializeField]
        private UIButton _refreshBtn;

        /// <summary>
        /// Scroll view over a grid of reusable rows; rows are recycled through
        /// OnDragChangeGoodsItem rather than one object per entry.
        /// </summary>
        [SerializeField]
        private UICustomScrollView _goodsScrollView;

        [SerializeField]
        private UICustomGrid _goodsGrid;

        /// <summary>
        /// Tab buttons; their click handlers are added in OnPanelEnable and removed in
        /// OnPanelDisable.
        /// </summary>
        [SerializeField]
        private UIButton _serviceStoreBtn;

        [SerializeField]
        private UIButton _goldStoreBtn;

        [SerializeField]
        private UIButton _bonusStoreBtn;

        /// <summary>
        /// The On and Off objects form a highlighted/normal pair per tab, toggled together by
        /// SetStoreBtnIcon.
        /// </summary>
        [SerializeField]
        private GameObject _serviceStoreOn;

        [SerializeField]
        private GameObject _goldStoreOn;

        [SerializeField]
        private GameObject _bonusStoreOn;

        [SerializeField]
        private GameObject _serviceStoreOff;

        [SerializeField]
        private GameObject _goldStoreOff;

        [SerializeField]
        private GameObject _bonusStoreOff;

        /// <summary>
        /// Reset to zero each time the gold list is shown.
        /// </summary>
        [SerializeField]
        private UIScrollBar _goodsScrollBar;

        /// <summary>
        /// Values are cast to int and written into UIPlayTween.tweenGroup, so they must match the
        /// group numbers set on the tweens; GetTweenGroupName turns them into lock key suffixes.
        /// </summary>
        public enum TweenGroupType
        {
            TRANS_IN = 0,
            TRANS_OUT = 1,
            KEEP = 2,
            INNER_IN = 3,
            INNER_OUT = 4,
        }

        /// <summary>
        /// Active tab; NONE marks a closed panel, and SetStoreBtnIcon has no highlight to clear for
        /// it.
        /// </summary>
        public enum StoreWndType
        {
            NONE = 0,
            GOLD = 1,
            BONUS = 2,
            SERVICE = 3,
        }

        /// <summary>
        /// Every row under _goodsGrid, including inactive ones, collected once in InitPanel; the
        /// array position is the row index passed to SetStoreItem.
        /// </summary>
        private UICustomScrollViewItem[] _goodsScrollViewItems;

        /// <summary>
        /// Entries of the current store list; read by drawing, icon tips, buying and the buy reply,
        /// and cleared on disable.
        /// </summary>
        private List<StoreData> _storeDataList = new List<StoreData>();
        private StoreRefreshDesignTable _storeRefreshDesignTable;
        /// <summary>
        /// Data index of the item last sent for purchase; reset to 0 by the buy reply.
        /// </summary>
        private int _currentBuyItemIndex;
        /// <summary>
        /// Widget of the item last sent for purchase, redrawn as sold out when the reply arrives on
        /// the gold tab.
        /// </summary>
        private StoreItem _currentBuyStoreItem;
        private StoreWndType _storeWndType;
        /// <summary>
        /// Toggled by OnPanelEnable and OnPanelDisable so that the first enable after Awake, and
        /// the disable right after it, do no setup or teardown.
        /// </summary>
        private bool _enteringTweenReady;

        /// <summary>
        /// Backpack capacity recorded before asking to expand it, so the reply can show both the
        /// old and the new size.
        /// </summary>
        private uint oldCapacity;

        /// <summary>
        /// Locks input through LockManager under a key built from the group name; for example,
        /// TRANS_IN gives "StoreTween(in)". The lock is released when the tween group finishes.
        /// Both finish delegates are added as one-shot, so they fire once per play. The unlock is
        /// added first, so finishCb runs after the lock is released.
        /// </summary>
        private void PlayTweener(TweenGroupType groupId, UIPlayTween tweenGroup, EventDelegate.Callback finishCb = null)
        {
            string lockKeyString = "StoreTween" + GetTweenGroupName(groupId);
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            EventDelegate.Callback onFinished = () =>
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };

            EventDelegate.Add(tweenGroup.onFinished, onFinished, true);

            if (finishCb != null)
            {
                EventDelegate.Add(tweenGroup.onFinished, new EventDelegate(finishCb), true);
            }

            // Selects which tween group on the UIPlayTween runs, then plays it forward.
            tweenGroup.tweenGroup = (int)groupId;
            tweenGroup.Play(true);
        }

        /// <summary>
        /// Sets the window type and title bar callbacks, forces the gold tab highlight and the
        /// refresh button, fills the gold list and plays the entering tween; called only from
        /// OnPanelEnable.
        /// </summary>
        private void PlayEnteringTweenAndStart()
        {
            SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.Store;
            SetActive(true);

            // Both switches in SetStoreBtnIcon act on the gold pair, ending with gold highlighted;
            // the other tabs' objects are left as they are.
            _storeWndType = StoreWndType.GOLD;
            SetStoreBtnIcon(_storeWndType, StoreWndType.GOLD);
            SetTitleLink();

            _refreshBtn.gameObject.SetActive(true);

            ShowGoldStore();

            PlayTweener(TweenGroupType.TRANS_IN, _playTweenOuter);
        }

        /// <summary>
        /// The sub scene is closed only from the out tween's finish callback, so the panel stays
        /// visible and locked until the tween ends.
        /// </summary>
        private void PlayLeavingTweenAndSwitchToLobby()
        {
            PlayTweener(TweenGroupType.TRANS_OUT, _playTweenOuter, () =>
            {
                SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
            });
        }

        /// <summary>
        /// Suffix for the lock key; a value outside the enum gives an empty string.
        /// </summary>
        private string GetTweenGroupName(TweenGroupType gId)
        {
            switch (gId)
            {
                case TweenGroupType.TRANS_IN:
                    return "(in)";
                case TweenGroupType.TRANS_OUT:
                    return "(out)";
                case TweenGroupType.KEEP:
                    return "(loop)";
                case TweenGroupType.INNER_IN:
                    return "(inner_in)";
                case TweenGroupType.INNER_OUT:
                    return "(inner_out)";
            }
            return string.Empty;
        }

        /// <summary>
        /// Clears _enteringTweenReady after InitPanel, so the first OnPanelEnable only sets it and
        /// returns.
        /// </summary>
        protected override void OnPanelAwake()
        {
            InitPanel();
            _enteringTweenReady = false;
        }

        /// <summary>
        /// Must run before any Show call, because it fills _goodsScrollViewItems and loads the
        /// design table that RefreshStore reads.
        /// </summary>
        private void InitPanel()
        {
            // Passing true includes inactive rows, so rows hidden earlier are still found.
            _goodsScrollViewItems = _goodsGrid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            _goodsGrid.onDragChangeItem = OnDragChangeGoodsItem;
            foreach (UICustomScrollViewItem item in _goodsScrollViewItems)
            {
                // GetAddComponent ensures each row has a GridStoreItem; the same call in later
                // methods reads back this component.
                GridStoreItem gridStoreItem = item.gameObject.GetAddComponent<GridStoreItem>();
                for (int i = 0; i < gridStoreItem.StoreItemList.Count; i++)
                {
                    StoreItem itemChild = gridStoreItem.StoreItemList[i];
                    // Click handlers are assigned rather than added, so each button keeps a single
                    // handler.
                    NGUITools.AddMissingComponent<UIEventListener>(itemChild.IconBtn.gameObject).onClick = IconBtnOnClick;
                    NGUITools.AddMissingComponent<UIEventListener>(itemChild.ActionBtn.gameObject).onClick = ActionBtnOnClick;
                }
                // Rows stay hidden until SetStoreItem gives them data.
                gridStoreItem.gameObject.SetActive(false);
            }

            _storeRefreshDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<StoreRefreshDesignTable>();
        }

        /// <summary>
        /// Switches the manager to the gold list, takes its entries into _storeDataList and redraws
        /// every row from the top.
        /// </summary>
        private void ShowGoldStore()
        {
            SingletonBase<PlayerData>.Instance.StoreManager.SetCurrentStoreList(StoreType.GOLD);
            _storeDataList = SingletonBase<PlayerData>.Instance.StoreManager.GetStoreList();

            int idx = 0;
            foreach (UICustomScrollViewItem item in _goodsScrollViewItems)
            {
                SetStoreItem(item, idx);
                ++idx;
            }

            _goodsScrollView.ResetPosition();
            _goodsGrid.Reposition();
            if (_goodsScrollViewItems.Length > 0)
            {
                // Bounds are set from the row count returned by ScrollBarCount; then the view is
                // dragged back to the start and the scroll bar value is reset as well.
                _goodsScrollView.SetBoundsMinMax(_goodsGrid, 1195, 188, ScrollBarCount());
                _goodsScrollView.SetDragAmount(0, 0, true);
                _goodsScrollBar.value = 0f;
            }
        }

        /// <summary>
        /// Same flow as ShowGoldStore for the bonus list, but without resetting the scroll bar
        /// value.
        /// </summary>
        private void ShowBonusStore()
        {
            SingletonBase<PlayerData>.Instance.StoreManager.SetCurrentStoreList(StoreType.BONUS);
            _storeDataList = SingletonBase<PlayerData>.Instance.StoreManager.GetStoreList();
            int idx = 0;
            foreach (UICustomScrollViewItem item in _goodsScrollViewItems)
            {
                SetStoreItem(item, idx);
                ++idx;
            }

            _goodsScrollView.ResetPosition();
            _goodsGrid.Reposition();
            if (_goodsScrollViewItems.Length > 0)
            {
                _goodsScrollView.SetBoundsMinMax(_goodsGrid, 1195, 188, ScrollBarCount());
                _goodsScrollView.SetDragAmount(0, 0, true);
            }
        }

        /// <summary>
        /// Fills row idx, where child i shows entry childCount*idx+i. With 5 entries and 2 children
        /// per row, row 2 shows entry 4 in child 0 and hides child 1, because index 5 is past the
        /// end. Row 3 would start at index 6, so its first child is empty and the whole row is
        /// hidden.
        /// </summary>
        private void SetStoreItem(UICustomScrollViewItem uiCustomScrollViewItem, int idx)
        {
            GridStoreItem gridStoreItem = uiCustomScrollViewItem.gameObject.GetAddComponent<GridStoreItem>();
            int gridItemChildTotalCount = gridStoreItem.StoreItemList.Count;
            int dataIndx = 0;
            StoreData storeData;
            // The row is activated first and hidden again below only if its first child has no
            // entry.
            uiCustomScrollViewItem.gameObject.SetActive(true);
            for (int i = 0; i < gridStoreItem.StoreItemList.Count; i++)
            {
                StoreItem itemChild = gridStoreItem.StoreItemList[i];
                dataIndx = GetDataIndx(gridItemChildTotalCount, idx, i);
                if (dataIndx >= _storeDataList.Count)
                {
                    itemChild.GameObject.SetActive(false);

                    if (i == 0)
                    {
                        // First child is empty, disable item
                        uiCustomScrollViewItem.gameObject.SetActive(false);
                    }
                    continue;
                }
                else
                {
                    itemChild.GameObject.SetActive(true);
                    storeData = _storeDataList[dataIndx];
                    SetStoreItemChild(itemChild, storeData);
                }
            }
        }

        private void SetStoreItemChild(StoreItem itemChild, StoreData storeData)
        {
            // Builds an ItemDetail from the entry's item id and amount to get the display name and
            // icon.
            uint itemId = Convert.ToUInt32(storeData.itemId);
            uint amount = (uint)storeData.amount;
            ItemDetail itemDetail = ItemManager.CreateItemDetail(itemId, amount);
            itemChild.Name.text = itemDetail.Name;
            itemChild.Amount.text = "X" + storeData.amount.ToString();
            itemChild.Icon.spriteName = itemDetail.Icon;

            // Stamp items hide the plain icon and show the IconMM sprite, set from the item's
            // CaseNo, together with the stamp overlay; other items show only the plain icon.
            if (itemDetail.IsStamp())
            {
                itemChild.Icon.gameObject.SetActive(false);
                itemChild.IconMM.gameObject.SetActive(true);
                itemChild.IconStamp.gameObject.SetActive(true);
                GameFunc.SetMMIconAtlas(itemChild.IconMM, Convert.ToInt32(itemDetail.CaseNo), 0);
            }
            else
            {
                itemChild.Icon.gameObject.SetActive(true);
                itemChild.Icon.spriteName = itemDetail.Icon;
                itemChild.IconMM.gameObject.SetActive(false);
                itemChild.IconStamp.gameObject.SetActive(false);
            }

            // sell_type picks the currency icon, where 1 is bonus and 2 is gold. Any other value
            // leaves the previous sprite in place, which matters because widgets are reused across
            // rows.
            if (storeData.sell_type == 1)
            {
                itemChild.CostIcon.spriteName = "icon_bonus";
            }
            else if (storeData.sell_type == 2)
            {
                itemChild.CostIcon.spriteName = "icon_moneygold";
            }

            // discount is a percentage of price. At 100, only DiscountPrice is shown, holding the
            // full price. Otherwise the original price is shown in Price with DisableIcon over it,
            // and DiscountPrice holds price*discount/100. For example, price 1500 at discount 80
            // shows 1,500 and 1,200 with the N0 format.
            if (storeData.discount == 100)
            {
                itemChild.DiscountPrice.gameObject.SetActive(true);
                itemChild.DisableIcon.gameObject.SetActive(false);
                itemChild.Price.gameObject.SetActive(false);
                itemChild.DiscountPrice.text = storeData.price.ToString("N0");
            }
            else
            {
                itemChild.DiscountPrice.gameObject.SetActive(true);
                itemChild.DisableIcon.gameObject.SetActive(true);
                itemChild.Price.gameObject.SetActive(true);
                itemChild.Price.text = storeData.price.ToString("N0");
                itemChild.DiscountPrice.text = (storeData.price * storeData.discount / 100d).ToString("N0");

                // The overlay is sized from DiscountPrice's width, so it follows the discounted
                // figure rather than Price.
                itemChild.DisableIcon.width = itemChild.DiscountPrice.width;
            }

            // Bought entries show the sold-out mark and lose the buy button's collider, so the
            // button cannot be clicked. Unbought ones restore both, since the widget may have
            // shown a sold entry before.
            if (storeData.buy == true)
            {
                itemChild.SoldOut.SetActive(true);
                itemChild.ActionBtn.GetComponent<Collider2D>().enabled = false;
            }
            else
            {
                itemChild.SoldOut.SetActive(false);
                itemChild.ActionBtn.GetComponent<Collider2D>().enabled = true;
            }
        }

        /// <summary>
        /// Handles the buy reply by matching paramsList[1] against each entry's id as a string.
        /// Only on the gold tab is the entry marked bought and its remembered widget redrawn; on
        /// other tabs the list is left unchanged. The pending purchase is then cleared and a
        /// confirmation box is shown.
        /// </summary>
        private void ReplyBuyStoreItem(StoreEvent e)
        {
            uint itemId = (uint)e.paramsList[1];

            if (_storeWndType == StoreWndType.GOLD)
            {
                StoreData bountStoreData = _storeDataList.Find(x => x.id == itemId.ToString());
                bountStoreData.buy = true;
                SetStoreItemChild(_currentBuyStoreItem, bountStoreData);
            }

            _currentBuyItemIndex = 0;
            _currentBuyStoreItem = null;

            List<PopupBtnData> btnList = new List<PopupBtnData>
            {
                new PopupBtnData(DefString.Confirm, null)
            };
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(931, DefString.GetString(931), btnList, null);
        }

        /// <summary>
        /// Runs from the confirm button of the popup opened by ActionBtnOnClick. It finds which
        /// child of the clicked row owns the button, maps it to a data index with GetDataIndx and
        /// remembers the widget for the reply.
        /// </summary>
        private void BuyStoreItem(GameObject go)
        {
            UICustomScrollViewItem uiCustomScrollViewItem = go.transform.GetComponentInParent<UICustomScrollViewItem>();
            int idx = uiCustomScrollViewItem.Index;
            GridStoreItem gridStoreItem = uiCustomScrollViewItem.gameObject.GetAddComponent<GridStoreItem>();
            int gridItemChildTotalCount = gridStoreItem.StoreItemList.Count;
            int gridItemChildIdx = 0;
            for (int i = 0; i < gridStoreItem.StoreItemList.Count; i++)
            {
                StoreItem itemChild = gridStoreItem.StoreItemList[i];
                if (go == itemChild.ActionBtn.gameObject)
                {
                    _currentBuyStoreItem = itemChild;
                    break;
                }
                ++gridItemChildIdx;
            }

            int storeDataIdx = GetDataIndx(gridItemChildTotalCount, idx, gridItemChildIdx);
            _currentBuyItemIndex = storeDataIdx;
            StoreData storeData = _storeDataList[_currentBuyItemIndex];
            int storeId = storeData.store_id;
            // Cost uses the same discount formula as the display, and Convert.ToInt32 rounds to
            // the nearest integer. For example, price 999 at 85 gives 849.15 and a cost of 849.
            int needCost = Convert.ToInt32(storeData.price * storeData.discount / 100d);
            double ownHaveCost = 0;
            // The balance is read from the currency named by sell_type. For any other value it
            // stays 0, so the purchase proceeds only if the cost is 0 or less.
            if (storeData.sell_type == 1)
            {
                ownHaveCost = SingletonBase<PlayerData>.Instance.Info.Bonus;
            }
            else if (storeData.sell_type == 2)
            {
                ownHaveCost = SingletonBase<PlayerData>.Instance.Info.Gold;
            }

            // Only the RPC is sent here; the local list changes when ReplyBuyStoreItem arrives.
            if (ownHaveCost >= needCost)
            {
                uint itemid = Convert.ToUInt32(storeData.id);
                RpcSender.BuyStoreItem((uint)storeId, itemid);
            }
            else
            {
                // Not enough currency: the first button logs a trace point and asks DepositManager
                // for a deposit, and the second just closes the popup.
                List<PopupBtnData> btnList = new List<PopupBtnData>
                {
                    new PopupBtnData(DefString.GetString(308), () =>
                    {
                        SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_STORE_BUY_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY);
                        SingletonBase<DepositManager>.Instance.RequestDeposit();
                    }),
                    new PopupBtnData(DefString.Cancel, null)
                };

                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(301,
                    DefString.GetString(301), btnList, null);
            }
        }

        /// <summary>
        /// Rows needed for the current list at two entries per row, rounding up: 7 entries give 3
        /// plus 1, so 4, while 6 entries give 3.
        /// </summary>
        private int ScrollBarCount()
        {
            int storeDataCount = _storeDataList.Count;
            int gridItemCount = 0;

            if (storeDataCount % 2 == 0)
            {
                gridItemCount = storeDataCount / 2;
            }
            else
            {
                gridItemCount = (storeDataCount / 2) + 1;
            }

            return gridItemCount;
        }

        /// <summary>
        /// Uses the same child lookup and index math as BuyStoreItem, but for the icon button, then
        /// shows the item's tip popup; it does not touch the pending purchase fields.
        /// </summary>
        private void IconBtnOnClick(GameObject go)
        {
            UICustomScrollViewItem uiCustomScrollViewItem = go.transform.GetComponentInParent<UICustomScrollViewItem>();
            int idx = uiCustomScrollViewItem.Index;
            GridStoreItem gridStoreItem = uiCustomScrollViewItem.gameObject.GetAddComponent<GridStoreItem>();
            int gridItemChildTotalCount = gridStoreItem.StoreItemList.Count;
            int gridItemChildIdx = 0;
            for (int i = 0; i < gridStoreItem.StoreItemList.Count; i++)
            {
                StoreItem itemChild = gridStoreItem.StoreItemList[i];
                if (go == itemChild.IconBtn.gameObject)
                {
                    break;
                }
                ++gridItemChildIdx;
            }

            int storeDataIdx = GetDataIndx(gridItemChildTotalCount, idx, gridItemChildIdx);
            StoreData storeData = _storeDataList[storeDataIdx];
            uint itemId = Convert.ToUInt32(storeData.itemId);
            uint amount = (uint)storeData.amount;
            ItemDetail itemDetail = ItemManager.CreateItemDetail(itemId, amount);     
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ItemTipInfo.Show(itemDetail);
        }

        /// <summary>
        /// Every buy click first checks backpack space. When the backpack is full, the current
        /// capacity is stored for ReplyBackpackExtends and the expand prompt is shown instead of
        /// the purchase.
        /// </summary>
        private void ActionBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_STORE_BUY_ITEM);

            if (!SingletonBase<PlayerData>.Instance.Backpack.IsSpaceEnough)
            {
                oldCapacity = SingletonBase<PlayerData>.Instance.Backpack.Capacity;
                string title = DefString.GetString(402);
                string text = DefString.GetString(301);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ExpandAsk.Show(title, text, "Store");
                return;
            }

            // The confirm button captures go, so the purchase resolves the clicked row when the
            // player confirms, not when the popup opens.
            List<PopupBtnData> btnList = new List<PopupBtnData>
            {
                 new PopupBtnData(DefString.Confirm, () =>
                {
                    BuyStoreItem(go);

                }),
                new PopupBtnData(DefString.Cancel, null)
            };

            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(930, DefString.GetString(930), btnList, null);
        }

        /// <summary>
        /// Service tab: returns if the tab is already active, swaps highlights and hides refresh.
        /// It then plays INNER_OUT and, when that finishes, INNER_IN with a sound. No store list is
        /// loaded for this tab, so _storeDataList is left as it was.
        /// </summary>
        private void ServiceShopBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (_storeWndType == StoreWndType.SERVICE)
            {
                return;
            }

            SetStoreBtnIcon(_storeWndType, StoreWndType.SERVICE);
            _storeWndType = StoreWndType.SERVICE;
            _refreshBtn.gameObject.SetActive(false);
            EventDelegate.Callback onFinished = () =>
            {
                PlayTweener(TweenGroupType.INNER_IN, _playTweenInner);
                SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            };
            PlayTweener(TweenGroupType.INNER_OUT, _playTweenInner, onFinished);
        }

        /// <summary>
        /// Gold tab: same sequence as the service tab, but it shows the refresh button and reloads
        /// the gold list. ShowGoldStore runs right after INNER_OUT starts rather than in its finish
        /// callback, so the grid is rebuilt while the out tween plays.
        /// </summary>
        private void GoldShopBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (_storeWndType == StoreWndType.GOLD)
            {
                return;
            }

            SetStoreBtnIcon(_storeWndType, StoreWndType.GOLD);
            _storeWndType = StoreWndType.GOLD;
            _refreshBtn.gameObject.SetActive(true);
            EventDelegate.Callback onFinished = () =>
            {
                PlayTweener(TweenGroupType.INNER_IN, _playTweenInner);
                SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            };
            PlayTweener(TweenGroupType.INNER_OUT, _playTweenInner, onFinished);
            ShowGoldStore();
        }

        /// <summary>
        /// Bonus tab: same as the gold tab, but it hides refresh and loads the bonus list.
        /// </summary>
        private void BnousShopBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (_storeWndType == StoreWndType.BONUS)
            {
                return;
            }

            SetStoreBtnIcon(_storeWndType, StoreWndType.BONUS);
            _storeWndType = StoreWndType.BONUS;
            _refreshBtn.gameObject.SetActive(false);
            EventDelegate.Callback onFinished = () =>
            {
                PlayTweener(TweenGroupType.INNER_IN, _playTweenInner);
                SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            };
            PlayTweener(TweenGroupType.INNER_OUT, _playTweenInner, onFinished);
            ShowBonusStore();
        }

        /// <summary>
        /// Turns off the highlight of oldType and turns on that of newType; NONE on either side
        /// changes nothing for that side. The old type must be passed before _storeWndType is
        /// updated, as the tab handlers do.
        /// </summary>
        void SetStoreBtnIcon(StoreWndType oldType, StoreWndType newType)
        {
            switch (oldType)
            {
                case StoreWndType.SERVICE:
                    {
                        _serviceStoreOn.SetActive(false);
                        _serviceStoreOff.SetActive(true);
                        break;
                    }
                case StoreWndType.GOLD:
                    {
                        _goldStoreOn.SetActive(false);
                        _goldStoreOff.SetActive(true);
                        break;
                    }
                case StoreWndType.BONUS:
                    {
                        _bonusStoreOn.SetActive(false);
                        _bonusStoreOff.SetActive(true);
                        break;
                    }
                case StoreWndType.NONE:
                    break;
            }

            switch (newType)
            {
                case StoreWndType.SERVICE:
                    {
                        _serviceStoreOn.SetActive(true);
                        _serviceStoreOff.SetActive(false);
                        break;
                    }
                case StoreWndType.GOLD:
                    {
                        _goldStoreOn.SetActive(true);
                        _goldStoreOff.SetActive(false);
                        break;
                    }
                case StoreWndType.BONUS:
                    {
                        _bonusStoreOn.SetActive(true);
                        _bonusStoreOff.SetActive(false);
                        break;
                    }
                case StoreWndType.NONE:
                    break;
            }
        }

        /// <summary>
        /// Logs the trace point and plays the click sound before starting the refresh flow.
        /// </summary>
        private void RefreshBtnOnClick(GameObject go)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_STORE_REFRESH_BTN);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            RefreshStore();
        }

        /// <summary>
        /// Finds the price of the next refresh and asks for confirmation. The stored count is
        /// treated as 0 once EpochTime.Current reaches RefreshCountResetTime. The next id is
        /// count+1, capped at the number of ids in the design table. With 5 ids, a count of 2 reads
        /// id 3 and a count of 7 reads id 5.
        /// </summary>
        private void RefreshStore()
        {
            int refreshCount = SingletonBase<PlayerData>.Instance.StoreManager.StoreRefreshCount;

            if (EpochTime.Current >= SingletonBase<PlayerData>.Instance.StoreManager.RefreshCountResetTime)
            {
                refreshCount = 0;
            }

            int nextRefreshCountId = refreshCount + 1;
            int maxCount = _storeRefreshDesignTable.GetAllID().Length ;

            if (nextRefreshCountId >= maxCount)
            {
                nextRefreshCountId = maxCount;
            }
            StoreRefreshDesignData designData = _storeRefreshDesignTable.GetDesignData(nextRefreshCountId);

            // A missing row logs a warning, and no popup is shown.
            double cost = 0;
            if (designData != null)
            {
                cost = Convert.ToDouble(designData.sell_number);
            }
            else
            {
                Log.Warn("error: did not find refresh cost data ");
                return;
            }

            List<PopupBtnData> btnList = new List<PopupBtnData>
            {
                 new PopupBtnData(DefString.Confirm, () =>
                {
                    // Gold is checked when the player confirms, not when the popup opens; with too
                    // little gold, a deposit prompt is shown instead of sending the RPC.
                    if (SingletonBase<PlayerData>.Instance.Info.Gold < cost)
                    {
                        List<PopupBtnData> innerBtnList = new List<PopupBtnData>
                        {
                            new PopupBtnData(DefString.GetString(308), () =>
                            {
                                SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_STORE_REFRESH_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY);
                                SingletonBase<DepositManager>.Instance.RequestDeposit();
                            }),
                            new PopupBtnData(DefString.Cancel, null)
                        };

                        SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(301, DefString.GetString(301), innerBtnList, null);
                        return;
                    }

                    // The grid is redrawn only when ReplyRefreshStore arrives.
                    RpcSender.RefreshStore();

                }),
                new PopupBtnData(DefString.Cancel, null)
            };

            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.CoinMessageBox.Show(DefString.GetString(932), btnList, cost);
        }

        /// <summary>
        /// Refresh reply: redraws from the gold list whichever tab is active, because ShowGoldStore
        /// also switches the manager's current list to gold.
        /// </summary>
        private void ReplyRefreshStore(StoreEvent e)
        {
            ShowGoldStore();
        }

        /// <summary>
        /// paramsList[0] is a result code and paramsList[1] is the new capacity. A nonzero code
        /// shows only the code; zero shows the format string with id 403, filled with oldCapacity
        /// from ActionBtnOnClick and the new capacity.
        /// </summary>
        private void ReplyBackpackExtends(BackpackEvent e)
        {
            uint code = (uint)e.paramsList[0];
            uint newCapacity = (uint)e.paramsList[1];
            string text = string.Empty;
            List<PopupBtnData> btnList = null;

            if (code != 0)
            {
                text = string.Format("Error:{0}", code);
                btnList = new List<PopupBtnData> { new PopupBtnData(DefString.Confirm) };
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(text, btnList);
                return;
            }
            else
            {
                text = string.Format(DefString.GetString(403), oldCapacity, newCapacity);
                btnList = new List<PopupBtnData> { new PopupBtnData(DefString.Confirm) };
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(403, text, btnList);
            }
        }

        /// <summary>
        /// Called by the grid when a recycled row moves to position idx. It returns false when the
        /// row's first data index falls outside the list, for example idx -1 or a row that starts
        /// past the last entry. Otherwise it redraws the row and returns true.
        /// </summary>
        private bool OnDragChangeGoodsItem(int idx, UICustomScrollViewItem uiCustomScrollViewItem)
        {
            GridStoreItem gridStoreItem = uiCustomScrollViewItem.gameObject.GetAddComponent<GridStoreItem>();
            int gridItemChildTotalCount = gridStoreItem.StoreItemList.Count;
            int dataIndx = GetDataIndx(gridItemChildTotalCount, idx, 0);
            if (dataIndx < 0 || dataIndx >= _storeDataList.Count)
            {
                return false;
            }

            SetStoreItem(uiCustomScrollViewItem, idx);
            return true;
        }

        /// <summary>
        /// Maps row idx and child position to a data index: 2 children per row, row 3, child 1
        /// gives 2*3+1 = 7.
        /// </summary>
        private int GetDataIndx(int gridItemChildCount, int idx, int gridItemChildIdx)
        {
            return gridItemChildCount * idx + gridItemChildIdx;
        }

        /// <summary>
        /// No work at start; setup happens in OnPanelAwake and on each enable.
        /// </summary>
        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        /// <summary>
        /// After Awake the flag is false, so the first enable only sets it to true and returns, and
        /// the disable right after it sees true and does nothing. Later enables find it true, clear
        /// it, subscribe to clicks and events and open the panel. OnPanelDisable then finds it
        /// false, sets it true and unsubscribes, so adds and removes pair up.
        /// </summary>
        protected override void OnPanelEnable()
        {
            if (!_enteringTweenReady)
            {
                _enteringTweenReady = true;
                return;
            }

            _enteringTweenReady = false;
            // Uses += here and -= in OnPanelDisable, so each visit adds one handler per button and
            // removes it again on leaving.
            NGUITools.AddMissingComponent<UIEventListener>(_refreshBtn.gameObject).onClick += RefreshBtnOnClick;
            NGUITools.AddMissingComponent<UIEventListener>(_serviceStoreBtn.gameObject).onClick += ServiceShopBtnOnClick;
            NGUITools.AddMissingComponent<UIEventListener>(_goldStoreBtn.gameObject).onClick += GoldShopBtnOnClick;
            NGUITools.AddMissingComponent<UIEventListener>(_bonusStoreBtn.gameObject).onClick += BnousShopBtnOnClick;

            SingletonBase<PlayerData>.Instance.StoreManager.Event.AddListener(StoreEventType.ReplyBuyStoreItem, ReplyBuyStoreItem);
            SingletonBase<PlayerData>.Instance.StoreManager.Event.AddListener(StoreEventType.ReplyRefreshStore, ReplyRefreshStore);
            SingletonBase<PlayerData>.Instance.Backpack.Event.AddListener(BackpackEventType.ReplyBackpackExtends, ReplyBackpackExtends);

            PlayEnteringTweenAndStart();
        }

        protected override void OnPanelDisable()
        {
            if (_enteringTweenReady)
            {
                return;
            }

            _enteringTweenReady = true;
            NGUITools.AddMissingComponent<UIEventListener>(_refreshBtn.gameObject).onClick -= RefreshBtnOnClick;
            NGUITools.AddMissingComponent<UIEventListener>(_serviceStoreBtn.gameObject).onClick -= ServiceShopBtnOnClick;
            NGUITools.AddMissingComponent<UIEventListener>(_goldStoreBtn.gameObject).onClick -= GoldShopBtnOnClick;
            NGUITools.AddMissingComponent<UIEventListener>(_bonusStoreBtn.gameObject).onClick -= BnousShopBtnOnClick;

            SingletonBase<PlayerData>.Instance.StoreManager.Event.RemoveListener(StoreEventType.ReplyBuyStoreItem, ReplyBuyStoreItem);
            SingletonBase<PlayerData>.Instance.StoreManager.Event.RemoveListener(StoreEventType.ReplyRefreshStore, ReplyRefreshStore);
            SingletonBase<PlayerData>.Instance.Backpack.Event.RemoveListener(BackpackEventType.ReplyBackpackExtends, ReplyBackpackExtends);
            // Marks the panel closed and drops the list, so a later visit rebuilds it from the
            // manager.
            _storeWndType = StoreWndType.NONE;
            _storeDataList.Clear();
        }

        protected override void OnPanelDestroy()
        {
        }

        /// <summary>
        /// The title bar belongs to SceneGlobal, so each visit re-points its buttons at this panel.
        /// </summary>
        private void SetTitleLink()
        {
            SingletonBase<SceneGlobal>.Instance.PanelTitle.leftBtnCb = TitleLeftBtnAction;
            SingletonBase<SceneGlobal>.Instance.PanelTitle.rightBtnCb = TitleRightBtnAction;
        }

        /// <summary>
        /// The left title button leaves the store through the out tween.
        /// </summary>
        private void TitleLeftBtnAction()
        {
            PlayLeavingTweenAndSwitchToLobby();
        }

        /// <summary>
        /// Assigned as the right button callback, so that button does nothing while the store is
        /// open.
        /// </summary>
        private void TitleRightBtnAction()
        {
        }
    }
}
