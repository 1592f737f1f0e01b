/*
 * Lists daily missions in a recycling scroll grid and claims their rewards. Show prepares the
 * pooled grid items, locks the UI under "DailyMission", fills items from the sorted mission list
 * and plays the entering tween; Hide releases the lock and deactivates after the leaving tween.
 * Clicking a finished mission sends a reward request through RpcSender and locks all input under
 * "dailyMissionRpc" until ReplyGetReward, subscribed while the panel is enabled, handles the
 * result code and refreshes the list. A full backpack opens an expansion prompt, and
 * ReplyBackpackExtends reports the outcome using the capacity saved before that prompt.
 */
namespace Game.Gui.Panel 
{
    using Game.Common;
    using Game.Core;
    using Game.Core.Common;
    using Game.Core.Extension;
    using Game.Core.Gui.Panel;
    using Game.Core.Scene;
    using Game.Core.Util;
    using Game.Form.Table;
    using Game.Gui.Component;
    using Game.Project;
    using Game.Project.Data;
    using Game.Project.Manager;
    using Game.Project.Player;
    using Game.Project.Player.Backpack ;
    using Game.RpcImplement;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using AnimationOrTween;

    public class PanelMission : PanelBase {
        [SerializeField]
        private UICustomScrollView _scrollView;
        [SerializeField]
        private UICustomGrid _grid;
        [SerializeField]
        private UIButton _closeBtn;
        [SerializeField]
        private UIPlayTween _playTween;

        /// <summary>
        /// Pooled item views found under the grid, inactive ones included; OpenView fills at most
        /// this many, and OnDragChangeItem refills them with other list indices while scrolling.
        /// </summary>
        private UICustomScrollViewItem[] _uiCustomScrollViewItem;
        /// <summary>
        /// Indexed by each slot's Index, so the click handlers and OnDragChangeItem read the
        /// mission shown in that slot.
        /// </summary>
        private List<DailyMissionData> _dailyMissionList = new List<DailyMissionData>();
        /// <summary>
        /// Backpack capacity captured in ExpandAskPopup and shown later in the expansion result
        /// message.
        /// </summary>
        private uint oldCapacity;

        /// <summary>
        /// Hooks the close button once; Init runs here and again on every Show.
        /// </summary>
        protected override void OnPanelAwake() {
            this._closeBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = this.OnCloseBtnClick;

            Init();
        }

        protected override void OnPanelStart() {
        }

        protected override void OnPanelEnable()
        {
            // Listens for daily-mission event 1 (reward reply) and backpack event 4 (expansion
            // reply) only while enabled; OnPanelDisable removes listeners built from the same
            // methods.
            SingletonBase<PlayerData>.Instance.DailyMission.Event.AddListener(1, new Action<DailyMissionEvent>(ReplyGetReward));
            SingletonBase<PlayerData>.Instance.Backpack.Event.AddListener(4, new Action<BackpackEvent>(ReplyBackpackExtends));
        }

        protected override void OnPanelDisable()
        {
            SingletonBase<PlayerData>.Instance.DailyMission.Event.RemoveListener(1, new Action<DailyMissionEvent>(ReplyGetReward));
            SingletonBase<PlayerData>.Instance.Backpack.Event.RemoveListener(4, new Action<BackpackEvent>(ReplyBackpackExtends));
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        /// <summary>
        /// Init runs first so every pooled slot starts inactive and OpenView activates only as many
        /// as there are missions; with 3 missions and 10 slots, 7 stay hidden.
        /// </summary>
        public void Show() {
            Init();

            SceneGlobal.Instance.PlaySound("sys_ui");
            SingletonBase<LockManager>.Instance.LockUI("DailyMission", false);

            gameObject.SetActive(true);
            OpenView();
            PlayTweener(true);
        }

        /// <summary>
        /// Unlocks only if the DailyMission key is still held, so a Hide without a matching lock
        /// skips UnlockUI.
        /// </summary>
        public void Hide()
        {
            if(SingletonBase<LockManager>.Instance.ContainKey("DailyMission"))
            {
                SingletonBase<LockManager>.Instance.UnlockUI("DailyMission", false);
            }

            PlayTweener(false, () =>
            {
                gameObject.SetActive(false);
            });
        }
        
        
        /// <summary>
        /// Assigns click handlers with = so repeated calls do not stack them: the whole slot gets
        /// the reward click and its Item child gets the item tip.
        /// </summary>
        private void Init() {
            _uiCustomScrollViewItem = _grid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            _grid.onDragChangeItem = OnDragChangeItem;

            GridItemDailyMission dailyMissionGridItem;

            foreach (var item in _uiCustomScrollViewItem)
            {
                dailyMissionGridItem = item.GetComponent<GridItemDailyMission>();
                dailyMissionGridItem.gameObject.AddMissingComponent<UJUIEventListener>().onClick = GetRewardItemOnClick;

                dailyMissionGridItem.Item.gameObject.AddMissingComponent<UJUIEventListener>().onClick = ShowItemTip;

                item.gameObject.SetActive(false);
            }
        }

        private void OnCloseBtnClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MISSION_CLOSE_BTN, null);
            SceneGlobal.Instance.PlaySound("game_click");
            SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
        }

