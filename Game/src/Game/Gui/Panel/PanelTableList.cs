/*
 * Table list panel for the Mj platform data. On every enable after the first, it shows either a
 * race view or a pooled, sorted list of tables, installs the title bar's back callback, and plays
 * its entering tween. Table rows live in a fixed pool of scroll view items: as many tables as the
 * pool holds are bound up front, and the grid asks OnDragChangeItem to rebind recycled items by
 * table index. Clicking a row re-checks the player's money against that table's sign-up limits,
 * then opens the join board, a deposit prompt or a limit message. Both tweens lock all input under
 * a key until they finish.
 */
#region

using System;
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Event;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Form.Table;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using UnityEngine;

#endregion

namespace Game.Gui.Panel
{
    public class PanelTableList : PanelBase
    {
        [SerializeField] private UIPlayTween _playTween;
        [SerializeField] private UICustomScrollView _tablesScrollView;
        [SerializeField] private UICustomGrid _tablesGrid;
        [SerializeField] private UIScrollBar _tablesScrollBar;
        [SerializeField] private Component.UiTableListRace _uiTableListRace;

        #region Member

        /// <summary>
        /// Pooled row views collected once by InitPanel, inactive ones included; their count caps
        /// how many tables ShowTableListInfo binds directly.
        /// </summary>
        private UICustomScrollViewItem[] _uiCustomScrollViewItem;
        /// <summary>
        /// Sorted table data. Positions in this list are the indexes that OnDragChangeItem,
        /// TableItemOnClick and SignUpForPicking use.
        /// </summary>
        private List<Project.Mj.TableInfo> _tableInfos = new List<Project.Mj.TableInfo>();
        /// <summary>
        /// Alternates with enable and disable so that the first enable after awake plays nothing.
        /// Every later enable plays the entering sequence.
        /// </summary>
        private bool _enteringTweenReady;

        #endregion

        #region Property

        public EventDispatcher<PanelTableListEvent> Event { get; private set; }

        #endregion

        #region Panel Event

        protected override void OnPanelAwake()
        {
            // Must run before any ShowTableListInfo call, because that method reads the pool array
            // and the grid's drag callback that InitPanel fills in.
            InitPanel();
            _enteringTweenReady = false;
        }

        protected override void OnPanelStart()
        {

        }

        protected override void OnPanelEnable()
        {
            // Trace from awake (false): the first enable sets true and returns. A disable leaves
            // true. The next enable sees true, resets to false and plays. The disable after that
            // sets true again, so each later enable plays once.
            if (!_enteringTweenReady)
            {
                //初次開啟Panel不播動畫,待下次触发OnPanelEnalble后再播动画
                _enteringTweenReady = true;
                return;
            }
            _enteringTweenReady = false;

            PlayEnteringTweenAndStart();
        }

        protected override void OnPanelDisable()
        {
            // Only flips false back to true, so the first enable after a disable always reaches
            // PlayEnteringTweenAndStart.
            if (_enteringTweenReady) return;
            _enteringTweenReady = true;
        }

        protected override void OnPanelUpdate()
        {

        }

        protected override void OnPanelDestroy()
        {

        }

        protected override void OnSetActive(bool active)
        {

        }
        #endregion

        #region Method

        /// <summary>
        /// Shared by the in and out animations. Group 0 is forward and group 1 is reverse. All
        /// input stays locked from the start of the tween until its onFinished list runs.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The key differs per direction, e.g. "TableListTween(in)", so the matching UnlockAll
            // releases exactly the lock taken here.
            var lockKeyString = "TableListTween" + (isForward ? "(in)" : "(out)");
            Game.Project.Manager.LockManager.Instance.LockAll(lockKeyString);

