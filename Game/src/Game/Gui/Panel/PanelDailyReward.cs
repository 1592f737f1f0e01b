/*
 * Shows the daily reward calendar in a scroll view, marks each day's icon by its claim state, and
 * sends claim requests to the server. Show loads _rewardList from player data, fills the visible
 * items, plays the opening tween, takes the UI locks and then tries to claim today's reward on its
 * own. Icon clicks and the automatic claim both call NowRewardState, which sets the shared
 * _rewardState field, and then branch on that value. Server replies arrive through listeners that
 * are added in OnPanelEnable and removed in OnPanelDisable. Hide plays the closing tween, and
 * ClosePanel releases the locks that Show took.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Form.Table;
using Game.Common;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project.Player.Backpack;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Core.Gui.Panel;
using Game.Core.Util;
using Game.RpcImplement;

namespace Game.Gui.Panel {
    public class PanelDailyReward : PanelBase {

        [SerializeField]
        UIButton _descriptionBtn;

        [SerializeField]
        UIButton _closeBtn;

        [SerializeField]
        UILabel _titleText;

        [SerializeField]
        UICustomScrollView _scrollView;

        [SerializeField]
        UICustomGrid _grid;

        [SerializeField]
        UIScrollBar _scrollBar;
        
        [SerializeField]
        UIPlayTween _uiPlayTween;

        /// <summary>
        /// Items under _grid, collected by InitScrollView including inactive ones.
        /// ShowDailyRewardList fills at most one entry per item, so entries beyond this count are
        /// only filled through OnDragChangeDailyReward.
        /// </summary>
        UICustomScrollViewItem[] _scrollViewItems;

        /// <summary>
        /// Sorted reward entries. Index i is compared against RewardCount in NowRewardState and is
        /// shown as day i + 1 in SetDailyRewardChild.
        /// </summary>
        List<DailyRewardData> _rewardList = new List<DailyRewardData>();

        /// <summary>
        /// Written by NowRewardState and read right after it by IconBtnOnClick and AutoGetReward;
        /// its value only matters straight after that call.
        /// </summary>
        RewardState _rewardState;

        PanelLobby _panelLobby;

        /// <summary>
        /// Backpack capacity saved when the expand prompt opens, so ReplyBackpackExtends can show
        /// the old and new capacity side by side.
        /// </summary>
        uint oldCapacity;

        /// <summary>
        /// Set after a claim request is sent; while it is true, further claim attempts return
        /// without sending. It is cleared in Show and at the end of a successful
        /// ReplyGetDailyReward.
        /// </summary>
        bool rpcLock;

        #region UNITY CALLBACK

        /// <summary>
        /// InitPanel needs PanelBase to be ready, so it is deferred until IsReady. Show also calls
        /// InitPanel, which collects the items again and reassigns the same handlers.
        /// </summary>
        protected override void OnPanelAwake()
        {
            StartCoroutine(WaitPanelBaseReady(InitPanel));
        }

        protected override void OnPanelStart()
        {
        }

        /// <summary>
        /// Each listener added here must be removed in OnPanelDisable with the same handler.
        /// Otherwise replies would reach a hidden panel or be registered twice.
        /// </summary>
        protected override void OnPanelEnable()
        {
            // 設定事件監聽
            SingletonBase<PlayerData>.Instance.DailyReward.Event.AddListener(
                DailyRewardEventType.DAILY_REWARD, ReplyGetDailyReward);
            SingletonBase<PlayerData>.Instance.Backpack.Event.AddListener(
                BackpackEventType.ReplyBackpackExtends, ReplyBackpackExtends);
        }

        protected override void OnPanelDisable()
        {
            // Emptied so the next Show reloads fresh data rather than reusing entries from an
            // earlier visit.
            _rewardList = new List<DailyRewardData>();

            // 取消事件監聽
            SingletonBase<PlayerData>.Instance.DailyReward.Event.RemoveListener(
                DailyRewardEventType.DAILY_REWARD, ReplyGetDailyReward);
            SingletonBase<PlayerData>.Instance.Backpack.Event.RemoveListener(
                BackpackEventType.ReplyBackpackExtends, ReplyBackpackExtends);
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
        }
        #endregion

        #region PRIVATE METHOD

        /// <summary>
        /// Checks IsReady once per frame and invokes the callback when it becomes true; a null
        /// callback just ends the coroutine.
        /// </summary>
        private IEnumerator WaitPanelBaseReady(System.Action cb)
        {
            while (!IsReady)
            {
                yield return null;
            }
            if (cb != null)
            {
                cb();
            }
        }

        void InitPanel()
        {
            InitScrollView();
            // AddMissingComponent reuses an existing listener, and onClick is assigned rather than
            // added, so calling InitPanel again does not stack handlers.
            _descriptionBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = DescriptionBtnOnClick;
            _closeBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = CloseBtnOnClick;
        }

        /// <summary>
        /// Returns the sorted list built by the player's daily reward data.
        /// </summary>
        List<DailyRewardData> GetDailyRewardData()
        {
            List<DailyRewardData> returnList = new List<DailyRewardData>();
            returnList = SingletonBase<PlayerData>.Instance.DailyReward.GetSortDailyRewardData();
            return returnList;
        }

        /// <summary>
        /// Locks all input under a key for each direction, for example "DailyRewardTween(in)". The
        /// unlock callback is added to onFinished as a one-shot delegate, so it runs once when the
        /// tween ends. finishCb is added after it, and tween group 0 plays the opening animation
        /// while group 1 plays the closing one.
        /// </summary>
        void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            string lockKeyString = "DailyRewardTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            EventDelegate.Callback releaseBlockCb = () =>
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };
            EventDelegate.Add(_uiPlayTween.onFinished, releaseBlockCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            _uiPlayTween.tweenGroup = (isForward ? 0 : 1);
            _uiPlayTween.Play(true);
        }

        #endregion

        /// <summary>
        /// The IsActive guard stops a second Show while the panel is open. _rewardList must be
        /// loaded before ShowDailyRewardList and AutoGetReward, because both index into it.
        /// </summary>
        public void Show()
        {
            if (IsActive) return;
            SetActive(true);
            InitPanel();
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            _rewardList = GetDailyRewardData();
            string month = SingletonBase<PlayerData>.Instance.DailyReward.Month.ToString();
            // Builds the title from format string 501 with the current reward month.
            _titleText.text = string.Format(DefString.GetString(501), month);
            ShowDailyRewardList();
            // Cleared before AutoGetReward so the automatic claim is allowed to send its request.
            rpcLock = false;
            PlayTweener(true);
            // These locks use the key "DailyReward", and ClosePanel releases them with the same
            // key.
            SingletonBase<LockManager>.Instance.LockUI("DailyReward", false);
            SingletonBase<LockManager>.Instance.LockSystemUI("DailyReward");
            // Runs last, after the list is drawn and the locks are taken, so any popup it opens
            // appears over the finished panel.
            AutoGetReward();
        }

        public void Hide()
        {
            if (!IsActive) return;
            // ClosePanel runs only once the closing tween has finished.
            PlayTweener(false, ClosePanel);
        }

        void ClosePanel()
        {
            // Tells the lobby popup manager that this popup has closed before the panel
            // deactivates and releases its locks.
            SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Event.Dispatch(PlatformLobbyPopupEventType.PopupClosed);
            SetActive(false);
            SingletonBase<LockManager>.Instance.UnlockUI("DailyReward", false);
            SingletonBase<LockManager>.Instance.UnlockSystemUI("DailyReward");
        }

        void InitScrollView()
        {
            // Passing true also collects inactive items, so items hidden by an earlier pass are
            // still found.
            _scrollViewItems = _grid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            _grid.onDragChangeItem = OnDragChangeDailyReward;
            GridItemDailyReward gridItemDailyReward;
            foreach (UICustomScrollViewItem item in _scrollViewItems)
            {
                gridItemDailyReward = item.gameObject.GetAddComponent<GridItemDailyReward>();
                gridItemDailyReward.RewardIcon.IconBtn.AddMissingComponent<UIEventListener>().onClick = IconBtnOnClick;
                // Every item starts hidden; ShowDailyRewardList turns back on only the items that
                // receive data.
                item.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills items in order with entries 0, 1, 2 and so on, and hides the items left over. For
        /// example, 4 items and 2 entries fill items 0 and 1 and hide items 2 and 3.
        /// </summary>
        void ShowDailyRewardList()
        {
            int dataIdx = 0;
            foreach (UICustomScrollViewItem item in _scrollViewItems)
            {
                if (dataIdx >= _rewardList.Count)
                {
                    item.gameObject.SetActive(false);
                    continue;
                }
                SetDailyRewardIcon(item, dataIdx);
                dataIdx++;
            }
            _grid.Reposition();
            _scrollView.ResetPosition();

            //計算最大最小值與滾動條狀態
            if (_scrollViewItems.Length != 0)
            {
                // The bounds come from the grid and the row count returned by ScrollBarCount.
                _scrollView.SetBoundsMinMax(_grid, 1030, 120, ScrollBarCount());
                _scrollView.SetDragAmount(0, 0, true);
                _scrollBar.value = 0f;
            }

            //依照進度計算出滑動到合適位置
            if (SingletonBase<PlayerData>.Instance.DailyReward.RewardCount >= 18
                && GameTime.instance.GetAdjustTime() >= SingletonBase<PlayerData>.Instance.DailyReward.NextGetRewardTime)
            {
                // When RewardCount is at least 18 and the next claim time has been reached, the
                // view jumps to its far end with drag amount 1. Otherwise it stays at the start.
                _scrollView.SetDragAmount(1, 1, false);
                _scrollBar.value = 1f;
            }
            else
            {
                _scrollView.SetDragAmount(0, 0, true);
                _scrollBar.value = 0f;
            }
        }

        /// <summary>
        /// idx is the 0-based data index; SetDailyRewardChild receives idx + 1 as a 1-based day
        /// number.
        /// </summary>
        void SetDailyRewardIcon(UICustomScrollViewItem uiCustomScrollViewItem ,int idx)
        {
            GridItemDailyReward gridItemDailyReward = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemDailyReward>();
            DailyRewardData data = _rewardList[idx];
            SetDailyRewardChild(gridItemDailyReward.RewardIcon, data, idx + 1);
                
            // 開啟顯示
            uiCustomScrollViewItem.gameObject.SetActive(true);
        }

        void SetDailyRewardChild(RewardIcon iconChild ,DailyRewardData rewardData, int idx)
        {
            iconChild.Init();
            iconChild.Amount.text = rewardData.Amount.ToString();
            iconChild.Icon.spriteName = rewardData.Icon;
            // Hides the icon background when the box exists in player data but has not been fully
            // claimed.
            if (SingletonBase<PlayerData>.Instance.DailyReward.isExist(rewardData.BoxId))
            {
                if(!SingletonBase<PlayerData>.Instance.DailyReward.DailyRewardDic[rewardData.BoxId].getAll)
                {
                    iconChild.IconBg.gameObject.SetActive(false);
                }        
            }
            if (rewardData.isAwards)
            {
                //要曝曝樂顯示
                iconChild.AwardAni.gameObject.SetActive(true);
            }
            // For type 5 the normal sprite is cleared and the icon is drawn with SetMMIconAtlas,
            // using CaseNo converted to an int.
            if (rewardData.Type == 5)
            {
                //公審章articon
                iconChild.StampMark.gameObject.SetActive(true);
                iconChild.Icon.spriteName = string.Empty;
                iconChild.IconMM.gameObject.SetActive(true);
                GameFunc.SetMMIconAtlas(iconChild.IconMM, System.Convert.ToInt32(rewardData.CaseNo), 0);
            }
            if (rewardData.VipBonus > 0)
            {
                iconChild.Vip.GameObject.SetActive(true);
                iconChild.Vip.VipText.text = string.Format(DefString.GetString(502), rewardData.VipBonus);

            }
            // 今日可領取之GI的遮罩
            if (idx == SingletonBase<PlayerData>.Instance.DailyReward.RewardCount + 1
                && GameTime.instance.GetAdjustTime() >= SingletonBase<PlayerData>.Instance.DailyReward.NextGetRewardTime)
            {
                iconChild.TodayGetAniUp.gameObject.SetActive(true);
                iconChild.TodayGetAniDown.gameObject.SetActive(true);
            }
            // 不為今日可領取之GI
            if (idx <= SingletonBase<PlayerData>.Instance.DailyReward.RewardCount
                && SingletonBase<PlayerData>.Instance.DailyReward.isExist(rewardData.BoxId)
                && SingletonBase<PlayerData>.Instance.DailyReward.DailyRewardDic[rewardData.BoxId].getAll)
            {
                // For a fully claimed day this block turns off the animations that earlier blocks
                // may have turned on, so it must stay last. With RewardCount 3, days 1 to 3 show
                // the claimed mark when their getAll is true.
                iconChild.IsgetObj.gameObject.SetActive(true);
                iconChild.AwardAni.gameObject.SetActive(false);
                iconChild.TodayGetAniUp.gameObject.SetActive(false);
                iconChild.TodayGetAniDown.gameObject.SetActive(false);
                iconChild.Vip.VipAni.gameObject.SetActive(false);
            }
        }

        void ExpandAskPopup()
        {
            oldCapacity = SingletonBase<PlayerData>.Instance.Backpack.Capacity;
            string message = DefString.GetString(402);
            string costDiamond = DefString.GetString(301);
            SingletonBase<LockManager>.Instance.LockUIDepth1("CoinMessageBox");
            // Both callbacks release the same depth lock, so the lock is released whichever way
            // the prompt is answered.
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ExpandAsk.Show(message, costDiamond, "DailyReward", 
                () => SingletonBase<LockManager>.Instance.UnlockUIDepth1("CoinMessageBox"),
                () => SingletonBase<LockManager>.Instance.UnlockUIDepth1("CoinMessageBox"));
        }

        void NeedLevelUpVipPopup()
        {
            string message = DefString.GetString(503);

            List<PopupBtnData> popupBtnDataList;

            List<PopupBtnData> tempList = new List<PopupBtnData>();
            // Confirm logs a trace point and starts a deposit request; Cancel has no action and
            // only closes the box.
            tempList.Add(new PopupBtnData(DefString.Confirm, delegate() {
                SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_DAILYREWARD_SHOW_DEPOSIT, null);
                SingletonBase<DepositManager>.Instance.RequestDeposit();
            }));
            tempList.Add(new PopupBtnData(DefString.Cancel, null));
            popupBtnDataList = tempList;
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(503, message, popupBtnDataList, null);
        }

        /// <summary>
        /// dataIdx is 0-based, so an index equal to RewardCount is the next unclaimed day. With
        /// RewardCount 3, index 3 is CAN_GET or NOT_GET depending on the time, indexes 0 to 2 are
        /// GET or GET_HALF depending on getAll, and index 4 or higher is NOT_GET. Claimed entries
        /// are looked up in DailyRewardDic without a presence check, so their BoxId must be in it.
        /// </summary>
        void NowRewardState(int dataIdx)
        {
            if (dataIdx == SingletonBase<PlayerData>.Instance.DailyReward.RewardCount)
            {
                if (GameTime.instance.GetAdjustTime() >= SingletonBase<PlayerData>.Instance.DailyReward.NextGetRewardTime)
                {
                    _rewardState = RewardState.CAN_GET;
                }
                else
                {
                    _rewardState = RewardState.NOT_GET;
                }
            }
            else if (dataIdx < SingletonBase<PlayerData>.Instance.DailyReward.RewardCount)
            {
                int boxId = _rewardList[dataIdx].BoxId;
                if (!SingletonBase<PlayerData>.Instance.DailyReward.DailyRewardDic[boxId].getAll)
                {
                    _rewardState = RewardState.GET_HALF;
                }
                else
                {
                    _rewardState = RewardState.GET;
                }
            }
            else
            {
                _rewardState = RewardState.NOT_GET;
            }
        }

        int ScrollBarCount()
        {
            int num = _rewardList.Count;
            int scrollBarNum = 0;
            // Rounds up the number of entries divided by 6. For example, 30 entries give 5, 31
            // give 6 and 0 give 0.
            if (num % 6 == 0)
            {
                scrollBarNum = num / 6;
            }
            else
            {
                scrollBarNum = (num / 6) + 1;
            }
            return scrollBarNum;
        }

        void DescriptionBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            string description = DefString.GetString(601);
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(601, description);
        }

        void CloseBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // Closes the current sub-scene through the scene manager instead of calling Hide
            // directly.
            SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
        }

        bool OnDragChangeDailyReward(int idx,UICustomScrollViewItem uiCustomScrollViewItem)
        {
            // Returns false for an index outside _rewardList so the item is not filled; otherwise
            // it fills the item and returns true.
            if (idx < 0 || idx >= _rewardList.Count)
                return false;
            SetDailyRewardIcon(uiCustomScrollViewItem, idx);
            return true;
        }
        
        void IconBtnOnClick(GameObject go)
        {
            // Uses the item's Index, which is the data index, rather than its position in the
            // grid.
            UICustomScrollViewItem item = go.transform.GetComponentInParent<UICustomScrollViewItem>();
            int dataIdx = item.Index;
            NowRewardState(dataIdx);
            if (_rewardState == RewardState.CAN_GET)
            {
                // Types 1 and 5 skip the backpack space check. The check comes before the rpcLock
                // test, so the expand prompt can appear even while a request is pending.
                if ((_rewardList[dataIdx].Type != 1 && _rewardList[dataIdx].Type != 5)
                    && !SingletonBase<PlayerData>.Instance.Backpack.IsSpaceEnough)
                {
                    ExpandAskPopup();
                    return;
                }
                if (rpcLock) return;
                RpcSender.GetDailyReward((uint)_rewardList[dataIdx].BoxId);
                rpcLock = true;
            }
            else if (_rewardState == RewardState.GET_HALF)
            {
                // Only the VIP part of a half-claimed day is left. It can be claimed when VipRank
                // is at least VipBonus; for example, VipBonus 3 with VipRank 2 opens the upgrade
                // prompt. A VipBonus of 0 does nothing.
                int vipBonus = _rewardList[dataIdx].VipBonus;
                if (vipBonus > 0)
                {
                    if (SingletonBase<PlayerData>.Instance.Info.VipRank >= vipBonus)
                    {
                        if ((_rewardList[dataIdx].Type != 1 && _rewardList[dataIdx].Type != 5)
                            && !SingletonBase<PlayerData>.Instance.Backpack.IsSpaceEnough)
                        {
                            ExpandAskPopup();
                            return;
                        }
                        if (rpcLock) return;
                        RpcSender.GetVipDailyReward((uint)_rewardList[dataIdx].BoxId);
                        rpcLock = true;
                    }
                    else
                    {
                        NeedLevelUpVipPopup();
                    }
                }
            }
            else if (_rewardState == RewardState.GET || _rewardState == RewardState.NOT_GET)
            {
                // A claimed or not-yet-claimable day only shows a tooltip for its item and amount.
                int itemId = _rewardList[dataIdx].ItemId;
                int amount = _rewardList[dataIdx].Amount;
                ItemDetail itemDetail = ItemManager.CreateItemDetail((uint)itemId,(uint)amount);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ItemTipInfo.Show(itemDetail);
            }
        }

        void ReplyGetDailyReward(DailyRewardEvent e)
        {
            // paramsList[0] holds the error code and paramsList[1] holds the box id.
            int errorCode = (int)e.paramsList[0];
            int boxId = (int)e.paramsList[1];
            int kickedOutCode = 6;
            if (errorCode != 0)
            {
                // Error code 6 closes the sub-scene and asks the player to return to the pre-login
                // screen; other errors return without any message.
                if (errorCode == kickedOutCode)
                {
                    SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
                    SingletonBase<LoginManager>.Instance.ShowMsgBoxToSwitchToPrelogin(DefString.GetString(223));
                }
                return;
            }

            DailyRewardData itemData = SingletonBase<PlayerData>.Instance.DailyReward.DailyRewardDic[boxId];
            ItemDetail itemDetail = ItemManager.CreateItemDetail((uint)itemData.ItemId, (uint)itemData.Amount);
            string msg = string.Empty;
            // Picks the message: 506 when the box has no VIP bonus, 504 when it is fully claimed,
            // and 505 when only the base part has been claimed.
            if (itemData.VipBonus == 0)
            {
                msg = DefString.GetString(506);
            }
            else if (itemData.getAll)
            {
                msg = DefString.GetString(504);
            }
            else
            {
                msg = DefString.GetString(505);
            }
            // The depth lock is released by the popup's close callback.
            SingletonBase<LockManager>.Instance.LockUIDepth1("GetOneItemPopup");
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetOneItem.Show(
                itemDetail, 
                msg, 
                () => SingletonBase<LockManager>.Instance.UnlockUIDepth1("GetOneItemPopup"));
            // Redraws the list so the new claim state appears, and refreshes the title bar
            // reminders.
            ShowDailyRewardList();
            SingletonBase<SceneGlobal>.Instance.PanelTitleBar.UpdateAllRemind(null);
            rpcLock = false;
        }

        void ReplyBackpackExtends(BackpackEvent e)
        {
            // paramsList[0] holds the error code and paramsList[1] holds the new capacity.
            uint errorCode = (uint)e.paramsList[0];
            uint capacity = (uint)e.paramsList[1];
            string msg = string.Empty;
            List<PopupBtnData> popupBtnData = null;
            if (errorCode != 0)
            {
                msg = string.Format("Error:{0}", errorCode);
                List<PopupBtnData> tempList2 = new List<PopupBtnData>();
                tempList2.Add(new PopupBtnData(DefString.Confirm, null));
                popupBtnData = tempList2;
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(msg, popupBtnData, null);
                return;
            }

            // Message 403 is formatted with oldCapacity, which ExpandAskPopup saved, and the
            // capacity from the reply.
            msg = string.Format(DefString.GetString(403), oldCapacity, capacity);
            List<PopupBtnData> tempList = new List<PopupBtnData>();
            tempList.Add(new PopupBtnData(DefString.Confirm, null));
            popupBtnData = tempList;
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(403, msg, popupBtnData, null);
        }

        void AutoGetReward()
        {
            // dayCount is the 0-based index of the next unclaimed day, so RewardCount must be less
            // than the number of entries.
            int dayCount = SingletonBase<PlayerData>.Instance.DailyReward.RewardCount;
            if (GameTime.instance.GetAdjustTime() >= SingletonBase<PlayerData>.Instance.DailyReward.NextGetRewardTime)
            {
                // Because the time check has already passed and the index equals RewardCount,
                // NowRewardState sets CAN_GET here.
                NowRewardState(dayCount);
                if (_rewardState == RewardState.CAN_GET)
                {
                    if ((_rewardList[dayCount].Type != 1 && _rewardList[dayCount].Type != 5)
                        && !SingletonBase<PlayerData>.Instance.Backpack.IsSpaceEnough)
                    {
                        ExpandAskPopup();
                        return;
                    }
                    if (rpcLock) return;
                    RpcSender.GetDailyReward((uint)_rewardList[dayCount].BoxId);
                    rpcLock = true;
                }
                else if (_rewardState == RewardState.GET_HALF)
                {
                    int vipBonus = _rewardList[dayCount].VipBonus;
                    if (vipBonus > 0)
                    {
                        if (SingletonBase<PlayerData>.Instance.Info.VipRank >= vipBonus)
                        {
                            if ((_rewardList[dayCount].Type != 1 && _rewardList[dayCount].Type != 5)
                                && !SingletonBase<PlayerData>.Instance.Backpack.IsSpaceEnough)
                            {
                                ExpandAskPopup();
                                return;
                            }
                            if (rpcLock) return;
                            RpcSender.GetVipDailyReward((uint)_rewardList[dayCount].BoxId);
                            rpcLock = true;
                        }
                        else
                        {
                            NeedLevelUpVipPopup();
                        }
                    }
                }
                else if (_rewardState == RewardState.GET || _rewardState == RewardState.NOT_GET)
                {
                    int itemId = _rewardList[dayCount].ItemId;
                    int amount = _rewardList[dayCount].Amount;
                    ItemDetail itemDetail = ItemManager.CreateItemDetail((uint)itemId, (uint)amount);
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ItemTipInfo.Show(itemDetail);
                }
            }
        }

        /// <summary>
        /// Claim states set by NowRewardState. _rewardState holds NONE, the default, until
        /// NowRewardState first runs.
        /// </summary>
        public enum RewardState
        {
            NONE,
            CAN_GET,
            GET_HALF,
            GET,
            NOT_GET
        }

    }
}