        /// <summary>
        /// Maps the clicked object to its slot through the parent UICustomScrollViewItem's Index,
        /// and does nothing unless that mission is finished and its reward not yet taken.
        /// </summary>
        private void GetRewardItemOnClick(GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            UICustomScrollViewItem item = go.transform.GetComponentInParent<UICustomScrollViewItem>();
            int idx = item.Index;

            if(!_dailyMissionList[idx].IsFinishAndNotGot)
            {
                return;
            }

            int type = _dailyMissionList[idx].Item.Type;

            // Item types 1 and 5 skip the backpack space check; any other type with a full
            // backpack opens the expansion prompt instead of sending the request.
            if (type != 1 && type != 5 &&
                !SingletonBase<PlayerData>.Instance.Backpack.IsSpaceEnough)
            {
                ExpandAskPopup();
                return;
            }

            // Released only in ReplyGetReward, so input stays locked until the reply arrives.
            SingletonBase<LockManager>.Instance.LockAll("dailyMissionRpc");

            RpcSender.GetDailyMissisonReward(_dailyMissionList[idx].Id);
        }

        /// <summary>
        /// Uses the same slot-to-index mapping to open the item tip for that mission's reward.
        /// </summary>
        private void ShowItemTip(GameObject go)
        {
            UICustomScrollViewItem item = go.transform.GetComponentInParent<UICustomScrollViewItem>();
            int idx = item.Index;
            SceneGlobal.Instance.PopupWndMgr.ItemTipInfo.Show(_dailyMissionList[idx].Item);
        }

        /// <summary>
        /// Rebuilds from a freshly sorted list and fills slots in order; once the pool runs out the
        /// loop keeps counting but fills nothing. With 12 missions and 8 slots, slots 0–7 get
        /// missions 0–7 and missions 8–11 are left for OnDragChangeItem.
        /// </summary>
        private void OpenView()
        {
            _dailyMissionList = SingletonBase<PlayerData>.Instance.DailyMission.GetSortedList();

            UICustomScrollViewItem uiCustomScrollViewItem = null;
            int cnt = 0;
            for (int i = 0; i < _dailyMissionList.Count; i++)
            {
                DailyMissionData info = _dailyMissionList[i];

                if (cnt >= _uiCustomScrollViewItem.Length)
                {
                    cnt++;
                    continue;
                }

                uiCustomScrollViewItem = _uiCustomScrollViewItem[cnt];
                SetGridItem(uiCustomScrollViewItem, info);
                uiCustomScrollViewItem.gameObject.SetActive(true);

                cnt++;
            }

            _grid.Reposition();
            _scrollView.ResetPosition();
        }

        /// <summary>
        /// All display work is done by the slot's GridItemDailyMission.
        /// </summary>
        private void SetGridItem(UICustomScrollViewItem uiCustomScrollViewItem, DailyMissionData obj)
        {
            GridItemDailyMission gridItem = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemDailyMission>();
            gridItem.SetGridItem(obj);
        }