            EventDelegate.Callback finished = () => { Game.Project.Manager.LockManager.Instance.UnlockAll(lockKeyString); };
            // Added as one-shot, so the unlock runs only for this play and does not pile up across
            // repeated plays.
            EventDelegate.Add(_playTween.onFinished, finished, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_playTween.onFinished, new EventDelegate(finishCb), true); //避免重複新增Action
            }
            _playTween.tweenGroup = (isForward ? 0 : 1);
            _playTween.Play(true);
        }

        /// <summary>
        /// 撥放進場動畫, 並設置Title按鍵回呼
        /// </summary>
        private void PlayEnteringTweenAndStart()
        {
            // Records the active window type before any content is shown.
            Game.Project.Manager.WndTypeManager.Instance.NowWndType = Game.Project.Manager.WndTypeManager.WndType.TableList;
            SetActive(true);
            ShowTableList();
            SetTitleLink();//撥動畫前設置Title按键
            PlayTweener(true);
        }

        /// <summary>
        /// 撥放離場動畫, 結束後關閉當前子場景
        /// </summary>
        private void PlayLeavingTweenAndSwitchToLobby()
        {
            // The sub-scene is closed only after the reverse tween's finish callbacks run, so the
            // closing happens after the input lock is released.
            PlayTweener(false, () =>
            {
                Game.Core.Common.SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
            });
        }

        private void ShowTableList()
        {
            // Ends true only when some race reports IsStartRace. The loop stops at the first such
            // race, so an earlier non-started race cannot reset it.
            bool isStartRace = false;

            List<RaceData> raceDatas = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Race.GetRaceData();
            for (int i = 0; i < raceDatas.Count; i++)
            {
                RaceData raceData = raceDatas[i];

                if (!raceData.IsStartRace())
                {
                    isStartRace = false;
                    continue;
                }

                isStartRace = true;
                // 設定目前正在比賽的的id
                Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Race.RaceId = raceData.Id;
                break;
            }
            // The race view and the normal scroll list are mutually exclusive: exactly one of the
            // two is active after this branch.
            if (isStartRace)
            {

                _tablesScrollView.gameObject.SetActive(false);
                _uiTableListRace.gameObject.SetActive(true);
                _uiTableListRace.ShowRaceTableList();
            }
            else
            {
                _tablesScrollView.gameObject.SetActive(true);
                _uiTableListRace.gameObject.SetActive(false);
                ShowTableListInfo();
            }
        }

        /// <summary>
        /// Init all table item.
        /// </summary>
        private void InitPanel()
        {
            // The true argument includes inactive children, so rows already hidden are still
            // gathered into the pool.
            _uiCustomScrollViewItem = _tablesGrid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            _tablesGrid.onDragChangeItem = OnDragChangeItem;

            Component.GridItemTable gridItemTemp = null;
            foreach (var item in _uiCustomScrollViewItem)
            {
                //1.add all UiGridItem.
                gridItemTemp = item.gameObject.GetAddComponent<Component.GridItemTable>();
                //2.add all component UIEventListener.
                gridItemTemp.Btn.gameObject.AddMissingComponent<UIEventListener>().onClick = TableItemOnClick;
                // Every pooled row starts hidden. ShowTableListInfo activates only the rows it
                // binds to a table.
                item.gameObject.SetActive(false);
            }

            //Add event dispatcher.
            Event = new EventDispatcher<PanelTableListEvent>();
        }

        private void ShowTableListInfo()
        {
            // Raw list from the platform data, sorted by game type into _tableInfos just below.
            List<Project.Mj.TableInfo> tableInfos = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Project.Player.MjData>().TableListsData.GetTableInfoList();

            //Sort.
            _tableInfos = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Project.Player.MjData>().TableListsData.GetTableInfoBySort(Game.Project.Mj.TableListsData.TableListOrderType.GAME_TYPE, tableInfos);

            string info = string.Empty;
            string infoAmount = string.Empty;
            int signUpType = 0;
            UICustomScrollViewItem uiCustomScrollViewItem = null;

            // Counts pool slots in step with i. Once it reaches the pool size, the remaining
            // tables are skipped here and reach the screen only through OnDragChangeItem.
            int indexOfScrollViewItem = 0;
            for (int i = 0; i < _tableInfos.Count; i++)
            {
                Project.Mj.TableInfo tableInfo = _tableInfos[i];

                //UICustomScrollViewItem
                if (indexOfScrollViewItem >= _uiCustomScrollViewItem.Length)//超出范围不取值.
                {
                    indexOfScrollViewItem++;
                    continue;
                }

                //1.GetTableItemInfoText.
                info = GetInfoText(tableInfo);

                //2.GetTableItemInfoAmountText.
                infoAmount = GetInfoAmountText(tableInfo);

                //3.SignUpType.
                signUpType = SignUpType(tableInfo);

                //4.SetTableItem.
                uiCustomScrollViewItem = _uiCustomScrollViewItem[indexOfScrollViewItem];
                SetTableItem(uiCustomScrollViewItem, info, infoAmount, signUpType);

                // Rows left over from an earlier call stay in whatever state that call gave them;
                // only the first _tableInfos.Count slots, up to the pool size, are set here.
                uiCustomScrollViewItem.gameObject.SetActive(true);
                indexOfScrollViewItem++;
            }


            //DragScrollView setting.
            _tablesScrollView.ResetPosition();
            _tablesGrid.Reposition();

            if (_uiCustomScrollViewItem.Length != 0)
            {
                // Receives the full table count rather than the pool size, so the scroll bounds
                // are computed for every table, not just the bound rows.
                _tablesScrollView.SetBoundsMinMax(_tablesGrid, 1280f,
                   154f, _tableInfos.Count);
                _tablesScrollView.SetDragAmount(0, 0, true);
                _tablesScrollBar.value = 0;
            }
        }

        /// <summary>
        /// signUpType uses the codes from CheckSighUpProperLimit. Only 1 gives an enabled button in
        /// the Normal state; any other value shows the lock and the Disabled state.
        /// </summary>
        private void SetTableItem(UICustomScrollViewItem uiCustomScrollViewItem, string info, string infoAmount,
            int signUpType)
        {
            //Clear state.
            var stateNormal = signUpType == 1 ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;

            // The label text is prefixed with an NGUI color tag: a bright color for a table the
            // player can join and gray otherwise.
            var uiCustomScrollViewItemColor = signUpType == 1 ? "[FFFAB4]" : "[787878]";
            var tableItemEnterText = string.Format("{0}{1}", uiCustomScrollViewItemColor, DefString.GetString(1101));

            Game.Gui.Component.GridItemTable gridItemTemp = uiCustomScrollViewItem.gameObject.GetAddComponent<Component.GridItemTable>();

            gridItemTemp.Info.text = info;
            gridItemTemp.RoundText.text = infoAmount;
            // The button and lock are reset before the branch because pooled rows are reused, and
            // a row last locked for another table would otherwise stay locked.
            gridItemTemp.Btn.enabled = true;
            // 動態背景底圖
            gridItemTemp.BtnLock.gameObject.SetActive(false);
            gridItemTemp.Btn.normalSprite = "BTN_Purple";
            if (signUpType != 1)
            {
                gridItemTemp.BtnLock.gameObject.SetActive(true);
                gridItemTemp.Btn.enabled = false;
            }
            gridItemTemp.BtnText.text = tableItemEnterText;
            gridItemTemp.Btn.SetState(stateNormal, true);
        }

        private string GetInfoText(Project.Mj.TableInfo tableInfo)
        {
            string info = tableInfo.tableStringInfo.money_text;
            return info;
        }

        private String GetInfoAmountText(Project.Mj.TableInfo tableInfo)
        {
            string infoAmount = tableInfo.tableStringInfo.text;
            return infoAmount;
        }

        private int SignUpType(Project.Mj.TableInfo tableInfo)
        {
            // Reads the player's balance in the table's own coin type, so different tables can be
            // checked against different currencies.
            float playerMoney = (float)GameFunc.GetMoney((uint)tableInfo.signUpLimitInfo.coin_type); 
            int result = tableInfo.CheckSighUpProperLimit(playerMoney);
            return result;
        }


        #region Method for UICustomScrollViewItem

        /// <summary>
        /// Called by the grid when a recycled row takes a new index. It reports false for an index
        /// outside _tableInfos and leaves the row untouched.
        /// </summary>
        private bool OnDragChangeItem(int idx, UICustomScrollViewItem uiCustomScrollViewItem)
        {
            if (idx < 0 || idx >= _tableInfos.Count)
            {
                return false;
            }
            string info = GetInfoText(_tableInfos[idx]);
            string infoAmount = GetInfoAmountText(_tableInfos[idx]);
            int signUpType = SignUpType(_tableInfos[idx]);
            SetTableItem(uiCustomScrollViewItem, info, infoAmount, signUpType);
            return true;
        }


        private void TableItemOnClick(UnityEngine.GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");
            // The listener sits on the row's button, so the row component is looked up through the
            // parents.
            UICustomScrollViewItem uiCustomScrollViewItem = go.transform.GetComponentInParent<UICustomScrollViewItem>();
            if (uiCustomScrollViewItem == null)
            {
                TitanUtil.Log.Warn("Item can not get UICustomScrollViewItem component.");
                return;
            }
            // The row's Index is used directly as a position in _tableInfos.
            int index = uiCustomScrollViewItem.Index;
            ///注册
            SignUpForPicking(index);
        }

        private void SignUpForPicking(int idx)
        {            
            Game.Project.Mj.TableInfo tableInfo = this._tableInfos[idx];
            uint tableId = tableInfo.id;
            // tableId is unsigned, so this rejects only an id of 0.
            if (tableId <= 0)
            {
                Game.Core.Util.DebugTracer.Error(Game.Core.Util.DebugTracer.KEY_ERROR, "tableId is not correct.");
                return;
            }
            // Money and limits are checked again at click time instead of reusing the signUpType
            // drawn on the row, so the result follows the balance at the moment of the click.
            float playerMoney = (float)GameFunc.GetMoney((uint)tableInfo.signUpLimitInfo.coin_type);
            int limitResult = tableInfo.CheckSighUpProperLimit(playerMoney);


            //1:正常。
            //2:低於報名限制。
            //3:超過報名限制。
            if (limitResult == 0)
            {
                Game.Core.Util.DebugTracer.Error(Game.Core.Util.DebugTracer.KEY_ERROR, "Check Sigh up limit fail.");
                return;
            }
            // 1:報名 

            if (limitResult == 1)
            {
                //Table Id
                SingletonBase<Project.PlayerData>.Instance.SignUpInfo.LatestSignUpTableId = tableId;

                // The join board gets the id just stored in SignUpInfo, so it matches
                // LatestSignUpTableId.
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.JoinBoard.Show(SingletonBase<Project.PlayerData>.Instance.SignUpInfo.LatestSignUpTableId);
                return;
            }

            if (limitResult == 2) //2:低於報名限制。
            {
                var lowerBound = tableInfo.signUpLimitInfo.lower_property;
                // Example: lower_property 1000 and a balance of 250 give 750, which is formatted
                // into string 1102 as the shortfall.
                var needAmountMoney = lowerBound - playerMoney; //TableData:lowerBound-境外殘高:playerMoney=needAmountMoney;   
                var msgContent = string.Format(DefString.GetString(1102), needAmountMoney);
                // 前往存取款
                var btnDataList = new List<PopupBtnData> {
                  new PopupBtnData(DefString.GetString(1103), // 確定
                    () =>
                    {
                        // The confirm button logs a trace with the table id before asking for a
                        // deposit. Cancel passes no action.
                        SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TABLELIST_SHOW_DEPOSIT, tableId.ToString());
                        SingletonBase<Project.DepositManager>.Instance.RequestDeposit();
                        return;
                    }),
                  new PopupBtnData(DefString.Cancel, null)
                };
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(1102, msgContent, btnDataList);
            }
            else if (limitResult == 3) //3:超過報名限制，無法報名
            {
                // The message shows the table's upper limit rather than how far the balance is
                // over it.
                var upperBoundLimit = tableInfo.signUpLimitInfo.upper_property; //Max
                var msgContent = string.Format(DefString.GetString(1104), upperBoundLimit);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(1104, msgContent);
            }
        }

        #endregion

        #region SetTitle

        private void SetTitleLink()
        {
            // Must be set on every entry, because PanelTitle clears leftBtnCb after the back
            // button uses it once. PlayEnteringTweenAndStart calls this before its tween each
            // time.
            SceneGlobal.Instance.PanelTitle.leftBtnCb = TitleLeftBtnAction;
            SceneGlobal.Instance.PanelTitle.rightBtnCb = TitleRightBtnAction;
        }

        private void TitleLeftBtnAction()
        {
            // The left title callback leaves the panel. Since TitleRightBtnAction is empty, the
            // right title button does nothing here.
            PlayLeavingTweenAndSwitchToLobby();
        }

        private void TitleRightBtnAction()
        {
        }
        #endregion


        #endregion
    }
}