        /// <summary>
        /// Saves the current capacity for the later result message, takes a depth-1 UI lock under
        /// "CoinMessageBox" and opens the expansion prompt with title and body from the string
        /// table; both callbacks release that lock, so either answer unblocks the UI.
        /// </summary>
        private void ExpandAskPopup() {
            oldCapacity = SingletonBase<PlayerData>.Instance.Backpack.Capacity;

            string oneBtnTitle = DefString.GetString(402);            
            string oneBtnContent = DefString.GetString(301);

            SingletonBase<LockManager>.Instance.LockUIDepth1("CoinMessageBox");

            SceneGlobal.Instance.PopupWndMgr.ExpandAsk.Show(oneBtnTitle, oneBtnContent,
                "DailyMission",
                () => {
                    SingletonBase<LockManager>.Instance.UnlockUIDepth1("CoinMessageBox");
                },
                () => {
                    SingletonBase<LockManager>.Instance.UnlockUIDepth1("CoinMessageBox");
                }
                );
        }

        /// <summary>
        /// Unlike the message panels, takes no input lock during tweens; finishCb is added as a
        /// one-shot onFinished handler before group 0 (entering) or group 1 (leaving) plays.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            if (finishCb != null)
            {
                EventDelegate.Add(this._playTween.onFinished, new EventDelegate(finishCb), true);
            }
            this._playTween.tweenGroup = isForward ? 0 : 1;
            this._playTween.Play(true);
        }

        /// <summary>
        /// paramsList holds the result code at index 0 and the mission at index 1; unboxing with
        /// (uint) requires the boxed value to be exactly uint, otherwise it throws
        /// InvalidCastException.
        /// </summary>
        private void ReplyGetReward(DailyMissionEvent e) {
            uint result = (uint)e.paramsList[0];
            DailyMissionData missionData = e.paramsList[1] as DailyMissionData;

            // Released before checking the result so every reply, success or failure, restores
            // input.
            SingletonBase<LockManager>.Instance.UnlockAll("dailyMissionRpc");

            if (result != 0u)
            {
                // Code 1 reopens the expansion prompt, 2 and 4 show string-table messages, and 3
                // or any other code shows nothing.
                switch(result)
                {
                    case 1:
                        ExpandAskPopup();
                        break;

                    case 2:
                        SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3302));
                        break;

                    case 3:
                        break;

                    case 4:
                        SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3301));
                        break;                        

                    default:
                        break;
                }
                
                return;
            }

            if(missionData == null)
            {
                Debug.LogWarning("missionData is null");
                return;
            }

            if(missionData.Item == null)
            {
                Debug.LogWarning("missionData.Item is null");
                return;
            }

            // On success the granted item is shown in a popup that holds a depth-1 lock until
            // closed, then OpenView rebuilds the list so the claimed mission shows its new state.
            ItemDetail item = Game.Project.Manager.ItemManager.CreateItemDetail(missionData.Item.Id, missionData.Item.Amount);

            SingletonBase<LockManager>.Instance.LockUIDepth1("GetOneItemPopup");

            SceneGlobal.Instance.PopupWndMgr.GetOneItem.Show(item, null, () => {
                SingletonBase<LockManager>.Instance.UnlockUIDepth1("GetOneItemPopup");
            });

            OpenView();
        }

        /// <summary>
        /// A non-zero result shows "Error:" followed by the code, for example "Error:7", with a
        /// single confirm button.
        /// </summary>
        private void ReplyBackpackExtends(BackpackEvent e)
        {
            uint result = (uint)e.paramsList[0];
            uint expandCount = (uint)e.paramsList[1];
            string bodyText = string.Empty;
            
            if (result != 0u)
            {
                bodyText = string.Format("Error:{0}", result);

                List<PopupBtnData> btns = new List<PopupBtnData>();
                btns.Add(new PopupBtnData(DefString.Confirm, null));

                SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(bodyText, btns, null);

                return;
            }
            // String-table format 403 receives oldCapacity and expandCount as its two arguments,
            // and the same id is passed to ShowWithLogId.
            bodyText = string.Format(DefString.GetString(403), oldCapacity, expandCount);

            List<PopupBtnData> btn = new List<PopupBtnData>();
            btn.Add(new PopupBtnData(DefString.Confirm, null));

            SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(403, bodyText, btn, null);
        }

        /// <summary>
        /// Grid callback that refills a recycled slot with mission idx; for indices outside the
        /// list, such as -1 or Count, it returns false and leaves the slot unchanged.
        /// </summary>
        private bool OnDragChangeItem(int idx, UICustomScrollViewItem uiCustomScrollViewItem)
        {
            if (idx < 0 || idx >= _dailyMissionList.Count) return false;

            SetGridItem(uiCustomScrollViewItem, _dailyMissionList[idx]);
            return true;
        }
    }

}
